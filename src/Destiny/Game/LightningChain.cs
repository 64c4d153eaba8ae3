/*
 * Reads count, value and type as integers from the method values, then returns a default
 * BattleEffectResult and leaves the action, its caster and the targets unchanged.
 */
namespace Destiny.Game
{
    using System.Collections.Generic;
    using Destiny.Framework;

    internal class LightningChain
    {
        public static BattleEffectResult ApplyBattleEffect(BattleActionInstance instance, List<MobController> targets, List<string> methodValues)
        {
            var  count = LinqHelper.GetInt(methodValues, 0);
            var  value = LinqHelper.GetInt(methodValues, 1);
            var  type = LinqHelper.GetInt(methodValues, 2);

            return new BattleEffectResult();
        }
    }
}
