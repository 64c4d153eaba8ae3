/*
 * Replaces targets with camp units that lie within a cone in front of, or behind, the caster or
 * the status owner. The reach defaults to the centre unit's attack range, is widened by the
 * RangePercent enhancement and is compared with the centre distance, both radii added. The angle
 * is checked against half the configured spread. The first incoming target, or the action's first
 * target, can be left out, and a count limit stops the scan early.
 */
using System.Collections.Generic;
using Destiny.Framework;
using UnityEngine;

namespace Destiny.Game
{
    /// <summary>
    /// 锥形选择怪物,如果target有数据,会剔除
    /// </summary>
    public class SelectTargetByConeAngle
    {
        /// <summary>
        /// 战斗的技能处理器
        /// </summary>
        /// <param name="instance">技能行为实例</param>
        /// <param name="targets">需要对哪些单位作用技能</param>
        /// <param name="methodValues">methodValues[0]:角度，methodValues[1]:（SelectTargeRangeEnum 分组），
        /// methodValues[2]:选择的单位数量限制，methodValues[3]:目标与中心点的距离限制，为0时用攻击距离
        /// methodValues[4]:选择目标的中心点(0:自身,1:目标),methodValues[5]:是否选中减去target,methodValues[6]:选择方向(0:（自身或塔朝向）1:向反向选择)</param>
        /// <returns>战斗技能效果结果值</returns>
        /// <remarks>可能的对象:单体impact,单体edit(攻势),多体重叠edit</remarks>
        public static BattleEffectResult ApplyBattleEffect(BattleActionInstance instance, List<MobController> targets, List<string> methodValues)
        {
            // This is the full cone spread. It is halved before the test, so the default 120
            // allows 60 on each side of the facing direction.
            var range = LinqHelper.GetFloat(methodValues, 0, 120);
            var selectTargeRangeEnum = LinqHelper.GetInt(methodValues, 1, 1);
            var choseMaxCount = LinqHelper.GetInt(methodValues, 2);
            var distanceRange = LinqHelper.GetFloat(methodValues, 3);
            var highlightingCenter = LinqHelper.GetInt(methodValues, 4);
            var needRemoveTarget = LinqHelper.GetBool(methodValues, 5);
            var selecetDir = LinqHelper.GetInt(methodValues, 6);


            var sele = UnitContainer.Instance.GetTargetBySelectTargetCamp((SelectTargerCampEnum)selectTargeRangeEnum, instance.CasterUnit.listFriendCategory, instance.CasterUnit.listTargetCategory, false);
            TargetHelper.TargetListFilter(sele);

            var eleCount = sele.Count;
            Transform faceTarget = null;
            float selectCenterMoveForward = 0;
            if (highlightingCenter == 0)
            {
                faceTarget = instance.CasterUnit.transform;
                selectCenterMoveForward = instance.CasterUnit.MobModel.radius;
                if (distanceRange == 0)
                {
                    // AttackRange is scaled by 0.01, so an attribute of 350 gives 3.5.
                    distanceRange = instance.CasterUnit.MobModel.GetAttribute(AttributeType.AttackRange) * 0.01f;
                }
            }
            else
            {
                // Without a status owner, faceTarget stays null and the incoming targets pass
                // through unchanged.
                if (instance.Status != null && instance.Status.Owner != null)
                {
                    faceTarget = instance.Status.Owner.transform;
                    selectCenterMoveForward = instance.Status.Owner.MobModel.radius;
                    if (distanceRange == 0)
                    {
                        distanceRange = instance.Status.Owner.MobModel.GetAttribute(AttributeType.AttackRange) * 0.01f;
                    }
                }
            }
            if (faceTarget != null)
            {
                MobController highinghtMob = null;
                // The unit to leave out is read here, before targets is cleared further down.
                if (targets.Count > 0)
                {
                    highinghtMob = targets[0];
                }
                else
                {
                    if (instance.TargetList.Count > 0)
                    {
                        highinghtMob = instance.TargetList[0];
                    }
                }

                var enhanceValue = DestinyAbilityEnhanceManager.GetValue(DestinyEnhanceType.RangePercent, instance);
                // For example, 3.5 with a 10 percent bonus becomes 3.85.
                distanceRange *= 1 + enhanceValue * 0.01f;

                Vector3 centerdir = faceTarget.forward;
                if (selecetDir == 1)
                {
                    centerdir = -faceTarget.forward;
                }
                
                targets.Clear();
                range *= 0.5f;
                for (int i = 0; i < eleCount; i++)
                {
                    // Reach includes both radii: with reach 3.85, candidate radius 0.5 and centre
                    // radius 1, centres up to 5.35 apart pass.
                    if (TargetHelper.GetDistanceInBoundaryY(faceTarget.position, sele[i].transform.position) > distanceRange + sele[i].MobModel.radius + selectCenterMoveForward)
                        continue;
                    if (TargetHelper.GetAngleInBoundaryY(centerdir, sele[i].transform.position - faceTarget.position) > range)
                        continue;
                    if (needRemoveTarget && sele[i] == highinghtMob)
                        continue;
                    targets.Add(sele[i]);
                    // A choseMaxCount of 0 or below means no limit.
                    if (choseMaxCount > 0 && choseMaxCount <= targets.Count)
                        break;
                }
            }
            TargetHelper.TurnToTarget(instance.CasterUnit, instance, targets);
            return new BattleEffectResult();
        }
    }
}
