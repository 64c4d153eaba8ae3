/*
 * Flags every ability whose ID equals the first configured value as immediately castable, on each
 * non-null target. Null or empty target lists return an empty result before any lookup. Targets
 * that lack the ability are left unchanged.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Destiny.Framework;
using Destiny.Core;

namespace Destiny.Game
{
    /// <summary>
    /// 使目标身上指定技能立即可释放
    /// </summary>
    class AbilityCDFinish
    {
        public static BattleEffectResult ApplyBattleEffect(BattleActionInstance instance, List<MobController> targets, List<string> methodValues)
        {
            int abilityID = methodValues.GetInt(0, 0);

            if (targets == null)
            {
                return new BattleEffectResult();
            }

            if (targets.Count == 0)
            {
                return new BattleEffectResult();
            }

            // The target count is captured once, and a target that holds the same ability ID more
            // than once has every matching entry flagged.
            for (int n = targets.Count, i = 0; i < n; i++)
            {
                if (targets[i] == null)
                {
                    continue;
                }
                for (int j = 0; j < targets[i].AbilityList.Count; j++)
                {
                    if (targets[i].AbilityList[j].AbilityID == abilityID)
                    {
                        targets[i].AbilityList[j].CastImmediatly = true;
                    }
                }
            }

            return new BattleEffectResult();
        }
    }
}
