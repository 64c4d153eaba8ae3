/*
 * Lists the player's world quests in fixed slots, claims rewards for completed quests and counts
 * down to the next daily refresh. OnEnable binds the observer methods and requests the quest list.
 * The query, change, reward and objective events all lead to RenewData, which fills the slots and
 * restarts the per-second countdown. When the countdown runs out, the list is requested again.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Destiny.Game;
using Destiny.Framework;

public class WorldQuestContent : MonoBehaviour
{
    public UIGrid gridOuter;
    public List<WorldQuestTimeItem> ListQuestItems;

    public UILabel txtRenewTime;

    int nextRenewSec;

    WorldQuestDetailContent _detailContent;
    public WorldQuestDetailContent QuestDetailContent
    {
        get
        {
            if (_detailContent == null)
            {
                // Unity's bool conversion treats a destroyed Transform as missing; the parent is
                // the enclosing QuestWindow.
                if (!_detailParentTrans)
                {
                    _detailParentTrans = GetComponentInParent<QuestWindow>().transform;
                }
                _detailContent = UnityHelper.CreateContent<WorldQuestDetailContent>(this, "UI/Components/Quest/WorldQuestDetailContent", _detailParentTrans);
            }

            return _detailContent;
        }
    }

    Transform _detailParentTrans;
    void OnEnable()
    {
        ClientNotifier.GetInstance().Bind(this);
        ClientHelper.SendRequest(this, GameRequestType.QueryWorldQuestList);
    }

    void OnDisable()
    {
        ClientNotifier.GetInstance().Unbind(this);
        TimerManager.RemoveTask(onRenewTimeRefresh);
    }

    public void RenewData()
    {
        List<WorldQuest> wqList = LocalCache.Gamer.WorldQuestData.ProgressList;
        List<int> completeIDList = new List<int>();
        foreach (var quest in wqList)
        {
            if (quest.HasComplete())
            {
                completeIDList.Add(quest.QuestID);
            }
        }

        if (completeIDList.Count > 0)
        {
            // IDs are joined with semicolons, e.g. quests 3 and 7 give "3;7".
            string idStr = string.Join(";", (from i in completeIDList select i.ToString()).ToArray());
            ClientHelper.SendRequest(this, GameRequestType.GetWorldQuestReward, idStr);
        }

        int workLen = ListQuestItems.Count;
        int index = 0;

        // Slot i shows quest i. Slots whose quest is null get a running count of empty slots, so
        // if slots 3 and 4 are empty they get SetIndex(0) and SetIndex(1).
        for (int i = 0; i < workLen; i++)
        {
            WorldQuestTimeItem item = ListQuestItems.Get(i);
            WorldQuest quest = wqList.Get(i);

            if (quest == null)
            {
                item.SetIndex(index);
                index++;
                continue;
            }

            item.SetData(quest);
            item.QuestItem.OnQuestClickAction = onQuestClickHandler;
        }

        // Seconds left until midnight of the day after TimeHelper.Now.
        nextRenewSec = (int)TimeHelper.GetRemainTime(DateTimeHelper.GetTodayZero(TimeHelper.Now.AddDays(1)));

        // Called once directly so the label is filled before the timer first fires.
        onRenewTimeRefresh();
        TimerManager.AddTask(1, onRenewTimeRefresh);
    }

    void onQuestClickHandler(WorldQuest quest)
    {
        UnityHelper.SetGOActive(QuestDetailContent, true);
        QuestDetailContent.RenewData(quest);
    }

    [Observer(GameLogType.WorldQuestQuery)]
    public void OnWorldQuestQuery(GameEvent evt)
    {
        RenewData();
    }
    [Observer(GameLogType.WorldQuestChange)]
    public void OnWorldQuestChange(GameEvent evt)
    {
        RenewData();
    }

    [Observer(GameLogType.WorldQuestGetReward)]
    public void OnWorldQuestGetReward(GameEvent evt)
    {
        RenewData();
    }

    [Observer(GameLogType.ObjectiveRenew)]
    public void OnObjectiveRenew(GameEvent evt)
    {
        // The second event argument carries the progress type; only world quest progress triggers
        // a refresh.
        ProgressType type = (ProgressType)(int)evt.getArgs().Get<object>(1);
        if (type == ProgressType.WorldQuest)
        {
            RenewData();
        }
    }

    void onRenewTimeRefresh()
    {
        // The label shows the value before the decrement. Once the value drops below zero, the
        // timer stops and a new query starts, whose answer comes back through OnWorldQuestQuery.
        txtRenewTime.text = TimeHelper.GetRemainTimeStr3(nextRenewSec);

        nextRenewSec--;
        if (nextRenewSec < 0)
        {
            TimerManager.RemoveTask(onRenewTimeRefresh);
            ClientHelper.SendRequest(this, GameRequestType.QueryWorldQuestList);
        }
    }
}
