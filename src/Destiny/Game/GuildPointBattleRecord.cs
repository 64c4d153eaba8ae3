/*
 * Records one guild-point battle as a protobuf-net contract. The first fields describe the other
 * gamer, followed by the result, the date and the replay ID. Two matching groups of fields then
 * describe the own guild and the target guild with their reputation values. It has no logic.
 */
namespace Destiny.Game
{
    using System;
    using ProtoBuf;

    /// <summary>
    /// One guild point battle of a gamer: the opponent, the result, both guilds and the reputation won.
    /// </summary>
    [ProtoContract]
    public class GuildPointBattleRecord
    {
        [ProtoMember(1)]
        public string Name;

        [ProtoMember(2)]
        public int Level;

        [ProtoMember(3)]
        public string Avatar;

        [ProtoMember(4)]
        public int AvatarAura;

        [ProtoMember(5)]
        public bool HasWin;

        [ProtoMember(6)]
        public DateTime Date;

        /// <summary>
        /// Keep this ID intact, because the stored replay is reached through it.
        /// </summary>
        [ProtoMember(7)]
        public Guid BattleReplayID;

        /// <summary>
        /// This is stored apart from SelfRep and TargetRep below, and nothing here links the three
        /// values.
        /// </summary>
        [ProtoMember(8)]
        public int Reputation;

        [ProtoMember(9)]
        public string SelfGuildName;

        [ProtoMember(10)]
        public string SelfGuildIcon;

        [ProtoMember(11)]
        public int SelfGuildLevel;

        [ProtoMember(12)]
        public int SelfRep;

        [ProtoMember(13)]
        public string TargetGuildName;

        [ProtoMember(14)]
        public string TargetGuildIcon;

        [ProtoMember(15)]
        public int TargetGuildLevel;

        [ProtoMember(16)]
        public int TargetRep;
    }
}
