namespace Destiny.Game
{
    using System;
    using System.Collections.Generic;
    using Destiny.Framework;
    using ProtoBuf;

    /// <summary>
    /// A themed collection of special activities, with the activities and progress the client attaches to it.
    /// </summary>
    [ProtoContract]
    public class SpecialActivityCollection
    {
        [ProtoMember(1)]
        public int CollectionID;

        [ProtoMember(2)]
        public DateTime StartTime;

        [ProtoMember(3)]
        public DateTime EndTime;

        public List<SpecialActivity> SpecialActivityList = new List<SpecialActivity>();

        public List<SpecialActivityProgress> ProgressList = new List<SpecialActivityProgress>();

        public SpecialActivityCollectionSource Data { get { return SourceCache<SpecialActivityCollectionSource>.GetSource(this.CollectionID); } }
    }
}
