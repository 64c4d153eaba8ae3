using System;
using UnityEngine;

// A way between two nodes of a treasure map, set up in the map prefab; lights up once sailed and carries the boat (on transThumb) along it.
public class TreasureLine : MonoBehaviour
{
    public string Begin;
    public string Target;
    // The way the boat faces on this line (1 or -1).
    public int Direction = 1;
    public Transform transThumb;
    public Transform transTarget;
    public GameObject goPath;

    public bool isInPath;
    private DateTime startTime;
    private DateTime endTime;
    private bool sailing;

    public void RenewStatus(bool inPath)
    {
        isInPath = inPath;
        UnityHelper.SetGOActive(goPath, inPath);
    }

    // The boat left at startTime and reaches the target at endTime.
    public void RenewPathData(DateTime start, DateTime end)
    {
        startTime = start;
        endTime = end;
        sailing = true;
    }

    void Update()
    {
        if (!sailing || transThumb == null || transTarget == null) return;
        double total = (endTime - startTime).TotalSeconds;
        float progress = total <= 0 ? 1f : Mathf.Clamp01((float)((TimeHelper.Now - startTime).TotalSeconds / total));
        transThumb.position = Vector3.Lerp(transform.position, transTarget.position, progress);
        if (progress >= 1f) sailing = false;
    }
}
