namespace Destiny.Game
{
    using System.Collections.Generic;
    using ProtoBuf;

    /// <summary>
    /// One formation of the gamer: the hero ids in their places, the pet and the chosen indexes.
    /// </summary>
    [ProtoContract]
    public class Formation
    {
        [ProtoMember(1)]
        public FormationType Type;

        [ProtoMember(2)]
        public List<int> HeroList = new List<int>();

        [ProtoMember(3)]
        public int PetID;

        [ProtoMember(4)]
        public int AttackIndex;

        [ProtoMember(5)]
        public int DefenceIndex;

        [ProtoMember(6)]
        public int WantGroupID;
    }
}
