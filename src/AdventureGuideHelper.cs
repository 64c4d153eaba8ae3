using System.Linq;
using Destiny.Framework;
using Destiny.Game;

/// <summary>
/// Reads the gamer's adventure guides: the guide on show and how far its quests are. A guide quest
/// stays in the gamer's guide progress list until its reward is taken (AdventureGuideQuestFinish).
/// </summary>
public static class AdventureGuideHelper
{
    /// <summary>
    /// The first guide, in order, whose reward is not taken yet; the last guide once all are taken.
    /// </summary>
    public static AdventureGuideSource GetCurrentGuide()
    {
        var guides = SourceCache<AdventureGuideSource>.GetSourceList().OrderBy(t => t.Order).ToList();
        var historyList = LocalCache.Gamer.AdventureGuideData.HistoryList;
        var current = guides.FirstOrDefault(g => !historyList.Has(h => h.GuideID == g.AdventureGuideID && h.HasRewarded));
        return current ?? guides.LastOrDefault();
    }

    /// <summary>
    /// The quest is done and its reward waits to be taken.
    /// </summary>
    public static bool IsGuideQuestComplete(int questID)
    {
        var progress = LocalCache.Gamer.AdventureGuideData.ProgressList.Find(t => t.SourceID == questID);
        return progress != null && progress.HasComplete;
    }

    public static bool HasGuideQuestRewared(int guideID, int questID)
    {
        return !LocalCache.Gamer.AdventureGuideData.ProgressList.Has(t => t.SourceID == questID);
    }

    /// <summary>
    /// Every quest of the guide is done, its reward taken or not.
    /// </summary>
    public static bool IsGuideAllQuestComplete(int guideID)
    {
        var guide = SourceCache<AdventureGuideSource>.GetSource(guideID);
        return guide != null && guide.ConfigList.All(t => IsGuideQuestComplete(t.QuestID) || HasGuideQuestRewared(guideID, t.QuestID));
    }
}
