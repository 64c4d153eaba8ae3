/*
 * Runs the guild shop screen: the sale list, a countdown to the next scheduled refresh, a paid
 * manual refresh, and buying. InitData finds the shop whose type is Guild. It either queries the
 * server or renders the cached Shop. The ShopQuery observer calls RenewShop once a reply for this
 * shop arrives, and ShopBuyItem updates only the bought row. Observers are bound in OnEnable and
 * unbound in OnDisable, which also stops the countdown timer and restores the currency shown in
 * the player info bar.
 */
using Destiny.Game;
using System;
using System.Collections.Generic;
using UnityEngine;

public class GuildShopContent : EffectAnimator
{
    public UIGrid gridOuter;
    public UIScrollView mScroller;
    public List<GuildShopItem> listItems = new List<GuildShopItem>();
    public UILabel txtRefreshTime;
    public CostValueButton BtnRefresh;

    /// <summary>
    /// ID of the guild shop source, or 0 when none is found. Each request and observer check
    /// compares against it.
    /// </summary>
    private int myShopID;
    private int _dailyRefreshTimes;
    private DateTime _nextRefreshTime;
    /// <summary>
    /// Seconds left until the next refresh, counted down by onRefreshTime.
    /// </summary>
    private int remainTime;
    /// <summary>
    /// Set in Start, so InitData calls made before Start return early. Start then calls InitData
    /// itself.
    /// </summary>
    private bool isReady = false;

    private void Start()
    {
        if (BtnRefresh != null)
        {
            UIEventListener.Get(BtnRefresh.gameObject).onClick = this.OnRefreshClick;
        }
        isReady = true;
        InitData();
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        ClientNotifier.GetInstance().Bind<GuildShopContent>(this);
        // Shows guild coin instead of energy in the player info bar and raises the bar's depth.
        // OnDisable reverses both.
        WindowManager.GamerInfoContent.ShowValueSprite(GameValueType.Energy, false);
        WindowManager.GamerInfoContent.ShowValueSprite(GameValueType.GuildCoin, true);
        WindowManager.GamerInfoContent.RenewToTop(999);
    }
    protected override void OnDisable()
    {
        base.OnDisable();
        ClientNotifier.GetInstance().Unbind<GuildShopContent>(this);
        TimerManager.RemoveTask(onRefreshTime);

        if (WindowManager.GamerInfoContent != null)
        {
            WindowManager.GamerInfoContent.ShowValueSprite(GameValueType.Energy, true);
            WindowManager.GamerInfoContent.ShowValueSprite(GameValueType.GuildCoin, false);
            WindowManager.GamerInfoContent.ResetDepth();
        }
    }

    public void InitData()
    {
        if (!isReady)
        {
            return;
        }
        Destiny.Game.ShopSource shopSource = Destiny.Framework.SourceCache<Destiny.Game.ShopSource>.GetSourceList().Find(s => s.Type == ShopType.Guild);
        myShopID = shopSource != null ? shopSource.ShopID : 0;

        Destiny.Game.Shop shop = ShopHelper.GetShop(myShopID);
        // Queries the server when nothing is cached or GuildCache marks the shop as stale. The
        // reply comes back through ShopQuery, which calls RenewShop.
        if (shop == null || GuildCache.Instance.IsGuildShopNeedRefresh)
        {
            ClientHelper.SendRequest(this,GameRequestType.ShopQuery, myShopID);
        }
        else
        {
            RenewShop();
        }
    }

    public void RenewShop()
    {
        Destiny.Game.Shop shopData = ShopHelper.GetShop(myShopID);
        renewShopItemList(shopData.SaleList);

        _nextRefreshTime = shopData.NextRefreshTime;
        remainTime = (int)TimeHelper.GetRemainTime(_nextRefreshTime);
        // With time left, the label is shown and a timer task is added. With the deadline already
        // passed, the shop is queried again instead.
        if (remainTime > 0)
        {
            txtRefreshTime.text = TimeHelper.GetRemainTimeStr3(remainTime);
            TimerManager.AddTask(1, this.onRefreshTime);
        }
        else
        {
            ClientHelper.SendRequest(this,GameRequestType.ShopQuery, myShopID);
        }

        #region 可以刷新公会商店
        // The refresh button appears only when the shop allows refreshes at all. The cost is
        // looked up from today's refresh count, and the button is disabled once no refreshes
        // remain.
        UnityHelper.SetGOActive(BtnRefresh, shopData.Data.RefreshTimes > 0);
        if (shopData.Data.RefreshTimes > 0)
        {
            int todayRefreshTimes = shopData.DailyRefreshTimes;
            int refreshCost = ShopHelper.GetRefreshCost(shopData.Data.RefreshCostValueList, todayRefreshTimes);
            BtnRefresh.RenewBtn(shopData.Data.RefreshCostType, refreshCost, 0);
            BtnRefresh.SetButtonEnable(BtnRefresh.BtnBase.GetEnable && shopData.RemainTimes > 0, false);
        }
        #endregion
    }
    /// <summary>
    /// Refreshes only the active rows whose sale has the given index, with that sale's current
    /// data.
    /// </summary>
    public void TryRenewItem(int index)
    {
        Destiny.Game.Shop shopData = ShopHelper.GetShop(myShopID);
		Destiny.Game.ShopSale shopSale = ShopHelper.GetSale(shopData, index);
        for (int i = 0; i < listItems.Count; i++)
        {
            GuildShopItem item = listItems[i];
            if (item == null || item.saleData == null || item.saleData.Index != index)
                continue;
            if (NGUITools.GetActive(item.gameObject))
			{
				item.SetData(shopSale);
			}
        }
    }

    private void renewShopItemList(List<Destiny.Game.ShopSale> itemList)
    {
        // Fills listItems from the sale list through _getShopSaleItem. It then toggles the scroll
        // view off and on and repositions the grid.
        UnityHelper.ReShow<GuildShopItem, Destiny.Game.ShopSale>(this.listItems, itemList, _getShopSaleItem);
        UnityHelper.SetGOActive(mScroller, false);
        UnityHelper.SetGOActive(mScroller, true);
        gridOuter.Reposition();
    }

    /// <summary>
    /// Each call shows the remaining time and lowers it by one. At zero it sends ShopRefresh and
    /// removes its own timer task.
    /// </summary>
    private void onRefreshTime()
    {
        if (remainTime > 0)
        {
            txtRefreshTime.text = TimeHelper.GetRemainTimeStr3(remainTime);
            this.remainTime--;
        }
        else
        {
            ClientHelper.SendRequest(this,GameRequestType.ShopRefresh, myShopID);
            txtRefreshTime.text = TimeHelper.GetRemainTimeStr3(remainTime);
            TimerManager.RemoveTask(this.onRefreshTime);
        }
    }
    private void OnItemClickHandler(ShopSale saleData)
    {
        // Sales with a stack above 1 open the quantity buy content, whose confirm passes a count.
        // Other sales open the single-buy confirm panel.
        if (saleData.Stack > 1)
        {
            ShopItemBuyContent content = BuyContent;
            UnityHelper.SetGOActive(content, true);
            content.OnConfirmAction = this.onBuyConfirm2;
            content.SetData(saleData, ShopType.Unknown);
        }
        else
        {
            ConfirmBuyPanel content = BuyPanel;
            UnityHelper.SetGOActive(content, true);
            content.OnConfirmAction = this.OnBuyConfirm;
            content.SetData(saleData, ShopType.Unknown);
        }
        
        
       
    }
    private void OnBuyConfirm(Destiny.Game.ShopSale saleData)
    {
        ClientHelper.SendRequest(this,GameRequestType.ShopBuy, myShopID, saleData.Index);
    }
    /// <summary>
    /// The count defaults to 1 when the caller omits it.
    /// </summary>
    private void onBuyConfirm2(ShopSale saleData, int num = 1)
    {
        if (saleData == null)
        {
            return;
        }
        ClientHelper.SendRequest(this,GameRequestType.ShopBuy, myShopID, saleData.Index, num);
    }
    private void OnRefreshClick(GameObject go)
    {
        Destiny.Game.Shop shopData = ShopHelper.GetShop(myShopID);
        if(shopData == null)
        {
            return;
        }
        // Shops that allow no refreshes show a message instead of a confirmation.
        if(shopData.Data.RefreshTimes <= 0)
        {
            UIManager.ShowTransMessage(this, "Msg_ZBYXSXLB", false);
            return;
        }

        #region 刷新花费
        int todayRefreshTimes = shopData.DailyRefreshTimes;
        int refreshCost = ShopHelper.GetRefreshCost(shopData.Data.RefreshCostValueList, todayRefreshTimes);

        int decrease = TechnologyHelper.GetTechBuffValue(LocalCache.Gamer, TechnologyBuffType.ShopRefreshCostDecrease, true); //刷新 消耗减少 百分比
        double decreaseRate = decrease / 100.0;
        // A tech percentage lowers the cost, rounded to the nearest integer by Convert.ToInt32.
        // For example, 50 with a 30 percent decrease becomes 35.
        if (decreaseRate > 0)
        {
            refreshCost = Convert.ToInt32(refreshCost * (1 - decreaseRate));
        }
        #endregion

        // A negative cost blocks the refresh with a message.
        if (refreshCost < 0)
        {
            UIManager.ShowTransMessage(this, "Msg_CannotRefresh", false);
           
            return;
        }

        string valueText = string.Format(TranslationHelper.Translate("Msg_ConfirmCostToRefreshExchange"), 
        	TranslationHelper.Translate(shopData.Data.RefreshCostType.EnumToString()));
        valueText += "\n" + string.Format(TranslationHelper.Translate("Msg_JRSYSXCS"), shopData.RemainTimes, shopData.Data.RefreshTimes);
        // The ShopRefresh request is sent only after the player confirms the shown cost. The text
        // also shows the remaining and total daily refreshes.
        Confirm.Show(TranslationHelper.Translate("Msg_ConfirmRefresh"), valueText, shopData.Data.RefreshCostType, refreshCost, delegate()
        {
            ClientHelper.SendRequest(this,GameRequestType.ShopRefresh, myShopID);
        }, null, string.Empty, false);
    }

    [Observer(GameLogType.ShopQuery)]
    public void ShopQuery(GameEvent evt)
    {
        // The first event argument is the shop ID. Events for other shops are ignored.
        int queryShopID = (int)evt.getArgs()[0];
        if (queryShopID == myShopID)
        {
            RenewShop();
        }
    }
    [Observer(GameLogType.ShopBuyItem)]
    public void ShopItemBuy(GameEvent evt)
    {
        int shopID = (int)evt.getArgs()[0];
        // The second argument is the sale index that was bought.
        int itemIndex = (int)evt.getArgs()[1];
        if (shopID == myShopID)
        {
            TryRenewItem(itemIndex);
        }
    }
    private ConfirmBuyPanel BuyPanel
    {
        get
        {
            return UnityHelper.CreateContent<ConfirmBuyPanel>(this, "UI/Components/NPCShop/ConfirmBuyPanel", this.transform);
        }
    }
    /// <summary>
    /// Builds or fetches the row for this index under the grid. It resets the rotation and routes
    /// its click to OnItemClickHandler.
    /// </summary>
    private GuildShopItem _getShopSaleItem(int index)
    {
        GuildShopItem item = UnityHelper.CreateComponent<GuildShopItem>(this.listItems, index, "UI/Components/Guild/GuildShopItem", this.gridOuter.transform);
        item.transform.localRotation = Quaternion.Euler(Vector3.zero);
        item.OnItemClickEvent = this.OnItemClickHandler;
        return item;
    }
    private ShopItemBuyContent BuyContent
    {
        get
        {
            return UnityHelper.CreateContent<ShopItemBuyContent>(this, "UI/Components/Common/ShopItemBuyContent", this.transform);
        }
    }
}
