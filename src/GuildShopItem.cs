/*
 * Shows one ShopSale handed to SetData and keeps it, so a click on the row passes that sale to
 * OnItemClickEvent. A click before any data is set sends nothing.
 */
using System;
using Destiny.Framework;
using Destiny.Game;
using UnityEngine;

/// <summary>
/// One sale of the guild shop: the item, its cost, the purchase limit and whether it is bought.
/// </summary>
public class GuildShopItem : MonoBehaviour, IDataFill
{
    public ItemIcon Item;
    public UILabel TxtName;
    public UISprite spCost;
    public UILabel txtCostNum;
    public Transform transLimit;
    public UILabel TxtLimitTimes;
    public Transform transAlready;
    public Action<ShopSale> OnItemClickEvent;
    public ShopSale saleData;

    void Start()
    {
        UIEventListener.Get(gameObject).onClick = OnItemClick;
    }

    void OnItemClick(GameObject go)
    {
        if (OnItemClickEvent != null && saleData != null)
        {
            OnItemClickEvent(saleData);
        }
    }

    public void SetData(object obj)
    {
        // This is a hard cast: data that is not a ShopSale throws here instead of being ignored.
        saleData = (ShopSale)obj;
        Item.SetData(new Destiny.Game.Item(saleData.ItemID, saleData.Number));
        // The count is shown only when the sale's Number is above zero.
        Item.NeedNum = saleData.Number > 0;
        TxtName.text = saleData.Data.Name;
        txtCostNum.text = MathHelper.ToDigital(saleData.CostValue);
        UIHelper.SetIcon(spCost, UIHelper.GetCostTypeSpriteName(saleData.CostType), "icon_gold");
        UnityHelper.CheckValue(txtCostNum, saleData.CostValue, GameValueHelper.GetGameValue(LocalCache.Gamer, saleData.CostType));
        // Scaling to zero hides the limit and bought markers without deactivating them. The limit
        // block shows only for a positive MaxStack, yet Stack is written even while it is hidden.
        transLimit.localScale = saleData.MaxStack > 0 ? Vector3.one : Vector3.zero;
        TxtLimitTimes.text = saleData.Stack.ToString();
        transAlready.localScale = saleData.HasBought ? Vector3.one : Vector3.zero;
    }
}
