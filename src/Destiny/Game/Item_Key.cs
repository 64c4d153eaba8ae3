/*
 * Wraps an item with an optional forge key definition to decide whether the item counts as a forge
 * material.
 */
using Destiny.Framework;

namespace Destiny.Game
{
    public class Item_Key
    {
        public Item Item;
		
		public int ItemID { get{ return this.Item.ItemID; } }
		
		public int Number
        {
            get { return this.Item == null ? 0 : this.Item.Number; }
            set { this.Item.Number = value; }
        }
		
		
		public bool IsMaterial
		{
			get{
                // Checks run in order. No key, or a treasure key, gives false. A key with an empty
                // material list accepts any item with a nonzero MiJingID. Otherwise the item must
                // appear in the list.
                if (ForgeKey == null)
                    return false;
                if (SecretLandUIHelper.IsTreausreKey(this.Item.Data))
                    return false;
                if (ForgeKey.MaterialList.Count == 0)
                    return this.Item.Data.MiJingID != 0;
                return ForgeKey.MaterialList.Has(t => t.ItemID == this.Item.ItemID);
			}
		}
        public bool HasMaterial
        {
            get{return ForgeKey != null && ForgeKey.MaterialList.Count > 0 ;}
        }
        public ItemSource ForgeKey;
	}
}
