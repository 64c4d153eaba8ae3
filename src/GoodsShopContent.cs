/*
 * Shows one shop's sale list with a countdown to its next refresh. Prepare records the shop ID and
 * sends a ShopQuery request, then the ShopQuery observer rebuilds the grid through renewShop, and
 * a TimerManager task counts the refresh time down and queries again once it runs out. Clicking an
 * item opens a purchase panel whose confirm sends ShopBuy, and the ShopBuyItem observer then
 * refreshes just the matching cell. curShopID is shared by all these paths and filters out events
 * for other shops.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Destiny.Framework;
using Destiny.Game;

public class GoodsShopContent : WindowBase
{
    public UILabel txtTitle;

    public UILabel txtRefreshTime;
    public UIGrid gridOuter;
    public UIScrollView mScroller;

    /// <summary>
    /// Set by Prepare; query and purchase events for any other shop ID are ignored, and every buy
    /// or refresh request is sent with this ID.
    /// </summary>
    private int curShopID;

    private List<GoodsShopItem> listCacheItem = new List<GoodsShopItem>();

    void Start()
    {
        ClientNotifier.GetInstance().Bind(this);
    }

    void OnDestroy()
    {
        // Removing the countdown task stops the timer from writing to the labels of a destroyed
        // window.
        TimerManager.RemoveTask(_RefreshTimeLabel);
        ClientNotifier.GetInstance().Unbind(this);
    }

    public override IEnumerator Prepare(params object[] vars)
    {
        // With no arguments the shop ID falls back to 0.
        int shopID = vars.Length <= 0 ? 0 : (int)vars.Get(0);
        curShopID = shopID;
        // Bound before asking: the answer may come before Start.
        ClientNotifier.GetInstance().Bind(this);
        ClientHelper.SendRequest(this, GameRequestType.ShopQuery, shopID);

        return base.Prepare(vars);
    }

    private void renewShop(int shopID)
    {
        Shop shop = ShopHelper.GetShop(shopID);
        if (shop == null || shop.Data == null)
        {
            return;
        }

        txtTitle.text = shop.Data.Name;

        List<ShopSale> list = shop.SaleList.ToList();

        // ReShow matches the cached cells to the sale list, with _getItem supplying the cell for
        // an index.
        UnityHelper.ReShow(listCacheItem, list, _getItem);
        gridOuter.Reposition();

        _nextRefreshTime = shop.NextRefreshTime;
        remainTime = (int)TimeHelper.GetRemainTime(_nextRefreshTime);
        // When the refresh time has already passed, neither the label nor the timer is updated.
        // Removing the task before adding it keeps repeated ShopQuery replies from stacking
        // several countdown tasks.
        if (remainTime > 0)
        {
            txtRefreshTime.text = string.Format("{0}", TimeHelper.GetRemainTimeStr3(remainTime));
            TimerManager.RemoveTask(_RefreshTimeLabel);
            TimerManager.AddTask(1, _RefreshTimeLabel);
        }
    }

    public void TryRenewItem(int shopID, int index)
    {
        if (curShopID != shopID)
        {
            return;
        }
        Shop shop = ShopHelper.GetShop(shopID);
        ShopSale sale = ShopHelper.GetSale(shop, index);
        // Only visible cells showing the bought sale's index are updated; hidden cached cells are
        // left alone.
        for (int i = 0; i < listCacheItem.Count; i++)
        {
            GoodsShopItem item = listCacheItem.Get(i);
            if (item.saleData.Index != index)
            {
                continue;
            }
            if (!NGUITools.GetActive(item.gameObject))
            {
                continue;
            }
            item.SetData(sale);
        }
    }

    DateTime _nextRefreshTime;

    int remainTime;

    /// <summary>
    /// Each call shows remainTime and then counts it down; once it falls below zero the shop is
    /// queried again and the task removes itself. Example: starting from 2, the label shows 2, 1,
    /// 0, and the fourth call sends the request, whose reply restarts the countdown through
    /// renewShop.
    /// </summary>
    void _RefreshTimeLabel()
    {
        if (remainTime >= 0)
        {
            txtRefreshTime.text = string.Format("{0}", TimeHelper.GetRemainTimeStr3(remainTime));
            remainTime--;
        }
        else
        {

            ClientHelper.SendRequest(this, GameRequestType.ShopQuery, curShopID);
            TimerManager.RemoveTask(_RefreshTimeLabel);
        }
    }

    void OnItemClickHandler(ShopSale saleData)
    {
        // Sales with a cost item open the exchange panel and all others the plain buy panel; both
        // confirm through OnBuyConfirm, which buys by the sale's index in the current shop.
        if (saleData.CostItemID > 0)
        {
            var exPanel = ItemBuyPanel;
            exPanel.SetGOActive(true);
            exPanel.OnConfirmAction = OnBuyConfirm;
            exPanel.SetData(saleData);
        }
        else
        {
            var buyPanel = BuyPanel;
            buyPanel.SetGOActive(true);
            buyPanel.OnConfirmAction = OnBuyConfirm;
            buyPanel.SetData(saleData, ShopType.Unknown);
        }
    }

    void OnBuyConfirm(ShopSale saleData)
    {
        ClientHelper.SendRequest(this, GameRequestType.ShopBuy, curShopID, saleData.Index);
    }

    void onBuyConfirm2(ShopSale saleData, Int32 num = 1)
    {
        if (saleData == null)
        {
            return;
        }

        ClientHelper.SendRequest(this, GameRequestType.ShopBuy, curShopID, saleData.Index, num);
    }

    [Observer(GameLogType.ShopQuery)]
    public void ShopQuery(GameEvent evt)
    {
        var args = evt.getArgs();
        int shopID = (int)args[0];
        if (curShopID != shopID)
        {
            return;
        }

        renewShop(shopID);
    }

    [Observer(GameLogType.ShopBuyItem)]
    public void ShopItemBuy(GameEvent evt)
    {
        var args = evt.getArgs();
        int shopID = (int)args[0];
        // Purchase events carry the shop ID and the sale index; TryRenewItem drops those for a
        // different shop.
        int index = (int)args[1];

        TryRenewItem(shopID, index);
    }

    GoodsShopItem _getItem(int index)
    {
        var cell = UnityHelper.CreateComponent(listCacheItem, index, "UI/Components/Shop/GoodsShopItem", gridOuter.transform);
        // Zeroes the local rotation of the cell spawned under the grid.
        cell.transform.localRotation = Quaternion.Euler(Vector3.zero);
        cell.OnItemClickEvent = OnItemClickHandler;
        return cell;
    }

    ConfirmBuyPanel BuyPanel
    {
        get
        {
            return UnityHelper.CreateContent<ConfirmBuyPanel>(this, "UI/Components/NPCShop/ConfirmBuyPanel", transform);
        }
    }

    GoodsExchangePanel ItemBuyPanel
    {
        get
        {
            return UnityHelper.CreateContent<GoodsExchangePanel>(this, "UI/Components/Shop/GoodsExchangePanel", transform);
        }
    }
}
