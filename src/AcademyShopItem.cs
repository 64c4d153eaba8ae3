using Destiny.Game;
using UnityEngine;

/// <summary>
/// An item on sale in a shop: what it is, how many, and its price.
/// </summary>
public class AcademyShopItem : MonoBehaviour, IDataFill
{
    public ItemIcon Icon;
    public UILabel TxtName;
    public UILabel TxtPrice;
    public UISprite SpCost;
    public GameObject SoldObj;

    public ShopSale saleData;

    public void SetData(object obj)
    {
        saleData = (ShopSale)obj;
        Item item = new Item(saleData.ItemID, saleData.Number);
        Icon.SetData(item);
        TxtName.text = item.Data == null ? string.Empty : item.Data.Name;
        TxtPrice.text = saleData.CostValue.ToString();
        SpCost.spriteName = UIHelper.GetCostTypeSpriteName(saleData.CostType);
        NGUITools.SetActive(SoldObj, saleData.Stack >= saleData.MaxStack && saleData.MaxStack > 0);
    }
}
