namespace Destiny.Game
{
    using System;
    using Destiny.Framework;
    using ProtoBuf;

    /// <summary>
    /// One training queue of the academy: its state, the hero trained in it and when it finishes.
    /// </summary>
    [ProtoContract]
    public class AcademyQueueData
    {
        [ProtoMember(1)]
        public int QueueID;

        [ProtoMember(2)]
        public AcademyQueueStatus Status;

        [ProtoMember(3)]
        public int HeroID;

        [ProtoMember(4)]
        public int FragmentNumber;

        [ProtoMember(5)]
        public DateTime FinishTime;

        public bool HasComplete { get { return TimeHelper.GetRemainTime(FinishTime) <= 0; } }

        public HeroSource HeroData { get { return SourceCache<HeroSource>.GetSource(this.HeroID); } }

        public AcademySource Data { get { return SourceCache<AcademySource>.GetSource(this.QueueID); } }
    }
}
