/*
 * Shows the void trial shop. Awake takes the shop id from the first ShopSource of type VoidTest.
 * RenewShop draws the sales, the countdown to the next stock refresh, the refresh cost and the
 * refresh button state from the cached shop. When the shop is not cached, or its refresh time has
 * passed, a ShopQuery request is sent, and the ShopQuery observer calls RenewShop again for this
 * shop id. The instance is bound to ClientNotifier from Start until OnDestroy, so its Observer
 * methods receive shop and deposit events during that time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Destiny.Framework;
using Destiny.Game;

public class VoidShopContent : EffectAnimator
{
    public UILabel TxtNPC = null;
    public Transform ShopItemOuter = null;
    public UILabel TxtRefreshTime = null;//商品刷新时间
    public GameObject RefreshBtn = null;//商品刷新
    public UISprite spCost = null;
    public UILabel txtCost = null;
    public UIScrollView myScroller;

    /// <summary>
    /// 0 when no VoidTest shop source exists.
    /// </summary>
    int curShopID;

    List<VoidShopItem> listShopItem = new List<VoidShopItem>();

    DateTime _nextRefreshTime;

    /// <summary>
    /// Whole seconds until the stock refresh. Set by RenewShop, then decremented by each
    /// _RefreshTimeLabel call instead of being recomputed from _nextRefreshTime.
    /// </summary>
    int remainTime;

    protected override void Awake()
    {
        base.Awake();

        var shopSource = SourceCache<ShopSource>.GetSourceList().Find(s => s.Type == ShopType.VoidTest);

        curShopID = shopSource != null ? shopSource.ShopID : 0;
    }

    void Start()
    {
        ClientNotifier.GetInstance().Bind<VoidShopContent>(this);

        UIEventListener.Get(RefreshBtn).onClick = OnRefreshClick;
    }

    void OnDestroy()
    {
        ClientNotifier.GetInstance().Unbind<VoidShopContent>(this);
    }

    protected override void OnEnable()
    {
        base.OnEnable();

        // Raises the gamer info bar above the shop while it is shown; OnDisable resets its depth.
        WindowManager.GamerInfoContent.RenewToTop(999);
    }

    protected override void OnDisable()
    {
        base.OnDisable();

        // Stops the countdown while the shop is hidden; only RenewShop adds the task again.
        TimerManager.RemoveTask(_RefreshTimeLabel);

        if (WindowManager.GamerInfoContent != null) { WindowManager.GamerInfoContent.ResetDepth(); }
    }

    public void RenewShop()
    {
        var shop = ShopHelper.GetShop(curShopID);
        if (shop == null)
        {
            QueryShop(curShopID);
            return;
        }

        TxtNPC.text = shop.Data.Name;

        // OrderBy on a bool puts unbought sales (false) before bought ones, and the ordering is
        // stable, so each group keeps the shop's order.
        List<ShopSale> saleList = shop.SaleList.OrderBy(t => t.HasBought).ToList();

        UnityHelper.ReShow(listShopItem, saleList, _getShopSaleItem);

        UnityHelper.RepositionUITable(ShopItemOuter.gameObject);
        myScroller.gameObject.SetActive(false);
        myScroller.gameObject.SetActive(true);

        _nextRefreshTime = shop.NextRefreshTime;
        // The cast truncates the remaining time to whole seconds.
        remainTime = (int)TimeHelper.GetRemainTime(_nextRefreshTime);
        if (remainTime > 0)
        {
            TxtRefreshTime.text = string.Format("{0}", TimeHelper.GetRemainTimeStr3(remainTime));
            TimerManager.AddTask(1, _RefreshTimeLabel);
        }
        else
        {
            // The refresh time has already passed, so fresh stock is requested; the reply arrives
            // through ShopQuery, which calls RenewShop again.
            ClientHelper.SendRequest(this, GameRequestType.ShopQuery, curShopID);
        }

        int dailyTimes = shop.DailyRefreshTimes;
        int cost = ShopHelper.GetRefreshCost(shop.Data.RefreshCostValueList, dailyTimes);

        spCost.spriteName = UIHelper.GetCostTypeSpriteName(shop.Data.RefreshCostType);
        txtCost.text = MathHelper.ToDigital(cost);

        // The button is enabled only when the gamer can pay the refresh cost and refreshes remain
        // today.
        UIHelper.SetButtonEnable(RefreshBtn.gameObject, GamerValidateHelper.ValidateCost(LocalCache.Gamer, shop.Data.RefreshCostType, cost) && shop.RemainTimes > 0);
    }

    /// <summary>
    /// 模拟根据推送信息更新商店状态
    /// bug 4713 ： 点击商店出售道具无法实时更新状态
    /// 该bug由于反应不及时导致，但实际上该道具已经出售成功，加入此方法避免出现上述bug
    /// </summary>
    public void TryRenewItem(int shopID, int index)
    {
        // Events for other shops are ignored.
        if (curShopID != shopID) { return; }

        var shop = ShopHelper.GetShop(shopID);
        var sale = ShopHelper.GetSale(shop, index);

        int count = listShopItem.Count;
        for (int j = 0; j < count; j++)
        {
            var tempItem = listShopItem.Get(j);
            // Only visible item views showing the bought sale index are updated.
            if (tempItem.saleData.Index != index) { continue; }
            if (!NGUITools.GetActive(tempItem.gameObject)) { continue; }

            tempItem.SetData(sale);
        }
    }

    void _RefreshTimeLabel()
    {
        // The label reaches 0 before the shop is queried. For example, remainTime 2 shows 2, 1 and
        // 0, and the fourth call queries the shop and removes the task.
        if (remainTime >= 0)
        {
            TxtRefreshTime.text = string.Format("{0}", TimeHelper.GetRemainTimeStr3(remainTime));
            remainTime--;
        }
        else //时间刷新到了 进行商店商品刷新
        {
            QueryShop(curShopID);

            TimerManager.RemoveTask(_RefreshTimeLabel);
        }
    }

    void OnItemClickHandler(ShopSale saleData)
    {
        // Stackable sales open the quantity content, whose confirm sends the chosen count. Single
        // sales open the plain confirm panel, which sends a buy request without a count.
        if (saleData.Stack > 1)
        {
            var buyContent = BuyContent;
            UnityHelper.SetGOActive(buyContent, true);
            buyContent.OnConfirmAction = onBuyConfirm2;
            buyContent.SetData(saleData, ShopType.Unknown);
        }
        else
        {
            var panel = BuyPanel;
            UnityHelper.SetGOActive(panel, true);
            panel.OnConfirmAction = OnBuyConfirm;
            panel.SetData(saleData, ShopType.Unknown);
        }
    }

    void OnBuyConfirm(ShopSale saleData)
    {
        Buy(curShopID, saleData.Index);
    }

    void onBuyConfirm2(ShopSale saleData, int num = 1)
    {
        if (saleData == null) return;
        ClientHelper.SendRequest(this, GameRequestType.ShopBuy, curShopID, saleData.Index, num);
    }

    void OnRefreshClick(GameObject go)
    {
        var shop = ShopHelper.GetShop(curShopID);

        if (shop == null) { return; }

        // The shop has no refreshes configured at all.
        if (shop.Data.RefreshTimes <= 0)
        {
            UIManager.ShowTransMessage(this, "Msg_ZBYXSXLB");
            return;
        }

        int dailyTimes = shop.DailyRefreshTimes;
        int cost = ShopHelper.GetRefreshCost(shop.Data.RefreshCostValueList, dailyTimes);
        // Tech buff percentage that lowers the refresh cost.
        int percentcost = TechnologyHelper.GetTechBuffValue(LocalCache.Gamer, TechnologyBuffType.ShopRefreshCostDecrease, true);
        double cost2 = percentcost / 100d;
        if (cost2 > 0)
        {
            // For example, cost 50 with a 20 percent buff gives 40. Convert.ToInt32 rounds to the
            // nearest integer, with halves going to the even value, so 40.5 becomes 40.
            cost = Convert.ToInt32(cost * (1 - cost2));
        }
        // A negative cost means a refresh cannot be bought.
        if (cost < 0)
        {
            UIManager.ShowTransMessage(this, "Msg_CannotRefresh");
            return;
        }

        string message = string.Format(TranslationHelper.Translate("Msg_ConfirmCostToRefreshExchange"), TranslationHelper.Translate(shop.Data.RefreshCostType.EnumToString()));
        message += "\n" + string.Format(TranslationHelper.Translate("Msg_JRSYSXCS"), shop.RemainTimes, shop.Data.RefreshTimes);//今日剩余刷新次数:{0}/{1}

        // The refresh request is sent only after the player accepts the dialog, which shows the
        // discounted cost.
        Confirm.Show(TranslationHelper.Translate("Msg_ConfirmRefresh"), message, shop.Data.RefreshCostType, cost, () =>
        {
            ClientHelper.SendRequest(this, GameRequestType.ShopRefresh, curShopID);
        });
    }

    public void QueryShop(int shopID)
    {
        ClientHelper.SendRequest(this, GameRequestType.ShopQuery, shopID);
    }

    public void Buy(int shopID, int itemIndex)
    {
        ClientHelper.SendRequest(this, GameRequestType.ShopBuy, shopID, itemIndex);
    }

    public void Refresh(int shopID)
    {
        ClientHelper.SendRequest(this, GameRequestType.ShopRefresh, shopID);
    }

    [Observer(GameLogType.ShopQuery)]
    public void ShopQuery(GameEvent evt)
    {
        // The first event argument is the shop id and the second is the sale index.
        int shopID = (int)evt.getArgs()[0];
        if (curShopID != shopID) { return; }

        RenewShop();
    }

    [Observer(GameLogType.ShopBuyItem)]
    public void ShopItemBuy(GameEvent evt)
    {
        int shopID = (int)evt.getArgs()[0];
        int itemIndex = (int)evt.getArgs()[1];

        TryRenewItem(shopID, itemIndex);
    }

    [Observer(GameLogType.DepositPay)]
    [Observer(GameLogType.DepositGain)]
    public void OnDesposit(GameEvent evt)
    {
        var shop = ShopHelper.GetShop(curShopID);

        if (shop == null) { return; }

        int dailyTimes = shop.DailyRefreshTimes;
        int cost = ShopHelper.GetRefreshCost(shop.Data.RefreshCostValueList, dailyTimes);

        // Deposit changes can change whether the refresh cost is affordable, so the button state
        // is evaluated again.
        UIHelper.SetButtonEnable(RefreshBtn.gameObject, GamerValidateHelper.ValidateCost(LocalCache.Gamer, shop.Data.RefreshCostType, cost));
    }

    VoidShopItem _getShopSaleItem(int index)
    {
        var item = UnityHelper.CreateComponent<VoidShopItem>(listShopItem, index, @"UI/Components/Void/VoidShopItem", ShopItemOuter);
            // Resets the rotation of the item view created under ShopItemOuter.
            item.transform.localRotation = Quaternion.Euler(Vector3.zero);
        item.OnItemClickEvent = OnItemClickHandler;
        return item;
    }

    ConfirmBuyPanel BuyPanel { get { return UnityHelper.CreateContent<ConfirmBuyPanel>(this, @"UI/Components/NPCShop/ConfirmBuyPanel", transform); } }

    ShopItemBuyContent BuyContent { get { return UnityHelper.CreateContent<ShopItemBuyContent>(this, @"UI/Components/Common/ShopItemBuyContent", transform); } }
}
