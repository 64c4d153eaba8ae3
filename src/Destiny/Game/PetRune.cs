namespace Destiny.Game
{
    using Destiny.Framework;
    using ProtoBuf;

    /// <summary>
    /// A rune of a pet's rune suit and its level.
    /// </summary>
    [ProtoContract]
    public class PetRune
    {
        [ProtoMember(1)]
        public int RuneID;

        [ProtoMember(2)]
        public int Level;

        public RuneSource Data { get { return SourceCache<RuneSource>.GetSource(this.RuneID); } }
    }
}
