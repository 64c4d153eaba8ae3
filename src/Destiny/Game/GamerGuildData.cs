/*
 * Holds the gamer's guild membership and daily guild counters as a protobuf-net contract, and
 * derives membership from the guild ID. The ProtoMember numbers are the wire tags, so they must
 * stay stable.
 */
namespace Destiny.Game
{
    using System;
    using ProtoBuf;

    /// <summary>
    /// The gamer's guild and the daily guild counters.
    /// </summary>
    [ProtoContract]
    public class GamerGuildData
    {
        [ProtoMember(1)]
        public Guid GuildID;

        [ProtoMember(2)]
        public int DailyWantTimes;

        [ProtoMember(3)]
        public DateTime NextWantDate;

        [ProtoMember(4)]
        public DateTime DonateDate;

        [ProtoMember(5)]
        public int DailyPointBuildNumber;

        [ProtoMember(6)]
        public int DailyPointAttackNumber;

        [ProtoMember(7)]
        public int DailyPointAttackBuyNumber;

        /// <summary>
        /// Membership rests on GuildID alone. Guid.Empty is the default when nothing sets field 1,
        /// and it reads as no guild.
        /// </summary>
        public bool HasGuild { get { return GuildID != Guid.Empty; } }
    }
}
