using UnityEngine;

namespace Destiny.Game
{
    /// <summary>
    /// The battle scene's part that ends the battle.
    /// </summary>
    public class BattleFinishControl : MonoBehaviour
    {
    }
}
