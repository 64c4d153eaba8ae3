namespace Destiny.Game
{
    using System;
    using ProtoBuf;

    /// <summary>
    /// A guild that fights for a guild point, with its reputation there.
    /// </summary>
    [ProtoContract]
    public class GuildPointGuildDisplay
    {
        [ProtoMember(1)]
        public Guid GuildID;

        [ProtoMember(2)]
        public string GuildName;

        [ProtoMember(3)]
        public string Icon;

        [ProtoMember(4)]
        public int GuildLevel;

        [ProtoMember(5)]
        public int Reputation;

        [ProtoMember(6)]
        public int rankNum;
    }
}
