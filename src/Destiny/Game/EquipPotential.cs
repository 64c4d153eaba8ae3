/*
 * Describes one equipment potential: an identifier, the ability it grants and a list of attribute
 * values. It is stored both as a protobuf contract and as a flat text form. Serialize writes ID,
 * AbilityID and the attribute list separated by '$', with each attribute followed by '*'.
 * Deserialize reads the same three positions back, so the two methods must change together.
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
    public class EquipPotential : ISourceEntity
    {
        public EquipPotential()
        {
            this.AttributeTable = new List<AttributeValue>();
        }

        [ProtoMember(1)]
        public int ID { get; set; }

        [ProtoMember(2)]
        public int AbilityID { get; set; }

        [ProtoMember(3)]
        public List<AttributeValue> AttributeTable { get; set; }

        public AbilitySource Data
        {
            get
            {
                return SourceCache<AbilitySource>.GetSource(this.AbilityID);
            }
        }

        public void Deserialize(string data)
        {
            string[] source = data.Split(new char[] { '$' });
            this.ID = source.GetInt(0, 0);
            this.AbilityID = source.GetInt(1, 0);
            // Position 2 holds the '*'-joined attributes, so an attribute's own text must not
            // contain '$' or '*'.
            this.AttributeTable = SerializationHelper.DeserializeEntityList<AttributeValue>(source.Get<string>(2).SplitTrim("*").ToList<string>());
        }

        public string Serialize()
        {
            StringBuilder builder = new StringBuilder();
            builder.Append(this.ID).Append("$");
            builder.Append(this.AbilityID).Append("$");
            foreach (AttributeValue attribute in this.AttributeTable)
            {
                builder.Append(attribute.Serialize()).Append("*");
            }
            // Example: ID 5, ability 12 and attributes A and B give "5$12$A*B*$".
            builder.Append("$");
            return builder.ToString();
        }
    }
}
