/*
 * Shows the ranking-match shop: it finds the shop whose source type is RankingMatch, lays out one
 * item view per sale, counts down to the next automatic refresh, and sends buy and refresh
 * requests. RenewData, or a ShopQuery event, calls RenewShop, which reads the cached Shop from
 * ShopHelper and redraws. Server replies reach the Observer methods only while the Bind made in
 * OnEnable is in effect. RenewShop and the timer callback share the countdown state
 * (_nextRefreshTime, remainTime), and OnDisable removes that timer.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Destiny;
using Destiny.Framework;
using Destiny.Game;

public class RankingGameShopContent : EffectAnimator
{
    public UILabel txtTitle;
    public UILabel txtTimePrefix;
	public UILabel RefreshTimeLabel;
    public CostValueButton RefreshBtn;

    public UIGrid gridOuter;
    public UIScrollView mScroller;
    /// <summary>
    /// Item views in grid order; _getShopItem hands this list to UnityHelper.CreateComponent by
    /// index, and ShopItemBuy searches it to update a single bought sale.
    /// </summary>
    List<RankingGameShopItem> listCacheItem = new List<RankingGameShopItem>();

    void Start()
    {
        if (RefreshBtn != null)
        {
            UIEventListener.Get(RefreshBtn.gameObject).onClick = OnRefreshClick;
        }
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        // Binding is what routes ShopQuery and ShopBuyItem events to this object; OnDisable
        // unbinds to match.
        ClientNotifier.GetInstance().Bind(this);
		// Swaps the top bar's currency display from energy to ranking points while the shop is
		// open; OnDisable swaps it back.
		WindowManager.GamerInfoContent.ShowValueSprite (GameValueType.Energy, false);
		WindowManager.GamerInfoContent.ShowValueSprite(GameValueType.RankingPoint, true);
        WindowManager.GamerInfoContent.RenewToTop(999);

    }

    protected override void OnDisable()
    {
        base.OnDisable();
        // Stops the countdown so it does not keep ticking, or send a refresh request, while the
        // shop is hidden.
        TimerManager.RemoveTask(_RefreshTimeLabel);
        ClientNotifier.GetInstance().Unbind(this);
        if (WindowManager.GamerInfoContent != null)
		{
            WindowManager.GamerInfoContent.ShowValueSprite(GameValueType.RankingPoint, false);
			WindowManager.GamerInfoContent.ShowValueSprite (GameValueType.Energy, true);
			WindowManager.GamerInfoContent.ResetDepth ();
        }
    }

    /// <summary>
    /// Zero means the ranking-match shop ID has not been found yet.
    /// </summary>
    int mNormalShopID = 0;
    int mBuffShopID = 0;
    public void RenewData()
    {
        // Looks up the first ShopSource of type RankingMatch once; if none exists, the ID stays 0
        // and the lookup runs again on the next call.
        if (mNormalShopID == 0)
        {
            ShopSource a = SourceCache<ShopSource>.GetSourceList().Find(s => s.Type == ShopType.RankingMatch);
            mNormalShopID = a == null ? 0 : a.ShopID;
        }
        Shop shop = ShopHelper.GetShop(mNormalShopID);
        // No cached shop yet: ask the server and let the ShopQuery observer redraw when the reply
        // arrives, since RenewShop below returns early.
        if (shop == null)
        {
            ClientHelper.SendRequest(this, GameRequestType.ShopQuery, mNormalShopID);
        }
        RenewShop();
    }



    DateTime _nextRefreshTime;
    int remainTime;

    private void RenewShop()
    {
        // Items are placed from index 0, so each redraw overwrites the views from the start of the
        // cached list.
        int num = 0;
        Shop shop = ShopHelper.GetShop(mNormalShopID);
        if (shop == null)
        {
            return;
        }
        num = renewShopItemList(shop.SaleList, shop.Data.Type, num);
        _nextRefreshTime = shop.NextRefreshTime;
        // Seconds left until the shop's scheduled refresh, the value that _RefreshTimeLabel counts
        // down.
        remainTime = (int)TimeHelper.GetRemainTime(_nextRefreshTime);
        if (remainTime > 0)
        {
            RefreshTimeLabel.text = TimeHelper.GetRemainTimeStr3(remainTime);
            TimerManager.AddTask(1, _RefreshTimeLabel);
        }
        else
        {
            // The refresh time has already passed, so the shop is queried again instead of
            // starting a countdown.
            ClientHelper.SendRequest(this, GameRequestType.ShopQuery, mNormalShopID);
        }
        int dailyRefreshTimes = shop.DailyRefreshTimes;
        // The refresh cost is picked from the shop's cost list by how many times the shop was
        // refreshed today, and the button is hidden when that cost is not positive.
        int value = ShopHelper.GetRefreshCost(shop.Data.RefreshCostValueList, dailyRefreshTimes);

        UnityHelper.SetGOActive(RefreshBtn, value > 0);

        RefreshBtn.RenewBtn(shop.Data.RefreshCostType, value);
        // The button stays clickable only if its own enabled state allows it and refreshes remain.
        RefreshBtn.SetButtonEnable(RefreshBtn.BtnBase.GetEnable && shop.RemainTimes > 0);
    }

    //关联函数： RenewShop
    private int renewShopItemList(List<Destiny.Game.ShopSale> itemList, Destiny.Game.ShopType type, int index)
    {
        int count = itemList.Count;
        for (int j = 0; j < count; j++)
        {
            // Each sale gets the view at the running index, so item j of itemList lands at
            // position index + j.
            RankingGameShopItem shopItem = _getShopItem(index);
            shopItem.SetData(itemList.Get(j), type);
            index++;
        }
        gridOuter.Reposition();

        // Deactivating and reactivating the scroll view after Reposition runs its disable and
        // enable handlers again against the new grid layout; OnOpenFinished does the same.
        UnityHelper.SetGOActive(mScroller, false);
        UnityHelper.SetGOActive(mScroller, true);
        return index;
    }

    public override void OnOpenFinished()
    {
        base.OnOpenFinished();

        UnityHelper.SetGOActive(mScroller, false);
        UnityHelper.SetGOActive(mScroller, true);
    }

    private void _RefreshTimeLabel()
    {
        // Shows the current value and then decrements it, so a countdown from 3 shows 3, 2 and 1
        // over three ticks.
        if (remainTime > 0)
        {
            RefreshTimeLabel.text = TimeHelper.GetRemainTimeStr3(remainTime);
            remainTime--;
        }
        else
        {
            // At zero the client asks the server to refresh the shop and stops this timer task;
            // the label then shows the zero time.
            ClientHelper.SendRequest(this, GameRequestType.ShopRefresh, mNormalShopID);
            RefreshTimeLabel.text = TimeHelper.GetRemainTimeStr3(remainTime);
            TimerManager.RemoveTask(_RefreshTimeLabel);
        }
    }

    void OnItemSaleClick(GameObject go)
    {
        RankingGameShopItem item = go.GetComponent<RankingGameShopItem>();
        ShopSale saleData = item.MSaleData;
        ShopType type = item.MType;
        // A sale with a stack over one opens the quantity dialog, whose confirm passes a count;
        // any other sale opens the single-purchase confirm panel.
        if (saleData.Stack > 1)
        {
            ShopItemBuyContent buyContent = BuyContent;
            UnityHelper.SetGOActive(buyContent, true);
            buyContent.OnConfirmAction = onBuyConfirm2;
            buyContent.SetData(saleData, ShopType.Unknown);
        }
        else
        {
            ConfirmBuyPanel content = BuyPanel;
            UnityHelper.SetGOActive(content, true);
            content.OnConfirmAction = OnBuyConfirm;
            content.SetData(saleData, ShopType.Unknown);
        }
    }

    void OnBuyConfirm(ShopSale saleData)
    {
        ClientHelper.SendRequest(this, GameRequestType.ShopBuy, mNormalShopID, saleData.Index);
    }

    void onBuyConfirm2(ShopSale saleData, int num = 1)
    {
        if (saleData == null)
        {
            return;
        }
        ClientHelper.SendRequest(this, GameRequestType.ShopBuy, mNormalShopID, saleData.Index, num);
    }

    void OnRefreshClick(GameObject go)
    {
        Shop shop = ShopHelper.GetShop(mNormalShopID);
        if (shop == null)
        {
            return;
        }
        // The shop allows no refreshes at all, so a message is shown and nothing is sent.
        if (shop.Data.RefreshTimes <= 0)
        {
            UIManager.ShowTransMessage(this, "Msg_ZBYXSXLB", false);
            return;
        }
        int dailyRefreshTimes = shop.DailyRefreshTimes;
        int refreshValue = ShopHelper.GetRefreshCost(shop.Data.RefreshCostValueList, dailyRefreshTimes);
        int techAdd = TechnologyHelper.GetTechBuffValue(LocalCache.Gamer, TechnologyBuffType.ShopRefreshCostDecrease, true);
        // The technology buff is a percentage taken off the refresh cost: a cost of 100 with a
        // buff value of 20 gives techPer 0.2 and a cost of 80.
        double techPer = techAdd / 100d;
        if (techPer > 0)
            refreshValue = Convert.ToInt32(refreshValue * (1 - techPer));
        if (refreshValue < 0)
        {
            UIManager.ShowTransMessage(this, "Msg_CannotRefresh", false);
            return;
        }
        string info = string.Format(TranslationHelper.Translate("Msg_ConfirmCostToRefreshExchange"), TranslationHelper.Translate(UnityHelper.EnumToString(shop.Data.RefreshCostType)));
        info += "\n" + string.Format(TranslationHelper.Translate("Msg_JRSYSXCS"), shop.RemainTimes, shop.Data.RefreshTimes);
        // The refresh request is sent only from the confirm callback, after the player accepts the
        // cost shown.
        Confirm.Show(TranslationHelper.Translate("Msg_ConfirmRefresh"), info, shop.Data.RefreshCostType, refreshValue,
            delegate ()
            {
                ClientHelper.SendRequest(this, GameRequestType.ShopRefresh, mNormalShopID);
            });
    }

    [Observer(GameLogType.ShopQuery)]
    public void ShopQuery(GameEvent evt)
    {
        RenewShop();
    }




    [Observer(GameLogType.ShopBuyItem)]
    public void ShopItemBuy(GameEvent evt)
    {
        int shopId = evt.GetInt(0);
        int saleIndex = evt.GetInt(1);
        // The sale argument is optional, and the event is ignored when there is no third argument.
        ShopSale saleData = (evt.getArgs().Length > 2 ? evt.GetObj<ShopSale>(2) : null);
        if (saleData == null)
        {
            return;
        }
        if (shopId == mNormalShopID)
        {
            // Finds the view showing this sale index in the ranking-match shop and redraws it with
            // the updated sale.
            RankingGameShopItem item = listCacheItem.Find(t => t.MSaleData != null &&
                t.MType == ShopType.RankingMatch && t.MSaleData.Index == saleIndex);
            if (item != null)
            {
                item.SetData(saleData, ShopType.Unknown);
            }
        }
    }


    private RankingGameShopItem _getShopItem(int index)
    {
        RankingGameShopItem item = UnityHelper.CreateComponent<RankingGameShopItem>(listCacheItem, index,
            "UI/Components/RankingGame/RankingGameShopItem", gridOuter.transform);
        // Resets the rotation so each item sits flat in the grid.
        item.transform.localRotation = Quaternion.Euler(Vector3.zero);
        UIEventListener.Get(item.gameObject).onClick = OnItemSaleClick;
        return item;
    }


    /// <summary>
    /// Each access goes through UnityHelper.CreateContent, so callers read it once into a local
    /// before configuring it.
    /// </summary>
    private ConfirmBuyPanel BuyPanel
    {
        get
        {
            return UnityHelper.CreateContent<ConfirmBuyPanel>(this, "UI/Components/NPCShop/ConfirmBuyPanel", transform);
        }
    }

    private ShopItemBuyContent BuyContent
    {
        get
        {
            return UnityHelper.CreateContent<ShopItemBuyContent>(this, "UI/Components/Common/ShopItemBuyContent", transform);
        }
    }
}
