/*
 * Shows the gamer's treasure-map entries as list rows, rebuilt from the cached display list
 * whenever the component is enabled or RenewDisplay is called. Rows are kept in listExploreItem,
 * so RenewMap can update one existing row in place instead of rebuilding the list. The buy button
 * shows a cost confirmation for the next queue purchase.
 */
using UnityEngine;
using System.Collections.Generic;
using Destiny;
using Destiny.Framework;
using Destiny.Game;
using System.Linq;

public class TreasureExploreListContent : MonoBehaviour
{
	public Transform ItemOuter;
	public Transform transBuy;
	
	private List<ExploreListItem> listExploreItem = new List<ExploreListItem>();

	private void Start()
	{
		UIEventListener.Get(transBuy.gameObject).onClick = OnBuyClick;
	}

	void OnEnable()
	{
		RenewDisplay();
	}

	public void RenewDisplay()
	{
		// Higher Status values come first, so rows are ordered by status before ReShow maps them
		// to list items by index.
		List<TreasuremapDisplay> listDisplay = LocalCache.Gamer.TreasuremapData.MapDisplayList.OrderByDescending(t=>t.Status).ToList();
		UnityHelper.ReShow<ExploreListItem, TreasuremapDisplay>(listExploreItem, listDisplay, _getExploreItem);
		UnityHelper.RepositionUITable(ItemOuter.gameObject);
	}

	public void RenewMap(Treasuremap map)
	{
		List<TreasuremapDisplay> listDisplay = LocalCache.Gamer.TreasuremapData.MapDisplayList.OrderByDescending(t => t.Status).ToList();
		// If the map is no longer in the cached display list, or no row shows it yet, nothing is
		// updated.
		TreasuremapDisplay mapDisplay = listDisplay.Find(t => t.UniqueID == map.UniqueID);
		if(mapDisplay != null)
		{
			ExploreListItem item = listExploreItem.Find(t => t.mapUniqueID == mapDisplay.UniqueID);
			if(item != null)
			{
				item.SetData(mapDisplay);
			}
		}
	}

	private void OnBuyClick(GameObject go)
	{
		// The price is derived from how many queues have already been bought.
		GameValue value = FormulaHelper.GetTreasureMapBuyQueueCost(LocalCache.Gamer.TreasuremapData.BuyQueueNumber);
		Confirm.Show("" + TranslationHelper.Translate("Msg_GMQR"), "" + TranslationHelper.Translate("Msg_SFQRGMXCW") + "？", value.Type, value.Value, () =>
		{
		});
	}
	
	private ExploreListItem _getExploreItem(int index)
	{
		ExploreListItem item = UnityHelper.CreateComponent<ExploreListItem>(listExploreItem, index, "UI/Components/Treasure/ExploreListItem", ItemOuter);
		return item;
	}
}
