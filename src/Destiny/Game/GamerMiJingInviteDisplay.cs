/*
 * Describes one player offered as an invite candidate for a secret-realm team. It is a flat
 * protobuf-net contract with no logic.
 */
namespace Destiny.Game
{
    using System;
    using ProtoBuf;

    /// <summary>
    /// A player who can be invited into a secret land team.
    /// </summary>
    [ProtoContract]
    public class GamerMiJingInviteDisplay
    {
        [ProtoMember(1)]
        public Guid GamerID;

        [ProtoMember(2)]
        public string Name;

        /// <summary>
        /// Avatar is an int here, while GuildGamerDisplay and GuildPointBattleRecord carry Avatar
        /// as a string.
        /// </summary>
        [ProtoMember(3)]
        public int Avatar;

        [ProtoMember(4)]
        public int AvatarAura;

        [ProtoMember(5)]
        public int Level;

        [ProtoMember(6)]
        public int Fighting;

        [ProtoMember(7)]
        public bool IsOnline;

        [ProtoMember(8)]
        public DateTime LastLogoutTime;

        [ProtoMember(9)]
        public bool HasRewarded;
    }
}
