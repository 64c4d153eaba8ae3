/*
 * Holds a position tag, its name, two distances and a shadow flag.
 */
using UnityEngine;

public class MapPositionTag : MonoBehaviour
{
    public string PosTag;
    public string PosName;
    public float NearDistance = 2;
    public float LeaveDistance = 4;
    public bool ShowBottomShadow = true;
}
