using Destiny.Framework;
using Destiny.Game;

/// <summary>
/// Handlers for adventure guide replies: they keep the gamer's guide histories and guide quests in step.
/// </summary>
public static class AdventureGuideDispatcher
{
    /// <summary>
    /// One guide's history replaces the cached entry of that guide, or is added.
    /// </summary>
    public static void AdventureGuideHistoryRenew(Message msg)
    {
        AdventureGuideHistory history = SerializationHelper.Deserialize<AdventureGuideHistory>(CollectionHelper.Get<byte[]>(msg.Obj, 0));
        if (history != null)
        {
            var historyList = LocalCache.Gamer.AdventureGuideData.HistoryList;
            int index = historyList.FindIndex(h => h.GuideID == history.GuideID);
            if (index < 0)
            {
                historyList.Add(history);
            }
            else
            {
                historyList[index] = history;
            }
        }
        MessageHelper.NotifyAll(msg);
    }

    /// <summary>
    /// The finished guide quest leaves the list of guide quests in progress.
    /// </summary>
    public static void AdventureGuideQuestFinish(Message msg)
    {
        int questID = CollectionHelper.Get<int>(msg.Int, 0);
        LocalCache.Gamer.AdventureGuideData.ProgressList.RemoveAll(q => q.SourceID == questID);
        GameEvent e = new GameEvent();
        e.addArgs(questID);
        MessageHelper.NotifyAll(msg, e);
    }
}
