/*
 * Defines one row of the guild-point table, loaded through protobuf-net and exposed through
 * ISource and ILanguage. A row ties a point to a town and holds its level along with its initial,
 * maximum and full prosperity and its initial dominance. TextList is created in the constructor,
 * so it is never null. SourceID and SourceName alias PointID and Name.
 */
using Destiny.Framework;
using ProtoBuf;
using System.Collections.Generic;

namespace Destiny.Game
{
    /// <summary>
    /// Guild point table: the map points guilds contend for.
    /// </summary>
    [ProtoContract]
    public class GuildPointSource : ISource, ILanguage
    {
        public GuildPointSource()
        {
            TextList = new List<TagText>();
        }

        [ProtoMember(1)]
        public int SourceVersion { get; set; }

        [ProtoMember(2)]
        public int PointID { get; set; }

        [ProtoMember(3)]
        public string Name { get; set; }

        [ProtoMember(4)]
        public List<TagText> TextList { get; set; }

        /// <summary>
        /// The three prosperity fields are independent table values, and nothing in this class
        /// checks that they relate to each other.
        /// </summary>
        [ProtoMember(5)]
        public int InitialProsperity { get; set; }

        [ProtoMember(6)]
        public int GuildPointLevel { get; set; }

        [ProtoMember(7)]
        public int MaxProsperity { get; set; }

        [ProtoMember(8)]
        public int TownID { get; set; }

        [ProtoMember(9)]
        public int FullProsperity { get; set; }

        [ProtoMember(10)]
        public int InitDominance { get; set; }

        /// <summary>
        /// Setting SourceID writes PointID, and only PointID goes on the wire.
        /// </summary>
        public int SourceID { get { return PointID; } set { PointID = value; } }

        public string SourceName { get { return Name; } }

        public void Initialize()
        {
        }
    }
}
