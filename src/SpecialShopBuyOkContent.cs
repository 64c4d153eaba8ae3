/*
 * Shows the name and icon of a bought special shop offer. It prefers the gamer's SpecialShopList
 * entry with the history's SpecialShopID and falls back to the data carried in the history. A null
 * history leaves the panel unchanged.
 */
using Destiny.Game;
using UnityEngine;
using Destiny.Framework;

public class SpecialShopBuyOkContent : EffectAnimator
{
    public UISprite spIcon;
    public UILabel txtName;
    public ButtonBase btnConfirm;

    public void RenewData(SpecialShopHistory history)
    {
        if (history == null)
        {
            return;
        }
        SpecialShop data = LocalCache.Gamer.SpecialShopList.Find(t => t.SpecialShopID == history.SpecialShopID);

        if (data != null)
        {
            txtName.text = data.Name;
            UIHelper.SetIcon(spIcon, data.Icon, "shop_icon_2", 0, 0);
        }
        else
        {
            txtName.text = history.Data.Name;
            UIHelper.SetIcon(spIcon, history.Data.Icon, "shop_icon_2", 0, 0);
        }
    }
}
