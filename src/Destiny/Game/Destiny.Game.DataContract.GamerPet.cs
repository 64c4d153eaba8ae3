/*
 * Protobuf snapshot of a battle pet: ID, level, experience, stones, abilities, a final ability and
 * a rune suit; Data resolves its static definition by PetID.
 */
namespace Destiny.Game
{
    using System.Collections.Generic;

    using ProtoBuf;

    [ProtoContract]
    public class BattlePetInfo
    {
        [ProtoMember(1)]
        public int PetID;

        [ProtoMember(2)]
        public int PetLevel;

        [ProtoMember(3)]
        public double Exp;

        [ProtoMember(4)]
        public List<PetStone> StoneList = new List<PetStone>(); 

        [ProtoMember(5)]
        public List<Ability> AbilityList = new List<Ability>();  

        /// <summary>
        /// FinalAbility and RuneSuit start as fresh objects, so they are non-null unless replaced.
        /// </summary>
        [ProtoMember(6)]
        public Ability FinalAbility = new Ability();

        [ProtoMember(7)]
        public PetRuneSuit RuneSuit = new PetRuneSuit();

        public PetSource Data { get { return Destiny.Framework.SourceCache<PetSource>.GetSource(this.PetID); } }
    }
}
