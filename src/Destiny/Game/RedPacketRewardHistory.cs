namespace Destiny.Game
{
    using System;
    using ProtoBuf;

    /// <summary>
    /// One take from a red packet by this gamer.
    /// </summary>
    [ProtoContract]
    public class RedPacketRewardHistory
    {
        [ProtoMember(1)]
        public Guid UniqueID;

        [ProtoMember(2)]
        public GameValueType ValueType;

        [ProtoMember(3)]
        public int Value;

        [ProtoMember(4)]
        public DateTime RewardTime;

        [ProtoMember(5)]
        public Guid RedPacketID;
    }
}
