namespace Destiny.Game
{
    using System.Collections.Generic;
    using ProtoBuf;

    /// <summary>
    /// The gamer's quests: those in progress, the finished ones and the town drama histories.
    /// </summary>
    [ProtoContract]
    public class GamerQuestData
    {
        [ProtoMember(1)]
        public List<QuestProgress> ProgressList = new List<QuestProgress>();

        [ProtoMember(2)]
        public List<int> QuestHistory = new List<int>();

        [ProtoMember(3)]
        public List<GamerTownDramaQuestHistory> TownDramaQuestHistoryList = new List<GamerTownDramaQuestHistory>();
    }
}
