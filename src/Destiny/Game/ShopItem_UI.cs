/*
 * Pairs a shop entry with the item used to pay for it and a collection ID.
 */
using Destiny.Framework;

namespace Destiny.Game
{
    public class ShopItem_UI
    {
        public ShopItem ShopItem;
        public int ExchangeItemID;

        public int CollectionID;

        public ShopItem_UI(ShopItem argSaleItem, int argItemID, int argCollectionID)
        {
            this.ShopItem = argSaleItem;
            this.ExchangeItemID = argItemID;
            this.CollectionID = argCollectionID;
        }

        public ItemSource ExchangeItemData
        {
            get
            {
                return SourceCache<ItemSource>.GetSource(this.ExchangeItemID);
            }
        }

        public Item CostItem
        {
            get{
                // Only exchange-item costs produce a cost item; every other cost type returns
                // null.
                if(this.ShopItem.CostType != GameValueType.ExchangeItem)
                    return null;
                // A new Item is built from ExchangeItemID and CostValue on each read, so changes
                // made to it are not kept.
                return new Item(this.ExchangeItemID,this.ShopItem.CostValue);
            }
        }
    }
}
