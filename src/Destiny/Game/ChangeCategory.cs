/*
 * Switches the faction of the targets and of every summon they own. Summons are collected per
 * non-null target through UnitContainer and appended to the caller's own targets list. Each unit
 * is then either restored to its original category and owner fields, or converted to the caster's
 * category and marked as a summon owned by the caster. The owning ability for a converted unit
 * comes from the triggering status or, failing that, from the cast ability.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Destiny.Framework;
using Destiny.Core;

namespace Destiny.Game
{
    /// <summary>
    /// 转换阵营
    /// </summary>
    class ChangeCategory
    {
        public static BattleEffectResult ApplyBattleEffect(BattleActionInstance instance, List<MobController> targets, List<string> methodValues)
        {
            // A value of 0 restores the original faction, and any other value converts to the
            // caster's faction.
            int currentType = methodValues.GetInt(0, 0);
            //转换阵营的时候也要把召唤物转换
            if (targets == null)
            {
                return new BattleEffectResult();
            }

            if (targets.Count == 0)
            {
                return new BattleEffectResult();
            }

            List<MobController> summonList = new List<MobController>();
            for (int n = targets.Count, i = 0; i < n; i++)
            {
                if (targets[i] == null)
                {
                    continue;
                }
                //添加主角身上的所有召唤物战斗单位并添加到targets中
                summonList.AddRange(UnitContainer.Instance.GetAllSummonUnitByGamerID(targets[i].GamerID, targets[i].MobModel.mobID));
            }
            // The caller's list is extended here. The second loop rereads Count, so the collected
            // summons are processed too, but summons of those summons are not collected.
            targets.AddRange(summonList);


            FacadeCategoryEnum facadeCategory = instance.CasterUnit.Category;
            // When the caster's category is None, conversion uses Neutral instead.
            if (facadeCategory == FacadeCategoryEnum.None)
            {
                facadeCategory = FacadeCategoryEnum.Neutral;
            }
            for (int n = targets.Count, i = 0; i < n; i++)
            {
                if (targets[i] == null)
                {
                    continue;
                }
                if (currentType == 0)
                {
                    //转回自己阵营
                    targets[i].RecoverCategory();

                    //恢复成生成时的召唤物信息
                    targets[i].IsSummon = targets[i].IsSummonOriginal;
                    targets[i].OwnerMobKey = targets[i].OwnerMobKeyOriginal;
                    targets[i].OwnerGamerID = targets[i].OwnerGamerIDOriginal;
                    targets[i].OwnerMobID = targets[i].OwnerMobIDOriginal;
                    targets[i].OwnerCategory = targets[i].OwnerCategoryOriginal;
                    targets[i].OwnerAbilityID = targets[i].OwnerAbilityIDOriginal;
                    targets[i].OwnerAbilityLv = targets[i].OwnerAbilityLvOriginal;
                    targets[i].OwnerName = targets[i].OwnerNameOriginal;
                }
                else
                {
                    // The category change also receives the caster's GamerID along with the
                    // category.
                    targets[i].ChangeCategory(facadeCategory, instance.CasterUnit.GamerID);
                    targets[i].IsSummon = true;
                    targets[i].OwnerMobKey = instance.CasterUnit.MobModel.MobKey;
                    targets[i].OwnerMobID = instance.CasterUnit.MobModel.mobID;
                    targets[i].OwnerGamerID = instance.CasterUnit.GamerID;
                    targets[i].OwnerCategory = instance.CasterUnit.Category;
                    targets[i].OwnerName = instance.CasterUnit.name;

                    // When there is neither a status nor a cast ability, the unit keeps its
                    // previous OwnerAbilityID and OwnerAbilityLv.
                    if (instance.Status != null)
                    {
                        targets[i].OwnerAbilityID = instance.Status.AbilityID;
                        targets[i].OwnerAbilityLv = instance.Status.Level;
                    }
                    else if (instance.CastAbility != null)
                    {
                        targets[i].OwnerAbilityID = instance.CastAbility.AbilityID;
                        targets[i].OwnerAbilityLv = instance.CastAbility.Level;
                    }
                    
                }


            }
            return new BattleEffectResult();
        }
    }
}
