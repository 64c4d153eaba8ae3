/*
 * Holds one of the gamer's secret-realm slots as a protobuf-net contract: its order, town, door
 * status, start time, level requirement, trigger and try counts, the running activity, daily score
 * records and slot type. TownData resolves TownID to its TownSource row through SourceCache on
 * each read.
 */
namespace Destiny.Game
{
    using System;
    using System.Collections.Generic;
    using Destiny.Framework;
    using ProtoBuf;

    /// <summary>
    /// One secret-realm slot of the gamer: its town, door status and the activity behind it.
    /// </summary>
    [ProtoContract]
    public class MiJingSlotInfo
    {
        [ProtoMember(1)]
        public int Order;

        [ProtoMember(2)]
        public int TownID;

        [ProtoMember(3)]
        public MiJingDoorInfoStatus Status;

        [ProtoMember(4)]
        public DateTime StartTime;

        [ProtoMember(5)]
        public int RequireLevel;

        [ProtoMember(6)]
        public int TriggerTimes;

        [ProtoMember(7)]
        public int TryTimes;

        /// <summary>
        /// This has no initializer and may be null, while DailyRecordList below is always created
        /// inline.
        /// </summary>
        [ProtoMember(8)]
        public MiJingActivity MiJingActivity;

        [ProtoMember(9)]
        public List<MiJingMemberScoreRecord> DailyRecordList = new List<MiJingMemberScoreRecord>();

        [ProtoMember(10)]
        public MiJingSlotType SlotType;

        /// <summary>
        /// The row is looked up on every read, so changing TownID takes effect at once.
        /// </summary>
        public TownSource TownData { get { return SourceCache<TownSource>.GetSource(this.TownID); } }
    }
}
