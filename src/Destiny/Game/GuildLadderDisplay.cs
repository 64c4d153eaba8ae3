/*
 * Holds a guild as shown on a guild-level ranking row, as a flat protobuf-net contract with fixed
 * wire tags.
 */
namespace Destiny.Game
{
    using System;
    using ProtoBuf;

    /// <summary>
    /// A guild on the guild level ladder.
    /// </summary>
    [ProtoContract]
    public class GuildLadderDisplay
    {
        [ProtoMember(1)]
        public string GuildName;

        [ProtoMember(2)]
        public string Icon;

        [ProtoMember(3)]
        public int Level;

        [ProtoMember(4)]
        public int Fighting;

        [ProtoMember(5)]
        public int MemberNumber;

        [ProtoMember(6)]
        public int MaxMemberNumber;
    }
}
