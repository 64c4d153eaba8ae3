namespace Destiny.Game
{
    using System.Collections.Generic;
    using ProtoBuf;

    /// <summary>
    /// The gamer's world quests in progress and today's quest changes.
    /// </summary>
    [ProtoContract]
    public class GamerWorldQuestData
    {
        [ProtoMember(1)]
        public List<WorldQuest> ProgressList = new List<WorldQuest>();

        [ProtoMember(2)]
        public int DailyChangedTimes;
    }
}
