using ProtoBuf;

namespace Destiny.Game
{
    /// <summary>
    /// A buff level that can be bought in the daily activity.
    /// </summary>
    [ProtoContract]
    public class DailyActivityBuff
    {
        [ProtoMember(1)]
        public DailyActivityBuffType Type { get; set; }

        [ProtoMember(2)]
        public int Level { get; set; }

        [ProtoMember(3)]
        public GameValueType CostType { get; set; }

        [ProtoMember(4)]
        public int CostValue { get; set; }

        [ProtoMember(5)]
        public string Icon { get; set; }

        [ProtoMember(6)]
        public int EffectValue { get; set; }

        /// <summary>
        /// The buff's translated text, filled by DailyActivitySource.Initialize.
        /// </summary>
        public string Text { get; set; }
    }
}
