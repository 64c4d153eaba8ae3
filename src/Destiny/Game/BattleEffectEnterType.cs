/*
 * Left starts at 1, so 0 has no name; Next is 3.
 */
using UnityEngine;
namespace Destiny.Game
{
    public enum BattleEffectEnterType
    {
        Left = 1,
        Right,
        Next,
    }
}
