/*
 * Replaces targets with a single unit. When the action comes from a status, methodValues[0] equal
 * to 1 picks the status caster and any other value picks the status owner; otherwise the action's
 * caster is chosen.
 */
namespace Destiny.Game
{
    /// <summary>
    /// 技能行为效果器,指选择自身为目标
    /// </summary>
    public class SelectSelf
    {
        /// <summary>
        /// 战斗的技能处理器
        /// </summary>
        /// <param name="instance">技能行为实例</param>
        /// <param name="targets">需要对哪些单位作用技能</param>
        /// <param name="methodValues">methodValues[0]:是否选择召唤主,1选择召唤主,0选择自己</param>
        /// <returns>战斗技能效果结果值</returns>
        /// <remarks>可能的对象:单体impact,单体edit(攻势),多体重叠edit</remarks>
        public static BattleEffectResult ApplyBattleEffect(BattleActionInstance instance, System.Collections.Generic.List<MobController> targets, System.Collections.Generic.List<string> methodValues)
        {
            var selectWhoat = Destiny.Framework.LinqHelper.GetInt(methodValues, 0);
            targets.Clear();

            // The parameter is ignored when there is no status.
            if (instance.Status != null)
            {
                if (selectWhoat == 1)
                    targets.Add(instance.Status.CasterUnit);
                else
                    targets.Add(instance.Status.Owner);
            }
            else
                targets.Add(instance.CasterUnit);
            return new BattleEffectResult();
        }


    }
}
