/*
 * Protobuf-net table row for one MoJing prefix, keyed through ISource by MoJingPrefixID, holding a
 * base attribute list and a growth attribute list.
 */
using Destiny.Framework;
using ProtoBuf;
using System.Collections.Generic;

namespace Destiny.Game
{
    /// <summary>
    /// MoJing prefix table: base and growth attributes of a prefix.
    /// </summary>
    [ProtoContract]
    public class MoJingPrefixSource : ISource
    {
        public MoJingPrefixSource()
        {
            // Both tables start empty, so a prefix with no attributes reads as empty lists rather
            // than null.
            BaseAttributeTable = new List<AttributeValue>();
            GrowthAttributeTable = new List<AttributeValue>();
        }

        [ProtoMember(1)]
        public int SourceVersion { get; set; }

        [ProtoMember(2)]
        public int MoJingPrefixID { get; set; }

        [ProtoMember(3)]
        public string Name { get; set; }

        [ProtoMember(4)]
        public List<AttributeValue> BaseAttributeTable { get; set; }

        /// <summary>
        /// Tag numbers identify fields in serialized data; renumbering one breaks reading rows
        /// written before.
        /// </summary>
        [ProtoMember(5)]
        public List<AttributeValue> GrowthAttributeTable { get; set; }

        public int SourceID { get { return MoJingPrefixID; } set { MoJingPrefixID = value; } }

        public string SourceName { get { return Name; } }

        public void Initialize()
        {
        }
    }
}
