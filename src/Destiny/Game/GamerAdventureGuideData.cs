namespace Destiny.Game
{
    using System.Collections.Generic;
    using ProtoBuf;

    /// <summary>
    /// The gamer's adventure guides: the guide quests in progress and the guide histories.
    /// </summary>
    [ProtoContract]
    public class GamerAdventureGuideData
    {
        [ProtoMember(1)]
        public List<QuestProgress> ProgressList = new List<QuestProgress>();

        [ProtoMember(2)]
        public List<AdventureGuideHistory> HistoryList = new List<AdventureGuideHistory>();
    }
}
