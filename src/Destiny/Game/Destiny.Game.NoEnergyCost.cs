/*
 * This effect raises the battle-wide NoEnergyCost flag on the BattleCache singleton. It takes no
 * parameters and ignores its targets.
 */
using System.Collections.Generic;
using UnityEngine;
namespace Destiny.Game
{
    internal class NoEnergyCost
    {
        public NoEnergyCost()
        {
        }
        public static BattleEffectResult ApplyBattleEffect(BattleActionInstance instance, List<MobController> targets, List<string> methodValues)
        {
            BattleCache.GetInstance().NoEnergyCost = true;
            return new BattleEffectResult();
        }
    }
}
