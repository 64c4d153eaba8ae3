/*
 * Describes one bonus a MoJing suit grants, serialized by protobuf-net under field numbers 1 to 5,
 * and turns it into an AttributeValue for use elsewhere.
 */
using ProtoBuf;

namespace Destiny.Game
{
    /// <summary>
    /// An attribute a MoJing suit grants at a number of pieces.
    /// </summary>
    [ProtoContract]
    public class MoJingSuitAttribute
    {
        [ProtoMember(1)]
        public AttributeType Type { get; set; }

        [ProtoMember(2)]
        public double Value { get; set; }

        [ProtoMember(3)]
        public double PercentageValue { get; set; }

        [ProtoMember(4)]
        public int RequireMoJingNumber { get; set; }

        [ProtoMember(5)]
        public Rarity Rarity { get; set; }

        public AttributeValue ToAttribute()
        {
            // RequireMoJingNumber and Rarity are not carried over, and each call builds a new
            // AttributeValue.
            return new AttributeValue(this.Type, this.Value, this.PercentageValue);
        }
    }
}
