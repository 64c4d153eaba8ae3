using System.Collections.Generic;
using ProtoBuf;

namespace Destiny.Game
{
    /// <summary>
    /// The pet (god) a gamer brings into a battle, with its abilities and stones.
    /// </summary>
    [ProtoContract]
    public class BattlePetInfo
    {
        [ProtoMember(1)]
        public int PetID;

        [ProtoMember(2)]
        public int PetLevel;

        [ProtoMember(3)]
        public List<Ability> AbilityList = new List<Ability>();

        [ProtoMember(4)]
        public List<PetStone> StoneList = new List<PetStone>();
    }
}
