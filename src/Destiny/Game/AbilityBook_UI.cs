/*
 * Pairs an ability with an optional item. ItemID is 0 when ItemData is missing, and AbilityData is
 * fetched from the cache on each read.
 */
using Destiny.Framework;

namespace Destiny.Game
{
	public class AbilityBook_UI
	{
		public int AbilityID;
		public Item Item;
		public ItemSource ItemData;
		public int ItemID
		{
			get {
				return ItemData == null ? 0 : ItemData.ItemID;
			}
		}
		public bool HasBook
		{
			get{
				return this.Item != null;
			}
		}
		public AbilitySource AbilityData
		{
			get{
				return SourceCache<AbilitySource>.GetSource(this.AbilityID);
			}
		}
	}
}
