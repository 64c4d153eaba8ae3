/*
 * Non-serialized attribute split into base and extra parts; Value is derived as maxValue minus
 * extraValue, so max 150 with extra 30 gives Value 120.
 */
namespace Destiny.Game
{
    public class AttributeData
    {
        public AttributeData(AttributeType type, double maxValue, double extraValue)
        {
            this.Type = type;
            this.Value = maxValue - extraValue;
            this.ExtraValue = extraValue;
            this.MaxValue = maxValue;
        }

        public AttributeType Type { get; set; }

        public double Value { get; set; }

        public double ExtraValue { get; set; }

        public double MaxValue { get; set; }
    }
}
