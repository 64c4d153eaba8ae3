/*
 * Replaces a summoned unit in targets with its owner. The first incoming target is read and the
 * list cleared, then the owner is searched for among units in the summon's friendly categories by
 * matching both gamer id and mob id. Only the first match is kept. An OwnerMobID of 0, or an
 * empty, null or null-first input, leaves targets empty.
 */
using System.Collections.Generic;

namespace Destiny.Game
{
    /// <summary>
    /// 用目标选择召唤此目标单位的所有者
    /// </summary>
    class SelectOwner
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
            if(targets == null ||targets.Count == 0 || targets[0] == null)
            {
                if (targets != null)
                    targets.Clear();
                return new BattleEffectResult();
            }

            MobController summonMonster = targets[0];

            targets.Clear();
            // An OwnerMobID of 0 is treated as having no owner, so the cleared list is returned.
            if (summonMonster.OwnerMobID == 0)
            {
                return new BattleEffectResult();
            }
            List<BaseController> units = UnitContainer.Instance.GetControllerFromCategorys(summonMonster.listFriendCategory);
            for (int i = 0, iMax = units.Count; i < iMax; i++)
            {
                if (units[i] == null)
                {
                    continue;
                }
                // Null entries and entries that are not a MobController are both skipped.
                MobController mob = units[i] as MobController;
                if(mob == null)
                {
                    continue;
                }
                if (mob.GamerID == summonMonster.OwnerGamerID && mob.MobModel.mobID == summonMonster.OwnerMobID)
                {
                    targets.Add(mob);
                    break;
                }
            }
            return new BattleEffectResult();
        }
    }
}
