namespace Destiny.Game
{
    using System;
    using ProtoBuf;

    /// <summary>
    /// A guild point the guild holds.
    /// </summary>
    [ProtoContract]
    public class GuildPointSimpleDisplay
    {
        [ProtoMember(1)]
        public int GuildPointID;

        [ProtoMember(2)]
        public int Icon;

        /// <summary>
        /// The point's table row.
        /// </summary>
        public GuildPointSource Data { get { return Destiny.Framework.SourceCache<GuildPointSource>.GetSource(GuildPointID); } }
    }
}
