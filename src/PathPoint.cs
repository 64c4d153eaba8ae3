/*
 * Waypoint for NPCPath: ScaleValue is the uniform scale there, and Duration is the time of the leg
 * that ends here.
 */
using UnityEngine;
using Destiny.Framework;

public class PathPoint : MonoBehaviour
{
    public float ScaleValue= 1;
    public float Duration = 1;
}
