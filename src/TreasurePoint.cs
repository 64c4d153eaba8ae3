using UnityEngine;

// A node of a treasure map, set up in the map prefab with its Tag; marks where the boat is and where it has been.
public class TreasurePoint : MonoBehaviour
{
    public string Tag;
    public GameObject goCurrent;
    public GameObject goPassed;

    // Back to an unvisited node, at the start of a run.
    public void Reset()
    {
        UnityHelper.SetGOActive(goCurrent, false);
        UnityHelper.SetGOActive(goPassed, false);
    }

    public void RenewStatus(string curTag)
    {
        bool isCurrent = Tag == curTag;
        UnityHelper.SetGOActive(goCurrent, isCurrent);
        if (isCurrent) UnityHelper.SetGOActive(goPassed, true);
    }
}
