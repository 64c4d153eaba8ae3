/*
 * Shows the daily-login activity: its reward rows, its date range and a per-second countdown to
 * its end. RenewData finds the DailyLogin activity definition to build the rows, then looks up the
 * player's activity by the same id to set the status text. The countdown keeps endTime and
 * _remainSec, and _refreshTime runs once a second through TimerManager. It is removed on disable
 * and restarted in OnEnable from the real remaining time.
 */
using UnityEngine;

using System;
using System.Collections.Generic;
using Destiny;
using Destiny.Framework;
using Destiny.Game;


	public class LoginSumTab : MonoBehaviour 
	{
	    public UILabel TxtCountDown;
	    public UILabel TxtTime;
	    public Transform RewardOuter;
	    public GameObject BtnQA;

	    /// <summary>
	    /// Reward rows reused by ReShow; each is wired by _getActivityRewardItem to claim through
	    /// the controller.
	    /// </summary>
	    private List<ActivityRewardItem> list_item = new List<ActivityRewardItem>();
	    private ActivityHallContent _controller;

	    private DateTime endTime;
	    private int _remainSec;
	    private SpecialActivitySource _activitySource = null;
	    private int _activityID;

	    // Use this for initialization
	    void Start () 
	    {
	        // The controller is looked up in the scene once. If none is found, reward claims from
	        // the rows are dropped.
	        _controller = FindObjectOfType<ActivityHallContent>();
	        UIEventListener.Get(BtnQA).onClick = OnQAClick;
	    }

	    void OnEnable()
	    {
	        // Only resumes a countdown that was running. _remainSec is recomputed from endTime
	        // because ticks stop while disabled: with 300 s left when hidden and 120 s spent
	        // hidden, it resumes at 180.
	        if (_remainSec > 0)
	        {
	            _remainSec = (int)TimeHelper.GetRemainTime(endTime);
	            TxtCountDown.text = TimeHelper.GetRemainTimeStr6(endTime);
	            TimerManager.RemoveTask(_refreshTime);
	            if (_remainSec > 0)
	            {
	                TimerManager.AddTask(1, _refreshTime);
	            }
	        }
	    }

	    void OnDisable()
	    {
	        TimerManager.RemoveTask(_refreshTime);
	    }

	    public void RenewData()
	    {
	        _activitySource = SourceCache<SpecialActivitySource>.GetSourceList().Find((t) => (t.Type == SpecialActivityType.DailyLogin));
	        if (_activitySource != null)
	        {
	            _activityID = _activitySource.SourceID;
	            _renewDisplay(_activitySource);
	        }

	        // If no DailyLogin source exists, _activityID keeps its earlier value, which is 0
	        // before any match.
	        SpecialActivity activity = ActivityUIHelper.GetSpecialActivity(LocalCache.Gamer.SpecialActivityList, _activityID);
	        _renewStatus(activity);
	    }

	    private void _renewDisplay(SpecialActivitySource source)
	    {
	        List<SpecialActivityGroup_UI> list = ActivityUIHelper.GetSpecialActivityGroupList(source, true);
	        UnityHelper.ReShow(list_item, list, _getActivityRewardItem);
	        RewardOuter.gameObject.RepositionUITable();
	    }

	    private void _renewStatus(SpecialActivity activity)
	    {
	        if (activity == null)
	        {
	            // With no player activity, the countdown shows a placeholder, the status shows a
	            // translated message and no timer starts.
	            TxtCountDown.text = "--:--";
	            TxtTime.text = "" + TranslationHelper.Translate("Msg_HDWKS") + "";
	            return;
	        }

	        // 当前活动已经结束的状态
	        if (activity.EndTime < TimeHelper.GetServerTime())
	        {
	            // An ended activity only changes TxtTime; the countdown label is left as it was.
	            TxtTime.text = "" + TranslationHelper.Translate("Msg_HDYJS") + "";
	        }
	        else // 当前活动可领取的状态
	        {
	            endTime = activity.EndTime;
	            // Remaining time is truncated to whole seconds. Zero or less means no timer is
	            // started.
	            _remainSec = (int)TimeHelper.GetRemainTime(activity.EndTime);
	            if (_remainSec > 0)
	            {
	                TxtCountDown.text = TimeHelper.GetRemainTimeStr6(endTime);
	                // Any earlier timer task is removed first so only one runs; _refreshTime removes
	                // it once _remainSec reaches zero.
	                TimerManager.RemoveTask(_refreshTime);
	                TimerManager.AddTask(1, _refreshTime);
	            }
	            // Start and end are each shown as month and day with translated unit text after
	            // each number, joined by a hyphen.
	            TxtTime.text = string.Format("{0}-{1}", TimeHelper.ToTimeDisplay(activity.StartTime, "MM" + TranslationHelper.Translate("Msg_YUE") + "dd" + TranslationHelper.Translate("Msg_RI") + ""), TimeHelper.ToTimeDisplay(activity.EndTime, "MM" + TranslationHelper.Translate("Msg_YUE") + "dd" + TranslationHelper.Translate("Msg_RI") + ""));
	        }

	    }

	    private void _refreshTime()
	    {
	        // _remainSec only decides when to stop, while the label is recomputed from endTime. A
	        // late tick therefore still shows the correct time.
	        _remainSec--;
	        TxtCountDown.text = TimeHelper.GetRemainTimeStr6(endTime);

	        if (_remainSec <= 0)
	        {
	            TimerManager.RemoveTask(_refreshTime);
	        }
	    }

	    private void OnGetRewardHandler(Guid activityID, int group)
	    {
	        if (_controller != null)
	        {
	            _controller.GetSpecialActivityReward(activityID, group);
	        }
	    }

	    private void OnQAClick(GameObject go)
	    {
	        // The "\\n" in these strings is the two characters backslash and n, not a newline; the
	        // text is passed to the content as it is.
	        UIManager.OpenDescContent("" + TranslationHelper.Translate("Msg_LJDLSM") + "", "◆" + TranslationHelper.Translate("Msg_HDQJ") + "，" + TranslationHelper.Translate("Msg_JLZHDJMZLQ") + "。\\n" + "◆" + TranslationHelper.Translate("Msg_GQWLBHBF") + "。", "" + TranslationHelper.Translate("Msg_HDQJ") + "，" + TranslationHelper.Translate("Msg_LJDLDDZDTSJKHDDYJL") + "。");
	    }

	    private ActivityRewardItem _getActivityRewardItem(int index)
	    {
	        ActivityRewardItem rwcpn = UnityHelper.CreateComponent(list_item, index, "UI/Components/Activity/Components/ActivityRewardItem", RewardOuter);
	        // Rows report claims with the activity id and group, and they go on to the controller
	        // through OnGetRewardHandler.
	        rwcpn.OnGetReward = OnGetRewardHandler;
	        rwcpn.ActivityType = SpecialActivityType.DailyLogin;
	        return rwcpn;
	    }
	}
