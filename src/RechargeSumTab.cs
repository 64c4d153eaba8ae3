/*
 * Builds a reward-and-countdown tab for the first SpecialActivitySource whose Type is TotalCharge,
 * joined with the player's matching SpecialActivity. RenewData rebuilds the reward rows through
 * _renewDisplay and then has _renewStatus write the countdown and date range. While time remains,
 * _renewStatus starts a one-second TimerManager task that calls _refreshTime. The controller that
 * handles reward claims is found in the scene at Start, so claims made before Start runs are
 * ignored.
 */
using System;
using System.Collections.Generic;
using Destiny.Framework;
using Destiny.Game;
using UnityEngine;

public class RechargeSumTab : MonoBehaviour
{
	public UILabel TxtCountdown;
	public UILabel TxtTime;
	public Transform RewardOuter;
	public GameObject BtnQA;

	/// <summary>
	/// Row pool that UnityHelper.ReShow reuses across refreshes, with new rows created by
	/// _getActivityRewardItem.
	/// </summary>
	private List<ActivityRewardItem> list_item = new List<ActivityRewardItem>();

	private ActivityHallContent _controller;

	private DateTime endTime;

	private int _remainSec;

	private SpecialActivitySource _activitySource;

	private int _activityID;

	private void Start()
	{
		// Takes the first ActivityHallContent in the scene; if there is none, OnGetRewardHandler
		// ignores every claim.
		_controller = FindObjectOfType<ActivityHallContent>();
		UIEventListener.Get(BtnQA).onClick = OnQAClick;
	}

	private void OnDestroy()
	{
		TimerManager.RemoveTask(_refreshTime);
	}

	public void RenewData()
	{
		// Uses the first TotalCharge source in the cache; if there is none, _activityID keeps its
		// previous value and the rows are not rebuilt.
		_activitySource = SourceCache<SpecialActivitySource>.GetSourceList().Find((SpecialActivitySource t) => t.Type == SpecialActivityType.TotalCharge);
		if (_activitySource != null)
		{
			_activityID = _activitySource.SourceID;
			_renewDisplay(_activitySource);
		}
		SpecialActivity specialActivity = ActivityUIHelper.GetSpecialActivity(LocalCache.Gamer.SpecialActivityList, _activityID);
		_renewStatus(specialActivity);
	}

	private void _renewDisplay(SpecialActivitySource source)
	{
		List<SpecialActivityGroup_UI> specialActivityGroupList = ActivityUIHelper.GetSpecialActivityGroupList(source, true);
		UnityHelper.ReShow(list_item, specialActivityGroupList, _getActivityRewardItem);
		UnityHelper.RepositionUITable(RewardOuter.gameObject);
	}

	private void _renewStatus(SpecialActivity activity)
	{
		if (activity == null)
		{
			// With no player record, the countdown shows a placeholder and TxtTime shows a
			// bracketed translated message.
			TxtCountdown.text = "--:--";
			TxtTime.text = "<" + TranslationHelper.Translate("Msg_HDWKS") + ">";
		}
		else if (activity.EndTime < TimeHelper.GetServerTime())
		{
			// After the end time only TxtTime changes: the countdown keeps its earlier text and no
			// timer is started.
			TxtTime.text = "<" + TranslationHelper.Translate("Msg_HDYJS") + ">";
		}
		else
		{
			endTime = activity.EndTime;
			// The remaining seconds, cast to int, become the number of ticks; for example, 45
			// seconds left gives 45 calls before the task removes itself.
			_remainSec = (int)TimeHelper.GetRemainTime(activity.EndTime);
			if (_remainSec > 0)
			{
				TxtCountdown.text = TimeHelper.GetRemainTimeStr6(endTime);
				// Removing the task before adding it keeps a single task running when RenewData is
				// called again during a countdown.
				TimerManager.RemoveTask(_refreshTime);
				TimerManager.AddTask(1, _refreshTime);
			}
			TxtTime.text = $"{TimeHelper.ToTimeDisplay(activity.StartTime, "MM" + TranslationHelper.Translate("Msg_YUE") + "dd" + TranslationHelper.Translate("Msg_RI"))}-{TimeHelper.ToTimeDisplay(activity.EndTime, "MM" + TranslationHelper.Translate("Msg_YUE") + "dd" + TranslationHelper.Translate("Msg_RI"))}";
		}
	}

	/// <summary>
	/// Ticks until the counter reaches zero; the task is also removed when the tab is destroyed.
	/// </summary>
	private void _refreshTime()
	{
		// The counter is decremented before the redraw, and the text is taken from endTime, so the
		// counter only decides when to stop.
		_remainSec--;
		TxtCountdown.text = TimeHelper.GetRemainTimeStr6(endTime);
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
		UIManager.OpenDescContent("<" + TranslationHelper.Translate("Msg_LJCZSM") + ">", "◆" + TranslationHelper.Translate("Msg_ZYZHDQJNCZCKLQJL") + "。\\n◆" + TranslationHelper.Translate("Msg_JLXXJRxRLJCZ98xKYTSLQ98H30ZLDJL") + "。\\n◆" + TranslationHelper.Translate("Msg_HDQJxJLZHDJMZLQ") + "。\\n◆" + TranslationHelper.Translate("Msg_GQWLBHBF") + "。", "<" + TranslationHelper.Translate("Msg_HDQJxLJCZDDZDMBxJKHDFHJL") + "。");
	}

	private ActivityRewardItem _getActivityRewardItem(int index)
	{
		// Gets the row for this index under RewardOuter and tags it as TotalCharge, with claims
		// routed to OnGetRewardHandler.
		ActivityRewardItem activityRewardItem = UnityHelper.CreateComponent(list_item, index, "UI/Components/Activity/Components/ActivityRewardItem", RewardOuter);
		activityRewardItem.OnGetReward = OnGetRewardHandler;
		activityRewardItem.ActivityType = SpecialActivityType.TotalCharge;
		return activityRewardItem;
	}
}
