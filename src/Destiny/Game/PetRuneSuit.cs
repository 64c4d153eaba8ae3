namespace Destiny.Game
{
    using System.Collections.Generic;
    using Destiny.Framework;
    using ProtoBuf;

    /// <summary>
    /// A rune suit of a pet and the levels of its runes.
    /// </summary>
    [ProtoContract]
    public class PetRuneSuit
    {
        [ProtoMember(1)]
        public int RuneSuitID;

        [ProtoMember(2)]
        public List<PetRune> RuneList = new List<PetRune>();

        public RuneSuitSource Data { get { return SourceCache<RuneSuitSource>.GetSource(this.RuneSuitID); } }
    }
}
