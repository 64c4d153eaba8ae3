/*
 * Protobuf-net table row of attribute values for mobs, keyed by MobAttributeID through ISource; it
 * carries a base table and a growth table of rank attribute values, plus a type and a target type.
 */
using Destiny.Framework;
using ProtoBuf;
using System.Collections.Generic;

namespace Destiny.Game
{
    /// <summary>
    /// Mob attribute table: attribute tables applied to mobs.
    /// </summary>
    [ProtoContract]
    public class MobAttributeSource : ISource
    {
        public MobAttributeSource()
        {
            AttributeTable = new List<RankAttributeValue>();
            // Both tables start empty, so a row without growth values reads as an empty list, not
            // null.
            GrowthAttributeTable = new List<RankAttributeValue>();
        }

        [ProtoMember(1)]
        public int SourceVersion { get; set; }

        [ProtoMember(2)]
        public int MobAttributeID { get; set; }

        [ProtoMember(3)]
        public string Name { get; set; }

        [ProtoMember(4)]
        public List<RankAttributeValue> AttributeTable { get; set; }

        [ProtoMember(5)]
        public List<RankAttributeValue> GrowthAttributeTable { get; set; }

        [ProtoMember(6)]
        public MobAttributeType Type { get; set; }

        [ProtoMember(7)]
        public MobAttributeTargetType TargetType { get; set; }

        /// <summary>
        /// Setting SourceID changes MobAttributeID itself; there is no separate key.
        /// </summary>
        public int SourceID { get { return MobAttributeID; } set { MobAttributeID = value; } }

        public string SourceName { get { return Name; } }

        public void Initialize()
        {
        }
    }
}
