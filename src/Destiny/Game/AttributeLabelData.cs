namespace Destiny.Game
{
    /// <summary>
    /// One attribute line of a label: its value, the extra on top of it and its maximum.
    /// </summary>
    public class AttributeLabelData
    {
        public AttributeLabelData(AttributeType type, int value, int extraValue, int maxValue)
        {
            this.Type = type;
            this.Value = value;
            this.ExtraValue = extraValue;
            this.MaxValue = maxValue;
        }

        public AttributeType Type { get; set; }

        public int Value { get; set; }

        public int ExtraValue { get; set; }

        public int MaxValue { get; set; }

        /// <summary>
        /// Whether the extra part is shown.
        /// </summary>
        public bool needExtra;
    }
}
