/*
 * Protobuf-net table row grouping MoJing prefix drops under MoJingPrefixGroupID, which ISource
 * reads and writes through SourceID; PrefixList starts empty and holds the group's entries.
 */
using Destiny.Framework;
using ProtoBuf;
using System.Collections.Generic;

namespace Destiny.Game
{
    /// <summary>
    /// MoJing prefix group table: the prefixes a group can roll.
    /// </summary>
    [ProtoContract]
    public class MoJingPrefixGroupSource : ISource
    {
        public MoJingPrefixGroupSource()
        {
            PrefixList = new List<MoJingPrefixDrop>();
        }

        [ProtoMember(1)]
        public int SourceVersion { get; set; }

        [ProtoMember(2)]
        public int MoJingPrefixGroupID { get; set; }

        [ProtoMember(3)]
        public string Name { get; set; }

        [ProtoMember(4)]
        public List<MoJingPrefixDrop> PrefixList { get; set; }

        /// <summary>
        /// SourceID is not serialized itself; it only aliases MoJingPrefixGroupID.
        /// </summary>
        public int SourceID { get { return MoJingPrefixGroupID; } set { MoJingPrefixGroupID = value; } }

        public string SourceName { get { return Name; } }

        public void Initialize()
        {
        }
    }
}
