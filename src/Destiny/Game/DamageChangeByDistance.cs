/*
 * Adds damage that grows with the edge-to-edge distance between the caster and the first target
 * beyond minDistance. That distance is GetDistanceInBoundaryY minus both units' radii. Only
 * changeType 0 measures a distance. Any other type leaves dis at float.MinValue, so the check
 * below ends the effect.
 */
using Destiny.Framework;
using System.Collections.Generic;
using UnityEngine;

namespace Destiny.Game
{
    public class DamageChangeByDistance
    {
        public static BattleEffectResult ApplyBattleEffect(BattleActionInstance instance, List<MobController> targets, List<string> methodValues)
        {
            int changeAddNum = LinqHelper.GetInt(methodValues, 0);

            float changeAddNumPercent = LinqHelper.GetFloat(methodValues, 1);

            int changeAddNum_Level = LinqHelper.GetInt(methodValues, 2);

            float changeAddNumPercent_Level = LinqHelper.GetFloat(methodValues, 3);

            float minDistance = LinqHelper.GetFloat(methodValues, 4);

            float changeValue = LinqHelper.GetFloat(methodValues, 5);

            int changeType = LinqHelper.GetInt(methodValues, 6);

            int level = EffectHelper.GetLevel(instance);
            changeAddNum += level * changeAddNum_Level;
            changeAddNumPercent += level * changeAddNumPercent_Level;

            // changeValue is the distance per step, so 0 would mean no step size and the effect
            // ends.
            if (changeValue == 0)
            {
                return new BattleEffectResult();
            }

            float dis = float.MinValue;
            switch (changeType)
            {
                //施法者与目标计算距离
                case 0:
                    if (instance.CasterUnit == null || targets == null || targets.Count == 0 || targets[0] == null)
                    {
                        return new BattleEffectResult();
                    }
                    dis = TargetHelper.GetDistanceInBoundaryY(instance.CasterUnit.transform.position, targets[0].transform.position)
                        - instance.CasterUnit.MobModel.radius - targets[0].MobModel.radius;
                    break;
                default:
                    break;
            }
            if (dis < minDistance)
            {
                return new BattleEffectResult();
            }

            // The steps are fractional, not floored: distance 7, minimum 2, step 2 and 10 per step
            // add 25.
            float addDamage = ((dis - minDistance) / changeValue) * changeAddNum;

            if (instance.damage == null)
            {
                return new BattleEffectResult();
            }

            // The percent part scales the existing damage first, then the distance bonus is added
            // and the sum is rounded.
            instance.damage.Damage = UnityEngine.Mathf.RoundToInt(instance.damage.Damage * (1 + changeAddNumPercent * 0.01f) + addDamage);

            return new BattleEffectResult();
        }
    }
}
