using Destiny.Game;
using UnityEngine;

// One ware of the arena shop: the item, its price and whether it is sold out; the shop reads MSaleData and MType on a click.
public class ArenaShopItem : MonoBehaviour
{
    public ItemIcon Item;
    public UILabel TxtName;
    public UISprite spCost;
    public UILabel txtCostNum;
    public Transform transDark;

    public ShopSale MSaleData;
    public ShopType MType;

    public void SetData(ShopSale saleData, ShopType type)
    {
        MSaleData = saleData;
        MType = type;
        if (saleData == null) return;
        if (Item != null) Item.SetData(new Item { ItemID = saleData.ItemID, Number = saleData.Number });
        if (TxtName != null && saleData.Data != null) TxtName.text = saleData.Data.Name;
        if (txtCostNum != null) txtCostNum.text = saleData.CostValue.ToString();
        if (spCost != null) UIHelper.SetIcon(spCost, UIHelper.GetCostTypeSpriteName(saleData.CostType), "icon_gold");
        if (transDark != null) transDark.localScale = saleData.HasBought ? Vector3.one : Vector3.zero;
    }
}
