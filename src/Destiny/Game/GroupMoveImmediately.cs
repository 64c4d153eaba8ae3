/*
 * Gathers the caster's living friendly units, records where each stood and gives them a status. It
 * then hides them, regroups them by row into a grid centred on the first target's position, and
 * shows them there. After holdTurn turns, or as soon as the game is in the story state, it puts
 * each surviving unit back at its recorded position, removes the status and destroys itself.
 * Execute runs these steps through a state field, one step per turn, and die stops all work once
 * disposal starts. dictMobToOriginalPos is the record that Back reads.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Destiny.Game
{
    //移动友方并给予无敌
    public class GroupMoveImmediately : BaseAbilityEffectMono
    {
        private const int statusID = 28;        //给予无敌状态的ID

        private int state;
        private bool die;
        private Vector3 destPos;
        private int holdTurn;
        private int curTurn;
        private Dictionary<MobController, Vector3> dictMobToOriginalPos;

        public override void init()
        {
            base.init();

            if (CheckUnit())
                return;

            dictMobToOriginalPos = new Dictionary<MobController, Vector3>();
            // Reads targets[0] without a check. Its position is captured once, so later movement
            // of that target does not shift the layout centre.
            destPos = targets[0].transform.position;
            state = 0;
            die = false;
            // Para1 is in seconds; 3 s at 10 turns per second holds for 30 turns.
            holdTurn = (int)(Para1 * TurnManager.TurnPerSeconds);
            curTurn = 0;
        }

        public override void Execute(int turn)
        {
            if (die)
                return;
            
            //剧情中无敌，结束后归还
            if (GameControl.Instance != null && GameControl.Instance.state == GameState.Story)
                state = 3;

            base.Execute(turn);

            // Because the story check runs before this switch each turn, a story can cut any phase
            // short and jump straight to restoring positions.
            switch (state)
            {
                case 0:
                    SelectTarget();
                    state = 1;
                    // With no living friends the object disposes right away, and die stops the
                    // next Execute before state 1 acts.
                    if (targets == null || targets.Count == 0)
                        this.Dispose();
                    break;
                case 1:
                    MoveToDest();
                    state = 2;
                    break;
                case 2:
                    ++curTurn;
                    if (curTurn >= holdTurn)
                        state = 3;
                    break;
                case 3:
                    Back();
                    Dispose();
                    break;
            }
        }

        private void Dispose()
        {
            Destroy(this.gameObject);
            die = true;
        }

        private void SelectTarget()
        {
            List<MobController> allMobs = UnitContainer.Instance.GetTargetBySelectTargetCamp(SelectTargerCampEnum.Friend, ActionInstance.CasterUnit.listFriendCategory,
                ActionInstance.CasterUnit.listTargetCategory, true);
            // targets is emptied and rebuilt from the friend selection, so from here on it holds
            // the moved units instead of the cast target.
            targets.Clear();
            allMobs.ForEach((MobController a) => 
            { 
                if (a != null && a.State != MobActionState.Die && a.State != MobActionState.Destroy)
                {
                    targets.Add(a);
                    // Dictionary.Add throws if the same unit appears twice in allMobs, so the
                    // selection must be free of duplicates. SelectTarget runs only once per
                    // object, in state 0.
                    dictMobToOriginalPos.Add(a, a.transform.position);      //记录原始位置
                }
            });

            //给予离开战场状态
            AddStatus.ApplyBattleEffect(ActionInstance, targets, new List<string>() { statusID.ToString(),"-1","1","0" });
        }

        private void MoveToDest()
        {
            //将友方怪物按行分组
            List<MobController> listFront = new List<MobController>();
            List<MobController> listMiddle = new List<MobController>();
            List<MobController> listBehind = new List<MobController>();
            // Units are deactivated while the layout is computed and turned back on once placed. A
            // unit whose Row matches none of the three cases stays inactive until Back.
            for(int i = 0, max = targets.Count; i< max; i++)
            {
                if (targets[i] == null || targets[i].State == MobActionState.Die || targets[i].State == MobActionState.Destroy)
                    continue;

                EffectFactory.CreateEffect(BattleEffectShowType.Effect, targets[i].transform.position, "Region1/Battle/Effect/new/C_M_61_1");

                switch(targets[i].MobSourceOriginal.Row)
                {
                    case RowMode.FrontRow:
                        listFront.Add(targets[i]);
                        break;
                    case RowMode.MiddleRow:
                        listMiddle.Add(targets[i]);
                        break;
                    case RowMode.BehindRow:
                        listBehind.Add(targets[i]);
                        break;
                }
                targets[i].gameObject.SetActive(false);
            }

            //按照行和列，设置列表坐标
            float height = 0;
            if (listFront.Count > 0)
                height = height + 3;
            if (listMiddle.Count > 0)
                height = height + 3;
            if (listBehind.Count > 0)
                height = height + 3;   
            // height centres the rows on destPos.z. Three filled rows give 3, so the rows sit at
            // +3, 0 and -3; two rows give 1.5, and one gives 0.
            height = (height - 3) * 0.5f;
            int curRow = 0;
            int step = 3;       //每行3个坐标
            // Columns are centred on destPos.x with a spacing of 3: three units give startLeftx
            // -3, placing them at -3, 0 and +3.
            float startLeftx = -((listFront.Count - 1) * 0.5f * step);
            for (int i = 0, max = listFront.Count; i < max; i++)
            {
                // Y is a fixed height, and each position goes through GetInBoundary before it is
                // applied.
                Vector3 pos = new Vector3(destPos.x + startLeftx + i * step, 0.08332156f, destPos.z + height - curRow * step);
                pos = UnitContainer.Instance.GetInBoundary(pos);
                listFront[i].transform.position = pos;
                listFront[i].gameObject.SetActive(true);
                // curRow advances only after a non-empty row, so an empty row leaves no gap in z.
                if(i == max - 1)
                    curRow++;
            }
            startLeftx = -((listMiddle.Count - 1) * 0.5f * step);
            for (int i = 0, max = listMiddle.Count; i < max; i++)
            {
                Vector3 pos = new Vector3(destPos.x + startLeftx + i * step, 0.08332156f, destPos.z + height - curRow * step);
                pos = UnitContainer.Instance.GetInBoundary(pos);
                listMiddle[i].transform.position = pos;
                listMiddle[i].gameObject.SetActive(true);
                if (i == max - 1)
                    curRow++;
            }
            startLeftx = -((listBehind.Count - 1) * 0.5f * step);
            for (int i = 0, max = listBehind.Count; i < max; i++)
            {
                Vector3 pos = new Vector3(destPos.x + startLeftx + i * step, 0.08332156f, destPos.z + height - curRow * step);
                pos = UnitContainer.Instance.GetInBoundary(pos);
                listBehind[i].transform.position = pos;
                listBehind[i].gameObject.SetActive(true);
            }
        }

        private void Back()
        {
            foreach (KeyValuePair<MobController, Vector3> kvp in dictMobToOriginalPos)
            {
                // Dead or destroyed units are skipped in each pass and are not returned to
                // targets, so the status is removed only from survivors.
                if (kvp.Key == null || kvp.Key.State == MobActionState.Die || kvp.Key.State == MobActionState.Destroy)
                    continue;
                EffectFactory.CreateEffect(BattleEffectShowType.Effect, kvp.Key.transform.position, "Region1/Battle/Effect/new/C_M_61_1");
                kvp.Key.gameObject.SetActive(false);
            }
            // targets is cleared here and refilled in the last pass with the survivors as they are
            // reactivated, for RemoveStatus.
            targets.Clear();

            //先还原位置，再显示，减少挤在一块儿卡的状态
            foreach (KeyValuePair<MobController, Vector3> kvp in dictMobToOriginalPos)
            {
                if (kvp.Key == null || kvp.Key.State == MobActionState.Die || kvp.Key.State == MobActionState.Destroy)
                    continue;
                kvp.Key.transform.position = kvp.Value;
            }

            foreach (KeyValuePair<MobController, Vector3> kvp in dictMobToOriginalPos)
            {
                if (kvp.Key == null || kvp.Key.State == MobActionState.Die || kvp.Key.State == MobActionState.Destroy)
                    continue;
                kvp.Key.gameObject.SetActive(true);
                targets.Add(kvp.Key);
            }

            //解除离开战场状态
            RemoveStatus.ApplyBattleEffect(ActionInstance, targets, new List<string>() { "0", statusID.ToString(),"0","0"});
        }
    }
}
