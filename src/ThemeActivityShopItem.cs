/*
 * Shows one theme activity shop entry with its item icon, name and a cost button, and passes the
 * entry to OnBuyAction when the button is clicked. A null entry hides the whole row, and a later
 * non-null entry shows it again.
 */
using System;
using Destiny.Framework;
using Destiny.Game;
using UnityEngine;

public class ThemeActivityShopItem : MonoBehaviour, IDataFill
{
    public ItemIcon itemIcon;
    public UILabel txtName;
    public CostValueButton btnCost;
    public Action<ShopItem_UI> OnBuyAction;

    private ShopItem_UI mSaleData;

    private void Start()
    {
        UIEventListener.Get(btnCost.gameObject).onClick = OnBuyClick;
    }

    public void SetData(object obj)
    {
        mSaleData = (ShopItem_UI)obj;
        if (mSaleData == null)
        {
            UnityHelper.SetGOActive(this, false);
            return;
        }
        UnityHelper.SetGOActive(this, true);

        txtName.text = mSaleData.ShopItem.Name;
        itemIcon.SetData(new Item(mSaleData.ShopItem.ItemID, mSaleData.ShopItem.Number));
        itemIcon.NeedNum = true;
        itemIcon.ShowTip = true;
        // Exchange costs are shown as CostValue of the item ExchangeItemID; any other cost type is
        // shown by type and amount.
        if (mSaleData.ShopItem.CostType == GameValueType.ExchangeItem)
        {
            btnCost.RenewBtn(new Item(mSaleData.ExchangeItemID, mSaleData.ShopItem.CostValue));
        }
        else
        {
            btnCost.RenewBtn(mSaleData.ShopItem.CostType, mSaleData.ShopItem.CostValue);
        }
    }

    private void OnBuyClick(GameObject go)
    {
        // Clicks do nothing until both a callback and an entry are present.
        if (OnBuyAction != null && mSaleData != null)
        {
            OnBuyAction(mSaleData);
        }
    }
}
