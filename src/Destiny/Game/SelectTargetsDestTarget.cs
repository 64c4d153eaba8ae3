/*
 * Replaces targets with the controller of the first incoming target's destTarget, or leaves it
 * empty when that unit has none. Null or empty input returns unchanged, and any other incoming
 * targets are ignored.
 */
using System.Collections.Generic;

namespace Destiny.Game
{
    /// <summary>
    /// 选取目标的终点单位
    /// </summary>
    class SelectTargetsDestTarget
    {
        /// <summary>
        /// 战斗的技能处理器
        /// </summary>
        /// <param name="instance">技能行为实例</param>
        /// <param name="targets">需要对哪些单位作用技能</param>
        /// <param name="methodValues">未使用</param>
        /// <returns>战斗技能效果结果值</returns>
        /// <remarks>可能的对象:单体impact,单体edit(攻势),多体重叠edit</remarks>
        public static BattleEffectResult ApplyBattleEffect(BattleActionInstance instance, List<MobController> targets, List<string> methodValues)
        {
            if(targets == null || targets.Count == 0)
            {
                return new BattleEffectResult();
            }

            var mob = targets[0].destTarget;

            targets.Clear();
            if (mob != null)
            {
                // destTarget is converted into a MobController through BattleHelper before it is
                // added.
                targets.Add(BattleHelper.GetMobController(mob));
            }
            return new BattleEffectResult();
        }
    }
}
