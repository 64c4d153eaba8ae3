namespace Destiny.Game
{
    using System.Collections.Generic;
    using ProtoBuf;

    /// <summary>
    /// One opponent to choose on a battle floor of the void tower, and the coins he is worth.
    /// </summary>
    [ProtoContract]
    public class VoidTestOpponent
    {
        [ProtoMember(1)]
        public int Index;

        [ProtoMember(2)]
        public VoidTestOpponentType Type;

        [ProtoMember(3)]
        public int Coin;

        [ProtoMember(4)]
        public BattleGamer BattleGamer;

        [ProtoMember(5)]
        public List<Ability> BuffList = new List<Ability>();

        [ProtoMember(6)]
        public int KillHeroNum;
    }
}
