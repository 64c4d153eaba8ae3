namespace Destiny.Game
{
    using System;
    using ProtoBuf;

    /// <summary>
    /// A player's name, head and level, as chat, the black list and invitations show them. Kept as JSON in the black list, where GUIDStr carries the id.
    /// </summary>
    [Serializable]
    [ProtoContract]
    public class GamerSimpleDisplay
    {
        [ProtoMember(1)]
        public Guid GamerID;

        [ProtoMember(2)]
        public string GUIDStr;

        [ProtoMember(3)]
        public string Name;

        [ProtoMember(4)]
        public string Avatar;

        [ProtoMember(5)]
        public int AvatarAura;

        [ProtoMember(6)]
        public int Level;

        [ProtoMember(7)]
        public int VIPLevel;

        [ProtoMember(8)]
        public int Fighting;

        [ProtoMember(9)]
        public string GuildID;

        [ProtoMember(10)]
        public bool IsOnline;

        [ProtoMember(11)]
        public DateTime LastLogoutTime;
    }
}
