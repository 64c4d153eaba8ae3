/*
 * Shows the daily VIP gift pack for one VIP level at a time, with left and right arrows that wrap
 * through the levels. RenewData reads the DailyVIPBuy activity to set the countdown and date
 * range, then loads the player's special VIP reward list and picks the pack for the current level.
 * Each level is marked as buyable, owned or locked by comparing it with the player's VIP level and
 * buy history, and only one of these markers is shown. A buy click sends the shown pack's reward
 * ID to the activity hall controller.
 */
using System;
using Destiny.Game;
using Destiny.Framework;
using UnityEngine;
using System.Linq;
using System.Collections.Generic;

public class VIPRewardTab : MonoBehaviour
{
    public GameObject BtnLeft;
    public GameObject BtnRight;
    public UILabel TxtVIP;
    public UILabel TxtOriPrice;
    public UILabel TxtPrice;
    public UILabel TxtCountDown;
    public UILabel TxtTime;
    public Transform transBuy;
    public GameObject BtnBuy;
    public Transform transHave;
    public Transform transLock;
    public UILabel txtLockVIP;
    public UILabel TxtExpireTime;
    public List<ItemIcon> ListReward;
    public GameObject BtnQA;

    private int _currentVIP = 0;
    /// <summary>
    /// The pack now on screen, which is the one a buy click purchases. It may be null when no
    /// source matches.
    /// </summary>
    private VIPRewardSource DailyReward;
    private ActivityHallContent _controller;
    private SpecialActivitySource _activitySource;
    private int _activityID = 0;
    private int _nextRefresh = 0;


    /// <summary>
    /// Packs from the player's special VIP source IDs, checked before the static config.
    /// </summary>
    private List<VIPRewardSource> listVIpRewardData;

    void Start()
    {
        this._controller = FindObjectOfType<ActivityHallContent>();
        UIEventListener.Get(BtnBuy).onClick = OnBuyClick;
        UIEventListener.Get(BtnLeft).onClick = OnLeftClick;
        UIEventListener.Get(BtnRight).onClick = OnRightClick;
        UIEventListener.Get(BtnQA).onClick = OnQAClick;

        for (int i = 0; i < ListReward.Count; i++)
        {
            ListReward.Get(i).NeedNum = true;
        }
    }

    void OnDestroy()
    {
        TimerManager.RemoveTask(_refreshTime);
    }

    /// <summary>
    /// Passing 1 keeps the level already shown, while any other value, including the default 0,
    /// replaces it. renewRewardData then raises 0 to 1.
    /// </summary>
    public void RenewData(int vip = 0)
    {
        this._activitySource = SourceCache<SpecialActivitySource>.GetSourceList()
            .Find(t => t.Type == SpecialActivityType.DailyVIPBuy);
        if (this._activitySource != null)
            this._activityID = this._activitySource.SourceID;
        SpecialActivity activity = ActivityUIHelper.GetSpecialActivity(LocalCache.Gamer.SpecialActivityList, this._activityID);
        this._renewStatus(activity);

        listVIpRewardData = ActivityUIHelper.GetSpecialVIPRewardDataList(LocalCache.Gamer.SpecialVIPSourceIDList);
        this._currentVIP = vip == 1 ? this._currentVIP : vip;
        this.renewRewardData(this._currentVIP);
    }

    void renewRewardData(int vip)
    {
        // Nothing is shown until RenewData has loaded the list.
        if (listVIpRewardData == null)
            return;
        vip = Mathf.Max(1, vip);
        this._currentVIP = vip;
        VIPRewardSource data = listVIpRewardData.Find(t => t.VIPLevel == vip);

        if (data == null)
        {
            // Falls back to the static DailyActivity pack for that level when the player's own
            // list has none.
            data = SourceCache<VIPRewardSource>.GetSourceList().Find(t => t.Type == VIPRewardType.DailyActivity && t.VIPLevel == this._currentVIP);
        }

        this._refreshDailyData(data);
    }

    void _refreshDailyData(VIPRewardSource data)
    {
        this.DailyReward = data;
        this.reset();
        // The lock marker is set before the null check, so it can still be shown when no pack
        // exists.
        if (this._currentVIP == 0 && LocalCache.Gamer.VIPData.Level <= this._currentVIP)
        {
            this.transLock.localScale = Vector3.one;
            this.txtLockVIP.text = "1";
        }
        if (data == null)
            return;
        this.TxtVIP.text = string.Format("{0}", data.VIPLevel);
        this.TxtPrice.text = MathHelper.ToDigital(data.Price);
        this.TxtOriPrice.text = data.ShowPrice.ToString("#0.00");
        this.txtLockVIP.text = LocalCache.Gamer.VIPData.Level.ToString();
        this.renewReward(data);
        //vip赠送，只能购买一次

        VIPBuyHistory buyHistory = LocalCache.Gamer.VIPData.BuyHistoryList
            .Find(t => t.VIPLevel == data.VIPLevel && t.Type == data.Type);
        // Up to the player's level, a bought pack shows the owned marker and any other pack shows
        // the buy group. Above it, no history shows the lock, a bought history shows owned, and a
        // history that was not bought leaves all markers hidden.
        if (data.VIPLevel <= LocalCache.Gamer.VIPData.Level)
        {
            if (buyHistory != null && buyHistory.HasBought)
                this.transHave.localScale = Vector3.one;
            else
                this.transBuy.localScale = Vector3.one;
        }
        else
        {
            if (buyHistory == null)
                this.transLock.localScale = Vector3.one;
            else if (buyHistory != null && buyHistory.HasBought)
                this.transHave.localScale = Vector3.one;
        }
    }

    /// <summary>
    /// Hides all three state markers and every reward icon, and enables the buy button, before the
    /// state is chosen again.
    /// </summary>
    void reset()
    {
        this.transBuy.localScale = Vector3.zero;
        this.transHave.localScale = Vector3.zero;
        this.transLock.localScale = Vector3.zero;
        UIHelper.SetButtonEnable(this.BtnBuy, true, false);
        this.transHave.localScale = Vector3.zero;
        for (int i = 0; i < this.ListReward.Count; i++)
        {
            this.ListReward.Get(i).transform.localScale = Vector3.zero;
        }
    }

    void renewReward(VIPRewardSource data)
    {
        for (int index = 0; index < ListReward.Count; index++)
        {
            var item = this.ListReward.Get(index);
            item.ShowTip = true;
            item.NeedNum = true;

            // Each config item fills one slot. A known GameValueType becomes a currency icon, and
            // anything else is built as an item. Slots with no data are hidden.
            if (data.ItemList.Count > index)
            {
                var subData = data.ItemList.Get(index);
                if (subData.ValueType != GameValueType.Unknown)
                {
                    item.SetGameValue(new GameValue() { Type = subData.ValueType, Value = subData.Number });
                }
                else
                    item.SetData(subData.ToItem());
                item.SetItemNumber("x" + subData.Number);
                item.transform.localScale = Vector3.one;
            }
            else
                item.transform.localScale = Vector3.zero;
        }
    }

    void _renewStatus(SpecialActivity activity)
    {
        if (activity == null)
        {
            this.TxtCountDown.text = "--:--";
            this.TxtTime.text = "" + TranslationHelper.Translate("Msg_HDWKS") + "";
            return;
        }
        // An ended activity changes only the date text and starts no countdown.
        if (activity.EndTime < TimeHelper.GetServerTime())
        {
            this.TxtTime.text = "" + TranslationHelper.Translate("Msg_HDYJS") + "";
        }
        else
        {
            this.endTime = activity.EndTime;
            this._remainSec = (int)TimeHelper.GetRemainTime(activity.EndTime);
            if (this._remainSec > 0)
            {
                this.TxtCountDown.text = string.Format("" + TranslationHelper.Translate("Msg_DJS") + ":{0}",
                TimeHelper.GetRemainTimeStr6(endTime));
                // Any earlier task is removed before a new one is added on each call with time left.
                TimerManager.RemoveTask(_refreshTime);
                TimerManager.AddTask(1, _refreshTime);
            }

            // Both ends of the date range are formatted from month and day with translated unit
            // words.
            this.TxtTime.text = string.Format("{0}-{1}"
                , TimeHelper.ToTimeDisplay(activity.StartTime, "MM" + TranslationHelper.Translate("Msg_YUE") + "dd" + TranslationHelper.Translate("Msg_RI") + "")
                , TimeHelper.ToTimeDisplay(activity.EndTime, "MM" + TranslationHelper.Translate("Msg_YUE") + "dd" + TranslationHelper.Translate("Msg_RI") + ""));
        }
    }

    /// <summary>
    /// The countdown target. The text is always computed from this time, not from _remainSec.
    /// </summary>
    DateTime endTime;
    int _remainSec;

    void _refreshTime()
    {
        // _remainSec only decides when the tick stops, while the text tracks endTime directly.
        this._remainSec--;

        this.TxtCountDown.text = string.Format("" + TranslationHelper.Translate("Msg_DJS") + ":{0}",
            TimeHelper.GetRemainTimeStr6(endTime));
        if (this._remainSec <= 0)
        {
            TimerManager.RemoveTask(_refreshTime);
        }
    }

    void OnBuyClick(GameObject go)
    {
        if (this.DailyReward != null)
            this._controller.BuyActivityVIPItem(this.DailyReward.VIPRewardID);
    }

    void OnLeftClick(GameObject go)
    {
        this._currentVIP--;
        this._refreshCurrentVIP();
    }

    void OnRightClick(GameObject go)
    {
        this._currentVIP++;
        this._refreshCurrentVIP();
    }

    void _refreshCurrentVIP()
    {
        // The index wraps both ways: below 0 goes to MaxVIPLevel and above it goes to 0.
        // renewRewardData then shows 0 as level 1.
        if (this._currentVIP < 0)
            this._currentVIP = GlobalVar.MaxVIPLevel;

        if (this._currentVIP > GlobalVar.MaxVIPLevel)
            this._currentVIP = 0;
        this.renewRewardData(this._currentVIP);
    }

    void OnQAClick(GameObject go)
    {
        UIManager.OpenDescContent("" + TranslationHelper.Translate("Msg_MRXGLBSM") + ""
            , "◆" + TranslationHelper.Translate("Msg_HDQJxMFLBJKGM1C") + "。\\n◆" + TranslationHelper.Translate("Msg_BKGMGYZSHJVIPDJDLB") + "。\\n◆" + TranslationHelper.Translate("Msg_HJVIPDJYGxKYGMDLBSLYDxLBJLYH") + "。"
            , "");

    }
}
