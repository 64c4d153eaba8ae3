/*
 * Registers a level-scaled ability parameter enhancement with AbilityEnhanceManager, keyed by a
 * gamer ID. The fourth value selects the key: zero uses the caster's GamerID, while any other
 * value uses the first target's OriginalGamerID.
 */
using UnityEngine;
using System.Collections.Generic;
using Destiny.Framework;
using Destiny.Core;

namespace Destiny.Game
{
    /// <summary>
    /// 技能参数强化效果
    /// </summary>
    class AbilityEnhance
    {
        public static BattleEffectResult ApplyBattleEffect(BattleActionInstance instance, List<MobController> targets, List<string> methodValues)
        {
            EnhanceType enhanceType = methodValues.GetEnum<EnhanceType>(0);//强化类型
            float parameter = methodValues.GetFloat(1, 0);//强化参数
            float parameterUpgrade = methodValues.GetFloat(2, 0);//被动强化
            int isSummon = methodValues.GetInt(3, 0);//是否召唤物技能

            int level = EffectHelper.GetLevel(instance);
            // The level adds on top of the base, e.g. parameter 10, upgrade 2 and level 3 give 16.
            parameter += level * parameterUpgrade;

            if (isSummon == 0)
            {
                AbilityEnhanceManager.Add(instance.GamerID, enhanceType, parameter);
            }
            else
            {
                // Only targets[0] is consulted. Without a usable first target the enhancement is
                // still registered, under the key "0".
                if ((targets == null || targets.Count == 0 || targets[0] == null))
                {
                    AbilityEnhanceManager.Add("0", enhanceType, parameter);
                }
                else
                {
                    AbilityEnhanceManager.Add(targets[0].OriginalGamerID, enhanceType, parameter);
                }
            }

            return new BattleEffectResult();
        }
    }
}
