/*
 * One reward tier: its order, the reward record it grants and an associated value, kept both as
 * protobuf and as "Order^RewardID^Value" text. Description is filled from translated text by
 * LevelInvestmentSource and is part of neither form.
 */
namespace Destiny.Game
{
    using Destiny.Framework;
    using ProtoBuf;
    using System.Text;

    [ProtoContract]
    public class ValueRewardConfig : ISourceEntity
    {
        public ValueRewardConfig()
        {
        }

        [ProtoMember(1)]
        public int Order { get; set; }

        [ProtoMember(2)]
        public int RewardID { get; set; }

        [ProtoMember(3)]
        public int Value { get; set; }

        public string Description { get; set; }

        /// <summary>
        /// Returns an empty string when the cache gives null for RewardID.
        /// </summary>
        public string RewardName
        {
            get
            {
                RewardSource source = SourceCache<RewardSource>.GetSource(this.RewardID);
                return ((source != null) ? source.Name : string.Empty);
            }
        }

        public RewardSource RewardData
        {
            get
            {
                return SourceCache<RewardSource>.GetSource(this.RewardID);
            }
        }

        public void Deserialize(string data)
        {
            string[] source = StringHelper.SplitTrim(data, "^");
            this.Order = source.GetInt(0, 0);
            this.RewardID = source.GetInt(1, 0);
            this.Value = source.GetInt(2, 0);
        }

        /// <summary>
        /// Example: order 1, reward 300 and value 20 give "1^300^20", which Deserialize reads back
        /// in the same positions.
        /// </summary>
        public string Serialize()
        {
            StringBuilder builder = new StringBuilder();
            builder.Append(this.Order).Append("^");
            builder.Append(this.RewardID).Append("^");
            builder.Append(this.Value);
            return builder.ToString();
        }
    }
}
