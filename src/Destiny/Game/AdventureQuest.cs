namespace Destiny.Game
{
    using System;
    using System.Collections.Generic;
    using Destiny.Framework;
    using ProtoBuf;

    /// <summary>
    /// An adventure quest of the hotel: its state, the heroes sent on it and when it started.
    /// </summary>
    [ProtoContract]
    public class AdventureQuest
    {
        [ProtoMember(1)]
        public int AdventureQuestID;

        [ProtoMember(2)]
        public AdventureQuestState State;

        [ProtoMember(3)]
        public List<int> HeroList = new List<int>();

        [ProtoMember(4)]
        public DateTime StartTime;

        public AdventureQuestSource Data { get { return SourceCache<AdventureQuestSource>.GetSource(this.AdventureQuestID); } }
    }
}
