namespace Destiny.Game
{
    using Destiny.Framework;
    using ProtoBuf;

    /// <summary>
    /// Another gamer's hero as shown to others (friend cards, secret realm teams): its levels, look and fighting.
    /// </summary>
    [ProtoContract]
    public class HeroDisplay
    {
        [ProtoMember(1)]
        public int HeroID;

        [ProtoMember(2)]
        public int Level;

        [ProtoMember(3)]
        public int StarLevel;

        [ProtoMember(4)]
        public int Fighting;

        [ProtoMember(5)]
        public int RoleID;

        [ProtoMember(6)]
        public int FashionID;

        public HeroSource Data { get { return SourceCache<HeroSource>.GetSource(this.HeroID); } }
    }
}
