/*
 * Temporarily replaces the caster with spawned units. On the first turn it puts two statuses on
 * the caster, hides its model and hands targets to CreateUnit; it then waits until holdTurn turns
 * pass or every entry of targets is gone. On finish it kills the remaining entries, shows the
 * caster again, heals it in proportion to how many entries were left, and removes the statuses it
 * added. A state field driven from Execute sequences these steps, and dying blocks further work
 * once destruction starts.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 伪装
/// </summary>
namespace Destiny.Game
{
    public class FenLie : BaseAbilityEffectMono
    {
        private Transform myTransform;
        private List<BattleStatus> listStatus;
        private int state;      //状态，0为开始，1为进行中
        private int curTurn;        //当前回合
        private int holdTurn;       //持续回合
        private bool dying;

        public override void init()
        {
            base.init();

            if (CheckUnit())
                return;

            myTransform = transform;
            if (targets == null || targets.Count == 0 || targets[0] == null)
                myTransform.position = ActionInstance.CasterUnit.transform.position;
            else
                myTransform.position = targets[0].transform.position;
            state = 0;
            // Para3 is in seconds, and FloorToInt drops partial turns: 1.55 s at 10 turns per
            // second gives 15 turns.
            holdTurn = Mathf.FloorToInt(Para3 * TurnManager.TurnPerSeconds);
            listStatus = new List<BattleStatus>();
        }

        public override void Execute(int turn)
        {
            base.Execute(turn);

            SwitchState();
        }

        private void SwitchState()
        {
            if (dying)
                return;

            //没有施法者了，一般是死了
            if (ActionInstance.CasterUnit == null || ActionInstance.CasterUnit.State == MobActionState.Die || ActionInstance.CasterUnit.State == MobActionState.Destroy)
            {
                // When the caster dies or is destroyed, the object is disposed directly and
                // FinishAbility is skipped. The spawned units are then not killed here, the model
                // is not shown and the statuses are not removed.
                Dispose();
                return;
            }

            switch (state)
            {
                case 0:         //开始阶段
                    // Runs once on the first turn; listStatus must be filled here for RemoveStatus
                    // to undo the statuses at the end.
                    AddStatus();
                    HideMob();
                    CreateMonster();
                    state = 1;
                    curTurn = 0;
                    break;
                case 1:         //持续阶段
                    // The increment happens before the comparison, so with holdTurn 15 the switch
                    // to state 2 comes on the 15th turn after start. FinishAbility then runs on
                    // the following Execute.
                    ++curTurn;
                    if (curTurn >= holdTurn)
                        state = 2;
                    else
                        CheckMonster();
                    break;
                case 2:         //终止阶段
                    FinishAbility();
                    Dispose();
                    // -1 matches no case, so only dying and the pending destruction stop later
                    // turns.
                    state = -1;
                    break;
            }
        }

        private void AddStatus()
        {
            int abilityID = 0;
            int stoneID = 0;
            // The status damage and level come from ActionInstance.Status; without it, no damage
            // and the cast ability's level.
            BattleDamage damage = null;
            int level = 0;
            if (ActionInstance.Status != null)
            {
                abilityID = ActionInstance.Status.AbilityID;
                stoneID = ActionInstance.Status.StoneID;
                damage = ActionInstance.Status.Damage;
                level = ActionInstance.Status.Level;
            }
            else if (ActionInstance.CastAbility != null)
            {
                abilityID = ActionInstance.CastAbility.AbilityID;
                stoneID = ActionInstance.CastAbility.StoneID;
                level = ActionInstance.CastAbility.Level;
            }

            // Both statuses are applied by the caster to itself. Whatever
            // BattleStatusHelper.AddStatus returns is stored, and RemoveStatus skips null entries.
            BattleStatus status = StatusFactory.CreateStatus(8, 0, damage, ActionInstance, ActionInstance.CasterUnit, 1, 0, abilityID,
                stoneID, level);
            status = BattleStatusHelper.AddStatus(ActionInstance, ActionInstance.CasterUnit, ActionInstance.CasterUnit, status, status.Duration);
            listStatus.Add(status);
            status = StatusFactory.CreateStatus(117, 0, damage, ActionInstance, ActionInstance.CasterUnit, 1, 0, abilityID,
                stoneID, level);
            status = BattleStatusHelper.AddStatus(ActionInstance, ActionInstance.CasterUnit, ActionInstance.CasterUnit, status, status.Duration);
            listStatus.Add(status);
        }

        private void RemoveStatus()
        {
            if (listStatus != null)
            {
                for (int i = listStatus.Count, max = 0; max < i; max++)
                {
                    if (listStatus[max] != null)
                        BattleStatusHelper.RemoveStatus(ActionInstance.CasterUnit, listStatus[max].StatusID);
                }
            }
        }

        private void HideMob()
        {
            ActionInstance.CasterUnit.HideModel();
        }

        private void CreateMonster()
        {
            // CreateUnit receives targets, and CheckMonster and FinishAbility later treat the
            // entries of this same list as the spawned units.
            CreateUnit.ApplyBattleEffect(ActionInstance, targets, new List<string>() { Para1.ToString(), "shuiyuansu", Para2.ToString(), "8", "0", "10", "3" });
            PlayEffectAtTargets.ApplyBattleEffect(ActionInstance, targets, new List<string>() { "Region1/Battle/Effect/new/C_E_30", "1", "0", "0", "1" });
        }

        private void CheckMonster()
        {
            // An empty or missing list ends the hold phase at once.
            if (targets == null || targets.Count == 0)
            {
                state = 2;
                return;
            }

            int count = 0;      //要召唤的怪物的总个数
            int died = 0;
            count = targets.Count;
            for (int i = 0; i < count; i++)
            {
                if (targets[i] == null || targets[i].State == MobActionState.Die || targets[i].State == MobActionState.Destroy)
                    died++;
            }

            // Null entries count as dead, so a list holding only null or dead units ends the hold
            // phase; for example, 2 gone out of 2 sets state 2.
            if (died >= count)
                state = 2;
        }

        private void FinishAbility()
        {
            int mobCount = 0;
            if (targets != null)
            {
                // Index max runs from 0 to Count - 1. Every non-null entry is counted and killed,
                // including units already in the Die state, so mobCount counts list entries rather
                // than living units.
                for (int i = targets.Count, max = 0; max < i; max++)
                {
                    if (targets[max] == null)
                        continue;
                    mobCount++;
                    targets[max].Die(true, true);
                }
            }

            ShowMob();

            if (mobCount > 0)
            {
                // The heal scales with that count: 3 entries and a Para4 of 50 heal 150. targets
                // is then emptied and refilled with only the caster, so HealHP applies to it
                // alone.
                float healHp = mobCount * Para4;
                targets.Clear();
                targets.Add(ActionInstance.CasterUnit);
                HealHP.ApplyBattleEffect(ActionInstance, targets, new List<string>() { healHp.ToString(), "0", "2", "100", "1", "1" });
            }

            RemoveStatus();
        }

        private void ShowMob()
        {
            ActionInstance.CasterUnit.ShowModel();
        }

        private void Dispose()
        {
            // Unity destroys the object at the end of the frame, so dying is what stops
            // SwitchState from running again before then.
            Destroy(this.gameObject);
            dying = true;
        }
    }
}
