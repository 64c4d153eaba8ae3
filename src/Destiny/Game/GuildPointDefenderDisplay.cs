namespace Destiny.Game
{
    using System;
    using ProtoBuf;

    /// <summary>
    /// A defender of a guild point.
    /// </summary>
    [ProtoContract]
    public class GuildPointDefenderDisplay
    {
        [ProtoMember(1)]
        public Guid GamerID;

        [ProtoMember(2)]
        public string Name;

        [ProtoMember(3)]
        public int Avatar;

        [ProtoMember(4)]
        public int Level;
    }
}
