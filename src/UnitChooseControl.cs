/*
 * Zeroes world rotation on wake and every frame, keeping the object axis-aligned whatever its
 * parents do.
 */
using UnityEngine;

/// <summary>
/// 由于Unity自带的Billboard模式在某些角度下会有问题，因此手动处理
/// </summary>
internal class UnitChooseControl : MonoBehaviour
{
	Transform myTrans;
	
	void Awake()
	{
		this.myTrans = base.transform;
		this.myTrans.eulerAngles = Vector3.zero;
	}
	
	void Update()
	{
		this.myTrans.eulerAngles = Vector3.zero;
	}
}
