/*
 * Shows the player's secret-land slots and best records in two grids, both rebuilt from pooled
 * items on each SetData. Slot items pass key-use clicks to the controller's OpenKeyList, and pass
 * transport clicks straight to TownManager to enter that slot's town. Record items pass ladder
 * clicks to the controller's OpenMiJingLadder. SetController must run before any item callback
 * fires, because _controller is used without a null check.
 */
using Destiny.Core;
using Destiny.Framework;
using Destiny.Game;
using System;
using System.Collections.Generic;
using UnityEngine;

public class SecretLandListContent : MonoBehaviour
{
	public UIGrid gridOuter;

	public UIGrid bestGridOuter;

	public UIScrollView mScroller;

	private SecretLandWindowController _controller;

	public List<TabButtonBase> listTabs = new List<TabButtonBase>();

	private List<SecretLandListItem> list_landItem = new List<SecretLandListItem>();

	private List<SecretLandRecordListItem> list_recordItem = new List<SecretLandRecordListItem>();

	private void Start()
	{
		// Assumes listTabs holds at least one tab.
		this.listTabs.Get(0).SetText(TranslationHelper.Translate("Msg_JRMJ"));
	}

	public void SetController(SecretLandWindowController controller)
	{
		this._controller = controller;
	}

	public void SetData(GamerMiJingData mijingData)
	{
		UnityHelper.ReShow<SecretLandListItem, MiJingSlotInfo>(this.list_landItem, mijingData.SlotList, new Func<int, SecretLandListItem>(this._getSecretLandItem), null);
		this.gridOuter.Reposition();
		// Records are filtered through SecretLandUIHelper.GetBestRecordList first, not shown raw.
		List<MiJingBestRecord> bestRecordList = SecretLandUIHelper.GetBestRecordList(mijingData.BestRecordList);
		UnityHelper.ReShow<SecretLandRecordListItem, MiJingBestRecord>(this.list_recordItem, bestRecordList, new Func<int, SecretLandRecordListItem>(this._getSecretLandRecordItem), null);
		this.bestGridOuter.Reposition();
		// The scroll view is switched off and on only after both grids have been repositioned.
		UnityHelper.SetGOActive(this.mScroller, false);
		UnityHelper.SetGOActive(this.mScroller, true);
	}

	private void OnUseKeyClick(MiJingSlotInfo slotInfo)
	{
		this._controller.OpenKeyList(true, slotInfo);
	}

	private void OnTransportClick(MiJingSlotInfo slotInfo)
	{
		TownManager.EnterMijingInTown(slotInfo.TownID, BattleItemType.Mijing);
	}

	private void OnLadderClick(int mijingID)
	{
		this._controller.OpenMiJingLadder(mijingID, true);
	}

	private SecretLandListItem _getSecretLandItem(int index)
	{
		// Callbacks are set on every call, so reused items are rewired too.
		SecretLandListItem secretLandListItem = UnityHelper.CreateComponent<SecretLandListItem>(this.list_landItem, index, "UI/Components/SecretLand/SecretLandListItem", this.gridOuter.transform);
		secretLandListItem.transform.localPosition = Vector3.zero;
		secretLandListItem.transform.localScale = Vector3.one;
		secretLandListItem.transform.localEulerAngles = Vector3.zero;
		secretLandListItem.OnTransportClick = new Action<MiJingSlotInfo>(this.OnTransportClick);
		secretLandListItem.OnUseKeyClick = new Action<MiJingSlotInfo>(this.OnUseKeyClick);
		return secretLandListItem;
	}

	private SecretLandRecordListItem _getSecretLandRecordItem(int index)
	{
		// Record items only forward ladder clicks.
		SecretLandRecordListItem secretLandRecordListItem = UnityHelper.CreateComponent<SecretLandRecordListItem>(this.list_recordItem, index, "UI/Components/SecretLand/SecretLandRecordListItem", this.bestGridOuter.transform);
		secretLandRecordListItem.transform.localPosition = Vector3.zero;
		secretLandRecordListItem.transform.localScale = Vector3.one;
		secretLandRecordListItem.transform.localEulerAngles = Vector3.zero;
		secretLandRecordListItem.OnLadderClick = new Action<int>(this.OnLadderClick);
		return secretLandRecordListItem;
	}
}
