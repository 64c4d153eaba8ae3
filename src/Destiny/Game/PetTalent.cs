namespace Destiny.Game
{
    using ProtoBuf;

    /// <summary>
    /// A talent a pet has learned: the ability it gives, at the talent level where it was learned.
    /// </summary>
    [ProtoContract]
    public class PetTalent
    {
        [ProtoMember(1)]
        public int Level;

        [ProtoMember(2)]
        public int AbilityID;
    }
}
