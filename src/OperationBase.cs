/*
 * Base for an operation that gathers DRAG events into a compact list of press, direction-change
 * and release actions. On Execute it either stores that list in the battle record (normal mode) or
 * replaces it with the recorded list (record mode), then calls the MoveReady hook for derived
 * classes.
 */
using UnityEngine;
using System.Collections.Generic;
using Destiny.Game;

public class OperationBase : IObserver<BattleEvent>, IExecutable
{
    public bool needChangeStopTurn = false;
    public int stopTurn;
    public int curMoveDir;
    public int oldMoveDir;

    public bool isSpeedUp;

    protected bool bMouseDown = false;
    protected bool bMouseHold = false;
    protected bool tweenToStop = false;
    protected bool bMouseUp = false;

    protected List<OperatorActionModel> listOperatorAction = new List<OperatorActionModel>();

    private bool pausing = true;
    public bool IsPauseWhenGamePause
    {
        get
        {
            return pausing;
        }
        set
        {
            pausing = value;
        }
    }

    protected virtual void MoveReady()
    {
    }

    public virtual void Pause()
    {
    }

    protected void SaveRecord()
    {
        // The list is flattened into pairs: each action adds its ActionType as a float, then its
        // MoveDir. E.g. a press followed by an upward hold gives [MouseDown, 0, MouseHold, 1]. An
        // empty list records nothing.
        List<float> list = new List<float>();
        int num = listOperatorAction.Count;
        for (int i = 0; i < num; i++)
        {
            list.Add((float)listOperatorAction[i].ActionType);
            list.Add(listOperatorAction[i].MoveDir);
        }
        if (list.Count > 0)
        {
            BattleRecordManager.Instance.Record(LocalCache.Gamer.GamerID, BattleRecordType.Move, list);
        }
    }

    protected void LoadRecord()
    {
        listOperatorAction.Clear();
        List<float> list = BattleRecordManager.Instance.GetRecord(LocalCache.Gamer.GamerID, BattleRecordType.Move);
        if (list != null)
        {
            OperatorActionModel model;
            int num = list.Count;
            // Reads the pairs back two at a time, in the order SaveRecord wrote them; a missing
            // record leaves the list empty.
            for (int i = 0; i < num; i += 2)
            {
                model = new OperatorActionModel();
                model.ActionType = (OperatorActionType)list[i];
                model.MoveDir = (int)list[i + 1];
                listOperatorAction.Add(model);
            }
        }
    }

    public virtual void Execute(int turn)
    {
        if (LocalCache.BattleMode == BattleModeEnum.Normal)
        {
            SaveRecord();
        }
        else if (LocalCache.BattleMode == BattleModeEnum.Record)
        {
            LoadRecord();
        }
        MoveReady();
    }

    public void TimeScale(float t)
    {
    }

    public bool OnEvent(Observable<BattleEvent> notifier, BattleEvent evet)
    {
        if (evet.eventName == BattleEventEnum.DRAG)
        {
            // During a story the drag history is discarded and the event is consumed.
            if (GameControl.Instance.state == GameState.Story)
            {
                listOperatorAction.Clear();
                oldMoveDir = 0;
                return true;
            }

            int num = listOperatorAction.Count;

            OperatorActionModel model = new OperatorActionModel();
            model.MoveDir = (int)evet.args[0];
            // args[1] is read as the press flag, args[3] as hold and args[2] as release; they are
            // checked in that order, so a press wins if several are set.
            if ((bool)evet.args[1] == true)
            {
                model.ActionType = OperatorActionType.MouseDown;
                // A press always starts a fresh list, whether or not the old one was empty.
                if (num == 0)
                {
                    listOperatorAction.Add(model);
                }
                else
                {
                    listOperatorAction.Clear();
                    listOperatorAction.Add(model);
                }
            }
            else if ((bool)evet.args[3] == true)
            {
                model.ActionType = OperatorActionType.MouseHold;
                // A hold or release with no recorded press gets a synthetic MouseDown with
                // direction 0, so each sequence starts with a press.
                if (num == 0)
                {
                    OperatorActionModel model1 = new OperatorActionModel();
                    model1.MoveDir = 0;
                    model1.ActionType = OperatorActionType.MouseDown;
                    listOperatorAction.Add(model1);
                    num++;
                }

                // A hold is stored only when it changes to a nonzero direction. E.g. after a press
                // with 0, holds with 1, 1, 0, -1 add entries for 1 and -1 only, giving Down, Hold
                // 1, Hold -1.
                if (model.MoveDir != 0)
                {
                    if (listOperatorAction[num - 1].MoveDir != model.MoveDir)
                    {
                        listOperatorAction.Add(model);
                    }
                }
            }
            else if ((bool)evet.args[2] == true)
            {
                model.ActionType = OperatorActionType.MouseUp;
                if (num == 0)
                {
                    OperatorActionModel model1 = new OperatorActionModel();
                    model1.MoveDir = 0;
                    model1.ActionType = OperatorActionType.MouseDown;
                    listOperatorAction.Add(model1);
                    num++;
                }
                listOperatorAction.Add(model);
            }
        }
        return true;
    }
}
