/*
 * Holds the gamer's VIP state as a protobuf-net contract: level, purchase histories, month cards
 * with their buffs, the saving pot and the investment plan. Every collection and the SavingPot
 * object are created inline. The two read-only properties at the end are worked out on each read
 * and are never serialized.
 */
namespace Destiny.Game
{
    using System;
    using System.Collections.Generic;
    using ProtoBuf;

    /// <summary>
    /// The gamer's VIP state: level, purchases, month cards and their buffs, the saving pot and the investment plan.
    /// </summary>
    [ProtoContract]
    public class GamerVIPData
    {
        [ProtoMember(1)]
        public int Level;

        [ProtoMember(2)]
        public List<VIPBuyHistory> BuyHistoryList = new List<VIPBuyHistory>();

        [ProtoMember(3)]
        public List<int> ChargeBuyHistory = new List<int>();

        [ProtoMember(4)]
        public List<int> OnceGiftList = new List<int>();

        [ProtoMember(5)]
        public DateTime MonthCardExpireTime;

        [ProtoMember(6)]
        public List<MonthCardData> CardList = new List<MonthCardData>();

        [ProtoMember(7)]
        public List<VIPCardBuff> BuffList = new List<VIPCardBuff>();

        [ProtoMember(8)]
        public SavingPot SavingPot = new SavingPot();

        [ProtoMember(9)]
        public bool HasBoughtInvestLevel;

        [ProtoMember(10)]
        public List<int> InvestmentHistoryList = new List<int>();

        /// <summary>
        /// This is worked out on each read from MonthCardExpireTime and is true only while
        /// TimeHelper.GetRemainTime returns more than zero.
        /// </summary>
        public bool IsMonthVIP { get { return TimeHelper.GetRemainTime(MonthCardExpireTime) > 0; } }

        /// <summary>
        /// It returns Level unchanged, so both values always match.
        /// </summary>
        public int DisplayVIPLevel { get { return Level; } }
    }
}
