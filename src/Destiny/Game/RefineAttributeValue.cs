/*
 * Stores one refine attribute, both as a protobuf contract and as a '$'-separated string through
 * Serialize and Deserialize.
 */
using Destiny.Framework;
using ProtoBuf;
using System;
using System.Linq;
using System.Text;

namespace Destiny.Game
{
    [ProtoContract]
    public class RefineAttributeValue : ISourceEntity 
    {
        public RefineAttributeValue()
        {
        }

        [ProtoMember(1)]
        public AttributeType AttributeType { get; set; }
        [ProtoMember(2)]
        public double AttributeValue { get; set; }
        [ProtoMember(3)]
        public int RefineTag { get; set; }

        public string Serialize()
        {
            StringBuilder builder = new StringBuilder();
            // Writes the type as its integer, then the value, then the tag, each followed by '$';
            // type 3, value 150 and tag 2 give "3$150$2$".
            builder.Append((int)AttributeType).Append("$");
            builder.Append(this.AttributeValue).Append("$");
            builder.Append(this.RefineTag).Append("$");

            return builder.ToString();
        }
        public void Deserialize(string data)
        {
            // Reading indices 0 to 2 matches the write order, and the empty piece after the
            // trailing '$' is never read.
            string[] elements = data.Split('$');
            AttributeType = elements.GetEnum<AttributeType>(0);
            AttributeValue = elements.GetDouble(1,0);
            RefineTag = elements.GetInt(2,0);
        }
    }
}
