/*
 * Groups special shop entries into one grid cell with a rank and an order.
 */
using System.Collections.Generic;
using System.Linq;
using Destiny.Framework;
namespace Destiny.Game
{
	public class SpecialShopGrid_UI
	{
		public int Rank;

		public List<SpecialShop> ShopItemList = new List<SpecialShop>();
		public int ItemOrder;

		public System.DateTime EndDate
		{
			get{
				// An empty grid has no end date and reports DateTime.MinValue.
				if(ShopItemList.Count <= 0)
					return System.DateTime.MinValue;
				return ShopItemList.Get(0).EndDate;
			}
		}

		public string RankTitle
		{
			get{
				// Takes the first entry with a non-empty rank title, or a translated fallback if
				// none has one.
				List<SpecialShop> ranks = ShopItemList.Where(t => t.Data != null && !string.IsNullOrEmpty(t.Data.RankTitle)).ToList();
				if(ranks.Count <= 0)
					return TranslationHelper.Translate("Msg_YRLB");
				return ranks.Get(0).Data.RankTitle;
			}
		}
	}
}
