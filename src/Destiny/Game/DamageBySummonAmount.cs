/*
 * Counts units through TargetHelper.GetAmountByMobID for the caster. It turns that count into a
 * flat damage amount and hands it to ApplyDamage as text, with "0" as the first value.
 */
using Destiny.Framework;
using UnityEngine;
using System.Collections.Generic;

namespace Destiny.Game
{
   internal  class DamageBySummonAmount
    {
        public static BattleEffectResult ApplyBattleEffect(BattleActionInstance instance, List<MobController> targets, List<string> methodValues)
        {
            int skillType = LinqHelper.GetInt(methodValues, 0);
            int skillValue = LinqHelper.GetInt(methodValues, 1);
            int addAttack = LinqHelper.GetInt(methodValues, 2);

            int addAttack_Level = LinqHelper.GetInt(methodValues, 3);
			float AddPercent = LinqHelper.GetFloat(methodValues, 4, 1);
			
            int level = EffectHelper.GetLevel(instance);
            addAttack += level * addAttack_Level;

            if (instance.CasterUnit == null)
            {
                return new BattleEffectResult();
            }

            int amount = TargetHelper.GetAmountByMobID(skillType, skillValue, instance.CasterUnit);

            // The result is addAttack × (1 + amount × AddPercent): 100 with 4 units and the
            // default factor 1 gives 500, or 200 with factor 0.25.
            return ApplyDamage.ApplyBattleEffect(instance, targets, new List<string>() { "0", (addAttack * (1 + amount * AddPercent)).ToString() });
        }
    }
}
