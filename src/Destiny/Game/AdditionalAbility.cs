/*
 * Grants the ability given by the first value to the caster's whole category through
 * BattleModifierManager, passing the level limit and per values through unchanged. The targets are
 * ignored.
 */
using UnityEngine;
using System.Collections.Generic;
using Destiny.Framework;
using Destiny.Core;

namespace Destiny.Game
{
    /// <summary>
    /// 附加技能,API添加附加技能到英雄 CreateAdditionalAbility(int abilityID);
    /// </summary>
    class AdditionalAbility
    {
        public static BattleEffectResult ApplyBattleEffect(BattleActionInstance instance, List<MobController> targets, List<string> methodValues)
        {
            int abilityID = methodValues.GetInt(0, 0);
            int levelLimit = methodValues.GetInt(1, 0);
            int per = methodValues.GetInt(2, 0);

            BattleModifierManager.CreateAdditionalAbility(instance.CasterUnit.Category, abilityID, levelLimit, per);

            return new BattleEffectResult();
        }

    }
}
