/*
 * Plain, non-serialized pair of an attribute type and a double ratio.
 */
namespace Destiny.Game
{
    using System;
    using ProtoBuf;

    public class RelatedAttributeValue
    {
        public RelatedAttributeValue()
        {
        }

        public AttributeType Type { get; set; }

        public double Ratio { get; set; }
    }
}
