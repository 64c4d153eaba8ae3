/*
 * Handlers for quest messages update the cached gamer's quest lists, event data or daily points,
 * then broadcast through MessageHelper.NotifyAll. Completion and cancellation remove the quest
 * from the active lists, add it to history at most once, and have DirectionManager renew guidance
 * before notifying. Completion can also raise a town-wide drama message and reports to the SDK.
 * Acceptance adds the progress, clears and renews guidance, queues the quest ID for the zone
 * controller outside "Zone" levels, and fires the novice trigger.
 */
using System.Collections.Generic;
using Destiny.Game;
using Destiny.Framework;

static public class QuestDispatcher
{
    #region Quest
    static public void QuestComplete(Destiny.Framework.Message msg)
    {
        int questID = msg.Int.Get(0);
        Destiny.Game.QuestSource questSource = Destiny.Framework.SourceCache<Destiny.Game.QuestSource>.GetSource(questID);

        // All three removals run even when no source is found; only the history update and the
        // later steps need questSource.
        LocalCache.Gamer.QuestList.RemoveAll(q => q.SourceID == questID);
        LocalCache.Gamer.QuestData.ProgressList.RemoveAll(q => q.SourceID == questID);
        LocalCache.Gamer.NoviceQuestList.RemoveAll(q => q.SourceID == questID);

        // Repeat quests are never added to history here. The IndexOf check keeps an ID from being
        // recorded twice.
        if (questSource != null
            && questSource.Type != Destiny.Game.QuestType.Repeat
            && LocalCache.Gamer.QuestHistoryList.IndexOf(questID) < 0
            )
        {
            LocalCache.Gamer.QuestHistoryList.Add(questID);
        }

        // Guidance is recomputed after the lists change and before listeners hear about the
        // completion.
        DirectionManager.AutoRenewDirection();

        GameEvent ge = new GameEvent();
        ge.addArgs(questID);
        MessageHelper.NotifyAll(msg, ge);

        // This runs after the general completion event, and only for the last quest in a
        // DramaBranch chain. Example: with 4 branch quests in the town and 4 rewarded, a separate
        // Quest_CompleteTownAllDrama message carrying the town ID is broadcast; with 3 of 4
        // nothing is sent.
        if (questSource != null
            && questSource.Type == Destiny.Game.QuestType.DramaBranch
            && DramaQuestHelper.IsQuestAtChainLast(questSource))
        {
            int townID = questSource.TownID;
            // 分支剧情任务数
            int count = Destiny.Game.QuestHelper.GetRewardedBranchQuest(townID).Count;
            // 该城镇内所有分支剧情任务数
            int allCount = Destiny.Game.QuestHelper.GetAllDramaBranchQuestByTown(townID);
            if (count >= allCount) // 完成城镇内全部分支剧情
            {
                GameEvent evnt = new GameEvent();
                Destiny.Framework.Message evntMsg = new Destiny.Framework.Message(GameLogType.Quest_CompleteTownAllDrama, Destiny.Framework.ClientType.Logic);
                evnt.addArgs(townID);
                MessageHelper.NotifyAll(evntMsg, evnt);
            }
        }
        // The SDK receives "q", the quest ID, "1", "0" and the quest name, or "none" when there is
        // no source. QuestAccept sends "0" as the third value.
        SDK.Instance.TaskChange("q", questID.ToString(), "1", "0", questSource == null ? "none" : questSource.Name);

        // The achievement call is made only for Main quests.
        if (questSource != null
            && questSource.Type == Destiny.Game.QuestType.Main)
        {
            SDK.Instance.CompleteAchivement();
        }
    }

    static public void QuestAccept(Destiny.Framework.Message msg)
    {
        Destiny.Game.QuestProgress progress = Destiny.Framework.SerializationHelper.Deserialize<Destiny.Game.QuestProgress>(msg.Obj.Get(0));
        bool isAutoMsg = msg.Bool.Get(0);

        LocalCache.Gamer.QuestList.Add(progress);

        DirectionManager.ClearGuideQuest();
        DirectionManager.AutoRenewDirection();

        GameEvent ge = new GameEvent();
        ge.addArgs(progress.SourceID);
        ge.addArgs(isAutoMsg);
        ge.addArgs(progress);
        MessageHelper.NotifyAll(msg, ge);

        // When the loaded level name lacks "Zone", the accepted ID is queued in
        // MissedAcceptQuestMsgList.
        if (!LoadManager.loadedLevelName.Contains("Zone"))
        {
            ZoneController.MissedAcceptQuestMsgList.Add(progress.SourceID);
        }

        // The novice trigger fires only when a controller exists.
        if (NoviceManager.Controller != null)
        {
            NoviceManager.Controller.NoviceTrigger(NoviceTriggerType.AcceptQuest, progress.SourceID.ToString());
        }
        SDK.Instance.TaskChange("q", progress.SourceID.ToString(), "0", "0", progress.Data == null ? "none" : progress.Data.Name);
    }

    static public void QuestEventQuery(Destiny.Framework.Message msg)
    {
        List<Destiny.Game.EventData> eventList = Destiny.Framework.SerializationHelper.Deserialize<List<Destiny.Game.EventData>>(msg.Obj.Get(0));
        // The list is cleared first, so a null payload leaves it empty.
        LocalCache.Gamer.EventDataList.Clear();
        if (eventList != null) LocalCache.Gamer.EventDataList.AddRange(eventList);
        MessageHelper.NotifyAll(msg, null);
    }

    static public void QuestCancel(Destiny.Framework.Message msg)
    {
        int questID = msg.Int.Get(0);
        Destiny.Game.QuestSource questSource = Destiny.Framework.SourceCache<Destiny.Game.QuestSource>.GetSource(questID);

        LocalCache.Gamer.QuestList.RemoveAll(q => q.SourceID == questID);
        LocalCache.Gamer.NoviceQuestList.RemoveAll(q => q.SourceID == questID);

        // Unlike QuestComplete, this adds cancelled quests of any type, including Repeat, to
        // history, and it leaves QuestData.ProgressList untouched.
        if (questSource != null
            && LocalCache.Gamer.QuestHistoryList.IndexOf(questID) < 0
            )
        {
            LocalCache.Gamer.QuestHistoryList.Add(questID);
        }

        DirectionManager.AutoRenewDirection();

        GameEvent ge = new GameEvent();
        ge.addArgs(questID);
        MessageHelper.NotifyAll(msg, ge);
    }

    static public void QuestEventRenew(Destiny.Framework.Message msg)
    {
        Destiny.Game.EventData eventData = Destiny.Framework.SerializationHelper.Deserialize<Destiny.Game.EventData>(msg.Obj.Get(0));
        // Events are replaced by EventID, so each ID keeps one entry.
        LocalCache.Gamer.EventDataList.RemoveAll(e => e.EventID == eventData.EventID);
        LocalCache.Gamer.EventDataList.Add(eventData);

        MessageHelper.NotifyAll(msg, null);
    }

    static public void QuestEventRemove(Destiny.Framework.Message msg)
    {
        int eventID = msg.Int.Get(0);
        LocalCache.Gamer.EventDataList.RemoveAll(e => e.EventID == eventID);

        MessageHelper.NotifyAll(msg, null);
    }

    static public void DailyQuestPointRenew(Destiny.Framework.Message msg)
    {
        int totalPoint = msg.Int.Get(0);
        List<int> rewardPointList = Destiny.Framework.SerializationHelper.Deserialize<List<int>>(msg.Obj.Get(0));
        // Both values are overwritten outright rather than merged.
        LocalCache.Gamer.DailyQuestPoint = totalPoint;
        LocalCache.Gamer.DailyQuestRewardList = rewardPointList;
        MessageHelper.NotifyAll(msg, null);
    }

    static public void QuestPrestigeRenew(Destiny.Framework.Message msg)
    {
        Destiny.Game.QuestType questType = (Destiny.Game.QuestType)msg.Int.Get(0);
        Destiny.Game.PrestigeQuest prestigeQuest = Destiny.Framework.SerializationHelper.Deserialize<Destiny.Game.PrestigeQuest>(msg.Obj.Get(0));
        MessageHelper.NotifyAll(msg, null);
    }
    #endregion Quest
}
