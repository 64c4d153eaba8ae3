using UnityEngine;
using Destiny;
using Destiny.Core.Unity;

/// <summary>
/// Marks where a building effect goes.
/// </summary>
public class MapBuildingEffect : MonoBehaviour {
    public string PosTag;
}
