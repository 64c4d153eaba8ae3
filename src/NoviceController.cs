/*
 * Runs the tutorial: keeps an ordered list of tutorial nodes, picks one node to run, and steps
 * through its step list. A node starts in one of three ways: from RefreshNovice, which Update
 * polls for untriggered nodes while none is running; from NoviceTriggerEnterGame; or from
 * NoviceTrigger, which queues a match in WaittingNode when another node is active. Each
 * NoviceEvent notification moves CurrentStepIndex forward and starts the next step through
 * NoviceHelper. Past the last step, EndNode retires the node and then starts a queued node or
 * searches again. The node list stays empty until InitData fills it. Disconnect-type notifications
 * only schedule a cleanup, which Update runs on its next frame.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Destiny;
using Destiny.Framework;
using Destiny.Game;
using Destiny.Core;
using Destiny.Game.Novice;

public class NoviceController : MonoBehaviour
{
    public List<NoviceNode> _NoviceNodeList = new List<NoviceNode>();

    public NoviceNode CurrentNode;
    public int CurrentStepIndex;

    public NoviceDialogueContinueController DialogueContinueController;

    public List<NoviceNode> WaittingNode = new List<NoviceNode>();


    public List<GameObject> NoviceObjectList = new List<GameObject>();
    /// <summary>
    /// Clears the active node, resumes a paused game and reloads the nodes sorted by SourceID.
    /// Every search takes the first match, so this order decides which node wins when several
    /// match.
    /// </summary>
    public void InitData()
    {
        CurrentNode = null;
        if (GameControl.Instance != null)
        {
            GameControl.Instance.GameResume();
            GameControl.Instance.CoreExecutor.ResumeAddTurn();
        }
        
        NoviceManager.BattleStoryPause = false;
        if (NoviceManager.MaskForUI != null)
        {
            Destroy(NoviceManager.MaskForUI.gameObject);
        }
        _NoviceNodeList = SourceCache<NoviceSource>.GetSourceList().OrderBy(a => a.SourceID).Select(a => a.Node).ToList();
    }
    /// <summary>
    /// Starts the first enabled enter-game node whose conditions hold, but only while no node is
    /// running. It returns true even if that node has no steps.
    /// </summary>
    public bool NoviceTriggerEnterGame()
    {
        if (NoviceManager.NoviceOpen == false)
        {
            return false;
        }
        
        if (CurrentNode != null)
        {
            return false;
        }
        for (int Index = 0; Index < _NoviceNodeList.Count; Index++)
        {
            NoviceNode node = _NoviceNodeList[Index];
            if (node.Disable)
            {
                continue;
            }
            if (node.EnterGameTrigger == false)
            {
                continue;
            }

          
            if (NoviceHelper.ConditionSatisfied(node.EnterConditionList))
            {
                CurrentNode = node;
                break;
            }
        }
        if (CurrentNode != null)
        {
            CurrentStepIndex = 0;
            if (CurrentNode.StepList.Count > CurrentStepIndex)
            {
                NoviceHelper.Start(CurrentNode.StepList[CurrentStepIndex]);
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// A node with an empty TriggerValue accepts any triggerValue; otherwise the two must be equal,
    /// so a node with "A" matches a call with "A" but not "B". With no node running, the first
    /// match starts and the method returns true. Otherwise the first match that is neither current
    /// nor already queued is queued, and the method returns false.
    /// </summary>
    public bool NoviceTrigger(NoviceTriggerType type, string triggerValue = "")
    {
        if (NoviceManager.NoviceOpen == false)
        {
            return false;
        }
        for (int Index = 0; Index < _NoviceNodeList.Count; Index++)
        {
            NoviceNode node = _NoviceNodeList[Index];
            if (node.Disable)
            {
                continue;
            }
            if (node.TriggerType != type)
            {
                continue;
            }
            if (!string.IsNullOrEmpty(node.TriggerValue) && triggerValue != node.TriggerValue)
            {
                continue;
            }

            if (NoviceHelper.ConditionSatisfied(node.EnterConditionList))
            {
                if (CurrentNode == null)
                {
                    CurrentNode = node;
                    CurrentStepIndex = 0;
                    if (CurrentNode.StepList.Count > CurrentStepIndex)
                    {
                        NoviceHelper.Start(CurrentNode.StepList[CurrentStepIndex]);
                    }
                    return true;
                }
                else
                {
                    // Matches that are already current or queued are skipped and the search goes
                    // on, so a later distinct match can still be queued.
                    if (CurrentNode != node && !WaittingNode.Contains(node))
                    {
                        WaittingNode.Add(node);
                        break;
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Looks for nodes with TriggerType None only when no node is running and HasCreated is false.
    /// Unless breakLoading is set, it also skips the search in the FirstLoad level.
    /// </summary>
    public void RefreshNovice(bool breakLoading = false)
    {
        if (NoviceManager.NoviceOpen == false)
        {
            // Turning the tutorial off drops any running node here.
            CurrentNode = null;
            return;
        }
        if (CurrentNode != null)
        {
            return;
        }
        if (LocalCache.Gamer.HasCreated)
        {
            return;
        }
        if (!breakLoading)
        {
            if (LoadManager.loadedLevelName == "FirstLoad")
            {
                return;
            }
        }
        for (int Index = 0; Index < _NoviceNodeList.Count; Index++)
        {
            NoviceNode node = _NoviceNodeList[Index];
            if (node.Disable)
            {
                continue;
            }
            if (node.TriggerType != NoviceTriggerType.None)
            {
                continue;
            }

            if (NoviceHelper.ConditionSatisfied(node.EnterConditionList))
            {
                CurrentNode = node;
                break;
            }
        }
        if (CurrentNode != null)
        {
            CurrentStepIndex = 0;
            if (CurrentNode.StepList.Count > CurrentStepIndex)
            {
                NoviceHelper.Start(CurrentNode.StepList[CurrentStepIndex]);
            }
        }
    }

    public GameObject CreateNoviceRoot()
    {
        return AssetBundleLoader.getInstance().CreateGameObject("Novice/NoviceRoot", 0, 0, 0);
    }

    /// <summary>
    /// Clears the active node and stops the coroutines running on this controller, such as the
    /// delays started by NoviceClickTag. It also destroys the spawned tutorial objects. Queued
    /// nodes in WaittingNode are kept.
    /// </summary>
    public void OnBattleEnd()
    {
        CurrentNode = null;
        StopAllCoroutines();
        for (int Index = 0; Index < NoviceObjectList.Count; Index++)
        {
            if (NoviceObjectList[Index] != null)
            {
                GameObject.Destroy(NoviceObjectList[Index]);
            }
        }
        NoviceObjectList.Clear();
    }

    /// <summary>
    /// Runs for each NoviceEvent posted by tags, covers or steps. It indexes StepList with
    /// CurrentStepIndex and reads ActionList[0], so both must exist.
    /// </summary>
    [Observer(GameLogType.NoviceEvent)]
    public void ReceiveEvent(GameEvent evt)
    {
        if (CurrentNode == null)
        {
            return;
        }

        // A step that waits on the notify panel leaves a NoviceNotifyUI component on that panel,
        // and it is removed before moving on.
        if (CurrentNode.StepList[CurrentStepIndex].ActionList[0].Type == NoviceActionType.WaitRubbishNotify
            && Notify.getPanel() != null && Notify.getPanel().GetComponent<NoviceNotifyUI>() != null)
        {
            GameObject.Destroy(Notify.getPanel().GetComponent<NoviceNotifyUI>());
        }
        CurrentStepIndex++;
        if (CurrentStepIndex >= CurrentNode.StepList.Count)
        {
            EndNode();
        }
        else
        {
            NoviceHelper.Start(CurrentNode.StepList[CurrentStepIndex]);
        }
    }

    Action _NextAction = null;

    [Observer(GameLogType.SwitchToLoginScene)]
    [Observer(GameLogType.Disconnect)]
    [Observer(GameLogType.ReconnectShow)]
    [Observer(GameLogType.Relogin)]
    public void OnDisconnect(GameEvent evt)
    {
        Logger.Log("新手-服务器关闭");

        // The cleanup is only stored here and runs at the start of the next Update. Further
        // notifications before then just replace the same action.
        _NextAction = () =>
        {
            CurrentNode = null;
            for (int Index = 0; Index < NoviceObjectList.Count; Index++)
            {
                if (NoviceObjectList[Index] != null)
                {
                    GameObject.Destroy(NoviceObjectList[Index]);
                }
            }

            NoviceTalk talk = GameObject.FindObjectOfType<NoviceTalk>();
            if (talk != null)
            {
                GameObject.Destroy(talk.gameObject);
            }

            NoviceCover1 cover = GameObject.FindObjectOfType<NoviceCover1>();
            if (cover != null)
            {
                GameObject.Destroy(cover.gameObject);
            }

            NoviceSelectBorder.BorderList.ForEach(a =>
            {
                if (a != null)
                {
                    GameObject.Destroy(a);
                }
            });
            NoviceSelectBorder.BorderList.Clear();
            List<NoviceBubble> bubbleList = GameObject.FindObjectsOfType<NoviceBubble>().ToList();
            for (int Index = 0; Index < bubbleList.Count; Index++)
            {
                GameObject.Destroy(bubbleList[Index].gameObject);
            }
            
            NoviceObjectList.Clear();

            // Resets the shared tutorial flags, so UI clicks and the battle story are no longer
            // held.
            NoviceManager.UICanClick = true;
            NoviceManager.BattleStoryPause = false;
            NoviceManager.HasGameLogReceived = false;
            NoviceManager.WatchingGameLogType = GameLogType.Unknown;
        };
    }

    /// <summary>
    /// RunOnce nodes are removed from the list, so no later search can pick them again.
    /// </summary>
    void EndNode()
    {
        if (CurrentNode.RunOnce)
        {
            Logger.Log("删除新手", UnityHelper.EnumToString(CurrentNode.TriggerType), CurrentNode.TriggerValue);
            _NoviceNodeList.Remove(CurrentNode);
        }
        else
        {
            // A repeatable untriggered node whose conditions still hold stays as CurrentNode with
            // its index past the end. Update then calls EndNode again every frame until the
            // conditions stop holding.
            if (CurrentNode.TriggerType == NoviceTriggerType.None)
            {
                if (NoviceHelper.ConditionSatisfied(CurrentNode.EnterConditionList))
                {
                    Logger.Log("新手进入条件冲突");
                    return;
                }
            }
        }
        CurrentNode = null;

        // Queued nodes run first, in the order they were added. Only when the queue is empty is
        // NoviceFinish posted and a new untriggered node searched for.
        if (WaittingNode.Count > 0)
        {
            CurrentNode = WaittingNode[0];
            WaittingNode.Remove(CurrentNode);
            CurrentStepIndex = 0;
            if (CurrentNode.StepList.Count > CurrentStepIndex)
            {
                NoviceHelper.Start(CurrentNode.StepList[CurrentStepIndex]);
            }
        }
        else
        {
            ClientNotifier.GetInstance().NotifyAll(GameLogType.NoviceFinish, null);
            RefreshNovice();
        }
    }
    void Awake()
    {
        // Binding this instance lets its Observer-marked methods receive notifications.
        ClientNotifier.GetInstance().Bind(this);
    }
    void Start()
    {
        // Keeps the controller and its tutorial state across scene loads.
        GameObject.DontDestroyOnLoad(this.gameObject);
    }
    void Update()
    {
        //检查新手节点结束
        if (_NextAction != null)
        {
            // Clearing the field after the call makes each scheduled cleanup run once.
            _NextAction();
            _NextAction = null;
        }
        if (CurrentNode == null)
        {
            this.RefreshNovice();
        }
        else
        {
            // Catches nodes with no steps, where index 0 is already past the end, and ends them
            // here.
            if (CurrentNode.StepList.Count <= CurrentStepIndex)
            {
                EndNode();
                return;
            }
            NoviceHelper.Update(CurrentNode.StepList[CurrentStepIndex]);
        }
    }
    void OnDestroy()
    {

    }
}
