/*
 * None is 0; Normal, Expired and Dispelled take 1 to 3.
 */
using UnityEngine;
namespace Destiny.Game
{
    public enum BattleStatusRemoveType
    {
        None,
        Normal,
        Expired,
        Dispelled,
    }
}
