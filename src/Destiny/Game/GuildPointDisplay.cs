/*
 * Carries one guild point's state as a protobuf message, and the Data property looks up the
 * point's table row from PointID through SourceCache.
 */
namespace Destiny.Game
{
    using System;
    using System.Collections.Generic;
    using ProtoBuf;

    /// <summary>
    /// A guild point: its owner, prosperity and the guilds fighting for it.
    /// </summary>
    [ProtoContract]
    public class GuildPointDisplay
    {
        /// <summary>
        /// Data uses this as its lookup key, so it must match an id in the guild point table.
        /// </summary>
        [ProtoMember(1)]
        public int PointID;

        [ProtoMember(2)]
        public Guid OwnGuildID;

        [ProtoMember(3)]
        public string GuildName;

        [ProtoMember(4)]
        public string Icon;

        [ProtoMember(5)]
        public int Prosperity;

        /// <summary>
        /// No list is created by default, so this field and VisitGuildList stay null until they are
        /// set.
        /// </summary>
        [ProtoMember(6)]
        public List<GuildPointGuildDisplay> GuildDisplayList;

        [ProtoMember(7)]
        public List<GuildPointGuildDisplay> VisitGuildList;

        [ProtoMember(8)]
        public int MyGuildReputation;

        [ProtoMember(9)]
        public int MyGuildRank;

        [ProtoMember(10)]
        public bool HasSetDefender;

        /// <summary>
        /// The point's table row.
        /// </summary>
        public GuildPointSource Data { get { return Destiny.Framework.SourceCache<GuildPointSource>.GetSource(PointID); } }
    }
}
