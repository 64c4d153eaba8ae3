namespace Destiny.Game
{
    using System;
    using System.Collections.Generic;
    using Destiny.Framework;
    using ProtoBuf;

    /// <summary>
    /// The gamer's smithy: its reserve slots, its shop and the day's counters.
    /// </summary>
    [ProtoContract]
    public class Smithy
    {
        [ProtoMember(1)]
        public int SmithyID;

        [ProtoMember(2)]
        public List<SmithyReserve> ReserveList = new List<SmithyReserve>();

        [ProtoMember(3)]
        public List<SmithySale> SaleList = new List<SmithySale>();

        [ProtoMember(4)]
        public DateTime NextRefreshTime;

        [ProtoMember(5)]
        public int DailyRefreshTimes;

        [ProtoMember(6)]
        public int TotalReserveTimes;

        [ProtoMember(7)]
        public int TotalFastTimes;

        /// <summary>
        /// Set once the smithy has been queried.
        /// </summary>
        public bool HasData;

        /// <summary>
        /// The smithy table row (its melting queues), there before the smithy is queried.
        /// </summary>
        public SmithySource Data { get { return SourceCache<SmithySource>.GetSource(GlobalVar.DefaultSmithySourceID); } }
    }
}
