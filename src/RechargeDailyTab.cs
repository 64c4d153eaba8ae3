/*
 * Builds a recharge tab from the SpecialActivitySource whose SpecialActivityID matches the
 * inspector value and from the player's matching SpecialActivity. RenewData looks up that source,
 * rebuilds the reward rows through _renewDisplay, writes the time labels through _renewStatus and
 * then refreshes the attached TotalDailyChargeContent. While the activity is running, a one-second
 * TimerManager task calls _refreshTime, which counts _remainSec down and redraws the remaining
 * time from endTime. Reward rows send claims through OnGetRewardHandler to the controller given by
 * SetController.
 */
using System;
using System.Collections.Generic;
using Destiny.Framework;
using Destiny.Game;
using UnityEngine;

public class RechargeDailyTab : MonoBehaviour
{
	/// <summary>
	/// Inspector value used both to pick the source row in RenewData and to choose the branch in
	/// _renewStatus, where only 3 and 12 write any labels.
	/// </summary>
	public int SpecialActivityID;
	public UILabel TxtCountDown;
	public UILabel TxtTime;
	public Transform RewardOuter;
	public TotalDailyChargeContent _totalDailyCharge;
	public GameObject BtnQA;

	/// <summary>
	/// Row pool that UnityHelper.ReShow fills and reuses on each refresh, with new rows coming from
	/// _getActivityRewardItem.
	/// </summary>
	private List<ActivityRewardItem> list_item = new List<ActivityRewardItem>();

	private DateTime endTime;

	/// <summary>
	/// Tick counter that decides when the timer stops; the label text is recomputed from endTime on
	/// each tick, not from this value.
	/// </summary>
	private int _remainSec;

	private SpecialActivitySource _activitySource;

	private int _activityID;

	/// <summary>
	/// Null until SetController is called, and OnGetRewardHandler ignores claims while it is null.
	/// </summary>
	private ActivityHallContent _controller;

	public void SetController(ActivityHallContent controller)
	{
		_controller = controller;
	}

	private void Start()
	{
		if (BtnQA)
		{
			UIEventListener.Get(BtnQA).onClick = OnQAClick;
		}
	}

	private void OnDestroy()
	{
		// Removes the per-second task so the timer stops calling _refreshTime once the tab is
		// gone.
		TimerManager.RemoveTask(_refreshTime);
	}

	public void RenewData()
	{
		// If no source matches, _activityID keeps its previous value (0 on first use), the rows
		// are not rebuilt, and the status lookup below still runs.
		_activitySource = SourceCache<SpecialActivitySource>.GetSourceList().Find((SpecialActivitySource t) => t.SpecialActivityID == SpecialActivityID);
		if (_activitySource != null)
		{
			_activityID = _activitySource.SourceID;
			_renewDisplay(_activitySource);
		}
		SpecialActivity specialActivity = ActivityUIHelper.GetSpecialActivity(LocalCache.Gamer.SpecialActivityList, _activityID);
		_renewStatus(specialActivity);
		_totalDailyCharge.RenewData();
	}

	private void _renewDisplay(SpecialActivitySource source)
	{
		List<SpecialActivityGroup_UI> specialActivityGroupList = ActivityUIHelper.GetSpecialActivityGroupList(source, true);
		// The table is repositioned after ReShow so that rows added or removed in this pass are
		// laid out again.
		UnityHelper.ReShow(list_item, specialActivityGroupList, _getActivityRewardItem);
		UnityHelper.RepositionUITable(RewardOuter.gameObject);
	}

	private void _renewStatus(SpecialActivity activity)
	{
		// Only IDs 3 and 12 are handled here, and any other SpecialActivityID leaves both labels
		// untouched.
		if (SpecialActivityID == 3)
		{
			if (activity == null)
			{
				if (TxtCountDown)
				{
					TxtCountDown.text = "--:--";
				}
				TxtTime.text = "<" + TranslationHelper.Translate("Msg_HDWKS") + ">";
			}
			else if (activity.EndTime < TimeHelper.GetServerTime())
			{
				// After the end time only TxtTime changes: the countdown keeps its earlier text
				// and no timer is started.
				TxtTime.text = "<" + TranslationHelper.Translate("Msg_HDYJS") + ">";
			}
			else
			{
				endTime = activity.EndTime;
				// The remaining time is cast to int and used as the tick budget: with 90 seconds
				// left, _refreshTime runs 90 times before it removes itself.
				_remainSec = (int)TimeHelper.GetRemainTime(activity.EndTime);
				if (_remainSec > 0 && TxtCountDown)
				{
					TxtCountDown.text = TimeHelper.GetRemainTimeStr6(endTime);
					// Any earlier task is removed first so only one runs; it is otherwise removed
					// when the count runs out or on destroy.
					TimerManager.RemoveTask(_refreshTime);
					TimerManager.AddTask(1, _refreshTime);
				}
				// Start and end dates share one month-day pattern whose separators come from
				// translation keys, and the two dates are joined with a hyphen.
				TxtTime.text = $"{TimeHelper.ToTimeDisplay(activity.StartTime, "MM" + TranslationHelper.Translate("Msg_YUE") + "dd" + TranslationHelper.Translate("Msg_RI"))}-{TimeHelper.ToTimeDisplay(activity.EndTime, "MM" + TranslationHelper.Translate("Msg_YUE") + "dd" + TranslationHelper.Translate("Msg_RI"))}";
			}
		}
		else
		{
			// For 12 the date range goes into TxtCountDown instead of TxtTime, and no timer is
			// started.
			if (12 != SpecialActivityID)
			{
				return;
			}
			if (activity == null)
			{
				TxtTime.text = TranslationHelper.Translate("Msg_HDSJ") + "：";
			}
			else if (activity.EndTime < TimeHelper.GetServerTime())
			{
				TxtTime.text = "<" + TranslationHelper.Translate("Msg_HDYJS") + ">";
			}
			else
			{
				endTime = activity.EndTime;
				TxtCountDown.text = $"{TimeHelper.ToTimeDisplay(activity.StartTime, "MM" + TranslationHelper.Translate("Msg_YUE") + "dd" + TranslationHelper.Translate("Msg_RI"))}-{TimeHelper.ToTimeDisplay(activity.EndTime, "MM" + TranslationHelper.Translate("Msg_YUE") + "dd" + TranslationHelper.Translate("Msg_RI"))}";
			}
		}
	}

	private void _refreshTime()
	{
		// If the label is gone, the tick returns without counting, so from then on the task is
		// removed only in OnDestroy.
		if (!(bool)TxtCountDown)
		{
			return;
		}
		_remainSec--;
		TxtCountDown.text = TimeHelper.GetRemainTimeStr6(endTime);
		// The check is zero or below: a _remainSec of 1 drops to 0 here, and the task is removed
		// after the final text is drawn.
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
		// The help dialog takes a title, a body of bullet lines joined by a literal backslash-n
		// sequence, and a footer, all built from translation keys.
		UIManager.OpenDescContent("<" + TranslationHelper.Translate("Msg_MRSCSM") + ">", "◆" + TranslationHelper.Translate("Msg_MTDYBCZJZMRSC") + "。\\n◆" + TranslationHelper.Translate("Msg_LJ5TSCJKHDEWJL") + "。\\n◆" + TranslationHelper.Translate("Msg_HDQJxJLZHDJMZLQ") + "。\\n◆" + TranslationHelper.Translate("Msg_GQWLBHBF") + "。", "<" + TranslationHelper.Translate("Msg_HDQJxMTSC") + "XX" + TranslationHelper.Translate("Msg_ZSxJKLQCZJL") + "。" + TranslationHelper.Translate("Msg_LJDRSCGYJCLPDZN") + "。");
	}

	private ActivityRewardItem _getActivityRewardItem(int index)
	{
		// Gets the row for this index from list_item, using the prefab path under RewardOuter; the
		// claim handler and the DailyCharge type are set on every call.
		ActivityRewardItem activityRewardItem = UnityHelper.CreateComponent(list_item, index, "UI/Components/Activity/Components/ActivityRewardItem", RewardOuter);
		activityRewardItem.OnGetReward = OnGetRewardHandler;
		activityRewardItem.ActivityType = SpecialActivityType.DailyCharge;
		return activityRewardItem;
	}
}
