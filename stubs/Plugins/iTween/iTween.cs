// Stand-in for the iTween tweening library: MoveTo along a path, as src/MapTrackThing.cs calls it. The object
// goes from where it is through the path's points at an even speed (linear), advanced by the frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
    readonly List<Vector3> points = new List<Vector3>();
    float duration;
    float elapsed;

    /// <summary>Arguments as key, value, key, value...</summary>
    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable(args.Length / 2);
        for (int i = 0; i + 1 < args.Length; i += 2)
            table[args[i]] = args[i + 1];
        return table;
    }

    /// <summary>Moves target through the Vector3[] under "path" in "time" seconds.</summary>
    public static void MoveTo(GameObject target, Hashtable args)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.points.Add(target.transform.position);
        tween.points.AddRange((Vector3[])args["path"]);
        tween.duration = args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1f;
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        float fraction = duration > 0f ? Mathf.Clamp01(elapsed / duration) : 1f;
        transform.position = PointAt(fraction);
        if (fraction >= 1f)
            Destroy(this);
    }

    // The point at the given share of the path's length.
    Vector3 PointAt(float fraction)
    {
        float length = 0f;
        for (int i = 1; i < points.Count; i++)
            length += Vector3.Distance(points[i - 1], points[i]);
        float left = fraction * length;
        for (int i = 1; i < points.Count; i++)
        {
            float segment = Vector3.Distance(points[i - 1], points[i]);
            if (left <= segment && segment > 0f)
                return Vector3.Lerp(points[i - 1], points[i], left / segment);
            left -= segment;
        }
        return points[points.Count - 1];
    }
}
