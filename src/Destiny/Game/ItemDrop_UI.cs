/*
 * Describes an item for drop or reward display, built either from a drop entry or from a held
 * item. Data picks the best available source for the item definition.
 */
using Destiny.Framework;

namespace Destiny.Game
{
    public class ItemDrop_UI
    {
        public Item Item;
        public int actChanceRatio;
        public int MinNum;
        public int MaxNum;
        public int ItemID;
        public int DropRate;

        public ItemDrop_UI()
        {
        }

        /// <summary>
        /// 从Drop构造
        /// </summary>
        /// <param name="drop"></param>
        public ItemDrop_UI(ItemDrop drop)
        {
            // Chance is copied into DropRate; actChanceRatio and Item are left unset.
            ItemID = drop.ItemID;
            MaxNum = drop.MaxNumber;
            MinNum = drop.MinNumber;
            DropRate = drop.Chance;
        }
		
		/// <summary>
        /// 从Item构造
        /// </summary>
        /// <param name="_item"></param>
        public ItemDrop_UI(Item _item)
        {
            ItemID = _item.ItemID;
            Item = _item;
        }


        public ItemSource Data
        {
            get
            {
                // Prefers the held item's data, then the cache by ItemID, and otherwise returns a
                // new empty ItemSource instead of null.
                if(this.Item != null)
                    return this.Item.Data;
                if(this.ItemID != 0)
                    return SourceCache<ItemSource>.GetSource(this.ItemID);
                return new ItemSource();
            }
        }
    }
}
