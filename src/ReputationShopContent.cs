/*
 * Shows a reputation shop's sale list and the countdown to its next refresh. Prepare records the
 * shop ID, sends a shop query and a reputation query, and the matching observers rebuild the list
 * through renewShop, which reuses pooled ReputationShopItem components. Clicking an item opens a
 * quantity buy window or a ConfirmBuyPanel, and confirming sends ShopBuy with the shop ID and sale
 * index. A ShopBuyItem event then updates only the matching visible item. While the window is
 * enabled, the gamer info bar shows reputation coin instead of energy.
 */
using UnityEngine;  
using System.Collections.Generic;
using System;
using System.Collections;
using System.Linq;
using Destiny.Framework;
using Destiny.Game;

public class ReputationShopContent : WindowBase {
    public UILabel TxtNPC;
    public Transform ShopItemOuter;
    public UILabel TxtRefreshTime;

    /// <summary>
    /// Events carrying a different shop ID are ignored.
    /// </summary>
    int curShopID = 0;

    /// <summary>
    /// Pool filled by UnityHelper.ReShow; missing entries are created by _getShopSaleItem.
    /// </summary>
    private List<ReputationShopItem> listShopItem = new List<ReputationShopItem>();

    private DateTime _nextRefreshTime;
    /// <summary>
    /// Countdown value decremented once per timer tick by _RefreshTimeLabel.
    /// </summary>
    int remainTime = 0;
    void Start() {
        ClientNotifier.GetInstance().Bind<ReputationShopContent>(this);
    }

    void OnDestroy() {
        ClientNotifier.GetInstance().Unbind<ReputationShopContent>(this);
    }

    void OnEnable() {
        WindowManager.GamerInfoContent.ShowValueSprite(GameValueType.Energy, false);
		WindowManager.GamerInfoContent.ShowValueSprite(GameValueType.ReputationCoin, true);
        // Raises the info bar's depth; OnDisable calls ResetDepth.
        WindowManager.GamerInfoContent.RenewToTop(999);
    }

    void OnDisable() {
       
        // Stops the countdown while hidden; renewShop starts it again.
        TimerManager.RemoveTask(_RefreshTimeLabel);
		if (WindowManager.GamerInfoContent != null) {
			WindowManager.GamerInfoContent.ShowValueSprite(GameValueType.Energy, true);
			WindowManager.GamerInfoContent.ShowValueSprite(GameValueType.ReputationCoin, false);
			WindowManager.GamerInfoContent.ResetDepth();
		}
    }

    public override System.Collections.IEnumerator Prepare(params object[] vars) {
        // With no arguments, the shop ID is 0.
        int id = vars.Length <= 0? 0 : (int)vars.Get(0);
        curShopID = id;
        QueryShop(id);

        //列表刷新时，重新请求
        ClientHelper.SendRequest(this, GameRequestType.ReputationQuery);

        return base.Prepare(vars);

    }

    void renewShop(int shopID) {

        var shop = ShopHelper.GetShop(shopID);
        if (shop == null || shop.Data == null)
            return;

        TxtNPC.text = shop.Data.Name;

        var saleList = shop.SaleList.ToList();

        //===========数据刷新和隐藏
        UnityHelper.ReShow(listShopItem, saleList, _getShopSaleItem);
        UnityHelper.RepositionUITable(ShopItemOuter.gameObject);

        _nextRefreshTime = shop.NextRefreshTime;
        remainTime = (int)TimeHelper.GetRemainTime(_nextRefreshTime);

        // When the refresh time has passed, no timer starts and the label keeps its old text.
        if (remainTime > 0) {
            TxtRefreshTime.text = string.Format("{0}", TimeHelper.GetRemainTimeStr3(remainTime));
            // The old task is removed first so only one countdown registration ticks.
            TimerManager.RemoveTask(_RefreshTimeLabel);
            TimerManager.AddTask(1, _RefreshTimeLabel);
        }
    }

    /// <summary>
    /// 购买后更新（仅部分刷新）
    /// </summary>
    public void TryRenewItem(int shopID, int index) {
        // Updates for another shop are ignored.
        if (curShopID != shopID)
            return;

        //shopType 跨 index 唯一
        //如果对应索引中有对应截面的商品，就刷新
        var shop = ShopHelper.GetShop(shopID);

        var saleData = ShopHelper.GetSale(shop, index);

        for (int i = 0; i < listShopItem.Count; i++) {

            var san = listShopItem.Get(i);
            // Only active items with the bought sale index get the new sale data; hidden pooled
            // items are skipped.
            if (san.saleData.Index != index)
                continue;

            if (!NGUITools.GetActive(san.gameObject))
                continue;

            san.SetData(saleData);
        }

    }

    void _RefreshTimeLabel() {
        // With remainTime 3, ticks show 3, 2, 1 and 0, and the next tick finds -1, queries the
        // shop again and stops the timer.
        if (remainTime >= 0) {
            TxtRefreshTime.text = string.Format("{0}", TimeHelper.GetRemainTimeStr3(remainTime));
            remainTime -= 1;
        } else {
            QueryShop(curShopID); //自己刷新
            TimerManager.RemoveTask(_RefreshTimeLabel);
        }
    }


    /// <summary>
    /// 打开购买或兑换界面
    /// </summary>
    /// <param name="saleData"></param>
    private void OnItemClickHandler(ShopSale saleData) {
        // Sales with Stack above 1 open the quantity window, which confirms through onBuyConfirm2;
        // the rest open ConfirmBuyPanel. Each handler is assigned, not added, so it replaces any
        // earlier one.
        if (saleData.Stack > 1) {
            var panel0 = BuyContent;
            UnityHelper.SetGOActive(panel0,true);

            panel0.OnConfirmAction = onBuyConfirm2;
            panel0.SetData(saleData);

        } else {
            var panel = BuyPanel;
            UnityHelper.SetGOActive(panel,true);

            panel.OnConfirmAction = OnBuyConfirm;
            panel.SetData(saleData);
        }
    }

    /// <summary>
    /// 点击系统商店道具确认
    /// </summary>
    void OnBuyConfirm(ShopSale saleData) {

        ClientHelper.SendRequest(this, GameRequestType.ShopBuy, curShopID, saleData.Index);
    }

    /// <summary>
    /// num defaults to 1 and is sent along with the sale index.
    /// </summary>
    void onBuyConfirm2(ShopSale saleData,int num=1) {
        if (saleData == null)
            return;

        ClientHelper.SendRequest(this, GameRequestType.ShopBuy, curShopID, saleData.Index,num);
    }


	/// <summary>
	/// 查询商店
	/// </summary>
	public void QueryShop(int shopID) {
		ClientHelper.SendRequest(this, GameRequestType.ShopQuery, shopID);
	}

	/// <summary>
	/// 刷新,仅商店支付道具；
	/// </summary>
	public void Refresh(int shopID) {
		ClientHelper.SendRequest(this, GameRequestType.ShopRefresh, shopID);
	}

	#region Observer

	[Observer(GameLogType.ShopQuery)]
	public void ShopQuery(GameEvent evt) {
        int shopID = (int)evt.getArgs()[0];
		// Query results for other shops are ignored.
		if (curShopID != shopID) return;

		renewShop(shopID);
	}

	[Observer(GameLogType.ShopBuyItem)]
	public void ShopItemBuy(GameEvent evt) {

		int shopID = (int)evt.getArgs()[0];
		int index = (int)evt.getArgs()[1];

		TryRenewItem(shopID, index);
	}

	[Observer(GameLogType.ReputationQuery)]
	public void RenewReputation(GameEvent evt) {
        // After a reputation update, the current shop is rebuilt from what ShopHelper returns.
        renewShop(curShopID);
	}
	#endregion

	private ReputationShopItem _getShopSaleItem(int index) {
        // Creates or reuses the pooled item under ShopItemOuter from the prefab path, resets its
        // rotation and routes its clicks to OnItemClickHandler.
        var item = UnityHelper.CreateComponent(listShopItem, index, "UI/Components/NPCShop/ReputationShopItem", this.ShopItemOuter);
        item.transform.localRotation = Quaternion.Euler(Vector3.zero);
		item.OnItemClickEvent = this.OnItemClickHandler;

		return item;
	}

	ConfirmBuyPanel BuyPanel { get { return UnityHelper.CreateContent<ConfirmBuyPanel>(this, "UI/Components/NPCShop/ConfirmBuyPanel", transform); } }
	ShopItemBuyContent BuyContent { get { return UnityHelper.CreateContent<ShopItemBuyContent>(this, "UI/Components/Common/ShopItemBuyContent", transform); } }	
}
