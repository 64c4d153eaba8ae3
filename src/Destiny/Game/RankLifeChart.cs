/*
 * Describes one stage of a life chart: its order, whether it is an advancement stage, its fragment
 * cost, the feature it grants and its attribute bonuses. Protobuf stores all seven members. The
 * '$'-separated text form written by Serialize and read by Deserialize carries only the first
 * five, in a fixed order, so Fighting and CostValue are not carried through that path.
 */
namespace Destiny.Game
{
    using Destiny.Framework;
    using ProtoBuf;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;

    [ProtoContract]
    public class RankLifeChart : ISourceEntity
    {
        public RankLifeChart()
        {
            this.AttributeList = new List<AttributeValue>();
        }

        [ProtoMember(1)]
        public int Order { get; set; }

        [ProtoMember(2)]
        public List<AttributeValue> AttributeList { get; set; }

        [ProtoMember(3)]
        public bool IsApproveRank { get; set; }

        [ProtoMember(4)]
        public int CostFragmentNumber { get; set; }

        [ProtoMember(5)]
        public int FeatureID { get; set; }

        [ProtoMember(6)]
        public int Fighting { get; set; }

        [ProtoMember(7)]
        public int CostValue { get; set; }

        public void Deserialize(string data)
        {
            string[] source = StringHelper.SplitTrim(data, "$");
            this.Order = source.GetInt(0, 0);
            this.IsApproveRank = source.GetBool(1, false);
            this.CostFragmentNumber = source.GetInt(2, 0);
            this.FeatureID = source.GetInt(3, 0);
            // Position 4 holds the '*'-joined attribute list, with string.Empty passed as the
            // fallback.
            this.AttributeList = SerializationHelper.DeserializeEntityList<AttributeValue>(source.GetString(4, string.Empty).SplitTrim("*").ToList<string>());
        }

        /// <summary>
        /// Returns the first attribute of the given type, or 0.0 when none matches, so an absent
        /// attribute reads as no bonus.
        /// </summary>
        public double GetValue(AttributeType type)
        {
            AttributeValue attribute = this.AttributeList.Find((AttributeValue t) => (t.Type == type));
            return ((attribute == null) ? 0.0 : attribute.Value);
        }

        public string Serialize()
        {
            StringBuilder builder = new StringBuilder();
            builder.Append(this.Order).Append("$");
            // The bool is written as its .NET text, True or False.
            builder.Append(this.IsApproveRank).Append("$");
            builder.Append(this.CostFragmentNumber).Append("$");
            builder.Append(this.FeatureID).Append("$");
            foreach (AttributeValue attribute in this.AttributeList)
            {
                // Example: order 2, an advancement stage, cost 10, feature 7 and attributes A and
                // B give "2$True$10$7$A*B*". Unlike EquipPotential, there is no trailing '$'.
                builder.Append(attribute.Serialize()).Append("*");
            }
            return builder.ToString();
        }
    }
}
