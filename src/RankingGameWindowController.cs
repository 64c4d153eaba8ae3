/*
 * Drives the ranking-match window: it requests the player's ranking record, fills
 * RankingGameContent first from the cached record and then from the server reply, and sends
 * search, cancel, formation and reward requests. Replies arrive as events at the Observer methods,
 * which are bound in Awake and unbound in OnDestroy; they update the content view and toggle the
 * RankingGameSearch panel. The static _LastQueryTime is shared by every instance of this window
 * and limits how often the record is queried.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Destiny;
using Destiny.Framework;
using Destiny.Game;
using XLua;

public class RankingGameWindowController : WindowBase
{
	public RankingGameContent RankingGameContent;
	public RankingGameSearch RankingGameSearch;

	/// <summary>
	/// Real-time point before which SendQueryRankingMatch sends nothing; it is set to 15 seconds
	/// after each query reply.
	/// </summary>
	private static float _LastQueryTime;


	public override void Awake()
	{
		OnReturn = OnReturnClick;
        ClientNotifier.GetInstance().Bind(this);
    }

    private void OnDestroy()
	{
        ClientNotifier.GetInstance().Unbind(this);
	}

	public override IEnumerator Prepare(params object[] vars)
	{
		// Shows the cached record right away; OnRankingMatchQuery replaces it and hides the
		// loading indicator when the reply arrives.
		SendQueryRankingMatch();
		RankingGameContent.InitData(this);
		RankingGameContent.SetData(LocalCache.Gamer.RankingMatchData.Group, LocalCache.Gamer.RankingMatchData.Score,
			LocalCache.Gamer.RankingMatchData.TotalWin, LocalCache.Gamer.RankingMatchData.TotalLose,
			LocalCache.Gamer.RankingMatchData.DailyWin, LocalCache.Gamer.RankingMatchData.WeeklyRankingPoint);
		UIManager.ShowLoading(string.Empty);
		return base.Prepare(vars);
	}

    public override void Initialize(params object[] vars)
    {
        // A first argument of 1 opens the window straight onto the shop; no argument counts as 0.
        int type = vars.Length <= 0 ? 0 : (int)vars.Get(0);
		if (type == 1)
		{
			UnityHelper.SetGOActive(RankingGameContent.ShopContent, true);
			RankingGameContent.ShopContent.RenewData();
		}
	}

    private void OnReturnClick(GameObject go)
    {
		WindowManager.CloseWindow(WindowType.RankingGame);

    }

	public void SendQueryRankingMatch()
	{
		// Example: a reply at 100 seconds of real time sets the limit to 115, so calls made before
		// 115 return without sending.
		if (Time.realtimeSinceStartup < _LastQueryTime)
		{
			return;
		}
		ClientHelper.SendRequest(this, GameRequestType.QueryRankingMatch);
    }

	public void SendSearch()
	{
		FormationType type = FormationType.RankingMatchScuffle;
        Formation formation = FormationHelper.GetFormation(LocalCache.Gamer, type);
        var heroes = HeroHelper.GetHeroList(LocalCache.Gamer, formation.HeroList, true);
        bool groupActived = FormationGroupHelper.IsGroupActive(formation.WantGroupID, heroes);
        // The preferred group is sent as 0 unless it is active for the formation's heroes; the
        // unfiltered group ID is sent as well.
        int wantGroupId = !groupActived ? 0 : formation.WantGroupID;

		List<TimeDurationSpan> timeList = RankingGameHelper.GetOpenTime();
		DateTime nowDate = TimeHelper.GetServerTime();
		// Searching is allowed only while the server time falls inside one of the open windows.
		TimeDurationSpan timeSpan = timeList.Find(t => DateTimeHelper.IsBetween(nowDate, t.StartMinute, t.EndMinute));
		if (timeSpan == null)
		{
			UIManager.ShowMessage(TranslationHelper.Translate("GameExceptionType_RankingMatchNotOpen"));
			return;
		}

		// Hero IDs travel as one comma-separated string, so heroes 3, 7 and 12 become "3,7,12".
		ClientHelper.SendRequest(this, GameRequestType.Search, string.Join(",", formation.HeroList.Select(a => a.ToString()).ToArray()),
            formation.PetID,
            formation.AttackIndex, formation.DefenceIndex, wantGroupId, formation.WantGroupID);
	}

	public void SendSaveFormation()
	{
		FormationType type = FormationType.RankingMatchScuffle;
		Formation formation = FormationHelper.GetFormation(LocalCache.Gamer, type);
		var heroes = HeroHelper.GetHeroList(LocalCache.Gamer, formation.HeroList, true);
		bool groupActived = FormationGroupHelper.IsGroupActive(formation.WantGroupID, heroes);
		int wantGroupId = !groupActived ? 0 : formation.WantGroupID;

		// Sends the same formation summary as SendSearch, but as a battle start for the
		// RankingMatchScuffle formation.
		BattleMessageControl.GetInstance().SendBattleStart(type,
            string.Join(",", formation.HeroList.Select(a => a.ToString()).ToArray()),
            formation.PetID, formation.AttackIndex, formation.DefenceIndex,
            wantGroupId, formation.WantGroupID);
	}

	public void CancelSearch()
	{
		List<string> tParam_String = new List<string>();
		// Cancelling goes to the cross server, identified by the cross-server token and the
		// serialized passport.
		tParam_String.Add(LocalCache.CrossServerToken);

		List<byte[]> tParam_Data = new List<byte[]>();
		tParam_Data.Add(SerializationHelper.Serialize<object>(LocalCache.Gamer.Passport));

		ClientHelper.SendRequestDataToCross(41475, tParam_String, tParam_Data);
	}

	private void OnApplicationPause(bool isPause)
	{
		if (isPause)
		{
			// Pausing the app while the search panel is active cancels the search.
			if (RankingGameSearch.isActiveAndEnabled)
				CancelSearch();
		}
	}

    public void SendGetChestReward(int winNumber)
    {
        ClientHelper.SendRequest(this, GameRequestType.GetChestReward, winNumber);
    }

    [Observer(GameLogType.RankingMatchQuery)]
	public void OnRankingMatchQuery(GameEvent evt)
	{
		int group = evt.GetInt(0);
		int score = evt.GetInt(1);
		int win = evt.GetInt(2);
		int lose = evt.GetInt(3);
		int dailyWin = evt.GetInt(4);
		int weeklyRankingPoint = evt.GetInt(5);
		RankingGameContent.SetData(group, score, win, lose, dailyWin, weeklyRankingPoint);
		UnityHelper.SetGOActive(RankingGameContent, true);
		UIManager.HideLoading();
		_LastQueryTime = Time.realtimeSinceStartup + 15;
	}

	[Observer(GameLogType.RankingMatchWaiting)]
	public void OnRankingMatchWaiting(GameEvent evt)
	{
		UnityHelper.SetGOActive(RankingGameSearch, true);
		RankingGameSearch.SetStart(this);
	}

	[Observer(GameLogType.RankingMatchCancelled)]
	public void OnRankingMatchCancelled(GameEvent evt)
	{
		UnityHelper.SetGOActive(RankingGameSearch, false);
	}

	[Observer(GameLogType.Fail)]
	public void OnRankingMatchFail(GameEvent evt)
	{
		int errorCode = (int)evt.getArgs()[0];
		// Only these two error codes close the search panel; other failures leave it as it is.
		if (errorCode == 20738 ||
			errorCode == 20739)
		{
			UnityHelper.SetGOActive(RankingGameSearch, false);
		}
	}

    [Observer(GameLogType.GamerFormationRenew)]
    public void OnGamerFormationRenew(GameEvent evt)
    {
        // Either ranking-match formation type causes the content to be initialised again.
        if (evt.GetInt(0) == (int)FormationType.RankingMatchScuffle || evt.GetInt(0) == (int)FormationType.RankingMatchTimeLimited)
        {
            RankingGameContent.InitData(this);
        }
    }

    [Observer(GameLogType.RewardHistoryAdd)]
    public void OnRewardHistoryAdd(GameEvent evt)
    {
        RankingGameContent.RefreshReward();
    }

    [Observer(GameLogType.RankingMatchReward)]
    public void OnRankingMatchReward(GameEvent evt)
    {
        int group = evt.GetInt(0);
        int score = evt.GetInt(1);
        // The reward carries score changes and an item, not the record: wins and losses are the cached ones.
        int win = LocalCache.Gamer.RankingMatchData.TotalWin;
        int lose = LocalCache.Gamer.RankingMatchData.TotalLose;
        int dailyWin = LocalCache.Gamer.RankingMatchData.DailyWin;
        int weeklyRankingPoint = evt.GetInt(5);
        RankingGameContent.SetData(group, score, win, lose, dailyWin, weeklyRankingPoint);
    }

    [Observer(GameLogType.RankingMatchDailyReward)]
    public void OnRankingMatchDailyReward(GameEvent evt)
    {
        RankingGameContent.RefreshReward();
    }

    [Observer(GameLogType.RankingMatchFightingChange)]
    public void OnRankingMatchFightingChange(GameEvent evt)
    {
        RankingGameContent.RefreshFighting();
    }
}
