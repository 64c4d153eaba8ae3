/*
 * Runs the arena shop panel. It finds the arena shop's ID in the shop source list, asks the server
 * for the shop when none is cached, and lays out one ArenaShopItem per sale from ShopHelper's
 * cached Shop. Server replies reach the ShopQuery and ShopItemBuy observers only while OnEnable's
 * ClientNotifier binding holds; a query reply rebuilds the list, while a purchase reply updates
 * just the matching item. A one-second timer counts down to the next automatic refresh and sends a
 * new query when it runs out.
 */
using Destiny;
using Destiny.Game;
using Destiny.Framework;
using UnityEngine;
using System.Collections.Generic;
using System;


/// <summary>
/// 竞技场商店内容
/// </summary>
public class ArenaShopContent : EffectAnimator
{
    public UILabel txtTitle;//商店标题
    public UILabel txtTimePrefix;//刷新时间
    public UILabel RefreshTimeLabel;//刷新时间
    public CostValueButton RefreshBtn;//刷新按钮
    public UIGrid gridOuter;
    public UIScrollView mScroller;
    DateTime _nextRefreshTime;//下一次刷新时间
    /// <summary>
    /// Whole seconds until the shop's next refresh, decremented once per tick by _RefreshTimeLabel.
    /// </summary>
    int remainTime = 0;//剩余时间（每秒）
    /// <summary>
    /// Zero means not yet resolved; RenewData looks it up once and reuses it afterwards.
    /// </summary>
    int mNormalShopID = 0;//正常商店ID
    int mBuffShopID = 0;//增益商店ID
    /// <summary>
    /// Indexed by sale position; _getShopItem hands it to UnityHelper.CreateComponent with the
    /// index, and ShopItemBuy searches it for a bought item.
    /// </summary>
    private List<ArenaShopItem> listCacheItem = new List<ArenaShopItem>();//商店道具list
    //防止控制对象为空
    ArenaWindowController _controller;

    void Start()
    {
        _controller = FindObjectOfType<ArenaWindowController>();
        if (RefreshBtn != null)
            UIEventListener.Get(RefreshBtn.gameObject).onClick = OnRefreshClick;
    }
    protected override void OnEnable()
    {
        base.OnEnable();
        // While the panel is open, the top bar shows the PvP token instead of energy; OnDisable
        // swaps them back.
        WindowManager.GamerInfoContent.ShowValueSprite(GameValueType.Energy, false);
        WindowManager.GamerInfoContent.ShowValueSprite(GameValueType.PvPToken, true);
        WindowManager.GamerInfoContent.RenewToTop(999);
        // Bound here and unbound in OnDisable, so the Observer methods only receive events while
        // the panel is enabled.
        ClientNotifier.GetInstance().Bind(this);
    }
    protected override void OnDisable()
    {
        base.OnDisable();
        // Stops the countdown so it does not keep ticking while the panel is hidden.
        TimerManager.RemoveTask(_RefreshTimeLabel);
        if (WindowManager.GamerInfoContent != null)
        {
            WindowManager.GamerInfoContent.ShowValueSprite(GameValueType.PvPToken, false);
            WindowManager.GamerInfoContent.ShowValueSprite(GameValueType.Energy, true);
            WindowManager.GamerInfoContent.ResetDepth();
        }
        ClientNotifier.GetInstance().Unbind(this);
    }
    public void RenewData()
    {
        // If no Arena-type source exists, the ID stays 0 and the lookup repeats on the next call.
        if (mNormalShopID == 0)
        {
            ShopSource source = SourceCache<ShopSource>.GetSourceList().Find(s => s.Type == ShopType.Arena);
            mNormalShopID = source != null ? source.ShopID : 0;
        }

        Shop shop = ShopHelper.GetShop(mNormalShopID);
        // With nothing cached, a query is sent; RenewShop then returns early, and the ShopQuery
        // observer redraws when the reply arrives.
        if (shop == null)
            ClientHelper.SendRequest(this, GameRequestType.ShopQuery, mNormalShopID);

        RenewShop();
    }

    void RenewShop()
    {
        int index = 0;
        Shop shop = ShopHelper.GetShop(mNormalShopID);
        if (shop == null)
            return;
        // Items are always placed starting at position 0; the returned count is not used
        // afterwards.
        index = renewShopItemList(shop.SaleList, shop.Data.Type, index);

        _nextRefreshTime = shop.NextRefreshTime;
        // When the refresh is already due (0 or less), a new query is requested instead of
        // starting the timer.
        remainTime = (int)TimeHelper.GetRemainTime(_nextRefreshTime);
        if (remainTime > 0)
        {
            RefreshTimeLabel.text = TimeHelper.GetRemainTimeStr3(remainTime);
            TimerManager.AddTask(1, _RefreshTimeLabel);
        }
        else
            ClientHelper.SendRequest(this, GameRequestType.ShopQuery, mNormalShopID);

        int dailyRefreshTimes = shop.DailyRefreshTimes;
        // The cost is looked up from the shop's cost list by how many refreshes were made today.
        int cost = ShopHelper.GetRefreshCost(shop.Data.RefreshCostValueList, dailyRefreshTimes);
        RefreshBtn.RenewBtn(shop.Data.RefreshCostType, cost, 0);
        // Keeps the button's current enable state, and also disables it when no refreshes remain.
        RefreshBtn.SetButtonEnable(RefreshBtn.BtnBase.GetEnable && shop.RemainTimes > 0);
    }

    int renewShopItemList(List<ShopSale> itemList, ShopType type, int index)
    {
        int count = itemList.Count;
        for (int i = 0; i < count; i++)
        {
            ArenaShopItem item = _getShopItem(index);
            item.SetData(itemList.Get(i), type);
            index++;
        }
        gridOuter.Reposition();
        // Turning the scroll view off and on again reruns its enable handling once the new items
        // are in place; OnOpenFinished repeats this after the open animation.
        UnityHelper.SetGOActive(mScroller,false);
        UnityHelper.SetGOActive(mScroller, true);
        return index;
    }

    public override void OnOpenFinished()
    {
        base.OnOpenFinished();
        UnityHelper.SetGOActive(mScroller, false);
        UnityHelper.SetGOActive(mScroller, true);
    }

    void _RefreshTimeLabel()
    {
        // Shows the value, then decrements it; for example, remainTime 2 shows 2, 1 and 0 over
        // three ticks, and on the fourth tick the value is -1, a query is sent and the timer
        // removes itself, after which the reply's RenewShop can start a new countdown.
        if (remainTime >= 0)
        {
            RefreshTimeLabel.text = TimeHelper.GetRemainTimeStr3(remainTime);
            remainTime--;
        }
        else
        {
            ClientHelper.SendRequest(this, GameRequestType.ShopQuery, mNormalShopID);
            RefreshTimeLabel.text = TimeHelper.GetRemainTimeStr3(remainTime);
            TimerManager.RemoveTask(_RefreshTimeLabel);
        }
    }

    void OnItemSaleClick(GameObject go)
    {
        ArenaShopItem currentCommoditie = go.GetComponent<ArenaShopItem>();
        ShopSale saleData = currentCommoditie.MSaleData;
        ShopType type = currentCommoditie.MType;
        // Sales with Stack above 1 open the quantity panel, whose confirm callback passes a count;
        // single items use the plain confirm panel.
        if (saleData.Stack > 1)
        {
            ShopItemBuyContent newContent = BuyContent;
            UnityHelper.SetGOActive(newContent, true);
            newContent.OnConfirmAction = onBuyConfirm2;
            newContent.SetData(saleData, ShopType.Unknown);
        }
        else
        {
            ConfirmBuyPanel newPanel = BuyPanel;
            UnityHelper.SetGOActive(newPanel, true);
            newPanel.OnConfirmAction = OnBuyConfirm;
            newPanel.SetData(saleData, ShopType.Unknown);
        }
    }

    void OnBuyConfirm(ShopSale saleData)
    {
        // Both purchase paths buy from the normal arena shop by sale index, and the result arrives
        // through ShopItemBuy.
        ClientHelper.SendRequest(this, GameRequestType.ShopBuy, mNormalShopID, saleData.Index);
    }

    void onBuyConfirm2(ShopSale saleData, int num = 1)
    {
        if (saleData == null) return;
        ClientHelper.SendRequest(this, GameRequestType.ShopBuy, mNormalShopID, saleData.Index, num);
    }

    void OnRefreshClick(GameObject go)
    {//普通刷新 ↓
        Shop shop=ShopHelper.GetShop(mNormalShopID);
        if (shop == null) return;
        // RefreshTimes is the configured limit; 0 or less means the shop cannot be refreshed by
        // hand.
        if (shop.Data.RefreshTimes <= 0)
        { UIManager.ShowTransMessage(this, "Msg_ZBYXSXLB", false); return; }
        int d = shop.DailyRefreshTimes;
        int cost=ShopHelper.GetRefreshCost(
                    shop.Data.RefreshCostValueList, d);
        // The technology bonus is a percentage; for example, a value of 20 gives buffRefP 0.2, so
        // a cost of 50 becomes Convert.ToInt32(50 * 0.8) = 40.
        double buffRefP = TechnologyHelper.GetTechBuffValue(LocalCache.Gamer, TechnologyBuffType.ShopRefreshCostDecrease, true) / 100d;
        if (buffRefP > 0)
            cost = Convert.ToInt32(cost * (1 - buffRefP));//减少刷新花费
        // A negative cost is treated as not refreshable, and a message is shown instead of the
        // dialog.
        if (cost < 0)
        { UIManager.ShowTransMessage(this, "Msg_CannotRefresh",false); return; }
        string str = string.Format(TranslationHelper.Translate("Msg_ConfirmCostToRefreshExchange"),
                                         TranslationHelper.Translate(shop.Data.RefreshCostType.EnumToString()));
        str += "\n" + string.Format(TranslationHelper.Translate("Msg_JRSYSXCS"),shop.RemainTimes,shop.Data.RefreshTimes);
        // The refresh request is sent only when the user accepts the dialog showing the cost type
        // and amount.
        Confirm.Show(TranslationHelper.Translate("Msg_ConfirmRefresh"), str,
                        shop.Data.RefreshCostType, cost,
                        delegate
                        {
                            ClientHelper.SendRequest(this, GameRequestType.ShopRefresh, mNormalShopID);
                        });
    }
    [Observer(GameLogType.ShopQuery)]
    public void ShopQuery(GameEvent evt)
    {
        RenewShop();
    }//所有操作发出请求的回调

    [Observer(GameLogType.ShopBuyItem)]
    public void ShopItemBuy(GameEvent evt)
    {
        int shopid = evt.GetInt(0);
        int index = evt.GetInt(1);
        // The third event argument carries the updated sale; events with two or fewer arguments
        // are ignored.
        ShopSale saleData = evt.getArgs().Length <= 2 ? null : evt.GetObj<ShopSale>(2);
        if (saleData == null) return;
        if (shopid == mNormalShopID)
        {
            // Only arena-type items from this shop are matched by sale index and redrawn with the
            // new sale data, so a purchase does not rebuild the whole list.
            var item = listCacheItem.Find(t =>
                t.MSaleData != null &&
                t.MType == ShopType.Arena &&
                t.MSaleData.Index == index
            );
            if (item != null)
                item.SetData(saleData, item.MType);
        }
    }

    ArenaShopItem _getShopItem(int index)
    {
        ArenaShopItem item =
            UnityHelper.CreateComponent<ArenaShopItem>(listCacheItem, index,
                "UI/Components/Arena/ArenaShopItem", gridOuter.transform);
        // The rotation is reset to identity each time an item is fetched.
        item.transform.localRotation = Quaternion.Euler(Vector3.zero);
        UIEventListener.Get(item.gameObject).onClick = OnItemSaleClick;
        return item;
    }

    /// <summary>
    /// Each access calls UnityHelper.CreateContent with this owner and prefab path; OnItemSaleClick
    /// reads the property once and configures that instance.
    /// </summary>
    private ConfirmBuyPanel BuyPanel { get { return UnityHelper.CreateContent<ConfirmBuyPanel>(this, "UI/Components/NPCShop/ConfirmBuyPanel", transform); } }
    private ShopItemBuyContent BuyContent { get { return UnityHelper.CreateContent<ShopItemBuyContent>(this, "UI/Components/Common/ShopItemBuyContent", transform); } }
}
