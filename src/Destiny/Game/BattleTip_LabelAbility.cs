using UnityEngine;

namespace Destiny.Game
{
    /// <summary>
    /// A floating label naming an ability over a unit.
    /// </summary>
    public class BattleTip_LabelAbility : MonoBehaviour
    {
    }
}
