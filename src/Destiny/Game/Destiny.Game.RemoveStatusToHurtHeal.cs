/*
 * Strips Buff-type statuses from every target and, when Para2 is positive, Debuff-type statuses
 * from the caster. It then damages the targets and heals the caster, both in proportion to the
 * number of statuses removed. init only validates the target list; all the work happens once in
 * Start, and then the object destroys itself.
 */
namespace Destiny.Game
{
    using UnityEngine;
    using System.Collections.Generic;

    public class RemoveStatusToHurtHeal : BaseAbilityEffectMono
    {
        public RemoveStatusToHurtHeal()
            : base()
        {
        }

        public override void init()
        {
            base.init();

            if (CheckUnit())
            {
                return;
            }

            // Dispose here leaves Start running in the same frame on the emptied object, so Start
            // checks targets again before reading them.
            if (this.targets == null || this.targets.Count == 0 || this.targets[0] == null)
            {
                this.Dispose();
                return;
            }
        }

        private void Start()
        {
            if (this.targets == null || this.targets.Count == 0 || this.targets[0] == null)
            {
                return;
            }

            int count = 0;
            int length = this.targets.Count;

            for (int i = 0; i < length; i++)
            {
                if (this.targets[i] == null)
                {
                    continue;
                }

                // Walks each list from the end, so if RemoveStatus takes the entry out of
                // StatusList, the indexes still to visit do not shift.
                for (int j = this.targets[i].StatusList.Count - 1; j >= 0; j--)
                {
                    if (this.targets[i].StatusList[j].Data.Type == BattleStatusType.Buff)
                    {
                        BattleStatusHelper.RemoveStatus(this.targets[i], this.targets[i].StatusList[j]);
                        count++;
                    }
                }
            }

            // Debuffs removed from the caster add to the same count that scales both the damage
            // and the heal.
            if (this.Para2 > 0)
            {
                for (int i = ActionInstance.CasterUnit.StatusList.Count - 1; i >= 0; i--)
                {
                    if (ActionInstance.CasterUnit.StatusList[i].Data.Type == BattleStatusType.Debuff)
                    {
                        BattleStatusHelper.RemoveStatus(ActionInstance.CasterUnit, ActionInstance.CasterUnit.StatusList[i]);
                        count++;
                    }
                }
            }

            // Para1 is cast to int before multiplying, so Para1 = 2.7 with 3 removals gives 2 * 3
            // = 6. Damage is sent even when count is 0, with an amount of "0".
            ApplyDamage.ApplyBattleEffect(ActionInstance, targets, new List<string>() { "9", ((int)this.Para1 * count).ToString() });

            if (this.Para2 > 0)
            {
                // Para2 is truncated the same way, so Para2 = 0.5 strips the caster's debuffs but
                // heals 0 * count = 0.
                HealHP.ApplyBattleEffect(ActionInstance, new List<MobController>() { ActionInstance.CasterUnit }, new List<string>() { string.Empty, ((int)this.Para2 * count).ToString() });
            }

            this.Dispose();
        }

        private void Dispose()
        {
            GameObject.Destroy(this.gameObject);
        }
    }
}
