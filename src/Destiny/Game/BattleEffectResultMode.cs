/*
 * Next is 0 here but 3 in BattleEffectEnterType; Left and Right match.
 */
using System;
using UnityEngine;
namespace Destiny.Game
{
    public enum BattleEffectResultMode
    {
        Next = 0,
        Left,
        Right,
        Split,
        Exception,
    }
}
