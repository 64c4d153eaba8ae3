/*
 * ProtoBuf record of arena results and limits, matched by tags 1 to 12. Only BuffList has an
 * initializer, so it is empty rather than null when a message leaves it out.
 */
namespace Destiny.Game
{
    using System;
    using System.Collections.Generic;
    using ProtoBuf;

    /// <summary>
    /// The gamer's arena record: totals, today's counters, best group ranks and the arena buffs.
    /// </summary>
    [ProtoContract]
    public class GamerArenaData
    {
        [ProtoMember(1)]
        public int Win;

        [ProtoMember(2)]
        public int Lose;

        /// <summary>
        /// The daily counters are plain ints. No reset happens in this class.
        /// </summary>
        [ProtoMember(3)]
        public int DailyWinTimes;

        [ProtoMember(4)]
        public int DailyLoseTimes;

        [ProtoMember(5)]
        public int DailyChallengeTimes;

        [ProtoMember(6)]
        public int DailySpecialChallengeTimes;

        [ProtoMember(7)]
        public int DailyBuyTimes;

        [ProtoMember(8)]
        public int DailyArenaCoin;

        /// <summary>
        /// NextChallengeTime is a DateTime serialized under tag 9, with no time zone handling here.
        /// </summary>
        [ProtoMember(9)]
        public DateTime NextChallengeTime;

        [ProtoMember(10)]
        public int BestNormalGroupRank;

        [ProtoMember(11)]
        public int BestKingsGroupRank;

        [ProtoMember(12)]
        public List<ArenaBuff> BuffList = new List<ArenaBuff>();
    }
}
