namespace Destiny.Game
{
    using Destiny.Framework;
    using ProtoBuf;

    /// <summary>
    /// One good on sale in a shop: the item, its price, how many may still be bought and what it requires.
    /// </summary>
    [ProtoContract]
    public class ShopSale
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
        public int CostItemID;

        [ProtoMember(7)]
        public int Stack;

        [ProtoMember(8)]
        public int MaxStack;

        [ProtoMember(9)]
        public bool IsFixed;

        [ProtoMember(10)]
        public int RequireReputationID;

        [ProtoMember(11)]
        public int RequireReputationLevel;

        [ProtoMember(12)]
        public int RequireRankingMatchGroup;

        public ItemSource Data { get { return SourceCache<ItemSource>.GetSource(this.ItemID); } }

        /// <summary>
        /// A limited good whose stack is used up.
        /// </summary>
        public bool HasBought { get { return this.MaxStack > 0 && this.Stack <= 0; } }
    }
}
