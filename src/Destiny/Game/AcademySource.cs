/*
 * Holds one protobuf row of the academy queue table, with the ISource ID backed by AcademyQueneID.
 * The constructor starts both requirement lists empty. Each field number fixes that property's
 * slot in serialized data, so the numbers must stay unchanged for existing rows to load.
 */
using Destiny.Framework;
using ProtoBuf;
using System.Collections.Generic;

namespace Destiny.Game
{
    /// <summary>
    /// Academy queue table: the training queues and what opening each one costs.
    /// </summary>
    [ProtoContract]
    public class AcademySource : ISource
    {
        public AcademySource()
        {
            RequireValueList = new List<GameValue>();
            RequireItemList = new List<MaterialItem>();
        }

        [ProtoMember(1)]
        public int SourceVersion { get; set; }

        [ProtoMember(2)]
        public int AcademyQueneID { get; set; }

        [ProtoMember(3)]
        public string Name { get; set; }

        [ProtoMember(4)]
        public int Order { get; set; }

        [ProtoMember(5)]
        public List<GameValue> RequireValueList { get; set; }

        [ProtoMember(6)]
        public List<MaterialItem> RequireItemList { get; set; }

        [ProtoMember(7)]
        public int RequireGamerLevel { get; set; }

        /// <summary>
        /// SourceID reads and writes AcademyQueneID, so the two always hold the same value.
        /// </summary>
        public int SourceID { get { return AcademyQueneID; } set { AcademyQueneID = value; } }

        public string SourceName { get { return Name; } }

        public void Initialize()
        {
        }
    }
}
