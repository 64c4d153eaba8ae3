/*
 * ProtoBuf value type for one feature buff, tags 1 to 7. It has no ID or source interface, so it
 * is only stored inside other records.
 */
using ProtoBuf;

namespace Destiny.Game
{
    /// <summary>
    /// A buff a money house feature grants.
    /// </summary>
    [ProtoContract]
    public class FeatureBuff
    {
        [ProtoMember(1)]
        public string Key { get; set; }

        [ProtoMember(2)]
        public string Icon { get; set; }

        [ProtoMember(3)]
        public FeatureType FeatureType { get; set; }

        [ProtoMember(4)]
        public int TechnologyRootID { get; set; }

        /// <summary>
        /// BuffValue and BuffDuration are plain integers that this class does not interpret.
        /// </summary>
        [ProtoMember(5)]
        public MoneyHouseBuffType BuffType { get; set; }

        [ProtoMember(6)]
        public int BuffValue { get; set; }

        [ProtoMember(7)]
        public int BuffDuration { get; set; }
    }
}
