/*
 * None is 0, so an unset result reads as none of Win, Lose or Draw.
 */
using UnityEngine;
namespace Destiny.Game
{
    public enum BattleResultStatus
    {
        None,
        Win,
        Lose,
        Draw,
    }
}
