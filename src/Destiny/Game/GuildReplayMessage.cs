/*
 * Holds a battle replay shared in the guild feed as a protobuf-net contract that implements
 * IGuildMessage. Unlike GuildChatMessage, it serializes the feed fields Type, Date and HasExpired
 * itself. It names the two gamers by string, links the replay by UniqueID and carries the battle
 * kind with two detail records.
 */
namespace Destiny.Game
{
    using System;
    using System.Collections.Generic;
    using ProtoBuf;

    /// <summary>
    /// A battle replay a member shared in the guild feed.
    /// </summary>
    [ProtoContract]
    public class GuildReplayMessage : IGuildMessage
    {
        [ProtoMember(1)]
        public GuildMessageType Type { get; set; }

        [ProtoMember(2)]
        public DateTime Date { get; set; }

        [ProtoMember(3)]
        public bool HasExpired { get; set; }

        [ProtoMember(4)]
        public Guid UniqueID { get; set; }

        [ProtoMember(5)]
        public Guid GamerID { get; set; }

        [ProtoMember(6)]
        public BattleType BattleType { get; set; }

        [ProtoMember(7)]
        public string Gamer1 { get; set; }

        [ProtoMember(8)]
        public string Gamer2 { get; set; }

        /// <summary>
        /// Both detail records, ArenaChallengeHistory and GuildPointBattleRecord, are serialized.
        /// Nothing in this class requires either one, so callers must expect null in each.
        /// </summary>
        [ProtoMember(9)]
        public ArenaChallengeHistory ArenaChallengeHistory { get; set; }

        [ProtoMember(10)]
        public GuildPointBattleRecord GuildPointBattleRecord { get; set; }
    }
}
