namespace Destiny.Game
{
    using Destiny.Framework;
    using ProtoBuf;

    /// <summary>
    /// A stack of one item in the gamer's bag.
    /// </summary>
    [ProtoContract]
    public class Item
    {
        [ProtoMember(1)]
        public int ItemID;

        [ProtoMember(2)]
        public int Number;

        public ItemSource Data { get { return SourceCache<ItemSource>.GetSource(this.ItemID); } }

        public bool IsEquip { get { return Data != null && Data.Type == ItemType.Equip; } }

        public MoJingSource MoJingData { get { return SourceCache<MoJingSource>.GetSource(this.ItemID); } }

        public Item()
        {
        }

        public Item(int itemID, int number = 1)
        {
            ItemID = itemID;
            Number = number;
        }

        /// <summary>
        /// Number of the item the source describes.
        /// </summary>
        public Item(ItemSource source, int number = 1) : this(source.ItemID, number)
        {
        }
    }
}
