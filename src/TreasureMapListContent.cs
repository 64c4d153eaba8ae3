/*
 * Builds one list item for every treasure map type whose SourceVersion is zero or more, once in
 * Start, and routes a click on any item to the window controller's explore detail for that map ID.
 */
using UnityEngine;
using System.Collections.Generic;
using Destiny;
using Destiny.Game;
using Destiny.Framework;
using System.Linq;

public class TreasureMapListContent : MonoBehaviour
{
	public Transform transOuter;
	
	private TreasureWindowController _controller;
	private List<TreasureMapListItem> listMapItem = new List<TreasureMapListItem>();

	private void Start()
	{
		// The controller is only used when an item is clicked, but it must exist in the scene when
		// Start runs.
		_controller = FindObjectOfType<TreasureWindowController>();
		InitData();
	}

	void InitData()
	{
		// Items are filled in source-list order, so item i shows the i-th filtered source.
		List<TreasuremapSource> listDisplay = SourceCache<TreasuremapSource>.GetSourceList().Where(t=>t.SourceVersion >= 0).ToList();
		int cnt = listDisplay.Count;
		for(int i = 0;i < cnt;i++)
		{
			TreasureMapListItem item = _getItem(i);
			item.RenewDisplay(listDisplay.Get(i));
		}

		UnityHelper.RepositionUITable(transOuter.gameObject);
	}
	
	private void OnMapItemClickHandler(int mapID)
	{
		// Clicks carrying map ID 0 are ignored.
		if(mapID != 0)
		{
			_controller.OpenExploreDetail(mapID);
		}
	}

	private TreasureMapListItem _getItem(int index)
	{
		TreasureMapListItem item = UnityHelper.CreateComponent<TreasureMapListItem>(listMapItem, index, "UI/Components/Treasure/TreasureMapListItem", transOuter);
		// The click handler is assigned on every fetch, so reused items keep pointing at this
		// list.
		item.OnMapItemAction = OnMapItemClickHandler;
		return item;
	}
}
