namespace Destiny.Game
{
    using Destiny.Framework;
    using ProtoBuf;

    /// <summary>
    /// A technology the gamer has learned.
    /// </summary>
    [ProtoContract]
    public class Technology
    {
        [ProtoMember(1)]
        public int TechnologyID;

        public TechnologySource Data { get { return SourceCache<TechnologySource>.GetSource(this.TechnologyID); } }
    }
}
