/*
 * ProtoBuf record of one daily activity's objective progress. Data looks up its
 * DailyActivitySource by SourceID on each read.
 */
namespace Destiny.Game
{
    using System.Collections.Generic;
    using Destiny.Framework;
    using ProtoBuf;

    /// <summary>
    /// The gamer's progress in one daily activity group.
    /// </summary>
    [ProtoContract]
    public class DailyActivityProgress : IProgress
    {
        [ProtoMember(1)]
        public int SourceID { get; set; }

        [ProtoMember(2)]
        public List<ProgressObjective> ObjectiveList { get; set; } = new List<ProgressObjective>();

        /// <summary>
        /// A field rather than a property, still serialized under tag 3.
        /// </summary>
        [ProtoMember(3)]
        public int Group;

        [ProtoMember(4)]
        public bool IsPause { get; set; }

        /// <summary>
        /// Null when no row has this SourceID.
        /// </summary>
        public DailyActivitySource Data { get { return SourceCache<DailyActivitySource>.GetSource(this.SourceID); } }
    }
}
