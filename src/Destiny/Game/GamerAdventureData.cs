namespace Destiny.Game
{
    using System;
    using System.Collections.Generic;
    using ProtoBuf;

    /// <summary>
    /// The gamer's hotel: its adventure quests, the unlocked positions and the last refresh.
    /// </summary>
    [ProtoContract]
    public class GamerAdventureData
    {
        [ProtoMember(1)]
        public List<AdventureQuest> QuestList = new List<AdventureQuest>();

        [ProtoMember(2)]
        public List<int> UnlockPositionList = new List<int>();

        [ProtoMember(3)]
        public DateTime LastRefreshTime;
    }
}
