using UnityEngine;

/// <summary>
/// Holds only inspector references; it has no behaviour of its own.
/// </summary>
public class MissionReward:MonoBehaviour {
	/// <summary>
	/// 小图标
	/// </summary>
	public UISprite Icon;
	/// <summary>
	/// 是运命回路N
	/// </summary>
	public bool IsDestiny;
}
