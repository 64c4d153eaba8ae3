namespace Destiny.Game
{
    using System.Collections.Generic;
    using Destiny.Framework;
    using ProtoBuf;

    /// <summary>
    /// A pet the gamer owns: its level and the stones set in it.
    /// </summary>
    [ProtoContract]
    public class Pet
    {
        [ProtoMember(1)]
        public int PetID;

        [ProtoMember(2)]
        public int Level;

        [ProtoMember(3)]
        public int Exp;

        [ProtoMember(4)]
        public int Fighting;

        [ProtoMember(5)]
        public List<PetStone> StoneList = new List<PetStone>();

        public PetSource Data { get { return SourceCache<PetSource>.GetSource(this.PetID); } }
    }
}
