/*
 * Holds the full detail of one guild as a protobuf-net contract: identity, level and experience,
 * member counts, announcement, application status, order, weekly donation, the auto-change flag
 * for guild points, and the bosses. It has no logic. The wire tags must stay stable.
 */
namespace Destiny.Game
{
    using System;
    using System.Collections.Generic;
    using ProtoBuf;

    /// <summary>
    /// A guild in full: the guild window's info tab, ranks and guild points read it.
    /// </summary>
    [ProtoContract]
    public class GuildDetailDisplay
    {
        [ProtoMember(1)]
        public Guid GuildID;

        [ProtoMember(2)]
        public int GuildNo;

        [ProtoMember(3)]
        public string GuildName;

        /// <summary>
        /// Icon is a string here, while GuildDisplay carries Icon as an int.
        /// </summary>
        [ProtoMember(4)]
        public string Icon;

        [ProtoMember(5)]
        public int Level;

        [ProtoMember(6)]
        public int Exp;

        [ProtoMember(7)]
        public int Fighting;

        [ProtoMember(8)]
        public int MemberNumber;

        [ProtoMember(9)]
        public int MaxMemberNumber;

        [ProtoMember(10)]
        public int GovernorNumber;

        [ProtoMember(11)]
        public string Announcement;

        [ProtoMember(12)]
        public GuildApplyStatus ApplyStatus;

        [ProtoMember(13)]
        public int GuildOrder;

        [ProtoMember(14)]
        public int WeekDonation;

        [ProtoMember(15)]
        public bool GuildPointAutoChange;

        /// <summary>
        /// This has no initializer, so it stays null unless something assigns it.
        /// </summary>
        [ProtoMember(16)]
        public List<GuildBoss> BossList;
    }
}
