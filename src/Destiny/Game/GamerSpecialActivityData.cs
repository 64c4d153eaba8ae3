/*
 * Holds the gamer's progress in the special activities as a protobuf-net contract. It keeps one
 * list per activity history, two activity start dates and a reward counter. The lists are created
 * inline, so they are never null on a new instance. The wire tags must stay stable for stored or
 * transmitted data.
 */
namespace Destiny.Game
{
    using System;
    using System.Collections.Generic;
    using ProtoBuf;

    /// <summary>
    /// The gamer's state in the special activities: progress, histories and start dates.
    /// </summary>
    [ProtoContract]
    public class GamerSpecialActivityData
    {
        [ProtoMember(1)]
        public List<SpecialActivityProgress> ProgressList = new List<SpecialActivityProgress>();

        [ProtoMember(2)]
        public List<LoopRewardHistory> LoopRewardHistoryList = new List<LoopRewardHistory>();

        [ProtoMember(3)]
        public List<RMBBuyRMBHistory> RMBBuyRMBHistoryList = new List<RMBBuyRMBHistory>();

        [ProtoMember(4)]
        public List<RedPacketRewardHistory> RedPacketHistoryList = new List<RedPacketRewardHistory>();

        [ProtoMember(5)]
        public List<SpecialShopHistory> SpecialShopHistoryList = new List<SpecialShopHistory>();

        /// <summary>
        /// A DateTime left unset stays at DateTime.MinValue, so code that reads this date must
        /// handle that value.
        /// </summary>
        [ProtoMember(6)]
        public DateTime DailyChargeRMBStartDate;

        [ProtoMember(7)]
        public DateTime FiveDaysActivityStartDate;

        [ProtoMember(8)]
        public int HasRewardedFiveDaysNum;
    }
}
