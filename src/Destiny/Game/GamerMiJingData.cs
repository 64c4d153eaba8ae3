/*
 * Holds the gamer's secret-realm state as a protobuf-net contract: the slots, the ID of the
 * running realm, the daily forge count, the auto-run data, the histories and the best records.
 * Every list and the AutoMiJingData object are created inline, so a new instance is ready to fill
 * without null checks.
 */
namespace Destiny.Game
{
    using System;
    using System.Collections.Generic;
    using ProtoBuf;

    /// <summary>
    /// The gamer's secret realms: the slots, the running realm and the daily key forging count.
    /// </summary>
    [ProtoContract]
    public class GamerMiJingData
    {
        [ProtoMember(1)]
        public List<MiJingSlotInfo> SlotList = new List<MiJingSlotInfo>();

        [ProtoMember(2)]
        public Guid CurrentMiJingID;

        [ProtoMember(3)]
        public int DailyForgeTreasureKeyTimes;

        [ProtoMember(4)]
        public AutoMiJingData AutoMiJingData = new AutoMiJingData();

        /// <summary>
        /// The single, multiple and guild lists keep their histories apart, each under its own wire
        /// tag.
        /// </summary>
        [ProtoMember(5)]
        public List<MiJingHistory> SingleHistoryList = new List<MiJingHistory>();

        [ProtoMember(6)]
        public List<MiJingHistory> MultipleHistoryList = new List<MiJingHistory>();

        [ProtoMember(7)]
        public List<MiJingHistory> GuildHistoryList = new List<MiJingHistory>();

        [ProtoMember(8)]
        public List<MiJingBestRecord> BestRecordList = new List<MiJingBestRecord>();
    }
}
