/*
 * Replaces targets with every summon that UnitContainer reports for the caster's gamer id and mob
 * id; the incoming targets and methodValues are not read.
 */
using System.Collections.Generic;
using Destiny.Framework;

namespace Destiny.Game
{
    /// <summary>
    /// 选取召唤物
    /// </summary>
    class SelectSummonUnit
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
            MobController mob = instance.CasterUnit;
            targets.Clear();
            // The caster must be non-null, since its GamerID and mobID are read directly.
            targets.AddRange(UnitContainer.Instance.GetAllSummonUnitByGamerID(mob.GamerID, mob.MobModel.mobID));
            return new BattleEffectResult();
        }
    }
}
