/*
 * Shows a collection's shop sale list and opens a confirm panel for purchases. A confirmed
 * purchase sends a buy request. While enabled, the board listens for deposit events and rebuilds
 * from the last collection it was given, so RenewData must run once before those events can
 * refresh it.
 */
using UnityEngine;
using System.Collections.Generic;
using Destiny.Game;
using Destiny.Framework;
using System.Linq;
public class ThemeActivityShopBoard : MonoBehaviour {

    public UIGrid gridItemOuter;

    List<ThemeActivityShopItem> listCacheItem = new List<ThemeActivityShopItem>();

    SpecialActivityCollection mCollection;

    void OnEnable() {
        // Binding in OnEnable and unbinding in OnDisable means the deposit observers below fire
        // only while the board is visible.
        ClientNotifier.GetInstance().Bind(this);

    }

    void OnDisable() {
        ClientNotifier.GetInstance().Unbind(this);
    }

    public void RenewData(SpecialActivityCollection collection) {
        mCollection = collection;
        ShopSource shopSource = collection.Data.ShopData;
        // Each sale entry is wrapped with the collection's exchange item ID and collection ID,
        // which the buy request needs later.
        List<ShopItem_UI> shopItemList = shopSource.SaleList.Select(t => new ShopItem_UI(t, collection.Data.ExchangeItemID,collection.CollectionID)).ToList();
        UnityHelper.ReShow(listCacheItem, shopItemList, _getItem);
        gridItemOuter.Reposition();
    }

    void onItemBuyHandler(ShopItem_UI saleData) {
        // The property calls CreateContent on every access, so it is read once into a local.
        ConfirmBuyPanel panel = BuyPanel;
        UnityHelper.SetGOActive(panel, true);
        // OnBuyConfirm is passed as the callback, so the request is sent only when the panel
        // confirms.
        panel.RenewData(saleData, OnBuyConfirm);
    }


    void OnBuyConfirm(ShopItem_UI saleData) {
        if (saleData == null) return;
        ClientHelper.SendRequest(this, GameRequestType.BuySpecialActivityCollection,saleData.CollectionID, saleData.ShopItem.ItemID);
    }
    [Observer(GameLogType.DepositPay)]
    [Observer(GameLogType.DepositGain)]
    public void OnDepostitRenew(GameEvent evt) {
        if (mCollection != null) {
                // Rebuilds the items so prices and affordability match the new deposit.
                RenewData(mCollection);
        }
    }
    #region Item create

    ThemeActivityShopItem _getItem(int index) {
        ThemeActivityShopItem item = UnityHelper.CreateComponent(listCacheItem, index,
                                        "UI/Components/ThemeActivity/ThemeActivityShopItem", gridItemOuter.transform);
        // Assigned rather than added, so reused items keep a single handler.
        item.OnBuyAction = onItemBuyHandler;
        return item;
    }

    ConfirmBuyPanel BuyPanel {
        get {
            return UnityHelper.CreateContent<ConfirmBuyPanel>(this, "UI/Components/NPCShop/ConfirmBuyPanel", this.transform);
        }
    }


    #endregion
}
