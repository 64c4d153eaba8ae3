/*
 * Protobuf-net data for one ability in a mob's list: the ability id, animation type, timing
 * settings and interrupt flags. AbilityData is not serialized; it resolves AbilityID through
 * SourceCache on every read, so it gives whatever AbilitySource row the cache holds at that
 * moment.
 */
namespace Destiny.Game
{
    using Destiny.Framework;
    using ProtoBuf;

    /// <summary>
    /// An ability of a mob and when it uses it.
    /// </summary>
    [ProtoContract]
    public class MobAbility
    {
        [ProtoMember(1)]
        public int AbilityID { get; set; }

        [ProtoMember(2)]
        public AnimateType Type { get; set; }

        [ProtoMember(3)]
        public int AutoUseInterval { get; set; }

        [ProtoMember(4)]
        public float AbilityCD { get; set; }

        [ProtoMember(5)]
        public string HpPercent { get; set; }

        [ProtoMember(6)]
        public int Index { get; set; }

        [ProtoMember(7)]
        public bool CanStop { get; set; }

        [ProtoMember(8)]
        public bool HasLeadCanStop { get; set; }

        [ProtoMember(9)]
        public bool HasLeadNoStop { get; set; }

        public AbilitySource AbilityData
        {
            get { return SourceCache<AbilitySource>.GetSource(AbilityID); }
        }

        /// <summary>
        /// Returns the enum member name of Type as text.
        /// </summary>
        public string AnimateTypeToString { get { return Type.ToString(); } }
    }
}
