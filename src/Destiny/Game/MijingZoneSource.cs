/*
 * Protobuf-net table row for a secret realm zone, exposed to the framework through ISource, with
 * SourceID mapped onto ID and SourceName onto Name; the realms placed on the zone sit in
 * MiJingZoneDataList, which starts empty.
 */
using Destiny.Framework;
using ProtoBuf;
using System.Collections.Generic;

namespace Destiny.Game
{
    /// <summary>
    /// Secret realm zone table: the realms placed on a zone map.
    /// </summary>
    [ProtoContract]
    public class MijingZoneSource : ISource
    {
        public MijingZoneSource()
        {
            MiJingZoneDataList = new List<MiJingZoneData>();
        }

        [ProtoMember(1)]
        public int SourceVersion { get; set; }

        [ProtoMember(2)]
        public int ID { get; set; }

        [ProtoMember(3)]
        public string Name { get; set; }

        [ProtoMember(4)]
        public string Icon { get; set; }

        [ProtoMember(5)]
        public List<MiJingZoneData> MiJingZoneDataList { get; set; }

        [ProtoMember(6)]
        public int Order { get; set; }

        /// <summary>
        /// Setting SourceID writes ID, so both always hold the same key and only ID is serialized.
        /// </summary>
        public int SourceID { get { return ID; } set { ID = value; } }

        public string SourceName { get { return Name; } }

        public void Initialize()
        {
        }
    }
}
