/*
 * Replaces targets with camp units whose BasicRoleID, as a string, appears in a comma-separated
 * list. The result is trimmed to a count limit, the caster is turned toward it, and ResultMode
 * reports whether anything was found.
 */
using System.Collections.Generic;
using System.Linq;
using Destiny.Framework;

namespace Destiny.Game
{
    ///<summary>
    ///选择单位基本角色为(待机、防御、魔法/物理攻击、近战/远程等)
    ///</summary>
    public class SelectTargetsByBasicRole
    {
        ///<summary>
        ///战斗的技能处理器
        ///</summary>
        ///<param name="instance">技能行为实例</param>
        ///<param name="targets">需要对哪些单位作用技能</param>
        ///<param name="methodValues">methodValues[0]:（SelectTargeRangeEnum 分组）,methodValues[1]:选择单位数量(大于0有效), methodValues[2];选择的基本类型,mdethodValues[3]:是否向前选择</param>
        ///<returns>战斗技能效果结果值</returns>
        ///<remarks>可能的对象:单体impact,单体edit(攻势),多体重叠edit</remarks>
        public static BattleEffectResult ApplyBattleEffect(BattleActionInstance instance, List<MobController> targets, List<string> methodValues)
        {
            int selectIndex = LinqHelper.GetInt(methodValues, 0);
            int targetLimt = LinqHelper.GetInt(methodValues, 1);
            string basicRole = LinqHelper.GetString(methodValues, 2);
            var isBackUp =LinqHelper.GetBool(methodValues, 3);
            // Entries are compared as exact strings with no trimming, so "1,3" matches roles 1 and
            // 3 but "1, 3" does not match 3.
            string[] attrs = basicRole.Split(',');
            List<string> roles = attrs.ToList();

            // Parameter 3 is passed as the last argument of the camp query.
            List<MobController> sele = UnitContainer.Instance.GetTargetBySelectTargetCamp((SelectTargerCampEnum)selectIndex, instance.CasterUnit.listFriendCategory, instance.CasterUnit.listTargetCategory, isBackUp);
            targets.Clear();

            int length = sele.Count;
            for (int i = 0; i < length; i++)
            {
                if (roles.Contains(sele[i].MobModel.BasicRoleID.ToString()))
                {
                    targets.Add(sele[i]);
                }
            }
            // Filtering runs before the limit, so the limit counts only units that survive the
            // filter.
            TargetHelper.TargetListFilter(targets);
            // Keeps the first targetLimt units: with 5 matches and a limit of 2, indices 2 to 4
            // are removed.
            if (targetLimt > 0 && targets.Count >= targetLimt)
                targets.RemoveRange(targetLimt, targets.Count - targetLimt);
            if (targets.Count > 0)
            {
                // The caster turns at once toward the first match, after filtering.
                instance.CasterUnit.TurnImmediately(targets[0].transform.position - instance.CasterUnit.transform.position);
            }
            TargetHelper.TurnToTarget(instance.CasterUnit, instance, targets);
            var btr = new BattleEffectResult();
            //没有找到目标时走Right分支,否则走Left分支
            if (targets.Count == 0)
            {
                btr.ResultMode = BattleEffectResultMode.Right;
            }
            else
            {
                btr.ResultMode = BattleEffectResultMode.Left;
            }
            return btr;
        }
    }
}
