/*
 * This battle effect returns an empty BattleEffectResult on every path and changes no state. The
 * empty-target and critical-hit checks exit early with the same result as the fall-through.
 */
using Destiny.Framework;
using System.Collections.Generic;
using UnityEngine;
namespace Destiny.Game
{
    internal class HeroSpecial
    {
        public HeroSpecial()
        {
        }
        public static BattleEffectResult ApplyBattleEffect(BattleActionInstance instance, List<MobController> targets, List<string> methodValues)
        {
            if (targets.Count == 0)
            {
                return new BattleEffectResult();
            }
            if (instance.damage.IsCritical)
            {
                return new BattleEffectResult();
            }
            return new BattleEffectResult();
        }
    }
}
