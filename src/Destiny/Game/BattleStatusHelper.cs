using System.Collections.Generic;

namespace Destiny.Game
{
    /// <summary>
    /// Puts statuses on units and takes them off, running their lifecycle chains.
    /// </summary>
    public static class BattleStatusHelper
    {
        /// <summary>
        /// Puts the status on the target for duration turns. A status the target has already
        /// gains a stack (up to its maximum) and starts its time again; that one is returned.
        /// </summary>
        public static BattleStatus AddStatus(BattleActionInstance instance, MobController caster, MobController target, BattleStatus status, int duration)
        {
            BattleStatus existing = target.StatusList.Find(item => item.StatusID == status.StatusID);
            if (existing != null)
            {
                if (existing.MaxStackNumber <= 0 || existing.StackNumber < existing.MaxStackNumber) existing.StackNumber++;
                existing.Duration = duration;
                existing.InitialDuration = GameControl.Instance.CoreExecutor.GetTurn();
                return existing;
            }
            status.Owner = target;
            status.CasterUnit = caster;
            if (caster != null) status.Category = caster.Category;
            status.Duration = duration;
            status.InitialDuration = GameControl.Instance.CoreExecutor.GetTurn();
            if (status.StackNumber <= 0) status.StackNumber = 1;
            target.StatusList.Add(status);
            status.TriggerForInstance(BattleTriggerType.StatusAcquired, caster, instance == null ? new BattleActionInstance() : instance.Clone(), new List<MobController> { target });
            return status;
        }

        /// <summary>
        /// Takes the status off the unit (dispelled).
        /// </summary>
        public static void RemoveStatus(MobController mob, BattleStatus status)
        {
            if (!mob.StatusList.Remove(status)) return;
            Finish(mob, status, BattleTriggerType.StatusDispelled);
        }

        /// <summary>
        /// Takes stackCount stacks (0: all) of the status off the unit; it ends when none is left,
        /// removed by a halo or else dispelled.
        /// </summary>
        public static void RemoveStatus(MobController mob, int statusID, int stackCount = 0, bool byHalo = false)
        {
            BattleStatus status = mob.StatusList.Find(item => item.StatusID == statusID);
            if (status == null) return;
            if (stackCount > 0 && stackCount < status.StackNumber)
            {
                status.StackNumber -= stackCount;
                return;
            }
            mob.StatusList.Remove(status);
            Finish(mob, status, byHalo ? BattleTriggerType.StatusRemoved : BattleTriggerType.StatusDispelled);
        }

        private static void Finish(MobController mob, BattleStatus status, BattleTriggerType type)
        {
            List<MobController> targets = new List<MobController> { mob };
            status.TriggerForInstance(type, status.CasterUnit, new BattleActionInstance(), targets);
            status.TriggerForInstance(BattleTriggerType.StatusExpired, status.CasterUnit, new BattleActionInstance(), targets);
            for (int i = 0; i < status.ListEffect.Count; i++)
            {
                if (status.ListEffect[i] != null) UnityEngine.Object.Destroy(status.ListEffect[i]);
            }
            status.ListEffect.Clear();
        }
    }
}
