/*
 * Builds the daily-recharge reward tab: a list of reward rows made from prefabs for one special
 * activity, the activity time text, and a nested TotalDailyChargeContent that refreshes alongside
 * it. RenewData resolves the activity config by SpecialActivityID, rebuilds the rows, and then
 * formats the time text. How the time text is formatted depends on which of three activity types
 * SpecialActivityID equals. Claim clicks from the rows go to the controller supplied through
 * SetController.
 */
using System;
using Destiny.Game;
using UnityEngine;
using System.Collections.Generic;
using Destiny.Framework;

public class ValRechargeDailyTab : MonoBehaviour
{
    public int SpecialActivityID;
    public UILabel TxtCountDown;
    public UILabel TxtTime;
    public Transform RewardOuter;
    public TotalDailyChargeContent _totalDailyCharge;
    public GameObject BtnQA;

    private ActivityHallContent _controller;
    private SpecialActivitySource _activitySource;
    private int _activityID = 0;
    List<ActivityRewardItem> list_item = new List<ActivityRewardItem>();
    /// <summary>
    /// The controller must be set before rows can claim rewards. Until then, claims are ignored.
    /// </summary>
    public void SetController(ActivityHallContent controller)
    {
        this._controller = controller;
    }

    void Start()
    {
    }

    void OnDestroy()
    {
        TimerManager.RemoveTask(_refreshTime);
    }

    public void RenewData()
    {
        this._activitySource = SourceCache<SpecialActivitySource>.GetSourceList()
            .Find(t => t.SpecialActivityID == this.SpecialActivityID);
        if (this._activitySource != null)
        {
            this._activityID = this._activitySource.SourceID;
            this._renewDisplay(this._activitySource);
        }

        SpecialActivity activity = ActivityUIHelper.GetSpecialActivity(LocalCache.Gamer.SpecialActivityList, this._activityID);
        this._renewStatus(activity);
        // The nested content does its own lookup and may hide itself when its activity has ended.
        this._totalDailyCharge.RenewData();
    }

    void _renewDisplay(SpecialActivitySource source)
    {
        // Passes true where TotalDailyChargeContent passes false, so the group list can differ
        // between the two views.
        List<SpecialActivityGroup_UI> datas = ActivityUIHelper.GetSpecialActivityGroupList(source, true);

        // Reuses pooled rows, creates missing ones through _getActivityRewardItem, and then lays
        // out the table again.
        UnityHelper.ReShow<ActivityRewardItem, SpecialActivityGroup_UI>(this.list_item, datas, _getActivityRewardItem);
        UnityHelper.RepositionUITable(this.RewardOuter.gameObject);
    }

    void _renewStatus(SpecialActivity activity)
    {
        // Only DailyCharge runs a live countdown. The other two types show a static date range,
        // and any other ID leaves the text as it was.
        if (SpecialActivityID == SpecialActivityType.DailyCharge.ToByte())
        {
            if (activity == null)
            {
                // TxtCountDown is optional in this branch, and Unity's bool check skips it when it
                // is unset or destroyed.
                if (this.TxtCountDown)
                    this.TxtCountDown.text = "--:--";
                this.TxtTime.text = "" + TranslationHelper.Translate("Msg_HDWKS") + "";
                return;
            }
            if (activity.EndTime < TimeHelper.GetServerTime())
            {
                this.TxtTime.text = "" + TranslationHelper.Translate("Msg_HDYJS") + "";
            }
            else
            {
                this.endTime = activity.EndTime;
                this._remainSec = (int)TimeHelper.GetRemainTime(activity.EndTime);
                if (this._remainSec > 0 && this.TxtCountDown)
                {
                    this.TxtCountDown.text = TimeHelper.GetRemainTimeStr6(endTime);
                    TimerManager.RemoveTask(_refreshTime);
                    TimerManager.AddTask(1, _refreshTime);
                }

                this.TxtTime.text = string.Format("{0}-{1}"
               , TimeHelper.ToTimeDisplay(activity.StartTime, "MM" + TranslationHelper.Translate("Msg_YUE") + "dd" + TranslationHelper.Translate("Msg_RI") + "")
               , TimeHelper.ToTimeDisplay(activity.EndTime, "MM" + TranslationHelper.Translate("Msg_YUE") + "dd" + TranslationHelper.Translate("Msg_RI") + ""));
            }
        }
        else if (this.SpecialActivityID == SpecialActivityType.VIPGiftAndDailyCharge.ToByte())
        {
            if (activity == null)
            {
                this.TxtTime.text = TranslationHelper.Translate("Msg_HDSJ") + "：";
                return;
            }
            if (activity.EndTime < TimeHelper.GetServerTime())
            {
                this.TxtTime.text = "" + TranslationHelper.Translate("Msg_HDYJS") + "";
            }
            else
            {
                this.endTime = activity.EndTime;

                // In this branch the date range goes into TxtCountDown, not TxtTime.
                this.TxtCountDown.text = string.Format("{0}-{1}"
               , TimeHelper.ToTimeDisplay(activity.StartTime, "MM" + TranslationHelper.Translate("Msg_YUE") + "dd" + TranslationHelper.Translate("Msg_RI") + "")
               , TimeHelper.ToTimeDisplay(activity.EndTime, "MM" + TranslationHelper.Translate("Msg_YUE") + "dd" + TranslationHelper.Translate("Msg_RI") + ""));
            }
        }
        else if (this.SpecialActivityID == SpecialActivityType.VallyRecharge.ToByte())
        {
            if (activity == null)
            {
                this.TxtTime.text = TranslationHelper.Translate("Msg_HDSJ") + "：";
                return;
            }
            if (activity.EndTime < TimeHelper.GetServerTime())
            {
                this.TxtTime.text = "" + TranslationHelper.Translate("Msg_HDYJS") + "";
            }
            else
            {
                this.TxtTime.text = string.Format("{0}-{1}"
               , TimeHelper.ToTimeDisplay(activity.StartTime, "MM" + TranslationHelper.Translate("Msg_YUE") + "dd" + TranslationHelper.Translate("Msg_RI") + "")
               , TimeHelper.ToTimeDisplay(activity.EndTime, "MM" + TranslationHelper.Translate("Msg_YUE") + "dd" + TranslationHelper.Translate("Msg_RI") + ""));
            }
        }
    }

    DateTime endTime;
    int _remainSec;

    void _refreshTime()
    {
        // Returns early when the label is unset or destroyed, without decrementing or removing the
        // task.
        if (!this.TxtCountDown) return;
        this._remainSec--;
        this.TxtCountDown.text = TimeHelper.GetRemainTimeStr6(endTime);
        if (this._remainSec <= 0)
        {
            TimerManager.RemoveTask(_refreshTime);
        }
    }

    void OnGetRewardHandler(Guid activityID, int group)
    {
        if (this._controller != null)
            this._controller.GetSpecialActivityReward(activityID, group);
    }

    void OnQAClick(GameObject go)
    {
    }

    /// <summary>
    /// Factory for ReShow: each row is a prefab instance under RewardOuter, wired to the claim
    /// handler and tagged as DailyCharge whichever activity this tab shows.
    /// </summary>
    ActivityRewardItem _getActivityRewardItem(int index)
    {
        var item = UnityHelper.CreateComponent<ActivityRewardItem>(this.list_item, index,
            "UI/Components/Activity/Components/ActivityRewardItem", this.RewardOuter);
        item.OnGetReward = this.OnGetRewardHandler;
        item.ActivityType = SpecialActivityType.DailyCharge;
        return item;

    }
}
