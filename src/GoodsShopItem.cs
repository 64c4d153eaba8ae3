using System;
using UnityEngine;
using Destiny.Framework;
using Destiny.Game;

/// <summary>
/// One good of the goods shop: the item, what it costs (an item or a game value) and how many may
/// still be bought. A click hands the sale to the shop.
/// </summary>
public class GoodsShopItem : MonoBehaviour, IDataFill
{
    public ItemIcon Item;
    public UILabel txtName;
    public UISprite spCost;
    public UILabel txtCostNum;
    public UILabel txtLimitTimes;
    public Transform transSoldOut;

    public Action<ShopSale> OnItemClickEvent;

    public ShopSale saleData;

    void Start()
    {
        UIEventListener.Get(gameObject).onClick = OnItemClick;
    }

    void OnItemClick(GameObject go)
    {
        if (OnItemClickEvent != null && saleData != null && !saleData.HasBought)
            OnItemClickEvent(saleData);
    }

    public void SetData(object obj)
    {
        saleData = (ShopSale)obj;
        Item.SetData(new Item(saleData.ItemID, saleData.Number));
        txtName.text = saleData.Data == null ? string.Empty : saleData.Data.Name;
        txtCostNum.text = saleData.CostValue.ToString();
        // Goods paid with an item show that item's icon, the others the game value's.
        var costItem = SourceCache<ItemSource>.GetSource(saleData.CostItemID);
        if (saleData.CostItemID > 0 && costItem != null)
        {
            spCost.SetItemAtlas(costItem);
            spCost.SetItemIcon(costItem.Icon);
        }
        else
        {
            spCost.spriteName = UIHelper.GetCostTypeSpriteName(saleData.CostType);
        }
        txtLimitTimes.text = saleData.MaxStack > 0 ? saleData.Stack.ToString() : string.Empty;
        transSoldOut.localScale = saleData.HasBought ? Vector3.one : Vector3.zero;
    }
}
