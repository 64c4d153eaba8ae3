/*
 * Replaces targets with units of the same category as a centre unit that lie within range of it,
 * measured edge to edge. The centre is the first incoming target, or else the action's first
 * target; with neither, or with a null centre, targets is returned untouched. The range is halved
 * and widened by the RangePercent enhancement. Unselectable units are removed when the category is
 * friendly to the caster, the centre can be left out, and the count can be capped.
 */
using System.Collections.Generic;
using System.Linq;
using Destiny.Framework;
using UnityEngine;

namespace Destiny.Game
{
    /// <summary>
    /// 选择某个距离内的所有单位
    /// </summary>
    public class SelectTargetsByTargetInRange
    {
        ///<summary>
        ///战斗的技能处理器
        ///</summary>
        ///<param name="instance">技能行为实例</param>
        ///<param name="targets">需要对哪些单位作用技能</param>
        ///<param name="methodValues">methodValues[0]:距离,methodValues[1]:是否排除第一个,methodValues[2]:限制选择个数（大于0）</param>
        ///<returns>战斗技能效果结果值</returns>
        ///<remarks>可能的对象:单体impact,单体edit(攻势),多体重叠edit</remarks>
        public static BattleEffectResult ApplyBattleEffect(BattleActionInstance instance, List<MobController> targets, List<string> methodValues)
        {
            var dist = LinqHelper.GetFloat(methodValues, 0, 1f);
            var exclude = LinqHelper.GetBool(methodValues, 1, false);
            var num = LinqHelper.GetInt(methodValues, 2);
            MobController mobController = null;
            //优先用选中的目标，其次用行为实例的目标，都没有时直接返回
            if (targets.Count > 0)
            {
                mobController = targets[0];
            }
            else if (instance.TargetList.Count > 0)
            {
                mobController = instance.TargetList[0];
            }
            else
            {
                return new BattleEffectResult();
            }
            if (mobController == null)
            {
                return new BattleEffectResult();
            }
            dist *= 0.5f;
            var enhanceValue = DestinyAbilityEnhanceManager.GetValue(DestinyEnhanceType.RangePercent, instance);
            // For example, 4 with no bonus gives 2, so centres 3.5 apart with radii 0.5 and 1 (a
            // gap of 2) are kept.
            dist *= 1 + enhanceValue * 0.01f;
            var originPosition = mobController.transform.position;
            //选取某区域内跟选取目标同阵营的单位
            var bc = mobController.Category;
            //获取阵营内的单位，友方阵营时去除不可选择的单位
            var scenes = UnitContainer.Instance.GetControllerFromCategory(bc, false, false);
            if (instance.CasterUnit.listFriendCategory.Contains(bc))
            {
                MobControllerHelper.RemoveNoSelectByFriend(scenes);
            }
            var list = new List<MobController>();
            // The as cast turns any entry that is not a MobController into null, and the loop
            // skips those.
            scenes.ForEach(a => list.Add(a as MobController));
            TargetHelper.TargetListFilter(list);
            targets.Clear();
            int length = list.Count;
            for (int i = 0; i < length; i++)
            {
                if (list[i] == null)
                {
                    continue;
                }
                // The gap is measured edge to edge: the candidate's and the centre unit's radii are
                // both subtracted.
                if (TargetHelper.GetDistanceInBoundaryY(list[i].transform.position, originPosition) - list[i].MobModel.radius - mobController.MobModel.radius <= dist)
                {
                    // The centre is left out only after the range test, and skipping it means it
                    // does not use up the count limit.
                    if (exclude && list[i] == mobController)
                    {
                        continue;
                    }
                    targets.Add(list[i]);
                    // A num of 0 or below means no limit.
                    if (num > 0 && targets.Count >= num)
                    {
                        break;
                    }
                }
            }
            TargetHelper.TargetListFilter(targets);
            TargetHelper.TurnToTarget(instance.CasterUnit, instance, targets);
            return new BattleEffectResult();
        }
    }
}
