using UnityEngine;

namespace Destiny.Game
{
    /// <summary>
    /// The battle scene's part that handles manual skill casting.
    /// </summary>
    public class BattleSkillControl : MonoBehaviour
    {
    }
}
