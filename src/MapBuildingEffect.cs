/*
 * Holds the position tag of a building effect, with no behaviour of its own.
 */
using UnityEngine;
using Destiny;

public class MapBuildingEffect : MonoBehaviour {
    public string PosTag;
}
