/*
 * Holds a town id, a skin tag and an effect flag for a building's appearance.
 */
using UnityEngine;

public class MapBuildingAppearance : MonoBehaviour {
    public int TownID;
    public string SkinTag;
    public bool IsEffect;
}
