namespace Destiny.Game
{
    using System;
    using ProtoBuf;

    /// <summary>
    /// What the gamer got from one red packet, and when.
    /// </summary>
    [ProtoContract]
    public class RedPacketRewardHistory
    {
        [ProtoMember(1)]
        public Guid RedPacketID;

        [ProtoMember(2)]
        public GameValueType ValueType;

        [ProtoMember(3)]
        public int Value;

        [ProtoMember(4)]
        public DateTime RewardTime;
    }
}
