/*
 * Presents one special shop offer: icon, tag sprite, title, description, a price with a translated
 * prefix, and its purchase-limit state. SetData fills all of these from SpecialShop_UI.ItemData
 * and calls RrenewLimit. RrenewLimit is public, and with no argument it reuses the stored offer.
 * Clicks on the icon and on the buy button pass the stored offer to OnItemClickAction and
 * OnBuyAction; both are ignored while no offer is stored.
 */
using Destiny.Framework;
using Destiny.Game;
using System;
using UnityEngine;

public class ThemeSpecialShopItem : MonoBehaviour, IDataFill
{
    public UISprite spIcon;
    public UISprite spTitle;
    public UILabel txtTitle;
    public UILabel txtDesc;
    public UILabel txtLocked;
    public UILabel txtActTime;
    public UILabel txtLimit;
    public UILabel txtLimitTimes;
    public ButtonBase btnBuy;
    public UILabel txtPrice;

    private SpecialShop_UI mShop;

    public Action<SpecialShop_UI> OnItemClickAction;
    public Action<SpecialShop_UI> OnBuyAction;

    public int SpecialShopID
    {
        get
        {
            // Returns 0 while no offer is stored.
            return mShop == null ? 0 : mShop.ItemData.SpecialShopID;
        }
    }

    private void Start()
    {
        UIEventListener.Get(spIcon.gameObject).onClick = onItemDetailClick;
        UIEventListener.Get(btnBuy.gameObject).onClick = OnBuyClick;
    }

    public void SetData(object obj)
    {
        mShop = (SpecialShop_UI)obj;
        if (mShop == null || mShop.ItemData == null)
        {
            UnityHelper.SetGOActive(this, false);
            return;
        }

        UnityHelper.SetGOActive(this, true);
        // "shop_icon_2" is the fallback sprite name, and MakePixelPerfect resizes the widget to
        // the chosen sprite.
        UIHelper.SetIcon(spIcon, mShop.ItemData.Icon, "shop_icon_2", 0, 0);
        spIcon.MakePixelPerfect();
        txtTitle.text = mShop.ItemData.Name;
        renewTitleBG(mShop.ItemData);
        RrenewLimit(mShop.ItemData);

        txtPrice.text = TranslationHelper.Translate("Msg_RMB") + mShop.ItemData.Cash;
        txtDesc.text = mShop.ItemData.Description;
    }

    private void renewTitleBG(SpecialShopSource shop)
    {
        // Limited offers get the "shop_tag_1" tag; all other offers get "shop_tag_2".
        if (shop.IsLimit)
        {
            spTitle.spriteName = "shop_tag_1";
        }
        else
        {
            spTitle.spriteName = "shop_tag_2";
        }
    }

    public void RrenewLimit(SpecialShopSource shop = null)
    {
        // Calling with no argument needs an earlier SetData, because the stored offer is read
        // here.
        if (shop == null)
            shop = mShop.ItemData;

        // Visibility of the labels is handled by scale. The defaults are set first (limit label
        // shown, buy button active, locked label hidden) so the branches below only change what
        // differs.
        txtLimit.transform.localScale = Vector3.one;
        UnityHelper.SetGOActive(btnBuy, true);
        txtLocked.transform.localScale = Vector3.zero;
        // MaxTimes of 0 or less means no purchase limit, so both limit labels are cleared.
        if (shop.MaxTimes > 0)
        {
            txtLimit.text = string.Format(TranslationHelper.Translate("Msg_XGCS"), shop.MaxTimes);

            SpecialShopHistory history = ActivityUIHelper.GetSpecialShopHistoryBySource(shop);
            // Remaining uses MaxTimes minus BuyTimes. With MaxTimes 3 and 1 bought the label shows
            // "2/3"; with 3 bought the remainder is 0 and the sold-out branch runs. Without any
            // history the full MaxTimes is available.
            int times = history != null ? shop.MaxTimes - history.BuyTimes : shop.MaxTimes;
            if (times > 0)
            {

                if (shop.MaxTimes >= 1)
                    txtLimitTimes.text = times + "/" + shop.MaxTimes;
                else
                    txtLimitTimes.text = string.Empty;
            }
            else
            {
                // When sold out, the buy button and limit labels are removed and the locked label
                // shows the translated Msg_YSW text.
                txtLimitTimes.text = string.Empty;
                txtLimit.text = string.Empty;
                UnityHelper.SetGOActive(btnBuy, false);
                UIHelper.SetTransText(txtLocked, "Msg_YSW");
                txtLocked.transform.localScale = Vector3.one;
            }
        }
        else
        {
            txtLimitTimes.text = string.Empty;
            txtLimit.text = string.Empty;
        }
    }

    private void OnBuyClick(GameObject go)
    {
        if (OnBuyAction != null && mShop != null)
        {
            OnBuyAction(mShop);
        }
    }

    private void onItemDetailClick(GameObject go)
    {
        if (OnItemClickAction != null && mShop != null)
        {
            OnItemClickAction(mShop);
        }
    }
}
