namespace Destiny.Game
{
    using ProtoBuf;

    /// <summary>
    /// One buff offered on a buff floor of the void tower, for void coins.
    /// </summary>
    [ProtoContract]
    public class VoidTestBuffSale
    {
        [ProtoMember(1)]
        public int Index;

        [ProtoMember(2)]
        public AttributeType AttributeType;

        [ProtoMember(3)]
        public int AttributeValue;

        [ProtoMember(4)]
        public int PercentageValue;

        [ProtoMember(5)]
        public int Price;

        [ProtoMember(6)]
        public bool HasBought;
    }
}
