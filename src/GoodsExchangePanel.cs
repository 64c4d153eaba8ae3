using System;
using UnityEngine;
using Destiny.Framework;
using Destiny.Game;

/// <summary>
/// Confirms the exchange of a good paid with an item: shows the good, the cost item and what the
/// gamer holds of it; confirm is enabled only when that covers the cost.
/// </summary>
public class GoodsExchangePanel : MonoBehaviour
{
    public UILabel txtName;
    public ItemIcon ShopItem;
    public ItemIcon CostItem;
    public UILabel txtCost;
    public GameObject btnConfirm;
    public GameObject btnClose;

    public Action<ShopSale> OnConfirmAction;

    private ShopSale curSaleData;

    void Start()
    {
        UIEventListener.Get(btnConfirm).onClick = OnConfirmClick;
        UIEventListener.Get(btnClose).onClick = go => this.SetGOActive(false);
    }

    public void SetData(ShopSale saleData)
    {
        curSaleData = saleData;
        txtName.text = saleData.Data == null ? string.Empty : saleData.Data.Name;
        ShopItem.SetData(new Item(saleData.ItemID, saleData.Number));
        CostItem.SetData(new Item(saleData.CostItemID, saleData.CostValue));
        int owned = ItemHelper.GetItemNumber(LocalCache.Gamer.ItemList, saleData.CostItemID);
        txtCost.text = string.Format("{0}/{1}", owned, saleData.CostValue);
        UIHelper.SetButtonEnable(btnConfirm, owned >= saleData.CostValue);
    }

    void OnConfirmClick(GameObject go)
    {
        if (OnConfirmAction != null)
            OnConfirmAction(curSaleData);
        this.SetGOActive(false);
    }
}
