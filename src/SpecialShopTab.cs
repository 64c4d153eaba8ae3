/*
 * Lists special shop entries as grid rows of gift items and opens a buy panel for a single entry.
 * RenewData sends QuerySpecialShop and draws the list straight away from current data, and the
 * SpecialShopQuery event draws it again. _getItem gathers each row's gift items into listGiftItem
 * and gives them click and buy callbacks, so a SpecialShopHistoryRenew event can update the limit
 * on the matching item.
 */
using System.Collections.Generic;
using Destiny.Game;
using UnityEngine;

public class SpecialShopTab : MonoBehaviour
{
	public UIScrollView scrollView;

	public UIGrid gridOuter;

	public Object ItemPrefab;

	private SpecialShopBuyContent _buyContent;

	public List<SpecialShopItem> listShopItem = new List<SpecialShopItem>();

	/// <summary>
	/// Cleared at the start of renewShopList and refilled by _getItem for the rows it is asked to
	/// build.
	/// </summary>
	private List<SpecialShopGiftItem> listGiftItem = new List<SpecialShopGiftItem>();

	private void Start()
	{
		ClientNotifier.GetInstance().Bind(this);
	}

	private void OnDestroy()
	{
		ClientNotifier.GetInstance().Unbind(this);
	}

	public void RenewData()
	{
		ClientHelper.SendRequest(this, GameRequestType.QuerySpecialShop, new object[0]);
		renewShopList();
	}

	public void OpenItemDetail(int specialShopID)
	{
		// Does nothing when the player's shop list has no entry with this ID.
		SpecialShop specialShop = LocalCache.Gamer.SpecialShopList.Find((SpecialShop t) => t.SpecialShopID == specialShopID);
		if (specialShop != null)
		{
			UnityHelper.SetGOActive(BuySPShopContent, true);
			BuySPShopContent.RenewData(specialShop);
		}
	}

	private void renewShopList()
	{
		List<SpecialShopGrid_UI> specialShopGridList = ActivityUIHelper.GetSpecialShopGridList();
		listGiftItem.Clear();
		UnityHelper.ReShow(listShopItem, specialShopGridList, _getItem);
		gridOuter.Reposition();
		scrollView.ResetPosition();
	}

	private void onShopItemClick(SpecialShop shop)
	{
		UnityHelper.SetGOActive(BuySPShopContent, true);
		BuySPShopContent.RenewData(shop);
	}

	private void onShopItemBuyClick(SpecialShop shop)
	{
		if (shop != null)
		{
			// Outside the StartDate-EndDate window a message is shown instead of a buy request;
			// the check uses TimeHelper.Now.
			if (shop.StartDate > TimeHelper.Now || shop.EndDate < TimeHelper.Now)
			{
				UIManager.ShowMessage(this, TranslationHelper.Translate("Msg_LBZWKQ"), false);
			}
			else
			{
				ClientHelper.SendRequest(this, GameRequestType.BuySpecialShopItem, shop.SpecialShopID);
			}
		}
	}

	[Observer(GameLogType.SpecialShopQuery)]
	public void OnSpecialShopQuery(GameEvent evt)
	{
		renewShopList();
	}

	[Observer(GameLogType.SpecialShopHistoryRenew)]
	public void OnSpecialShopHistoryRenew(GameEvent evt)
	{
		SpecialShopHistory obj = evt.GetObj<SpecialShopHistory>(0);
		if (obj == null)
		{
			return;
		}
		// Only the first gift item with the matching ID has its limit renewed.
		SpecialShopGiftItem specialShopGiftItem = listGiftItem.Find((SpecialShopGiftItem t) => t.SpecialShopID == obj.SpecialShopID);
		if (specialShopGiftItem != null)
		{
			specialShopGiftItem.RenewLimit(true);
		}
	}

	private SpecialShopItem _getItem(int index)
	{
		SpecialShopItem specialShopItem = UnityHelper.CreateComponent(listShopItem, index, ItemPrefab, gridOuter.transform);
		// Each gift item is recorded for history updates and given the detail and buy callbacks.
		listGiftItem.AddRange(specialShopItem.listGiftItems);
		specialShopItem.listGiftItems.ForEach(delegate(SpecialShopGiftItem t)
		{
			t.OnItemClickAction = onShopItemClick;
		});
		specialShopItem.listGiftItems.ForEach(delegate(SpecialShopGiftItem t)
		{
			t.OnBuyAction = onShopItemBuyClick;
		});
		specialShopItem.SetIndext(index);
		return specialShopItem;
	}

	private SpecialShopBuyContent BuySPShopContent
	{
		get
		{
			// The buy panel is created under this tab's transform on first use and kept for later
			// openings.
			if (_buyContent == null)
			{
				_buyContent = UnityHelper.CreateContent<SpecialShopBuyContent>(this, "UI/Components/Activity/SpecialShopBuyContent", base.transform);
			}
			return _buyContent;
		}
	}
}
