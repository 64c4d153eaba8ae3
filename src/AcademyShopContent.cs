/*
 * Academy shop panel. Awake resolves the shop ID from the first shop source of type Academy.
 * RenewShop reads that shop, rebuilds the item rows and starts a once-per-second countdown to the
 * next refresh. Rows come from _getShopSaleItem, whose factory instantiates a prefab under
 * ItemListRoot, and each row's click opens a goods-detail popup created on first use. TryRenewItem
 * updates only the active rows matching a sale index. The refresh button prices the next manual
 * refresh from today's refresh count and asks for confirmation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Destiny.Framework;
using Destiny.Game;
using UnityEngine;

public class AcademyShopContent : MonoBehaviour {

    public UILabel RefreshTimeLabel;

    public ButtonBase RefreshBtn;

    public Transform ItemListRoot;

    public GameObject RefreshTimeObj;

    private List<AcademyShopItem> list_saleList = new List<AcademyShopItem>();

    [HideInInspector]
    public int shopID;
    AcademyBuildingController _controller;

    DateTime _nextRefreshTime;
    int remainTime;


    void Awake() {
        #region pureMVC
        ShopSource source = SourceCache<ShopSource>.GetSourceList().Find(s => s.Type == ShopType.Academy);
        // Falls back to 0 when no Academy shop source exists.
        shopID = source != null ? source.ShopID : 0;
        #endregion
    }

    void Start() {
        _controller = FindObjectOfType<AcademyBuildingController>();
        UIEventListener.Get(RefreshBtn.gameObject).onClick = this.OnRefreshClick;
    }

    void OnDestroy() {
        // Removes the countdown task so the timer stops calling into this destroyed panel.
        TimerManager.RemoveTask(_RefreshTimeLabel);
    }

    public void RenewShop() {
        Shop shop = ShopHelper.GetShop(shopID);
        renewShopItemList(shop.SaleList);

        _nextRefreshTime = shop.NextRefreshTime;
        // Whole seconds until the next refresh; the cast drops the fraction.
        remainTime = (int)_nextRefreshTime.GetRemainTime();
        // When the refresh time has already passed, the label and its container are left as they
        // were.
        if (remainTime > 0) {
            RefreshTimeLabel.text = remainTime.GetRemainTimeStr3();
            RefreshTimeObj.SetActive(true);
            TimerManager.AddTask(1, this._RefreshTimeLabel);
        }
    }

    public void TryRenewItem(int index) {
        Shop shop = ShopHelper.GetShop(shopID);
        ShopSale newSale = ShopHelper.GetSale(shop, index);
        for (int i = 0; i < list_saleList.Count; i++) {
            AcademyShopItem item = list_saleList[i];
            // Rows are matched by sale index, and inactive rows are skipped.
            if (item.saleData.Index != index) {
                continue;
            }
            if (!NGUITools.GetActive(item.gameObject)) {
                continue;
            }
            item.SetData(newSale);
        }
    }

    #region 显示相关
    private void renewShopItemList(List<ShopSale> itemList) {
        UnityHelper.ReShow<AcademyShopItem, ShopSale>(list_saleList, itemList, _getShopSaleItem);
        // Repositions the table after rows have been shown or hidden, so the layout closes any
        // gaps.
        UnityHelper.RepositionUITable(ItemListRoot.gameObject);
    }

    private void _RefreshTimeLabel() {
        // Counting down from 3 shows 3, 2 and 1. On the tick that finds 0, it shows 0, removes the
        // task and hides the countdown.
        if (remainTime > 0) {
            RefreshTimeLabel.text = remainTime.GetRemainTimeStr3();
            remainTime--;
        } else {
            RefreshTimeLabel.text = remainTime.GetRemainTimeStr3();
            TimerManager.RemoveTask(_RefreshTimeLabel);
            RefreshTimeObj.SetActive(false);
        }
    }
    #endregion

    #region input

    private void OnItemSaleClick(GameObject go) {
        AcademyShopItem item = go.GetComponent<AcademyShopItem>();
        ShopSale sale = item.saleData;
        DetailContent.RenewItem(
            "" + TranslationHelper.Translate("Msg_DHWP")+"",
            sale.Data, sale.CostType,sale.CostValue,
            OnSaleHandler,sale.Index,
            "" + TranslationHelper.Translate("Msg_DH")+"");

        NGUITools.SetActive(DetailContent.gameObject, true);
    }

    private void OnSaleHandler(int index) {

    }

    private void OnRefreshClick(GameObject go) {
        Shop shop = ShopHelper.GetShop(shopID);
        int DailyRefreshTimes = shop.DailyRefreshTimes;
        int refreshCost = ShopHelper.GetRefreshCost(shop.Data.RefreshCostValueList, DailyRefreshTimes);
        // A negative cost means no refresh is available.
        if (refreshCost < 0) {
            UIManager.ShowTransMessage(this, "Msg_CannotRefresh");
            return;
        }

        string message = TranslationHelper.Translate("Msg_ConfirmCostToRefreshExchange2");
        // After at least one refresh today, a message that takes the count as its argument is used
        // instead.
        if (DailyRefreshTimes > 0) {
            message = string.Format(TranslationHelper.Translate("Msg_ConfirmCostToRefreshExchange3"), DailyRefreshTimes);
        }
        Confirm.Show(TranslationHelper.Translate("Msg_ConfirmRefresh"),
            message,
            GameValueType.RMB, refreshCost, delegate {
            }, null);

    }
    #endregion


    GoodsDetailContent equipDetailContent;
    public GoodsDetailContent DetailContent {
        get {
            // Created on the first access under this panel at the local origin with unit scale,
            // and reused after that.
            if (equipDetailContent == null) {
                GameObject go = AssetBundleLoader.getInstance().CreateGameObject("UI/Components/Common/GoodsDetailContent", 0, 0, 0);
                go.transform.parent = this.transform;
                go.transform.localPosition = Vector3.zero;
                go.transform.localScale = Vector3.one;
                equipDetailContent = go.GetComponent<GoodsDetailContent>();
            }
            return equipDetailContent;
        }
    }


    #region 对象池

    AcademyShopItem _getShopSaleItem(int index) {
        // The factory is handed to the pool helper, which decides when a new row is needed.
        AcademyShopItem shopItemScript = list_saleList.GetOrCreateNewComponent<AcademyShopItem>(index, () => {

            GameObject prefab = AssetBundleLoader.getInstance().GetLoadGameObject("UI/Components/Academy/AcademyShopItem", null) as GameObject;
            GameObject shopItemPrefab = GameObject.Instantiate(prefab);
            shopItemPrefab.transform.parent = ItemListRoot;
            shopItemPrefab.transform.localScale = Vector3.one;
            shopItemPrefab.transform.localPosition = Vector3.zero;
            #region 绑任务

            // The click handler is bound when the row is created, so each row gets it once.
            UIEventListener.Get(shopItemPrefab.gameObject).onClick = this.OnItemSaleClick;
            #endregion
            return shopItemPrefab.GetComponent<AcademyShopItem>();
        });

        return shopItemScript;
    }
    #endregion
}
