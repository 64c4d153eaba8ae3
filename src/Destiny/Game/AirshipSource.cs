/*
 * Holds one protobuf row of the airship table, with the ISource ID backed by AirshipID. The
 * constructor starts TextList, the tagged texts for ILanguage, empty. Icon and Model are strings
 * loaded from data. Field numbers fix each property's serialized slot.
 */
using Destiny.Framework;
using ProtoBuf;
using System.Collections.Generic;

namespace Destiny.Game
{
    /// <summary>
    /// Airship table.
    /// </summary>
    [ProtoContract]
    public class AirshipSource : ISource, ILanguage
    {
        public AirshipSource()
        {
            TextList = new List<TagText>();
        }

        [ProtoMember(1)]
        public int SourceVersion { get; set; }

        [ProtoMember(2)]
        public int AirshipID { get; set; }

        [ProtoMember(3)]
        public string Name { get; set; }

        [ProtoMember(4)]
        public List<TagText> TextList { get; set; }

        [ProtoMember(5)]
        public string Icon { get; set; }

        [ProtoMember(6)]
        public string Model { get; set; }

        [ProtoMember(7)]
        public int Order { get; set; }

        /// <summary>
        /// Setting SourceID writes AirshipID.
        /// </summary>
        public int SourceID { get { return AirshipID; } set { AirshipID = value; } }

        public string SourceName { get { return Name; } }

        public void Initialize()
        {
        }
    }
}
