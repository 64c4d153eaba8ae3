/*
 * Wraps a quest definition and its progress, and answers completion, reward and lock state through
 * QuestHelper and the local gamer.
 */
using Destiny.Framework;

namespace Destiny.Game
{
    public class Quest_UI
    {
        public int QuestID
        {
            get { return QuestSource == null ? 0 : QuestSource.QuestID; }
        }
        public bool HasComplete
        {
            get
            {
                return QuestHelper.IsQuestComplete(this.QuestID);
            }
        }
        public bool HasRewarded
        {
            get
            {
                
                // Counts as rewarded only if the helper reports it and the quest is no longer in
                // the gamer's active quest list.
                return QuestHelper.HasRewardedQuest(this.QuestID) && !LocalCache.Gamer.QuestList.Has(t => t.SourceID == this.QuestID);
            }
        }
        public bool IsLocked
        {
            get
            {
                // Locked while the required level exceeds the gamer's level, for example 20
                // against 19.
                return QuestSource.RequireLevel > LocalCache.Gamer.Level;
            }
        }
        public QuestSource QuestSource;
        public QuestProgress Progress;
        public int Status;
    }
}
