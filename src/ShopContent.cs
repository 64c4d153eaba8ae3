using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Destiny.Framework;
using Destiny.Game;

/// <summary>
/// The goods of the shop building's current shop. The building queries the shop; this panel shows
/// the reply, renews single goods after a buy, and asks to buy through the confirm panel.
/// </summary>
public class ShopContent : MonoBehaviour
{
    public UIGrid gridOuter;
    public UIScrollView mScroller;

    public int CurrentShopID;

    private List<GoodsShopItem> listCacheItem = new List<GoodsShopItem>();

    /// <summary>
    /// Shows the first shop the gamer may see, until the building's query answers.
    /// </summary>
    public void InitData()
    {
        CurrentShopID = ShopHelper.GetShopIDList().FirstOrDefault();
        RenewShop(CurrentShopID);
    }

    public void RenewPosition()
    {
        gridOuter.Reposition();
        mScroller.ResetPosition();
    }

    public void RenewShop(int shopID)
    {
        CurrentShopID = shopID;
        Shop shop = ShopHelper.GetShop(shopID);
        if (shop == null)
        {
            return;
        }
        UnityHelper.ReShow(listCacheItem, shop.SaleList, _getItem);
        RenewPosition();
    }

    public void TryRenewItem(int shopID, int index)
    {
        Shop shop = ShopHelper.GetShop(shopID);
        ShopSale sale = shop == null ? null : shop.GetSale(index);
        GoodsShopItem item = listCacheItem.Find(t => t.saleData != null && t.saleData.Index == index && NGUITools.GetActive(t.gameObject));
        if (item != null && sale != null)
        {
            item.SetData(sale);
        }
    }

    /// <summary>
    /// Fills the shown goods again, after the gamer's values changed.
    /// </summary>
    public void RenewItemStatus()
    {
        listCacheItem.Where(t => t.saleData != null && NGUITools.GetActive(t.gameObject)).ToList().ForEach(t => t.SetData(t.saleData));
    }

    GoodsShopItem _getItem(int index)
    {
        var cell = UnityHelper.CreateComponent(listCacheItem, index, "UI/Components/Shop/GoodsShopItem", gridOuter.transform);
        cell.OnItemClickEvent = OnItemClickHandler;
        return cell;
    }

    void OnItemClickHandler(ShopSale saleData)
    {
        var buyPanel = UnityHelper.CreateContent<ConfirmBuyPanel>(this, "UI/Components/NPCShop/ConfirmBuyPanel", transform);
        buyPanel.SetGOActive(true);
        buyPanel.OnConfirmAction = sale => ClientHelper.SendRequest(this, GameRequestType.ShopBuy, CurrentShopID, sale.Index);
        buyPanel.SetData(saleData, ShopType.Unknown);
    }
}
