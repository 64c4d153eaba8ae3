/*
 * Holds the guide's global state in static fields and answers whether a guide step is active. Init
 * clears the watched log type, reloads the on/off switch from local storage, makes sure a
 * NoviceController exists, and routes ClientNotifier notifications into OnClientNotify.
 * OnClientNotify raises HasGameLogReceived when the watched type arrives. InNovice and
 * InNoviceWaittingNotify read the controller's current node and step index, and look only at the
 * first action of the current step.
 */
using System;
using Destiny;
using ProtoBuf;
using UnityEngine;
using Destiny.Framework;
using Destiny.Game.Novice;

public static class NoviceManager
{
    public static NoviceCover1 MaskForUI;

    public static NoviceCoverGameObj MaskForGO;

    public static NoviceController Controller;

    public static bool BattleStoryPause = false;//是否战斗暂停

    public static int SpecialState = 0;//战斗特殊状态，比如说前面座标里面是"W1",那么这个字段就应当大于0

    public static bool NoviceOpen = true;

    public static string CurrentUnlockTowerRomm;

    public static bool UICanClick = true;

    public static int CurrentBattleBossAbilityID = 0;

    public static GameLogType WatchingGameLogType = GameLogType.Unknown;
    /// <summary>
    /// OnClientNotify only ever sets this flag to true; within this class, Init is the only place
    /// that sets it back to false.
    /// </summary>
    public static bool HasGameLogReceived = false;

    public static void Init()
    {
        HasGameLogReceived = false;
        WatchingGameLogType = GameLogType.Unknown;
        RenewNoviceSwitch();
        Refresh();

        // This is an assignment, so it replaces any handler set on OnNotityAction before.
        ClientNotifier.GetInstance().OnNotityAction = OnClientNotify;
    }

    private static void OnClientNotify(GameLogType t)
    {
        if (WatchingGameLogType == t)
        {
            HasGameLogReceived = true;
        }
    }

    /// <summary>
    /// 时刻保持最新
    /// </summary>
    public static void RenewNoviceSwitch()
    {
        // Any nonzero stored NoviceClosed value turns the guide off; 0 turns it on.
        NoviceOpen = (int)LocalStorage.Load<int>(LocalStorageType.NoviceClosed, string.Empty) == 0;
    }

    /// <summary>
    /// 当前是否在引导中
    /// 注意，这个函数只是判定了开关还有临时对象，没有判定引导链实际的值
    /// </summary>
    /// <returns></returns>
    public static bool InNovice()
    {
        if (!NoviceOpen)
        {
            return false;
        }
        if (Controller == null)
        {
            return false;
        }
        if (Controller.CurrentNode == null)
        {
            return false;
        }

        // This guards the StepList index below: an index past the end means the node has no
        // current step.
        if (Controller.CurrentStepIndex >= Controller.CurrentNode.StepList.Count)
        {
            return false;
        }

        // Only ActionList[0] decides, so an empty ActionList would throw here. Steps whose first
        // action is one of the three battle waits count as not in the guide.
        if (Controller.CurrentNode.StepList[Controller.CurrentStepIndex].ActionList[0].Type == NoviceActionType.BattleWaitStory)
        {
            return false;
        }

        if (Controller.CurrentNode.StepList[Controller.CurrentStepIndex].ActionList[0].Type == NoviceActionType.BattleWaitDestiny)
        {
            return false;
        }

        if (Controller.CurrentNode.StepList[Controller.CurrentStepIndex].ActionList[0].Type == NoviceActionType.BattleWaitAbilityAttack)
        {
            return false;
        }

        // A WaitTime step is excluded only when its Param2 is "1"; with Param2 "0" the method
        // returns true.
        if (Controller.CurrentNode.StepList[Controller.CurrentStepIndex].ActionList[0].Type == NoviceActionType.WaitTime
            && Controller.CurrentNode.StepList[Controller.CurrentStepIndex].ActionList[0].Param2 == "1")
        {
            return false;
        }

        return true;
    }




    public static bool InNoviceWaittingNotify()
    {
        if (!NoviceOpen)
        {
            return false;
        }
        if (Controller == null)
        {
            return false;
        }
        if (Controller.CurrentNode == null)
        {
            return false;
        }

        if (Controller.CurrentStepIndex >= Controller.CurrentNode.StepList.Count)
        {
            return false;
        }

        // Returns true only when the current step's first action is WaitRubbishNotify; every
        // earlier guard returns false first.
        if (Controller.CurrentNode.StepList[Controller.CurrentStepIndex].ActionList[0].Type != NoviceActionType.WaitRubbishNotify)
        {
            return false;
        }

        return true;
    }

    public static void Refresh()
    {
        // The controller object is created only once; later calls keep the existing one.
        if (Controller == null)
        {
            GameObject obj = new GameObject();
            obj.name = "NoviceController";
            Controller = obj.AddComponent<NoviceController>();
        }
    }
}
