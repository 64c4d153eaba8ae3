/*
 * Drives one VIP card tile for the level in CardLevel. Start fills the price, the Money buff
 * percentage and the daily energy item, and wires the press tooltips. RenewData switches between
 * price and expiry date based on the player's cards, and sets the buy button and buff enablement.
 * A buy click first raises OnCardBuyAction, then moves status 0 or 1 to 2, while status 2 returns
 * through ResetStatus to 0 or 1. CardLevel must be set before Start, since every formula call
 * reads it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Destiny.Framework;
using Destiny.Game;

public class VIPCardItem : MonoBehaviour
{
    /// <summary>
    /// buff按鈕 0:钻石 1:金币
    /// </summary>
    public List<ButtonBase> listBuffIcon;

    public ItemIcon buffItem;
    /// <summary>
    /// 购买按鈕
    /// </summary>
    public ButtonBase btnBuy;
    /// <summary>
    /// 剩余时间
    /// </summary>
    public UILabel txtRemainTime;

    /// <summary>
    /// 价格
    /// </summary>
    public UILabel txtGainValue;

    public GameObject infoObj;

    /// <summary>
    /// 0未购买 1已购买 2查看
    /// </summary>
    public int BtnStatus;

    /// <summary>
    /// 会员卡等级
    /// </summary>
    public int CardLevel;
    /// <summary>
    /// 购买相关
    /// </summary>
    public Action<VIPCardItem> OnCardBuyAction;

    void Start()
    {
        UIEventListener.Get(listBuffIcon.Get(0).gameObject).onPress = onBoxPress;
        UIEventListener.Get(listBuffIcon.Get(1).gameObject).onPress = onMoneyPress;
        UIEventListener.Get(btnBuy.gameObject).onClick = onBuyClick;
        // The silver level shows MonthCardLevel1RMB, and every other level shows
        // MonthCardLevel2RMB.
        txtGainValue.text = CardLevel == (int)VIPLevel.Silver?GlobalVar.MonthCardLevel1RMB.ToString() : GlobalVar.MonthCardLevel2RMB.ToString();
        //显示金币收益曲线
        List<VIPCardBuff> buffList = new List<VIPCardBuff>();
        FormulaHelper.AddVIPMohthCardBuff(buffList, CardLevel);
        VIPCardBuff money = buffList.Find(t => t.Type == VIPBuffType.Money);

        // A missing Money buff leaves the label empty; for example, a Value of 15 shows 15%.
        listBuffIcon.Get(1).Label.text = money == null ? string.Empty : money.Value + "%";
        //显示能量
        List<Item> energyList = new List<Item>();
        FormulaHelper.AddVIPDailyReward(energyList, CardLevel);
        Item energyItem = energyList.Get(0);
        if (energyItem != null)
        {
            buffItem.SetData(energyItem);
            buffItem.NeedNum = true;
            buffItem.ShowTip = true;
            // The energy item's tooltip is routed to onEnergyPress.
            buffItem.OnToolTipAction = onEnergyPress;
        }
    }

    public void RenewData() 
    {
        MonthCardData card = ActivityUIHelper.GetVIPCardByLevel(LocalCache.Gamer.VIPData, CardLevel);
        if (card != null)
        {
            txtGainValue.SetGOActive(false);
            txtRemainTime.SetGOActive(true);
            // The expiry date is formatted as year/month/day into the translated remaining-time
            // text.
            string endTime = DateTimeHelper.ToDisplay(card.EndTime, "yyyy/MM/dd");
            txtRemainTime.text = string.Format(TranslationHelper.Translate("Msg_SYSJNT"), endTime);
            RenewBtnStatus(1);
        }
        else
        {
            txtGainValue.SetGOActive(true);
            txtRemainTime.SetGOActive(false);
            RenewBtnStatus(0);
        }
        RenewBuffStatius();
    }

    public void RenewBuffStatius() 
    {
        // Icon 0 is enabled only when the player holds a card of this level. Icon 1 follows
        // whether the player's buff list has an Energy buff, whatever the level.
        MonthCardData silverCard = LocalCache.Gamer.VIPData.CardList.Find(t => t.CardLevel == CardLevel);
        listBuffIcon.Get(0).SetButtonEnable(silverCard != null);
        List<VIPCardBuff> cardBuffList = LocalCache.Gamer.VIPData.BuffList;
        VIPCardBuff energy = cardBuffList.Find(t => t.Type == VIPBuffType.Energy);
        listBuffIcon.Get(1).SetButtonEnable(energy != null);
        //基础型类型物品status
        Item baseItem = LocalCache.Gamer.VIPData.SavingPot.ItemList.Get(0);
        // The energy item button is enabled when the first savings-pot item is not null.
        buffItem.GetComponent<ButtonBase>().SetButtonEnable(baseItem!=null);
    }

    public void RenewBtnStatus(int status) 
    {
        BtnStatus = status;
        //未购买
        if (status == 0)
        {
            // Statuses 0 and 1 share the level sprite and differ only in text, and status 2
            // switches to vip_item_btn. Any other value changes nothing but BtnStatus.
            btnBuy.SetSprite(CardLevel == (int)VIPLevel.Silver ? "vip_sliver_btn" : "vip_gold_btn");
            btnBuy.Text = TranslationHelper.Translate("Msg_DJGM");
        }
        //已购买
        if (status == 1)
        {
            btnBuy.SetSprite(CardLevel == (int)VIPLevel.Silver ? "vip_sliver_btn" : "vip_gold_btn");
            btnBuy.Text = TranslationHelper.Translate("Msg_XF");
        }
        //点击后查看
        else if (status == 2)
        {
            btnBuy.SetSprite("vip_item_btn");
            btnBuy.Text = TranslationHelper.Translate("Msg_QX");
        }
    }

    public void ResetStatus() 
    {
        // Re-shows the info object and derives the status from ownership: no card gives 0, and a
        // card gives 1.
        infoObj.SetGOActive(true);
        MonthCardData card = ActivityUIHelper.GetVIPCardByLevel(LocalCache.Gamer.VIPData, CardLevel);
        int btnStatus = (card == null ? 0 : 1);
        RenewBtnStatus(btnStatus);
    }

    void onBuyClick(GameObject go)
    {
        // The callback runs before the status changes, so it sees the status the click came from.
        if (OnCardBuyAction != null)
            OnCardBuyAction(this);
        if (BtnStatus != 2)
            RenewBtnStatus(2);
        else
            ResetStatus();
    }


    void onBoxPress(GameObject go, bool isPress) 
    {
        if (isPress)
        {
            List<GameValue> dailyList = new List<GameValue>();
            FormulaHelper.AddVIPDailyReward(dailyList, CardLevel);
            // Both Find results are read for .Value directly, so RMB and TechCoin entries must
            // exist for CardLevel.
            int gainRMB = dailyList.Find(t => t.Type == GameValueType.RMB).Value;
            int gainTechCoin = dailyList.Find(t => t.Type == GameValueType.TechCoin).Value;

            string tip = string.Format(TranslationHelper.Translate("Msg_BXXMRFL"), gainRMB, gainTechCoin);
            Tip.ShowNormalTip(TranslationHelper.Translate("Msg_LJJL"), tip, go, TipPosition.Crosswise);
        }
        else 
        {
            Tip.Hide();
        }
    }

    void onMoneyPress(GameObject go, bool isPress)
    {
        if (isPress)
        {
            List<VIPCardBuff> buffList = new List<VIPCardBuff>();
            FormulaHelper.AddVIPMohthCardBuff(buffList, CardLevel);
            VIPCardBuff money = buffList.Find(t => t.Type == VIPBuffType.Money);
            string tip = string.Format(TranslationHelper.Translate("Msg_GMHJBBUFF2"), money.Value);
            Tip.ShowNormalTip(TranslationHelper.Translate("Msg_GMJBSYTG"), tip, go, TipPosition.Crosswise);
        }
        else
        {
            Tip.Hide();
        }
    }

    void onEnergyPress(GameObject go, bool isToolTip)
    {
        if (isToolTip)
        {
            List<Item> energyList = new List<Item>();
            FormulaHelper.AddVIPDailyReward(energyList, CardLevel);
            // An empty list puts 0 in the tip instead of reading a missing item.
            int energy = energyList.Count <= 0 ? 0 : energyList.Get(0).Number;
            string tip = string.Format(TranslationHelper.Translate("Msg_GMHJBBUFF3"), energy);
            Tip.ShowNormalTip(TranslationHelper.Translate("Msg_MRJBBJ"), tip, go, TipPosition.Crosswise, null, true);
        }
        else
        {
            Tip.Hide();
        }
    }
}
