/*
 * Fills the info panel for a VIP card level. It shows a buy or renew prompt depending on
 * ownership, the buff icon, the daily RMB and TechCoin grant, the Money buff percentage and the
 * daily item. Every value comes from FormulaHelper lists built fresh for the level on each
 * RenewData call.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Destiny.Framework;
using Destiny.Game;

public class VIPCardExplain : MonoBehaviour
{
    /// <summary>
    /// 提示该会员卡是否有buff
    /// </summary>
    public UILabel txtCardTip;
    /// <summary>
    /// 显示激活谁的buff(白银/黄金)
    /// </summary>
    public UISprite spBuffIcon;
    /// <summary>
    /// 显示每日领取多少钻石/多少金币
    /// </summary>
    public UILabel txtBuffTip;

    /// <summary>
    /// 索尼亚金币产出提升
    /// </summary>
    public UILabel txtGoldBuff;

    /// <summary>
    /// 获得多少金币ui
    /// </summary>
    public UILabel txtGoldTip;

    /// <summary>
    /// 获得体力
    /// </summary>
    public UILabel txtEnergyTip;

    /// <summary>
    /// 体力图标
    /// </summary>
    public ItemIcon buffItem; 

    /// <summary>
    /// VIP_Card_Info 填充数据
    /// </summary>
    public void RenewData(int level)  //1白银链 2黄金卡
    {
        bool hasCard = ActivityUIHelper.HasVIPCard(LocalCache.Gamer.VIPData, level);
        // Not owning the card selects Msg_GMHJKFL, and owning it selects Msg_XFHJKFL.
        UIHelper.SetTransText(txtCardTip, hasCard == false ? "Msg_GMHJKFL" : "Msg_XFHJKFL");

        renewBuffData(level);
        
        List<GameValue> dailyList = new List<GameValue>();
        FormulaHelper.AddVIPDailyReward(dailyList, level);
        // Each Find result is read for .Value directly, so the formula list must hold both RMB and
        // TechCoin entries for this level.
        int gainRMB = dailyList.Find(t => t.Type == GameValueType.RMB).Value;
        int gainTechCoin = dailyList.Find(t => t.Type == GameValueType.TechCoin).Value;
        UIHelper.SetTransFormat(txtBuffTip, "Msg_HJKMRLJJL", gainRMB, gainTechCoin);

        List<VIPCardBuff> buffList = new List<VIPCardBuff>();
        FormulaHelper.AddVIPMohthCardBuff(buffList, level);
        VIPCardBuff goldBuff = buffList.Find(t => t.Type == VIPBuffType.Money);
        // For example, a Money buff Value of 20 shows as 20%.
        txtGoldBuff.text = goldBuff.Value + "%";
        UIHelper.SetTransFormat(txtGoldTip, "Msg_GMHJBBUFF2", goldBuff.Value);

        List<Item> energyList = new List<Item>();
        FormulaHelper.AddVIPDailyReward(energyList, level);
        // Only the first daily item is shown; with none, the icon and the energy label keep their
        // previous content.
        Item energy = energyList.Get(0);
        if (energy != null)
        {
            buffItem.SetData(energy);
            buffItem.NeedNum = true;
            UIHelper.SetTransFormat(txtEnergyTip, "Msg_GMHJBBUFF4", energy.Number);
        }
    }

    private void renewBuffData(int level) 
    {
        string iconTag = "mCard_buff1";
        // Level 1 uses mCard_buff3, level 2 uses mCard_buff2, and any other level keeps
        // mCard_buff1.
        if (level == 1)
        {
            iconTag = "mCard_buff3";
        }
        else if (level == 2)
        {
            iconTag = "mCard_buff2";
        }
        spBuffIcon.spriteName = iconTag;
    }
}
