/*
 * Attribute value that adds a rank, with a five-field caret string form and a conversion back to a
 * plain AttributeValue.
 */
namespace Destiny.Game
{
    using System;
    using System.Text;
    using ProtoBuf;

    [ProtoContract]
    public class RankAttributeValue : AttributeValue
    {
        public RankAttributeValue()
        {
        }

        /// <summary>
        /// These auto-properties hide the base members of the same names, so code typed as
        /// RankAttributeValue reads and writes these plain fields, while code typed as
        /// AttributeValue uses the base's backing fields.
        /// </summary>
        [ProtoMember(1)]
        public AttributeType Type { get; set; }

        [ProtoMember(2)]
        public double Value { get; set; }

        [ProtoMember(3)]
        public double PercentageValue { get; set; }

        [ProtoMember(4)]
        public int Flag { get; set; }

        [ProtoMember(5)]
        public int Rank { get; set; }

        /// <summary>
        /// Appends Rank as a fifth field; rank 2 with the values above gives "3^10.5^0^0^2".
        /// </summary>
        public override string Serialize()
        {
            StringBuilder stringBuilder = new StringBuilder();

            stringBuilder.Append((int)this.Type).Append("^");
            stringBuilder.Append(this.Value).Append("^");
            stringBuilder.Append(this.PercentageValue).Append("^");
            stringBuilder.Append(this.Flag).Append("^");
            stringBuilder.Append(this.Rank);
            return stringBuilder.ToString();
        }

        public override void Deserialize(string data)
        {
            string[] parameters = Destiny.Framework.StringHelper.SplitTrim(data, "^");
            this.Type = (AttributeType)Destiny.Framework.LinqHelper.GetInt(parameters, 0, 0);
            this.Value = Destiny.Framework.LinqHelper.GetDouble(parameters, 1, 0);
            this.PercentageValue = Destiny.Framework.LinqHelper.GetDouble(parameters, 2, 0);
            this.Flag = Destiny.Framework.LinqHelper.GetInt(parameters, 3, 0);
            this.Rank = Destiny.Framework.LinqHelper.GetInt(parameters, 4, 0);
        }

        /// <summary>
        /// Copies through the base constructor, so the result starts with encryption off and Rank
        /// is dropped.
        /// </summary>
        public AttributeValue ToAttribute()
        {
            return new AttributeValue(this.Type, this.Value, this.PercentageValue, this.Flag);
        }
    }
}
