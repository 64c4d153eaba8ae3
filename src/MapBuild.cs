/*
 * Holds a building's name, a position tag and a flag for whether its name is displayed.
 */
using UnityEngine;

public class MapBuild : MonoBehaviour {
    public string BuildName;

    [HideInInspector]
    public bool IsNameDisplay = false;    
    public string PosTag;
}
