namespace Destiny.Game
{
    using ProtoBuf;

    /// <summary>
    /// A collection the gamer owns, by its CollectionSource id.
    /// </summary>
    [ProtoContract]
    public class Collection
    {
        [ProtoMember(1)]
        public int CollectionID;

        public CollectionSource Data { get { return Destiny.Framework.SourceCache<CollectionSource>.GetSource(CollectionID); } }
    }
}
