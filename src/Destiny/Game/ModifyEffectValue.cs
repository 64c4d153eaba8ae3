using ProtoBuf;

namespace Destiny.Game
{
    /// <summary>
    /// A change an ability makes to a value of one of its effects.
    /// </summary>
    [ProtoContract]
    public class ModifyEffectValue
    {
        [ProtoMember(1)]
        public BattleTriggerType EffectOrder { get; set; }

        [ProtoMember(2)]
        public int Index { get; set; }

        [ProtoMember(3)]
        public int ValueIndex { get; set; }

        [ProtoMember(4)]
        public int ChangeValue { get; set; }

        [ProtoMember(5)]
        public bool IsPercentage { get; set; }
    }
}
