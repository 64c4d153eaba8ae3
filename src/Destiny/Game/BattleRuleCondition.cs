using ProtoBuf;

namespace Destiny.Game
{
    /// <summary>
    /// A win or lose condition of a battle rule.
    /// </summary>
    [ProtoContract]
    public class BattleRuleCondition
    {
        [ProtoMember(1)]
        public BattleRuleEnum CounterID { get; set; }

        [ProtoMember(2)]
        public int Number { get; set; }

        [ProtoMember(3)]
        public int Parameter { get; set; }

        [ProtoMember(4)]
        public int Parameter2 { get; set; }
    }
}
