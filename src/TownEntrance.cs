using UnityEngine;

/// <summary>
/// A zone's entrance on the world map, which shows the zone's boss once it appears.
/// </summary>
public class TownEntrance : MonoBehaviour
{
    /// <summary>
    /// The boss figure at the entrance.
    /// </summary>
    public class TownEntranceAnimationItem
    {
        public GameObject Boss;

        public void ShowBoss()
        {
            Boss.SetActive(true);
        }

        public void HideBoss()
        {
            Boss.SetActive(false);
        }
    }
}
