/*
 * Orders candidate units by distance from a reference unit and writes the first few into targets.
 * Candidates come from a camp query or from the incoming targets, and the reference is the caster
 * or the status owner. Distances are kept in a parallel list while units are insertion-sorted. The
 * reference unit is then skipped, targets is refilled up to the count and filtered, and the caster
 * is turned toward the result.
 */
using System.Collections.Generic;
using Destiny.Framework;

namespace Destiny.Game
{
    /// <summary>
    /// 选择离自身或者离目标最近的单位,最远的单位
    /// </summary>
    class SelectNearestTarget
    {
        ///<summary>
        ///选择离自身或者离目标最近的单位
        ///</summary>
        ///<param name="instance">战斗实例</param>
        ///<param name="targets">技能影响到的所有受控器</param>
        ///<param name="methodValues">methodValues[0]:要选择的阵营（参见“SelectTargeRangeEnum.分组”）, methodValues[1]要选择离谁最近的单位(1:自身召唤主人 0:自身), 
        ///methodValues[2]：选择单位的最大数量, methodValues[3]：为true时是选择最远,为false或者不存在参数4时选择最近，methodValues[4]为true时从targets里面选择</param>
        ///<returns>战斗效果结果值</returns>
        public static BattleEffectResult ApplyBattleEffect(BattleActionInstance instance, List<MobController> targets, List<string> methodValues)
        {
            var selectTargeRangeEnum = LinqHelper.GetInt(methodValues, 0);
            var convoyType = LinqHelper.GetInt(methodValues, 1);
            // selectCount defaults to 1. A value of 0 or below still yields one unit, because the
            // limit is checked after each add.
            var selectCount = LinqHelper.GetInt(methodValues, 2, 1);
            var ofFarthest = LinqHelper.GetBool(methodValues, 3, false);
            var isSons = LinqHelper.GetBool(methodValues, 4, false);

            List<MobController> sele;

            // 如果不从targets里面选择，那么就按阵营来选择
            
            if (!isSons)
            {
                sele = UnitContainer.Instance.GetTargetBySelectTargetCamp((SelectTargerCampEnum)selectTargeRangeEnum, instance.CasterUnit.listFriendCategory, instance.CasterUnit.listTargetCategory, false);
                TargetHelper.TargetListFilter(sele);
                if (sele.Count == 0)
                {
                    return new BattleEffectResult();
                }
            }
            else
            {
                // Here sele is the same list object as targets. The sorted units survive the later
                // targets.Clear because result holds its own references.
                sele = targets;
                TargetHelper.TargetListFilter(sele);
                if (sele.Count == 0)
                {
                    return new BattleEffectResult();
                }
            }

            var convoyTarget = instance.CasterUnit;
            if (convoyType == 1)
            {
                // Convoy type 1 needs instance.Status to be set, since its Owner becomes the
                // reference point.
                convoyTarget = instance.Status.Owner;
            }

            var result = new List<MobController>();
            var scale = new List<float>();
            result.Add(sele[0]);
            scale.Add(TargetHelper.GetDistanceInBoundaryY(convoyTarget.transform.localPosition, sele[0].transform.localPosition));
            int num = 0;
            // Insertion sort: each unit goes before the first entry that is farther away (or
            // nearer, when ofFarthest), otherwise it is appended, so ties keep the earlier unit
            // first. For example, distances 5, 2, 8 give [5], then [2,5], then [2,5,8].
            for (int i = 1; i < sele.Count; i++)
            {
                num = 0;
                float dis = TargetHelper.GetDistanceInBoundaryY(convoyTarget.transform.localPosition, sele[i].transform.localPosition);
                for (int j = 0; j < result.Count; j++)
                {
                    if (!ofFarthest && scale[j] > dis)
                    {
                        result.Insert(j, sele[i]);
                        scale.Insert(j, dis);
                        num = -1;
                        break;
                    }
                    else if (ofFarthest && scale[j] < dis)
                    {
                        result.Insert(j, sele[i]);
                        scale.Insert(j, dis);
                        num = -1;
                        break;
                    }
                    else
                    {
                        num++;
                    }
                }

                // num ends at -1 after an insert and at result.Count when no slot was found, so
                // only the second case appends.
                if (num >= 0)
                {
                    result.Add(sele[i]);
                    scale.Add(dis);
                }
            }
            targets.Clear();
            int count = result.Count;
            for (int i = 0; i < count; i++)
            {
                // Skips the reference unit by matching GameObject names, so any other unit with
                // the same name is skipped too.
                if (result[i].name == convoyTarget.name)
                {
                    continue;
                }
                targets.Add(result[i]);
                if (targets.Count >= selectCount)
                {
                    break;
                }
            }
            TargetHelper.TargetListFilter(targets);
            TargetHelper.TurnToTarget(instance.CasterUnit, instance, targets);
            return new BattleEffectResult();
        }
    }
}
