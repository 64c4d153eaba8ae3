/*
 * Protobuf record of one day's sign-in rewards, dated by separate Year, Month and Day ints, each
 * reward being a type, an ID and a number.
 */
namespace Destiny.Game
{
    using System;
    using System.Collections.Generic;
    using ProtoBuf;

    [ProtoContract]
    public class DailySignReward
    {
        public DailySignReward()
        {
            // Set here so a day with no rewards deserializes to an empty list rather than null.
            RewardList = new List<SignReward>();
        }

        [ProtoMember(1)]
        public int Year { get; set; }

        [ProtoMember(2)]
        public int Month { get; set; }

        [ProtoMember(3)]
        public int Day { get; set; }

        [ProtoMember(4)]
        public List<SignReward> RewardList { get; set; }
    }

    [ProtoContract]
    public class SignReward
    {
        public SignReward()
        {

        }

        [ProtoMember(1)]
        public SignRewardType Type { get; set; }

        [ProtoMember(2)]
        public int ID { get; set; }

        [ProtoMember(3)]
        public int Number { get; set; }
    }
}
