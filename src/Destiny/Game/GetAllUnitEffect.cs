/*
 * Rebuilds the target list from every unit on one side of the battle. The camp parameter picks
 * either the caster's enemy categories or its friendly ones, and UnitContainer supplies the
 * controllers, optionally only summons. Optional filters then drop bosses and, when legal is
 * nonzero, the units named by TargetHelper.ExcludeTarget. The resulting list goes through the
 * shared filter, and the caster turns toward it.
 */
using Destiny.Framework;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Destiny.Game
{
    class GetAllUnitEffect
    {
        public static BattleEffectResult ApplyBattleEffect(BattleActionInstance instance, List<MobController> targets, List<string> methodValues)
        {
            int camp = LinqHelper.GetInt(methodValues, 0, 0);
            int legal = LinqHelper.GetInt(methodValues, 1, 0);
            bool onlySummon = LinqHelper.GetBool(methodValues, 2, false);
            bool excludeBoss = LinqHelper.GetBool(methodValues, 3, false);
            if (targets == null)
            {
                targets = new List<MobController>();
            }
            // The exclusion list is built while targets still holds its incoming units, since
            // targets is cleared below.
            List<MobController> lstExclude = TargetHelper.ExcludeTarget(instance, targets, legal);
            SelectTargerCampEnum target = (SelectTargerCampEnum)camp;
            List<FacadeCategoryEnum> lstCategory;
            // Only the Enemy camp uses the target categories; every other camp value reads the
            // friendly categories.
            if (target == SelectTargerCampEnum.Enemy)
            {
                lstCategory = instance.CasterUnit.listTargetCategory;
            }
            else
            {
                lstCategory = instance.CasterUnit.listFriendCategory;
            }
            List<BaseController> lstItems = UnitContainer.Instance.GetControllerFromCategorys(lstCategory, onlySummon);
            // Friendly lists get an extra pruning pass that enemy lists skip.
            if (target != SelectTargerCampEnum.Enemy)
            {
                MobControllerHelper.RemoveNoSelectByFriend(lstItems);
            }
            targets.Clear();
            int count = lstItems.Count;
            for (int i = 0; i < count; i++)
            {
                if (lstItems[i] == null)
                {
                    continue;
                }
                // Controllers that are not a MobController are skipped, since targets only holds
                // mobs.
                MobController mobController = lstItems[i] as MobController;
                if (mobController != null)
                {
                    if (excludeBoss && mobController.MobModel.EliteType == EliteType.Boss)
                    {
                        continue;
                    }
                    // The exclusion list only applies when legal is nonzero; with 0 it is computed
                    // but not consulted.
                    if (legal != 0)
                    {
                        if (!lstExclude.Contains(mobController))
                        {
                            targets.Add(mobController);
                        }
                    }
                    else
                    {
                        targets.Add(mobController);
                    }
                }
            }
            TargetHelper.TargetListFilter(targets);
            TargetHelper.TurnToTarget(instance.CasterUnit, instance, targets);
            return new BattleEffectResult();
        }
    }
}
