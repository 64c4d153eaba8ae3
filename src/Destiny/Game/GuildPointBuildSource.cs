/*
 * Defines one row of the guild-point building table, loaded through protobuf-net and exposed
 * through ISource. A row gives a level, a reputation ratio, prosperity, a material cost list, a
 * reward list and an RMB value. It implements no ILanguage and has no TextList. SourceID and
 * SourceName alias GuildPointBuildID and Name.
 */
using Destiny.Framework;
using ProtoBuf;
using System.Collections.Generic;

namespace Destiny.Game
{
    /// <summary>
    /// Guild point building table.
    /// </summary>
    [ProtoContract]
    public class GuildPointBuildSource : ISource
    {
        /// <summary>
        /// Both material lists are created here, so rows with no entries give empty lists rather
        /// than null.
        /// </summary>
        public GuildPointBuildSource()
        {
            MaterialList = new List<MaterialItem>();
            RewardValueList = new List<MaterialItem>();
        }

        [ProtoMember(1)]
        public int SourceVersion { get; set; }

        [ProtoMember(2)]
        public int GuildPointBuildID { get; set; }

        [ProtoMember(3)]
        public string Name { get; set; }

        [ProtoMember(4)]
        public int Level { get; set; }

        [ProtoMember(5)]
        public int ReputationRatio { get; set; }

        [ProtoMember(6)]
        public int Prosperity { get; set; }

        [ProtoMember(7)]
        public List<MaterialItem> MaterialList { get; set; }

        [ProtoMember(8)]
        public List<MaterialItem> RewardValueList { get; set; }

        [ProtoMember(9)]
        public int RMB { get; set; }

        /// <summary>
        /// This aliases GuildPointBuildID in both directions. Only GuildPointBuildID is serialized.
        /// </summary>
        public int SourceID { get { return GuildPointBuildID; } set { GuildPointBuildID = value; } }

        public string SourceName { get { return Name; } }

        public void Initialize()
        {
        }
    }
}
