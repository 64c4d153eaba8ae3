// Stand-in for the community Bezier script: a cubic curve from p0 to p3 whose two control points are given as
// offsets, the first from p0 and the second from p3.
using UnityEngine;

public class Bezier
{
    readonly Vector3 start;
    readonly Vector3 startControl;
    readonly Vector3 endControl;
    readonly Vector3 end;

    public Bezier(Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3)
    {
        start = p0;
        startControl = p0 + p1;
        endControl = p3 + p2;
        end = p3;
    }

    /// <summary>The point at t, from 0 (p0) to 1 (p3).</summary>
    public Vector3 GetPointAtTime(float t)
    {
        float u = 1f - t;
        return start * (u * u * u) + startControl * (3f * u * u * t) + endControl * (3f * u * t * t) + end * (t * t * t);
    }
}
