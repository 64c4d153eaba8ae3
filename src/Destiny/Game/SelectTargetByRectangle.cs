/*
 * Replaces targets with camp units that fall inside a strip along an axis. The axis starts at the
 * caster or the status owner and points to the first incoming target. In mode 1 it instead runs
 * along the world z axis from the caster, with its direction set by the caster's category. Each
 * unit's sideways offset from the axis, minus its radius, must stay within half the configured
 * width. When a length is given, its offset along the axis must stay within that length as well.
 */
using System.Collections.Generic;
using Destiny.Framework;
using UnityEngine;

namespace Destiny.Game
{
    /// <summary>
    /// 行为器,矩形选取
    /// </summary>
    public class SelectTargetByRectangle
    {
        /// <summary>
        /// 战斗的技能处理器
        /// </summary>
        /// <param name="instance">技能行为实例</param>
        /// <param name="targets">需要对哪些单位作用技能</param>
        /// <param name="methodValues">methodValues[0]:矩形的宽度,methodValues[1]:（SelectTargeRangeEnum 分组）</param>
        /// <returns>战斗技能效果结果值</returns>
        /// <remarks>可能的对象:单体impact,单体edit(攻势),多体重叠edit</remarks>
        public static BattleEffectResult ApplyBattleEffect(BattleActionInstance instance, List<MobController> targets, List<string> methodValues)
        {
            float width = LinqHelper.GetFloat(methodValues, 0, 1);
            int selectTargeRangeEnum = LinqHelper.GetInt(methodValues, 1, 1);
            int targetLimt = LinqHelper.GetInt(methodValues, 2);
            //施法者作为锚点时策略系数
            int centerIndex = LinqHelper.GetInt(methodValues, 3);
            float height = LinqHelper.GetFloat(methodValues, 4);

            if (instance.CasterUnit == null)
                return new BattleEffectResult();
            if (targets == null)
                targets = new List<MobController>();
            // The width is halved into a distance on each side of the axis, then widened by the
            // enhancement: 4 with no bonus gives 2.
            width *= 0.5f;

            var enhanceValue = DestinyAbilityEnhanceManager.GetValue(DestinyEnhanceType.RangePercent, instance);
            width *= 1 + enhanceValue * 0.01f;
            //选取敌我双方单位

            List<MobController> sele = UnitContainer.Instance.GetTargetBySelectTargetCamp((SelectTargerCampEnum)selectTargeRangeEnum, instance.CasterUnit.listFriendCategory, instance.CasterUnit.listTargetCategory, false);
            TargetHelper.TargetListFilter(sele);

            Transform sectorCenter = null;
            var sectorCenterPos = Vector3.zero;

            switch (centerIndex)
            {
                case 0:
                case 2:
                    // Modes 0 and 2 need a first incoming target to aim at, and return without
                    // changing targets when it is missing. Mode 2 also reads
                    // instance.Status.Owner.
                    if (targets.Count == 0 || targets[0] == null)
                    {
                        return new BattleEffectResult();
                    }
                    sectorCenterPos = targets[0].transform.position;
                    if (centerIndex == 0)
                    {
                        sectorCenter = instance.CasterUnit.transform;
                    }
                    else if (centerIndex == 2)
                    {
                        sectorCenter = instance.Status.Owner.transform;
                    }
                    break;
                case 1:
                    //这里只能为小怪防御塔
                    if (instance.CasterUnit.Category == FacadeCategoryEnum.Enemy)
                    {
                        // Adding (0,0,-1) subtracts 1 on z. The enemy branch therefore puts the axis
                        // along -z from the caster.
                        sectorCenterPos = instance.CasterUnit.transform.position + new Vector3(0, 0, -1f);
                    }
                    else
                    {
                        sectorCenterPos = instance.CasterUnit.transform.position + new Vector3(0, 0, 1f);
                    }
                    sectorCenter = instance.CasterUnit.transform;
                    break;
            }

            targets.Clear();
            float ray = 0;
            float angle = 0;
            float distance = 0;
            float rectWideth = 0;
            float rectLength = 0;

            int length = sele.Count;
            for (int i = 0; i < length; i++)
            {
                if (sele[i] == null)
                    continue;
                // A targetLimt of 0 or below means no limit; once the limit is reached, the
                // remaining units are skipped.
                if (targets.Count >= targetLimt && targetLimt > 0)
                    continue;
                angle = TargetHelper.GetAngleInBoundaryY(sectorCenterPos - sectorCenter.position, sele[i].transform.position - sectorCenter.position);
                // 0.01745329 is π/180. The product is passed to Mathf.Sin and Mathf.Cos, which
                // take radians.
                ray = 0.01745329F * angle;
                distance = TargetHelper.GetDistanceInBoundaryY(sele[i].transform.position, sectorCenter.position);


                // Sideways offset: a unit 5 away at 30 degrees gives 0.5 × 5 = 2.5, and minus
                // radius 0.5 that leaves 2, which fits a half-width of 2.
                rectWideth = Mathf.Sin(ray) * distance;
                rectWideth -= sele[i].MobModel.radius;
                if (rectWideth > width)
                    continue;

                if (height > 0)
                {
                    // Length along the axis is tested only when height is above 0, with the unit's
                    // radius subtracted the same way.
                    rectLength = Mathf.Cos(ray) * distance;
                    rectLength -= sele[i].MobModel.radius;
                    if (rectLength > height)
                        continue;
                }
                targets.Add(sele[i]);
            }
            return new BattleEffectResult();
        }
    }
}
