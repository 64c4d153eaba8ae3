/*
 * Holds one guild member as a protobuf-net contract. It combines the gamer's profile, a copy of
 * the guild's ID, name, icon and level, the member's title, daily and total donations, win and
 * loss counts for guild-point attack and defence, and the battle history. It has no logic, and the
 * wire tags must stay stable.
 */
namespace Destiny.Game
{
    using System;
    using System.Collections.Generic;
    using ProtoBuf;

    /// <summary>
    /// A guild member: profile, title, donations and guild point battle counts.
    /// </summary>
    [ProtoContract]
    public class GuildGamerDisplay
    {
        [ProtoMember(1)]
        public Guid GamerID;

        [ProtoMember(2)]
        public string GamerName;

        /// <summary>
        /// Avatar is a string here, while GamerMiJingInviteDisplay and
        /// GuildTreasuremapDonateMessage carry it as an int.
        /// </summary>
        [ProtoMember(3)]
        public string Avatar;

        [ProtoMember(4)]
        public int AvatarAura;

        [ProtoMember(5)]
        public int Level;

        [ProtoMember(6)]
        public int Exp;

        [ProtoMember(7)]
        public int VipLevel;

        [ProtoMember(8)]
        public int Fighting;

        [ProtoMember(9)]
        public DateTime LastLoginDate;

        [ProtoMember(10)]
        public Guid GuildID;

        [ProtoMember(11)]
        public string GuildName;

        [ProtoMember(12)]
        public int GuildIcon;

        [ProtoMember(13)]
        public int GuildLevel;

        [ProtoMember(14)]
        public Title Title;

        [ProtoMember(15)]
        public int DailyDonation;

        [ProtoMember(16)]
        public int TotalDonation;

        /// <summary>
        /// The four attack and defence counters are stored on their own and are not worked out from
        /// HistoryList.
        /// </summary>
        [ProtoMember(17)]
        public int GuildPointAttackWin;

        [ProtoMember(18)]
        public int GuildPointAttackLose;

        [ProtoMember(19)]
        public int GuildPointDefenceWin;

        [ProtoMember(20)]
        public int GuildPointDefenceLose;

        /// <summary>
        /// This has no initializer, so it may be null when the member has no records or nothing
        /// assigned it.
        /// </summary>
        [ProtoMember(21)]
        public List<GuildPointBattleRecord> HistoryList;
    }
}
