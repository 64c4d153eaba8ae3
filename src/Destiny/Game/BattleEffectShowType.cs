/*
 * Internal enum running from BeHurt (0) to BeginLoopEnd (5).
 */
using UnityEngine;
namespace Destiny.Game
{
    enum BattleEffectShowType
    {
        BeHurt,
        MaskSkill,
        GeneralDead,
        Effect,
        AbilityEffect,
        BeginLoopEnd,
    }
}
