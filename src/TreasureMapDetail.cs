/*
 * Detail panel for one treasure map type: RefreshDisplay fills the name and description from the
 * static source table, and the explore button passes the map ID to the window controller and hides
 * this panel. Exploring is refused with a message while _currentMapNum is zero or less, and
 * disabling the panel resets that count to zero and hides the current map item.
 */
using UnityEngine;
using System.Collections.Generic;
using Destiny;
using Destiny.Framework;
using Destiny.Game;
using Destiny.Core;

public class TreasureMapDetail : MonoBehaviour
{
	public UILabel TxtMapName;
	public UILabel TxtMapDesc;
	public UILabel TxtMapNum;
	public List<TreasureMapListItem> ListMapItem;
	public GameObject BtnExplore;

	private int _mapID;
	private TreasureWindowController _controller;
	private TreasureMapListItem _currentMapItem;
	private int _currentMapNum;
	
	private void Start()
	{
		// Found by scene search, so a TreasureWindowController must exist when Start runs.
		_controller = FindObjectOfType<TreasureWindowController>();
		UIEventListener.Get(BtnExplore).onClick = OnExploreClick;
	}
	
	private void OnDisable()
	{
		_currentMapNum = 0;
		if (_currentMapItem != null)
		{
			NGUITools.SetActive(_currentMapItem.gameObject, false);
		}
		TxtMapNum.text = string.Format("" + TranslationHelper.Translate("Msg_DQKTXSL") + "：{0}", _currentMapNum);
	}
	
	public void RefreshDisplay(int mapID)
	{
		_mapID = mapID;
		TreasuremapSource source = SourceCache<TreasuremapSource>.GetSource(mapID);
		// An unknown ID still records _mapID but leaves the previous labels on screen.
		if (source == null)
			return;
		
		TxtMapName.text = source.Name;
		TxtMapDesc.text = source.Description;
	}
	
	private void OnExploreClick(GameObject go)
	{
		if (_mapID != 0)
		{
			if (_currentMapNum <= 0)
			{
				UIManager.ShowTransMessage(this, "GameExceptionType_TreasuremapFragmentNotEnough", false);
				return;
			}
			
			_controller.OpenExploreDetail(_mapID);
			NGUITools.SetActive(gameObject, false);
		}
	}
	
	private void OnFragmengClickHandler(Item item)
	{
		if(_controller != null)
		{
			UIManager.OpenMaterialFromList(item);
		}
	}
}
