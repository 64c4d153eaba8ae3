/*
 * Replaces targets with camp units that carry, or lack, a given status id, up to a count limit,
 * then turns the caster toward them. Camp 3 selects neutral units; other values go through the
 * caster's friendly and target categories.
 */
using System.Collections.Generic;
using Destiny.Framework;

namespace Destiny.Game
{
    ///<summary>
    ///选择目标集合中具有（或者不具有）指定status的单位
    ///</summary>
    class SelectUnitByStatus
    {
        ///<summary>
        ///战斗的技能处理器
        ///</summary>
        ///<param name="instance">技能行为实例</param>
        ///<param name="targets">需要对哪些单位作用技能</param>
        ///<param name="methodValues">methodValues[0]:要选择含有的或者不含有的status的StatesID, methodValues[1]:含有或者不含有status（为false时为不含有）
        /// methodValues[2]:选择数量限制
        /// methodValues[3]:选择阵营，为3时选择中立单位
        ///</param>
        ///<returns>战斗技能效果结果值</returns>
        ///<remarks>可能的对象:单体impact,单体edit(攻势),多体重叠edit</remarks>
        public static BattleEffectResult ApplyBattleEffect(BattleActionInstance instance, List<MobController> targets, List<string> methodValues)
        {
            var statesID = LinqHelper.GetInt(methodValues, 0);
            var ifBelong = LinqHelper.GetBool(methodValues, 1);
            // The count limit and the camp both default to 1, and a limit of 0 or below means no
            // limit.
            var selectTarNum = LinqHelper.GetInt(methodValues, 2, 1);
            var selectTarIndex = LinqHelper.GetInt(methodValues, 3, 1);

            targets.Clear();

            List<MobController> sele;
            if (selectTarIndex == 3)
            {
                var cats = new List<FacadeCategoryEnum>() { FacadeCategoryEnum.Neutral, FacadeCategoryEnum.Neutral3 };
                sele = UnitContainer.Instance.GetTargetBySelectTargetCamp(SelectTargerCampEnum.Enemy, cats, cats);
            }
            else
            {
                sele = UnitContainer.Instance.GetTargetBySelectTargetCamp((SelectTargerCampEnum)selectTarIndex, instance.CasterUnit.listFriendCategory, instance.CasterUnit.listTargetCategory, false);
            }

            if (sele == null)
                return new BattleEffectResult();
            TargetHelper.TargetListFilter(sele);
            int length = sele.Count;
            for (int i = 0; i < length; i++)
            {
                if (sele[i] == null)
                {
                    continue;
                }
                // The limit is checked before each unit, so at most selectTarNum units are added.
                if (selectTarNum > 0 && targets.Count >= selectTarNum)
                    break;
                int notMatchCount = 0;
                for (int j = 0; j < sele[i].StatusList.Count; j++)
                {
                    // In has-mode, the unit is added once, at its first matching status.
                    if (ifBelong)
                    {
                        if (sele[i].StatusList[j].StatusID == statesID)
                        {
                            targets.Add(sele[i]);
                            break;
                        }
                    }
                    else
                    {
                        // Lacks-mode counts non-matching statuses and stops at the first match, so
                        // the count equals the list length only when no status matches. A unit
                        // with no statuses gives 0 = 0 and qualifies. For example, statuses [4, 9]
                        // while excluding 9 stop at 1 of 2, so that unit is left out.
                        if (sele[i].StatusList[j].StatusID != statesID)
                        {
                            notMatchCount++;
                        }
                        else
                            break;
                    }
                }

                if (!ifBelong && notMatchCount == sele[i].StatusList.Count)
                {
                    targets.Add(sele[i]);
                }
            }
            TargetHelper.TurnToTarget(instance.CasterUnit, instance, targets);
            return new BattleEffectResult();
        }
    }
}
