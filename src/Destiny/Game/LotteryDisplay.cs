namespace Destiny.Game
{
    using System;
    using System.Collections.Generic;
    using Destiny.Framework;
    using ProtoBuf;

    /// <summary>
    /// One lottery on offer to the gamer: its price, discounts, big reward and end, and the activities that opened it.
    /// </summary>
    [ProtoContract]
    public class LotteryDisplay
    {
        [ProtoMember(1)]
        public int LotteryID;

        [ProtoMember(2)]
        public LotteryType Type;

        [ProtoMember(3)]
        public int ItemID;

        [ProtoMember(4)]
        public GameValueType CostType;

        [ProtoMember(5)]
        public int CostValue;

        [ProtoMember(6)]
        public double PayOffOne;

        [ProtoMember(7)]
        public double PayOffTen;

        [ProtoMember(8)]
        public int BigRewardScore;

        [ProtoMember(9)]
        public List<MaterialItem> BigRewardList = new List<MaterialItem>();

        [ProtoMember(10)]
        public DateTime EndTime;

        [ProtoMember(11)]
        public List<Guid> SpecialActivityList = new List<Guid>();

        public LotterySource Data { get { return SourceCache<LotterySource>.GetSource(this.LotteryID); } }

        /// <summary>
        /// The gamer has reached the draw's lowest level.
        /// </summary>
        public bool IsOverLevel { get { return this.Data != null && LocalCache.Gamer.Level >= this.Data.MinLevel; } }
    }
}
