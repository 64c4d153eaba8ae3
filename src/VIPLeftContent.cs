/*
 * Fills a one-time VIP reward panel from a VIPRewardSource. It sets the level label, the display
 * price, the price and the reward icons, then sets the buy button's state from the player's cached
 * VIP level, purchase history and RMB balance. RenewOnceData fills the panel and then calls
 * _refreshOceHistory, which puts the button, the bought marker and the lock text back to a
 * purchasable default before choosing one of three states: locked, bought or price-checked.
 */
using Destiny.Framework;
using Destiny.Game;
using System;
using System.Collections.Generic;
using UnityEngine;

[AddComponentMenu("Logic/UI/VIP/VIPLeftContent"), ExecuteInEditMode]
public class VIPLeftContent : MonoBehaviour
{
    public UILabel TXTOnceVIPLevel;

    public List<ItemIcon> ListOnceVIPItem;

    public UILabel txtShowPrice;

    public UILabel TxtOncePrice;

    public Transform transOnceBought;

    public GameObject BtnOnceBuy;

    public UILabel txtLockedTxt;

    private void Start()
    {
    }

    public void RenewOnceData(VIPRewardSource data)
    {
        for (int i = 0; i < this.ListOnceVIPItem.Count; i++)
        {
            // All icons are hidden first, so null data leaves no stale rewards showing, although
            // the labels keep their previous text.
            CollectionHelper.Get<ItemIcon>(this.ListOnceVIPItem, i).transform.localScale = Vector3.zero;
        }
        if (data == null)
        {
            return;
        }
        this.TXTOnceVIPLevel.text = string.Format("{0}", data.VIPLevel);
        // The "#0.00" format always shows two decimals, so 6 becomes "6.00" and 12.5 becomes
        // "12.50".
        this.txtShowPrice.text = data.ShowPrice.ToString("#0.00");
        this.TxtOncePrice.text = MathHelper.ToDigital(data.Price);
        for (int i = 0; i < this.ListOnceVIPItem.Count; i++)
        {
            ItemIcon itemIcon = CollectionHelper.Get<ItemIcon>(this.ListOnceVIPItem, i);
            itemIcon.ShowTip = true;
            itemIcon.NeedNum = true;
            // Icons past the end of ItemList stay hidden. For example, with 4 icons and 2 rewards,
            // icons 2 and 3 are scaled to zero.
            if (data.ItemList.Count > i)
            {
                ItemReward itemReward = CollectionHelper.Get<ItemReward>(data.ItemList, i);
                // A reward with a non-default ValueType is shown as a typed amount, and any other
                // reward is converted to an item.
                if (itemReward.ValueType != GameValueTypeEnum.Default)
                {
                    itemIcon.SetGameValue(new GameValue
                    {
                        Type = itemReward.ValueType,
                        Value = itemReward.Number
                    });
                }
                else
                {
                    itemIcon.SetData(itemReward.ToItem());
                }
                itemIcon.transform.localScale = Vector3.one;
            }
            else
            {
                itemIcon.transform.localScale = Vector3.zero;
            }
        }
        this._refreshOceHistory(data);
    }

    private void _refreshOceHistory(VIPRewardSource data)
    {
        if (data == null)
        {
            return;
        }
        // The panel is reused for different data, so every state is reset before branching.
        this.transOnceBought.localScale = Vector3.zero;
        if (!this.BtnOnceBuy.activeSelf)
        {
            NGUITools.SetActive(this.BtnOnceBuy, true);
        }
        UIHelper.SetButtonEnable(this.BtnOnceBuy, true, false);
        this.txtLockedTxt.text = string.Empty;
        // The reward is locked while its level is above the player's level, and the lock text puts
        // the level number between two translated strings.
        if (data.VIPLevel > LocalCache.Gamer.VIPData.Level)
        {
            UIHelper.SetButtonEnable(this.BtnOnceBuy, false, false);
            this.txtLockedTxt.text = string.Format(string.Empty + TranslationHelper.Translate("Msg_GZ") + "{0}" + TranslationHelper.Translate("Msg_KGM") + string.Empty, data.VIPLevel);
        }
        else
        {
            // Any history entry with the same level and type counts as bought here, whatever its
            // HasBought value.
            VIPBuyHistory vipbuyHistory = LocalCache.Gamer.VIPData.BuyHistoryList.Find((VIPBuyHistory t) => t.VIPLevel == data.VIPLevel && t.Type == data.Type);
            if (vipbuyHistory != null)
            {
                UnityHelper.SetGOActive(this.BtnOnceBuy, false);
                this.transOnceBought.localScale = Vector3.one;
            }
            else
            {
                // The button is enabled only when the player can pay. For example, a price of 300
                // with an RMB balance of 250 disables it.
                UIHelper.SetButtonEnable(this.BtnOnceBuy, data.Price <= LocalCache.Gamer.RMB, false);
            }
        }
    }
}
