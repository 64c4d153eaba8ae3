/*
 * Sets ability and status levels to one computed level. With changeLevelType 0 that level is this
 * effect's own level plus one; otherwise it is the caster's level of the ability whose ID equals
 * changeLevelType. Target type 0 changes matching abilities and statuses on every target. Type 1
 * changes only the status or ability that runs this effect. Both types return early when targets
 * are empty or there is no caster.
 */
using System.Collections.Generic;
using UnityEngine;
using Destiny.Framework;

namespace Destiny.Game
{
    /// <summary>
    /// 改变技能等级
    /// </summary>
    internal class ChangeAbilityLevel
    {
        public static BattleEffectResult ApplyBattleEffect(BattleActionInstance instance, List<MobController> targets, List<string> methodValues)
        {
            int changeAbilityID = LinqHelper.GetInt(methodValues, 0);
            int changeLevelType = LinqHelper.GetInt(methodValues, 1);
            int targetType = LinqHelper.GetInt(methodValues, 2);

            if (targets == null || targets.Count == 0)
            {
                return new BattleEffectResult();
            }

            if (instance.CasterUnit == null)
            {
                return new BattleEffectResult();
            }

            int toChangeLevel = 0;

            if (changeLevelType == 0)
            {
                toChangeLevel = EffectHelper.GetLevel(instance) + 1;
            }
            else
            {
                // If the caster has no ability with that ID, toChangeLevel stays 0, and 0 is then
                // applied.
                for (int i = 0, j = instance.CasterUnit.AbilityList.Count; i < j; i++)
                {
                    if (instance.CasterUnit.AbilityList[i].AbilityID == changeLevelType)
                    {
                        toChangeLevel = instance.CasterUnit.AbilityList[i].Level;
                        break;
                    }
                }
            }

            switch (targetType)
            {
                case 0: //随机
                    for (int i = 0, iMax = targets.Count; i < iMax; i++)
                    {
                        if (targets[i] == null)
                        {
                            continue;
                        }
                        for (int j = 0, jMax = targets[i].AbilityList.Count; j < jMax; j++)
                        {
                            // An ID of 0 matches every ability on the target.
                            if (changeAbilityID == 0 || targets[i].AbilityList[j].AbilityID == changeAbilityID)
                            {
                                targets[i].AbilityList[j].SetLevel(toChangeLevel);
                            }
                        }

                        for (int j = 0, jMax = targets[i].StatusList.Count; j < jMax; j++)
                        {
                            // Statuses are matched by their AbilityID field, so one ID changes
                            // entries in both lists.
                            if (changeAbilityID == 0 || targets[i].StatusList[j].AbilityID == changeAbilityID)
                            {
                                targets[i].StatusList[j].SetLevel(toChangeLevel);
                            }
                        }
                    }
                    break;
                case 1: //自己
                    // When both exist, the running status takes precedence over the cast ability.
                    if (instance.Status != null)
                    {
                        instance.Status.SetLevel(toChangeLevel);
                    }
                    else if (instance.CastAbility != null)
                    {
                        instance.CastAbility.SetLevel(toChangeLevel);

                    }
                    break;
                default:
                    break;
            }
            return new BattleEffectResult();
        }
    }
}
