namespace Destiny.Game
{
    using ProtoBuf;

    /// <summary>
    /// A faith ability a pet has learned, by ability id.
    /// </summary>
    [ProtoContract]
    public class PetFaith
    {
        [ProtoMember(1)]
        public int AbilityID;

        [ProtoMember(2)]
        public int Level;
    }
}
