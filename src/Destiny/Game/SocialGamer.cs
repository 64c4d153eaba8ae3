namespace Destiny.Game
{
    using System;
    using System.Collections.Generic;
    using ProtoBuf;

    /// <summary>
    /// Another player as the friend lists, searches and applications show them.
    /// </summary>
    [ProtoContract]
    public class SocialGamer
    {
        [ProtoMember(1)]
        public Guid GamerID;

        [ProtoMember(2)]
        public string GamerName;

        [ProtoMember(3)]
        public string Avatar;

        [ProtoMember(4)]
        public int AvatarAura;

        [ProtoMember(5)]
        public int Level;

        [ProtoMember(6)]
        public int Exp;

        [ProtoMember(7)]
        public int VIPLevel;

        [ProtoMember(8)]
        public int Fighting;

        [ProtoMember(9)]
        public bool IsOnline;

        [ProtoMember(10)]
        public DateTime LastLogoutDate;

        [ProtoMember(11)]
        public bool HasSendApply;

        [ProtoMember(12)]
        public Guid GuildID;

        [ProtoMember(13)]
        public string GuildName;

        [ProtoMember(14)]
        public int GuildIcon;

        [ProtoMember(15)]
        public int GuildLevel;

        [ProtoMember(16)]
        public Title GuildTitle;

        /// <summary>
        /// Orders the friend lists by how long ago the player left.
        /// </summary>
        public long LogoutTimes { get { return LastLogoutDate.Ticks; } }

        public GamerSimpleDisplay ToGamerSimpleDisplay()
        {
            return new GamerSimpleDisplay
            {
                GamerID = GamerID,
                Name = GamerName,
                Avatar = Avatar,
                AvatarAura = AvatarAura,
                Level = Level,
                VIPLevel = VIPLevel,
                Fighting = Fighting,
                GuildID = GuildID.ToString(),
                IsOnline = IsOnline,
                LastLogoutTime = LastLogoutDate,
            };
        }

        // Kept on the client: the slogan shown with the friend's heroes, and when the friend may
        // be challenged again.
        public string Slogan;

        public DateTime NextFightDate;

        // The friend's heroes, as the hero query last answered.
        public List<HeroDisplay> HeroList = new List<HeroDisplay>();
    }
}
