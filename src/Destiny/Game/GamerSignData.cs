namespace Destiny.Game
{
    using System;
    using System.Collections.Generic;
    using ProtoBuf;

    /// <summary>
    /// The gamer's daily sign-in: the signed days of the month and the counters.
    /// </summary>
    [ProtoContract]
    public class GamerSignData
    {
        [ProtoMember(1)]
        public List<int> SignIndexList = new List<int>();

        [ProtoMember(2)]
        public int MonthlySignTimes;

        [ProtoMember(3)]
        public DateTime LastSignTime;

        [ProtoMember(4)]
        public int DailySignRewardTimes;
    }
}
