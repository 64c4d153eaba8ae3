using UnityEngine;

namespace Destiny.Game
{
    /// <summary>
    /// The mark that shows an ability is ready to be cast.
    /// </summary>
    public class BattleAbilityReady : MonoBehaviour
    {
    }
}
