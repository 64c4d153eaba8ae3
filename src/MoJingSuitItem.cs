using Destiny.Game;
using UnityEngine;

/// <summary>
/// A crystal suit entry of the hero's crystal tab: keeps the suit whose tip a click shows.
/// </summary>
public class MoJingSuitItem : MonoBehaviour
{
    public MoJingSuit_UI suitData;
}
