/*
 * Defines one row of the hero-entanglement table, loaded through protobuf-net and exposed through
 * ISource and ILanguage. A row lists the hero IDs involved and the entanglement data that applies.
 * The constructor creates all three lists, so they are never null. SourceID and SourceName alias
 * HeroEntanglementID and Name.
 */
using Destiny.Framework;
using ProtoBuf;
using System.Collections.Generic;

namespace Destiny.Game
{
    /// <summary>
    /// Hero entanglement table: bonuses for owning heroes together.
    /// </summary>
    [ProtoContract]
    public class HeroEntanglementSource : ISource, ILanguage
    {
        public HeroEntanglementSource()
        {
            TextList = new List<TagText>();
            HeroList = new List<int>();
            EntanglementList = new List<HeroEntanglementData>();
        }

        [ProtoMember(1)]
        public int SourceVersion { get; set; }

        [ProtoMember(2)]
        public int HeroEntanglementID { get; set; }

        [ProtoMember(3)]
        public string Name { get; set; }

        [ProtoMember(4)]
        public List<TagText> TextList { get; set; }

        [ProtoMember(5)]
        public List<int> HeroList { get; set; }

        [ProtoMember(6)]
        public List<HeroEntanglementData> EntanglementList { get; set; }

        /// <summary>
        /// This aliases HeroEntanglementID in both directions. It is not serialized, so only
        /// HeroEntanglementID travels on the wire.
        /// </summary>
        public int SourceID { get { return HeroEntanglementID; } set { HeroEntanglementID = value; } }

        public string SourceName { get { return Name; } }

        public void Initialize()
        {
        }
    }
}
