namespace Destiny.Game
{
    using System.Collections.Generic;
    using ProtoBuf;

    /// <summary>
    /// A saved set of stones for a pet, by index and name.
    /// </summary>
    [ProtoContract]
    public class PetStoneConfig
    {
        [ProtoMember(1)]
        public int Index;

        [ProtoMember(2)]
        public string Name;

        [ProtoMember(3)]
        public List<PetStone> StoneList = new List<PetStone>();
    }
}
