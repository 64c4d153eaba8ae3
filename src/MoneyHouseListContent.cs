/*
 * Builds the house list from every configured MoneyHouseSource. Sources with a matching entry in
 * the given house list get a pooled MoneyHouseItem, and the rest get a pooled
 * MoneyHouseLockedItem. Both pools share HouseListRoot, and surplus pooled items are hidden, not
 * destroyed. Item clicks route to the controller set by SetController to open details, collect
 * rewards or, after confirmation, unlock.
 */
using System.Collections.Generic;

using UnityEngine;
using Destiny.Game;
using System.Linq;
using Destiny.Framework;
public class MoneyHouseListContent : MonoBehaviour
{
	private List<MoneyHouseItem> list_houseItem = new List<MoneyHouseItem>();
	private List<MoneyHouseLockedItem> list_lockHouseItem = new List<MoneyHouseLockedItem>();

	public Transform HouseListRoot;

	private MoneyHouseBuildingController _moneyHouseBuildingController;

	public void RenewHouseList(List<MoneyHouseData> houseList, int changedHouseID = 0)
	{
		// Sources are walked by Order descending and each item is moved to sibling index 0, so the
		// lowest Order ends up first, with locked and owned items interleaved by Order.
		List<MoneyHouseSource> sourceList =
			(from s in Destiny.Framework.SourceCache<MoneyHouseSource>.GetSourceList()
			 orderby s.Order descending
			 select s).ToList();
		int totalCount = sourceList.Count;
		int lockedIndex = 0;
		int houseIndex = 0;
		// Separate counters index the two pools: with five sources of which three are owned, house
		// items 0-2 and locked items 0-1 are used.
		for (int i = 0; i < totalCount; i++)
		{
			MoneyHouseSource source = sourceList[i];
			int houseID = source.HouseID;
			MoneyHouseData house = houseList.Find(h => h.HouseID == houseID);
			if (house != null)
			{
				MoneyHouseItem item = _getHouseItem(houseIndex);
				item.SetData(house);
				item.transform.SetSiblingIndex(0);
				houseIndex += 1;
				NGUITools.SetActive(item.gameObject, true);
			}
			else
			{
				MoneyHouseLockedItem lockedItem = _getLockedHouseItem(lockedIndex);
				lockedItem.SetData(source);
				lockedItem.transform.SetSiblingIndex(0);
				lockedIndex += 1;
				NGUITools.SetActive(lockedItem.gameObject, true);
			}
		}

		// Pool entries beyond this call's counts remain from earlier calls; they are hidden so
		// their old data is not shown.
		for (; lockedIndex < list_lockHouseItem.Count; lockedIndex++)
		{
			NGUITools.SetActive(list_lockHouseItem[lockedIndex].gameObject, false);
		}

		for (; houseIndex < list_houseItem.Count; houseIndex++)
		{
			NGUITools.SetActive(list_houseItem[houseIndex].gameObject, false);
		}

		UnityHelper.RepositionUITable(HouseListRoot.gameObject);
	}

	private MoneyHouseItem _getHouseItem(int index)
	{
		MoneyHouseItem item =
			UnityHelper.GetOrCreateNewComponent(
				list_houseItem, index,
				delegate ()
				{
					GameObject item_prefab = AssetBundleLoader.getInstance().GetLoadGameObject("UI/Components/MoneyHouse/MoneyHouseItem") as GameObject;
					GameObject item_ins = GameObject.Instantiate(item_prefab) as GameObject;
					item_ins.transform.parent = HouseListRoot;
					item_ins.transform.localScale = Vector3.one;
					item_ins.transform.localPosition = Vector3.zero;
					MoneyHouseItem tmp_item = item_ins.GetComponent<MoneyHouseItem>();
					// Callbacks are wired once at creation, and reused items keep them.
					tmp_item.OnDetailClick = OnItemClick;
					tmp_item.OnRewardClick = OnRewardClick;
					return tmp_item;
				}
				);

		return item;
	}

	private MoneyHouseLockedItem _getLockedHouseItem(int index)
	{
		MoneyHouseLockedItem item =
			UnityHelper.GetOrCreateNewComponent(
				list_lockHouseItem, index,
				delegate ()
				{
					GameObject item_prefab = AssetBundleLoader.getInstance().GetLoadGameObject("UI/Components/MoneyHouse/MoneyHouseLockedItem") as GameObject;
					GameObject item_ins = GameObject.Instantiate(item_prefab) as GameObject;
					item_ins.transform.parent = HouseListRoot;
					item_ins.transform.localScale = Vector3.one;
					item_ins.transform.localPosition = Vector3.zero;
					UIEventListener.Get(item_ins).onClick = OnLockedItemClick;
					return item_ins.GetComponent<MoneyHouseLockedItem>();
				}
				);

		return item;
	}

	public void SetController(MoneyHouseBuildingController controller)
	{
		_moneyHouseBuildingController = controller;
	}

	private void OnItemClick(GameObject go)
	{
		// go is the item's root, because MoneyHouseItem forwards its own GameObject.
		MoneyHouseItem cpn = go.GetComponent<MoneyHouseItem>();
		int houseID = cpn.HouseData.HouseID;
		_moneyHouseBuildingController.OpenHouseDetail(houseID);
	}

	private void OnRewardClick(GameObject go)
	{
		MoneyHouseItem cpn = go.GetComponent<MoneyHouseItem>();
		_moneyHouseBuildingController.GetHouseReward(cpn.HouseData.HouseID);
	}

	private void OnLockedItemClick(GameObject go)
	{
		MoneyHouseLockedItem lockCpn = go.GetComponent<MoneyHouseLockedItem>();
		int houseID = lockCpn.HouseID;
		// houseID is read before the dialog opens, so the confirmed request targets the clicked
		// house; the list redraws when the unlock event arrives.
		Confirm.Show(string.Empty + TranslationHelper.Translate("Msg_QRJSDJF") + "？", string.Empty,
			delegate ()
			{
				_moneyHouseBuildingController.UnLockHouse(houseID);
			});
	}
}
