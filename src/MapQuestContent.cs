/*
 * Shows a TaskTips popup under ContentOuter when a quest is accepted, completed or renewed,
 * keeping at most one current tip in _CurTaskTips. Each handler either builds a fresh tip, when
 * InspectionTask returns true or no tip is current, or passes the new quest data to the existing
 * tip through DisplayInformation. A fresh tip gets its OutAction pointed at OnOutHandler, so once
 * that tip plays out the reference is cleared and the next event creates a new one. InspectionTask
 * has a side effect: on accepting a Drama quest it plays out the current tip before the
 * replacement is built.
 */
using System.Collections.Generic;
using Destiny.Game;
using UnityEngine;
using Destiny.Framework;
using System.Linq;

public class MapQuestContent : MonoBehaviour
{
    public Transform ContentOuter;

    #region 显示或隐藏
    /// <summary>
    /// Turns on this content's GameObject through NGUITools.
    /// </summary>
    public void Display()
    {
        NGUITools.SetActive(this.gameObject, true);
    }

    #endregion

    #region 任务提示

    /// <summary>
    /// 任务提示
    /// </summary>
    public TaskTips _CurTaskTips;


    #region 接任务
    /// <summary>
    /// 接任务
    /// </summary>
    /// <param name="evt"></param>
    /// <param name="LogType"></param>
    public void OnQuestAccept(GameEvent evt, GameLogType LogType)
    {
        // Argument 2 must be a QuestProgress or null; any other type makes this cast throw.
        QuestProgress t = (QuestProgress)evt.getArgs().Get(2);
        if (t != null)
        {
            // Accept events only produce a tip for Drama and DramaBranch quests.
            if (t.Data.Type == QuestType.Drama || t.Data.Type == QuestType.DramaBranch)
            {
                // InspectionTask runs first and is evaluated even when no tip exists, so its
                // PlayOut of the old tip happens before the replacement is created.
                if (InspectionTask(t, LogType) || _CurTaskTips == null)
                {
                    // Each read of TaskTipsItem instantiates a new tip from the prefab, so this is
                    // a new object, not the old one.
                    _CurTaskTips = TaskTipsItem;
                    _CurTaskTips.SetData(t, LogType, false);
                    // Hooks OutAction so this tip clears _CurTaskTips once it plays out.
                    AddAction(_CurTaskTips); 
                }
                else
                {
                    // A tip is already on screen, so the new quest info is added to it instead of
                    // opening another.
                    _CurTaskTips.DisplayInformation(t, LogType, false);
                }
            }
        }
    }

    #endregion

    #region 完成任务
    /// <summary>
    /// 完成任务
    /// </summary>
    /// <param name="evt"></param>
    /// <param name="LogType"></param>
    public void OnQuestComplete(GameEvent evt, GameLogType LogType)
    {
        // Argument 0 is unboxed as the quest's source ID; a QuestProgress is built from only that
        // ID.
        int flag = (int)evt.getArgs().Get(0);
        QuestProgress t = new QuestProgress();
        t.SourceID = flag;
        if (t != null)
        {
            if (t.Data.Type == QuestType.Drama || t.Data.Type == QuestType.DramaBranch)
            {
                // InspectionTask returns true only when LogType is QuestAccept, so with other log
                // types a new tip appears here only when none is current.
                if (InspectionTask(t, LogType) || _CurTaskTips == null)
                {
                    _CurTaskTips = TaskTipsItem;
                    _CurTaskTips.SetData(t, LogType, false);
                    AddAction(_CurTaskTips);
                }
                else
                {
                    _CurTaskTips.DisplayInformation(t, LogType, false);
                }
            }
        }
    }
    #endregion

    #region 任务更新
    /// <summary>
    /// 任务更新
    /// </summary>
    /// <param name="evt"></param>
    /// <param name="LogType"></param>
    public void OnQuestRenew(GameEvent evt, GameLogType LogType)
    {
        QuestProgress t = (QuestProgress)evt.getArgs().Get(2);
        if (t != null)
        {
            bool isShown = false;
            // Only quests with at least one objective whose MaxStatus is above 1 enter this block.
            if (t.ObjectiveList.Has(o => o.MaxStatus > 1))
            {
                if (t.ObjectiveList.All(o => o.IsComplete))
                {
                    #region  完成条件
                    ProgressObjective item = t.ObjectiveList.Get(0);
                    // When the first objective is TotalGainMoney the method returns here, skipping
                    // every later block, including the HasComplete one.
                    if (item.TriggerType == ObjectiveTriggerType.TotalGainMoney)
                    {
                        return;
                    }
                    if (InspectionTask(t, LogType) || _CurTaskTips == null)
                    {
                        _CurTaskTips = TaskTipsItem;
                        _CurTaskTips.SetData(t, LogType, true);
                        AddAction(_CurTaskTips);
                    }
                    else
                    {
                        _CurTaskTips.DisplayInformation(t, LogType, true);
                    }
                    // Marks the tip as handled so the CompleteRequirement block below does not run
                    // for the same event.
                    isShown = true;
                }
                #endregion
            }

            // Quests with required items get a tip when the counter block above did not show one.
            if (!isShown && t.Data.CompleteRequirement.Count > 0)
            {
                if (InspectionTask(t, LogType) || _CurTaskTips == null)
                {
                    _CurTaskTips = TaskTipsItem;
                    _CurTaskTips.SetData(t, LogType, true);
                    AddAction(_CurTaskTips);
                }
                else
                {
                    _CurTaskTips.DisplayInformation(t, LogType, true);
                }
            }

            #region 完成,排除主线
            // This block runs regardless of isShown, so one renew event can both create and then
            // update a tip.
            if (t.HasComplete)
            {
                // Main quests are left out of both the completed and not-yet-completed branches.
                if (t.Data.Type != QuestType.Main)
                {
                    if (InspectionTask(t, LogType) || _CurTaskTips == null)
                    {
                        _CurTaskTips = TaskTipsItem;
                        _CurTaskTips.SetData(t, LogType, true);
                        AddAction(_CurTaskTips);
                    }
                    else
                    {
                        _CurTaskTips.DisplayInformation(t, LogType, true);
                    }
                }
            }
            #endregion

            #region 未完成，已接任务 完成要素中有显示找NPC + 道具
            else
            {
                if (t.Data.Type != QuestType.Main)
                {
                    if (t.ObjectiveList.Count > 0)
                    {
                        // Takes the first objective that is still incomplete.
                        ProgressObjective _Progress = t.ObjectiveList.Where(o => !o.IsComplete).ToList().Get(0);
                        if (_Progress.TriggerType == ObjectiveTriggerType.FindNPC || _Progress.TriggerType == ObjectiveTriggerType.TownInvestigate)//查询NPC
                        {
                            List<ItemReward> _TempItemLits = t.Data.CompleteRequirement;
                            // Checks the player's cached items against the quest's completion
                            // requirement list.
                            bool IsItemList = ItemHelper.ValidateItemList(LocalCache.Gamer.ItemList, ItemHelper.ToItemList(_TempItemLits, 1));
                            // A tip is shown only when the requirement list is not empty and the
                            // player already holds those items.
                            if (_TempItemLits.Count > 0)
                            {
                                if (IsItemList)
                                {
                                    if (InspectionTask(t, LogType) || _CurTaskTips == null)
                                    {
                                        _CurTaskTips = TaskTipsItem;
                                        _CurTaskTips.SetData(t, LogType, true);
                                        AddAction(_CurTaskTips);
                                    }
                                    else
                                    {
                                        _CurTaskTips.DisplayInformation(t, LogType, true);
                                    }
                                }
                            }
                        }
                    }                   
                }
            }
            #endregion            
        }
    }
    #endregion

    #region 检查任务
    /// <summary>
    /// 检查任务
    /// </summary>
    /// <param name="progress"></param>
    /// <param name="_Type"></param>
    /// <returns></returns>
    private bool InspectionTask(QuestProgress progress, GameLogType _Type)
    {
        // True only for Drama, not DramaBranch, quests on QuestAccept; it returns true even when
        // no tip is current.
        if (progress.Data.Type == QuestType.Drama && _Type == GameLogType.QuestAccept)
        {
            if (_CurTaskTips != null)
            {
                // Plays out the current tip; its OutAction then clears _CurTaskTips through
                // OnOutHandler.
                _CurTaskTips.PlayOut();
            }
            return true;
        }
        return false;
    }
    #endregion

    #region 添加方法
    /// <summary>
    /// 添加方法
    /// </summary>
    /// <param name="item"></param>
    private void AddAction(TaskTips item)
    {
        // Plain assignment, so any earlier OutAction handler on the item is replaced.
        item.OutAction = OnOutHandler;
    }

    /// <summary>
    /// 添加方法实现
    /// </summary>
    /// <param name="item"></param>
    private void OnOutHandler(TaskTips item)
    {
        // The item argument is not read; firing OutAction always clears the current reference.
        _CurTaskTips = null;
    }
    #endregion

    /// <summary>
    /// Creates a new TaskTips under ContentOuter on every read, so each use builds one instance.
    /// </summary>
    private TaskTips TaskTipsItem
    {
        get { return UnityHelper.CreateContent<TaskTips>(this, "UI/Components/Quest/TaskTips", ContentOuter); }
    }
    #endregion

}
