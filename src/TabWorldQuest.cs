/*
 * Shows the world quest slots and claims rewards for completed world quests each time it
 * refreshes. It is bound to ClientNotifier only while enabled, so world quest and objective events
 * refresh it only while visible, each by rerunning RenewData. Clicking a quest opens a
 * WorldQuestDetailContent created on first use.
 */
using Destiny.Game;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Destiny.Framework;

public class TabWorldQuest : MonoBehaviour
{
    public UIGrid gridOuter;
    public List<WorldQuestTimeItem> ListQuestItems;

    private WorldQuestDetailContent _detailContent;

    void OnEnable()
    {
        ClientNotifier.GetInstance().Bind<TabWorldQuest>(this);
    }

    void OnDisable()
    {
        ClientNotifier.GetInstance().Unbind<TabWorldQuest>(this);
    }

    public void RenewData()
    {
        var questList = LocalCache.Gamer.WorldQuestData.ProgressList;

        #region QueryReward
        var rewardList = new List<int>();
        foreach (var item in questList)
        {
            if (item.HasComplete())
            {
                rewardList.Add(item.QuestID);
            }
        }

        if (rewardList.Count > 0)
        {
            // Completed quest IDs are sent as one semicolon-joined string: IDs 12 and 30 become
            // "12;30".
            var rewardIds = string.Join(";", rewardList.Select(i => i.ToString()).ToArray());
            ClientHelper.SendRequest(this, GameRequestType.GetWorldQuestReward, new object[] { rewardIds });
        }
        #endregion

        // Slots are driven by ListQuestItems.Count. A slot whose data is null gets a running index
        // of empty slots, so null data at slots 1 and 3 gives indices 0 and 1.
        var count = ListQuestItems.Count;
        int index = 0;
        for (int i = 0; i < count; i++)
        {
            WorldQuestTimeItem item = ListQuestItems.Get(i);
            var data = questList.Get(i);
            if (data == null)
            {
                item.SetIndex(index);
                index += 1;
            }
            else
            {
                item.SetData(data);
                // The click action is set only on slots that have data.
                item.QuestItem.OnQuestClickAction = onQuestClickHandler;
            }
        }

    }

    void onQuestClickHandler(WorldQuest quest)
    {
        UnityHelper.SetGOActive(QuestDetailContent, true);
        QuestDetailContent.RenewData(quest);
    }

    #region ClientNotifier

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
        // The second argument carries the progress type as an int; events of any other type are
        // ignored.
        var type = (ProgressType)(int)evt.getArgs().Get(1);
        if (type != ProgressType.WorldQuest)
        {
            return;
        }

        RenewData();
    }

    #endregion

    #region Logic

    public WorldQuestDetailContent QuestDetailContent
    {
        get
        {
            // The detail panel is created under this tab the first time it is accessed and then
            // reused.
            if (_detailContent == null)
            {
                _detailContent = this.CreateContent<WorldQuestDetailContent>("UI/Components/Quest/WorldQuestDetailContent", transform);
            }
            return _detailContent;
        }
    }

    #endregion
}
