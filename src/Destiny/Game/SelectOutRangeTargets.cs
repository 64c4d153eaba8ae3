/*
 * Replaces targets with units whose edge-to-edge distance from a centre unit is at least a minimum
 * range. It takes a camp pool (or only the caster, or neutrals) and keeps only the listed mob ids
 * when any are given. It then drops units named by the exclusion strategy and tests the distance,
 * and finally keeps every hit or draws a set number at random. The incoming targets supply the
 * centre and the exclusions before they are cleared.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Destiny.Framework;
using UnityEngine;

namespace Destiny.Game
{
    ///<summary>
    ///按X跟施法者外部距离计算
    ///</summary>
    class SelectOutRangeTargets
    {
        ///<summary>
        ///战斗的技能处理器
        ///</summary>
        ///<param name="instance">技能行为实例</param>
        ///<param name="targets">需要对哪些单位作用技能</param>
        ///<param name="methodValues">methodValues[0]:单位跟施法者的最小距离
        ///methodValues[1]:要选择的阵营,为2时只选择施法者,为3时选择中立单位
        ///methodValues[2]:保留的单位Id列表,用“,”隔开
        ///methodValues[3]:随机选取的数量
        ///methodValues[4]:中心点策略
        ///methodValues[5]:剔除单位的策略
        ///</param>
        ///<returns>战斗技能效果结果值</returns>
        ///<remarks>可能的对象:单体impact,单体edit(攻势),多体重叠edit</remarks>
        public static BattleEffectResult ApplyBattleEffect(BattleActionInstance instance, List<MobController> targets, List<string> methodValues)
        {
            var Range = LinqHelper.GetFloat(methodValues, 0);
            var campIndex = LinqHelper.GetInt(methodValues, 1, 1);
            var removeIds = LinqHelper.GetListInt(methodValues, 2, ",");
            var showCount = LinqHelper.GetInt(methodValues, 3);
            var effectCenterIndex = LinqHelper.GetInt(methodValues, 4);
            var excludeIndex = LinqHelper.GetInt(methodValues, 5);
            // List.Remove drops only the first match, so these two calls remove at most two 0
            // entries from the keep list.
            removeIds.Remove(0);
            removeIds.Remove(0);


            // Camp 2 returns the caster alone, before the caster null check and without any
            // distance test.
            if (campIndex == 2)
            {
                targets.Clear();
                targets.Add(instance.CasterUnit);
                return new BattleEffectResult();
            }

            if (instance.CasterUnit == null)
            {
                targets.Clear();
                return new BattleEffectResult();
            }

            // The configured range is halved, then widened by the RangePercent enhancement: 10
            // with a 20 percent bonus gives 5 × 1.2 = 6.
            Range *= 0.5f;
            var enhanceValue = DestinyAbilityEnhanceManager.GetValue(DestinyEnhanceType.RangePercent, instance);
            Range *= 1 + enhanceValue * 0.01f;


            var sele = new List<MobController>();
            if (campIndex == 3)
            {
                var cats = new List<FacadeCategoryEnum>() { FacadeCategoryEnum.Neutral, FacadeCategoryEnum.Neutral3 };
                sele = UnitContainer.Instance.GetTargetBySelectTargetCamp(SelectTargerCampEnum.Enemy, cats, cats);
            }
            else
            {
                sele = UnitContainer.Instance.GetTargetBySelectTargetCamp((SelectTargerCampEnum)campIndex, instance.CasterUnit.listFriendCategory, instance.CasterUnit.listTargetCategory, false);
                TargetHelper.TargetListFilter(sele);
            }

            var eles = sele.ToList();
            //只保留id在列表中的单位
            if (removeIds.Count > 0)
            {
                // The loop walks the copy eles, so removing from sele does not shift the indices
                // being visited.
                for (int i = 0; i < eles.Count; i++)
                {
                    if (!removeIds.Contains(eles[i].MobModel.mobID))
                        sele.Remove(eles[i]);
                }
            }

            MobController effectCenterMob = instance.CasterUnit;
            // Centre strategy 2 uses the first incoming target. A null first target ends with an
            // empty list, while an empty incoming list keeps the caster as the centre.
            if (effectCenterIndex == 2 && targets.Count > 0)
            {
                if (targets[0] == null)
                {
                    targets.Clear();
                    return new BattleEffectResult();
                }
                effectCenterMob = targets[0];
            }

            // Exclusions are computed from the incoming targets, so this must come before
            // targets.Clear.
            var excludes = TargetHelper.ExcludeTarget(instance, targets, excludeIndex);
            targets.Clear();
            var result = new List<MobController>();
            // Strategy 1 is applied after the exclusions; it replaces the centre with the status
            // owner when a status exists.
            if (effectCenterIndex == 1 && instance.Status != null)
            {
                effectCenterMob = instance.Status.Owner;
            }
            for (int i = 0; i < sele.Count; i++)
            {
                if (sele[i] == null)
                {
                    continue;
                }
                if (excludeIndex != 0 && excludes.Contains(sele[i]))
                {
                    continue;
                }

                // Both radii are subtracted, so centres 8 apart with radii 1 and 0.5 give a gap of
                // 6.5, which passes a range of 6.
                if (TargetHelper.GetDistanceInBoundaryY(effectCenterMob.transform.localPosition, sele[i].transform.localPosition) - sele[i].MobModel.radius - effectCenterMob.MobModel.radius >= Range)
                {
                    result.Add(sele[i]);
                }
            }
            //需要返回多个结果时,随机选取规定数量
            if (showCount > 0)
            {
                // Random picks without repetition; picking stops once no results remain.
                for (; showCount > 0; showCount--)
                {
                    if (result.Count == 0)
                        break;
                    var rd = MathHelper.GetRandom(0, result.Count - 1);
                    targets.Add(result[rd]);
                    result.RemoveAt(rd);
                }
            }
            else
                result.ForEach(a => targets.Add(a));
            TargetHelper.TurnToTarget(instance.CasterUnit, instance, targets);
            return new BattleEffectResult();
        }

    }
}
