namespace Destiny.Game
{
    using System;
    using ProtoBuf;

    /// <summary>
    /// One take from a red packet, by any player.
    /// </summary>
    [ProtoContract]
    public class RedPacketHistory
    {
        [ProtoMember(1)]
        public Guid GamerID;

        [ProtoMember(2)]
        public string GamerName;

        [ProtoMember(3)]
        public GameValueType ValueType;

        [ProtoMember(4)]
        public int Value;
    }
}
