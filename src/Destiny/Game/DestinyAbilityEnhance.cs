/*
 * Registers a destiny enhancement of the given type with DestinyAbilityEnhanceManager, with its
 * value scaled by the ability level. CreateUnit reads the SummonMobDuration type back to lengthen
 * summons.
 */
using System.Collections.Generic;
using Destiny.Framework;
using UnityEngine;
namespace Destiny.Game
{
    class DestinyAbilityEnhance
    {
        public DestinyAbilityEnhance()
        {
        }
        /// <summary>
        /// 遣返增强，突进(主动)增强，警报术增强 Type=EnhanceType
        /// </summary>
        public static BattleEffectResult ApplyBattleEffect(BattleActionInstance instance, List<MobController> targets, List<string> methodValues)
        {

            DestinyEnhanceType type = methodValues.GetEnum<DestinyEnhanceType>(0);
            float value = methodValues.GetFloat(1);
            AbilityEffectType bEffectType = methodValues.GetEnum<AbilityEffectType>(2);
            float inc = methodValues.GetFloat(3);
            DamageType damageType = methodValues.GetEnum<DamageType>(4);
            int level = EffectHelper.GetLevel(instance);
            // Scaling is linear: value 2, inc 0.5 and level 3 give 3.5.
            value += level * inc;
            DestinyAbilityEnhanceManager.Add(type, value, bEffectType, damageType);
            return new BattleEffectResult();
        }
    }
}
