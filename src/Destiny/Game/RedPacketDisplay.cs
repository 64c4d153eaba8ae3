/*
 * Protobuf-net data for one red packet, kept in public fields: its text and time window, its
 * limit, the count and value that remain, the reward count and value, three state flags, and the
 * history of takers, which starts empty.
 */
namespace Destiny.Game
{
    using System;
    using System.Collections.Generic;
    using ProtoBuf;

    /// <summary>
    /// A red packet: what is left of it and who took what.
    /// </summary>
    [ProtoContract]
    public class RedPacketDisplay
    {
        [ProtoMember(1)]
        public Guid UniqueID;

        [ProtoMember(2)]
        public string Text;

        [ProtoMember(3)]
        public DateTime StartTime;

        [ProtoMember(4)]
        public DateTime EndTime;

        [ProtoMember(5)]
        public int LimitNumber;

        [ProtoMember(6)]
        public int RemainNumber;

        [ProtoMember(7)]
        public int RemainValue;

        [ProtoMember(8)]
        public int RewardNumber;

        [ProtoMember(9)]
        public int RewardValue;

        [ProtoMember(10)]
        public bool HasOpened;

        [ProtoMember(11)]
        public bool HasRewarded;

        [ProtoMember(12)]
        public bool HasExpired;

        [ProtoMember(13)]
        public List<RedPacketHistory> HistoryList = new List<RedPacketHistory>();
    }
}
