/*
 * Lists the purchasable special shop entries of an activity collection in a grid and opens a buy
 * panel for the chosen entry. RenewData builds row models from the collection's shop IDs. A row's
 * click opens the lazily created buy panel, and its buy button sends a purchase request. A shop
 * history event refreshes only the limit of the matching row.
 */
using System.Collections.Generic;
using System.Linq;

using Destiny.Framework;
using Destiny.Game;

using UnityEngine;

public class ThemeActivityGiftPeckBoard : MonoBehaviour
{
    // RMB兑换区  列表
    public UIGrid gridItemOuter;

    private SpecialShopBuyContent _buyContent;

    private List<ThemeSpecialShopItem> listCacheItem = new List<ThemeSpecialShopItem>();

    private void Start()
    {
        // 事件注册
        ClientNotifier.GetInstance().Bind<ThemeActivityGiftPeckBoard>(this);
    }

    void OnDestroy()
    {
        ClientNotifier.GetInstance().Unbind<ThemeActivityGiftPeckBoard>(this);
    }

    // 刷新界面
    public void RenewData(SpecialActivityCollection collection)
    {
        if (collection == null || collection.Data == null)
        {
            return;
        }

        // Each shop ID is resolved to its source and wrapped in a model. Entries with a negative
        // Order are dropped and the rest are sorted from high to low; for example, orders 5, -1
        // and 2 are shown as 5 then 2.
        var datas = collection.Data.SpecialShopList
            .Select(t => new SpecialShop_UI(SourceCache<SpecialShopSource>.GetSource(t)))
            .Where(t => t != null && t.ItemData.Order >= 0)
            .OrderByDescending(t => t.ItemData.Order)
            .ToList();

        UnityHelper.ReShow(listCacheItem, datas, _getItem);

        gridItemOuter.Reposition();
    }

    // 打开界面
    public void OpenItemDetail(SpecialActivityCollection collection, int specialShopID)
    {
        var datas = collection.Data.SpecialShopList
            .Select(t => new SpecialShop_UI(SourceCache<SpecialShopSource>.GetSource(t)))
            .Where(t => t.ItemData.Order >= 0)
            .OrderByDescending(t => t.ItemData.Order)
            .ToList();

        // Looks up the requested ID in the Order-filtered list, so an entry with a negative Order,
        // or an unknown ID, opens nothing.
        var shop = datas.Find(t => t.ItemData.SpecialShopID == specialShopID);
        if(shop != null)
        {
            UnityHelper.SetGOActive(BuySPShopContent, true);
            BuySPShopContent.RenewData(shop);
        }
    }

    // 购买物品
    private void onShopItemClick(SpecialShop_UI shop)
    {
        UnityHelper.SetGOActive(BuySPShopContent, true);
        BuySPShopContent.RenewData(shop);
    }
    // 购买物品
    private void onShopItemBuyClick(SpecialShop_UI shop)
    {
        if (shop != null)
        {
            // Sends the purchase by SpecialShopID. A null shop sends nothing.
            ClientHelper.SendRequest(this, GameRequestType.ActivityCollectionBuyRMBShop, shop.ItemData.SpecialShopID);
        }
    }

    [Observer(GameLogType.SpecialShopHistoryRenew)]
    public void OnSpecialShopHistoryRenew(GameEvent evt)
    {
        var history = evt.GetObj<SpecialShopHistory>(0);
        if (history == null)
        {
            return;
        }

        // Only the cached row with the matching ID updates its limit, and the grid is not rebuilt.
        // A history record for a shop that is not listed is ignored.
        var item = listCacheItem.Find(t => t.SpecialShopID == history.SpecialShopID);
        if (item != null)
        {
            item.RrenewLimit();
        }
    }

    private ThemeSpecialShopItem _getItem(int index)
    {
        var item = UnityHelper.CreateComponent(listCacheItem, index,
            "UI/Components/ThemeActivity/ThemeSpecialShopItem", gridItemOuter.transform
        );
        item.OnItemClickAction = onShopItemClick;
        item.OnBuyAction = onShopItemBuyClick;
        return item;
    }

    private SpecialShopBuyContent BuySPShopContent
    {
        get
        {
            if (_buyContent == null)
            {
                _buyContent = UnityHelper.CreateContent<SpecialShopBuyContent>(this,
                    "UI/Components/Activity/SpecialShopBuyContent", transform);
            }

            return _buyContent;
        }
    }
}
