/*
 * Reduces the targets to the single unit carrying the most debuffs, counting both dispellable and
 * undispellable ones. Ties go to the earliest unit in the list, and when no unit has any debuff
 * the first target is kept.
 */
using System;
using System.Collections.Generic;

namespace Destiny.Game
{
    class SelectDebuffUnit
    {
        public static BattleEffectResult ApplyBattleEffect(BattleActionInstance instance, List<MobController> targets, List<string> methodValues)
        {
            // An empty list returns at once, since the fallback below reads targets[0].
            if (targets.Count == 0)
            {
                return new BattleEffectResult();
            }
            int maxDebuffNum = 0;
            MobController lastTarget = null;
            for (int i = 0; i < targets.Count; i++)
            {
                MobController mob = targets[i];
                int debuffNum = 0;
                for (int j = 0; j < mob.StatusList.Count; j++)
                {
                    if (mob.StatusList[j].Data.Type == BattleStatusType.Debuff ||
                        mob.StatusList[j].Data.Type == BattleStatusType.DebuffCantDispel)
                    {
                        debuffNum++;
                    }
                }
                // The strict comparison keeps the first leader. With counts 2, 3, 3 the second
                // unit wins, and with all zeros lastTarget stays null.
                if (debuffNum > maxDebuffNum)
                {
                    maxDebuffNum = debuffNum;
                    lastTarget = mob;
                }
            }
            if (lastTarget == null)
            {
                lastTarget = targets[0];
            }
            targets.Clear();
            targets.Add(lastTarget);
            TargetHelper.TargetListFilter(targets);
            TargetHelper.TurnToTarget(instance.CasterUnit, instance, targets);
            return new BattleEffectResult();
        }
    }
}
