namespace Destiny.Game
{
    using ProtoBuf;

    /// <summary>
    /// An item on sale in the smithy's shop.
    /// </summary>
    [ProtoContract]
    public class SmithySale
    {
        [ProtoMember(1)]
        public int Index;

        [ProtoMember(2)]
        public int ItemID;

        [ProtoMember(3)]
        public int Number;

        [ProtoMember(4)]
        public GameValueType CostType;

        [ProtoMember(5)]
        public int CostValue;

        [ProtoMember(6)]
        public bool IsSold;
    }
}
