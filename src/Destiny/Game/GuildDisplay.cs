/*
 * Holds the short form of a guild as a protobuf-net contract with fixed wire tags. It has no
 * logic.
 */
namespace Destiny.Game
{
    using System;
    using ProtoBuf;

    /// <summary>
    /// A guild in the guild list.
    /// </summary>
    [ProtoContract]
    public class GuildDisplay
    {
        [ProtoMember(1)]
        public Guid GuildID;

        [ProtoMember(2)]
        public string GuildName;

        /// <summary>
        /// Icon is an int here, while GuildDetailDisplay and GuildLadderDisplay carry it as a
        /// string.
        /// </summary>
        [ProtoMember(3)]
        public int Icon;

        [ProtoMember(4)]
        public int Level;

        [ProtoMember(5)]
        public int MemberNumber;

        [ProtoMember(6)]
        public int MaxMemberNumber;

        [ProtoMember(7)]
        public string Announcement;

        [ProtoMember(8)]
        public GuildApplyStatus ApplyStatus;

        [ProtoMember(9)]
        public bool HasApply;
    }
}
