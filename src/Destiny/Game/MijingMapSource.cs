/*
 * Defines one row of the secret-realm map table, loaded through protobuf-net and exposed through
 * ISource only, with no translated text. A row names a map path, gives its start position,
 * boundary and map position as strings, and lists its unit and ornament configurations. The
 * constructor creates both lists. SourceID and SourceName alias MapID and Name.
 */
using Destiny.Framework;
using ProtoBuf;
using System.Collections.Generic;

namespace Destiny.Game
{
    /// <summary>
    /// Secret realm map table: the units and ornaments of a map.
    /// </summary>
    [ProtoContract]
    public class MijingMapSource : ISource
    {
        /// <summary>
        /// Both lists are created here, so a map with no units or ornaments gives empty lists
        /// rather than null.
        /// </summary>
        public MijingMapSource()
        {
            UnitList = new List<MijingUnitConfig>();
            OrnamentList = new List<MijingOrnamentConfig>();
        }

        [ProtoMember(1)]
        public int SourceVersion { get; set; }

        [ProtoMember(2)]
        public int MapID { get; set; }

        [ProtoMember(3)]
        public string MapPath { get; set; }

        [ProtoMember(4)]
        public string Name { get; set; }

        /// <summary>
        /// StartPos, Boundary and MapPos are kept as raw strings, and this class never parses them.
        /// </summary>
        [ProtoMember(5)]
        public string StartPos { get; set; }

        [ProtoMember(6)]
        public string Boundary { get; set; }

        [ProtoMember(7)]
        public List<MijingUnitConfig> UnitList { get; set; }

        [ProtoMember(8)]
        public List<MijingOrnamentConfig> OrnamentList { get; set; }

        [ProtoMember(9)]
        public string MapPos { get; set; }

        /// <summary>
        /// This aliases MapID in both directions. Only MapID is serialized.
        /// </summary>
        public int SourceID { get { return MapID; } set { MapID = value; } }

        public string SourceName { get { return Name; } }

        public void Initialize()
        {
        }
    }
}
