namespace Destiny.Game
{
    using System.Collections.Generic;
    using ProtoBuf;

    /// <summary>
    /// A gamer as shown in a fight: name, look, power and the heroes he fights with.
    /// </summary>
    [ProtoContract]
    public class BattleGamer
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
        public int Fighting;

        [ProtoMember(6)]
        public List<BattleHeroInfo> HeroInfoList = new List<BattleHeroInfo>();
    }
}
