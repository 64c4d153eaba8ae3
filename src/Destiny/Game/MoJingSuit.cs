namespace Destiny.Game
{
    using Destiny.Framework;
    using ProtoBuf;

    /// <summary>
    /// A crystal suit worn by a hero: how many of its pieces are on (Level) out of MaxLevel.
    /// </summary>
    [ProtoContract]
    public class MoJingSuit
    {
        [ProtoMember(1)]
        public int MoJingSuitID;

        [ProtoMember(2)]
        public int Level;

        [ProtoMember(3)]
        public int MaxLevel;

        [ProtoMember(4)]
        public Rarity Rarity;

        public MoJingSuitSource Data { get { return SourceCache<MoJingSuitSource>.GetSource(this.MoJingSuitID); } }
    }
}
