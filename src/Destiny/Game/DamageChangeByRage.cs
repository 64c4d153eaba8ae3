/*
 * Adds more damage the sooner the first target would refill its rage. It estimates the time to
 * refill as missing rage divided by the rage gained per second, then adds changeValue × (maxCD −
 * time). Nothing is added when there is no damage packet or no first target, when the target's
 * source has no skill, or when the time exceeds maxCD, which defaults to 20.
 */
using Destiny.Framework;
using System.Collections.Generic;
using UnityEngine;

namespace Destiny.Game
{
    public class DamageChangeByRage
    {
        public static BattleEffectResult ApplyBattleEffect(BattleActionInstance instance, List<MobController> targets, List<string> methodValues)
        {
            float changeValue = LinqHelper.GetFloat(methodValues, 0);
            float changeValue_Level = LinqHelper.GetFloat(methodValues, 1);
            float maxCD = LinqHelper.GetFloat(methodValues, 2, 20f);
            int level = EffectHelper.GetLevel(instance);
            changeValue += level * changeValue_Level;

            if (instance.damage == null)
            {
                return new BattleEffectResult();
            }

            if (targets == null || targets.Count == 0 || targets[0] == null)
            {
                return new BattleEffectResult();
            }

            MobController target = targets[0];
            if (target == null)
            {
                return new BattleEffectResult();
            }

            if (!target.MobSourceOriginal.HasSkill)
            {
                return new BattleEffectResult();
            }

            int maxRage = target.MobModel.GetAttribute(AttributeType.MaxRage);

            int rage = target.MobModel.GetAttribute(AttributeType.Rage);

            int lackRage = maxRage - rage;

            float cd = 0;
            // At full rage the time is 0, which gives the largest bonus, changeValue × maxCD.
            if (lackRage > 0)
            {
                cd = lackRage / (target.MobModel.RageAddPerTurn * TurnManager.TurnPerSeconds);
            }

            if (cd > maxCD)
            {
                return new BattleEffectResult();
            }

            // With 300 rage missing at 30 per second, the time is 10. With maxCD 20 and
            // changeValue 5, the bonus is 50.
            int addDamage = Mathf.RoundToInt(changeValue * (maxCD - cd));

            instance.damage.Damage += addDamage;

            return new BattleEffectResult();
        }
    }
}
