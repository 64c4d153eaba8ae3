namespace Destiny.Game
{
    using System;
    using System.Collections.Generic;
    using ProtoBuf;

    /// <summary>
    /// The gamer's lottery state: the lotteries on offer and the draw counters per lottery.
    /// </summary>
    [ProtoContract]
    public class GamerLotteryData
    {
        [ProtoMember(1)]
        public List<LotteryDisplay> DisplayList = new List<LotteryDisplay>();

        [ProtoMember(2)]
        public List<LotteryTimes> DailyFreeTimes = new List<LotteryTimes>();

        [ProtoMember(3)]
        public List<LotteryFreeDrawTime> NextFreeDrawTime = new List<LotteryFreeDrawTime>();

        [ProtoMember(4)]
        public List<LotteryTimes> LifeFreeTimes = new List<LotteryTimes>();

        [ProtoMember(5)]
        public List<LotteryTimes> DailyPayTimes = new List<LotteryTimes>();

        [ProtoMember(6)]
        public List<LotteryTimes> DailyLotteryItems = new List<LotteryTimes>();

        [ProtoMember(7)]
        public List<LotteryTimes> TotalLotteryItems = new List<LotteryTimes>();

        [ProtoMember(8)]
        public List<BigLotteryScore> BigLotteryScoreList = new List<BigLotteryScore>();

        /// <summary>
        /// Set once the server's data has arrived; not sent.
        /// </summary>
        public bool HasData { get; set; }
    }
}
