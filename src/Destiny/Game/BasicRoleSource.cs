/*
 * Holds one protobuf row of the basic role table, with the ISource ID backed by BasicRoleID. The
 * constructor starts TextList, the tagged texts for ILanguage, and PositionUpgradeList empty.
 * Field numbers fix each property's slot in serialized data and must stay as they are for stored
 * rows to load.
 */
using Destiny.Framework;
using ProtoBuf;
using System.Collections.Generic;

namespace Destiny.Game
{
    /// <summary>
    /// Basic role table: the hero classes and their slot upgrades.
    /// </summary>
    [ProtoContract]
    public class BasicRoleSource : ISource, ILanguage
    {
        public BasicRoleSource()
        {
            TextList = new List<TagText>();
            PositionUpgradeList = new List<PositionUpgradeData>();
        }

        [ProtoMember(1)]
        public int SourceVersion { get; set; }

        [ProtoMember(2)]
        public int BasicRoleID { get; set; }

        [ProtoMember(3)]
        public string Name { get; set; }

        [ProtoMember(4)]
        public List<TagText> TextList { get; set; }

        [ProtoMember(5)]
        public string Icon { get; set; }

        [ProtoMember(6)]
        public BasicRoleType RoleType { get; set; }

        [ProtoMember(7)]
        public List<PositionUpgradeData> PositionUpgradeList { get; set; }

        /// <summary>
        /// Setting SourceID writes BasicRoleID.
        /// </summary>
        public int SourceID { get { return BasicRoleID; } set { BasicRoleID = value; } }

        public string SourceName { get { return Name; } }

        public void Initialize()
        {
        }
    }
}
