/*
 * Holds one protobuf row of the adventure position table, with the ISource ID backed by
 * AdventurePositionID. The constructor starts RequireValueList empty. Each property keeps a fixed
 * field number, and existing serialized rows depend on those numbers staying as they are.
 */
using Destiny.Framework;
using ProtoBuf;
using System.Collections.Generic;

namespace Destiny.Game
{
    /// <summary>
    /// Adventure position table: the positions and what unlocks each.
    /// </summary>
    [ProtoContract]
    public class AdventurePositionSource : ISource
    {
        public AdventurePositionSource()
        {
            RequireValueList = new List<GameValue>();
        }

        [ProtoMember(1)]
        public int SourceVersion { get; set; }

        [ProtoMember(2)]
        public int AdventurePositionID { get; set; }

        [ProtoMember(3)]
        public string Name { get; set; }

        [ProtoMember(4)]
        public int Order { get; set; }

        [ProtoMember(5)]
        public List<GameValue> RequireValueList { get; set; }

        [ProtoMember(6)]
        public int RequireLevel { get; set; }

        [ProtoMember(7)]
        public int RequireCampaignID { get; set; }

        /// <summary>
        /// Setting SourceID writes AdventurePositionID.
        /// </summary>
        public int SourceID { get { return AdventurePositionID; } set { AdventurePositionID = value; } }

        public string SourceName { get { return Name; } }

        public void Initialize()
        {
        }
    }
}
