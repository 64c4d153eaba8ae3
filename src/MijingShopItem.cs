/*
 * Fills a shop cell from a MiJing shop entry. It builds an Item for the icon and name, shows the
 * purchases left and the cost, and shows the sold-out marker when none are left. A click passes
 * the stored entry to OnShopItemClick.
 */
using System;
using System.Linq;
using Destiny.Game;
using UnityEngine;

public class MijingShopItem : MonoBehaviour, IDataFill
{
    public ItemIcon ItemIcon;
    public UILabel ItemNameLabel;
    public UILabel LimitTimesLabel;
    public UISprite CostTypeSprite;
    public UILabel CostValueLabel;
    public GameObject BoughtMaxObj;
    public Action<MiJingShopItem> OnShopItemClick;

    private MiJingShopItem ShopItem;

    void Awake()
    {
        UIEventListener.Get(gameObject).onClick = onThisClick;
    }

    public void SetData(object obj)
    {
        var data = (MiJingShopItem)obj;
        this.ShopItem = data;
        var item = new Item(data.ItemID, data.ItemNumber);
        this.ItemIcon.SetData(item);
        ItemNameLabel.text = item.Data.Name;
        // Purchases left is the stack limit minus the number of past buys, e.g. 5 - 2 = 3. A
        // result of 0 or below shows BoughtMaxObj.
        var canBuyTimes = data.MaxStackNumber - data.BuyHistory.Count(); //限购数量
        LimitTimesLabel.text = canBuyTimes.ToString();
        CostTypeSprite.spriteName = UIHelper.GetCostTypeSpriteName(data.CostType);
        CostValueLabel.text = data.CostValue.ToString();
        NGUITools.SetActive(BoughtMaxObj, canBuyTimes <= 0);
    }

    private void onThisClick(GameObject go)
    {
        // A click before SetData passes null.
        if (OnShopItemClick != null)
        {
            OnShopItemClick(ShopItem);
        }
    }

}
