/*
 * Reads status, times and type as integers from the method values and returns a default
 * BattleEffectResult without touching the instance or the targets.
 */
namespace Destiny.Game
{
    using System.Collections.Generic;
    using Destiny.Framework;

    internal class InvincibleEffect
    {
        public static BattleEffectResult ApplyBattleEffect(BattleActionInstance instance, List<MobController> targets, List<string> methodValues)
        {
            var status = LinqHelper.GetInt(methodValues, 0);
            var times = LinqHelper.GetInt(methodValues, 1);
            var type = LinqHelper.GetInt(methodValues, 2);

            return new BattleEffectResult();
        }
    }
}
