namespace Destiny.Game
{
    using System.Collections.Generic;
    using System.Linq;
    using ProtoBuf;

    /// <summary>
    /// The gamer's pets and stone fragments; StoneList holds the stones whose fragments are complete.
    /// </summary>
    [ProtoContract]
    public class GamerPetData
    {
        [ProtoMember(1)]
        public List<Pet> PetList = new List<Pet>();

        [ProtoMember(2)]
        public List<StoneFragment> StoneFragmentList = new List<StoneFragment>();

        private List<Stone> stoneList;

        public List<Stone> StoneList
        {
            get
            {
                if (stoneList == null)
                    stoneList = StoneFragmentList.Where(f => f.IsGetted).Select(f => new Stone() { StoneID = f.StoneID, Number = f.Number }).ToList();
                return stoneList;
            }
        }

        /// <summary>
        /// Makes StoneList be built again from the fragments.
        /// </summary>
        public void SetStoneDirty()
        {
            stoneList = null;
        }
    }
}
