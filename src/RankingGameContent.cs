using System.Collections.Generic;
using System.Linq;
using Destiny.Framework;
using Destiny.Game;
using UnityEngine;

// The main panel of the ranking match: the gamer's group, score and record, the daily win rewards and the fighting of the formation.
public class RankingGameContent : MonoBehaviour
{
    public UILabel LblScore;
    public UILabel LblWin;
    public UILabel LblLose;
    public UILabel LblDailyWin;
    public UILabel LblWeeklyRankingPoint;
    public UILabel LblFighting;
    public RankingGameInfoContent InfoContent;
    public List<RankingGameReward> ListRewards = new List<RankingGameReward>();
    public RankingGameShopContent ShopContent;
    public GameObject BtnSearch;
    public GameObject BtnFormation;

    private RankingGameWindowController controller;
    private int group;
    private int dailyWin;

    void Start()
    {
        UIEventListener.Get(BtnSearch).onClick = OnSearchClick;
        UIEventListener.Get(BtnFormation).onClick = OnFormationClick;
    }

    // The search button starts matchmaking with the scuffle formation.
    void OnSearchClick(GameObject go)
    {
        controller.SendSearch();
    }

    // The team button opens the scuffle formation, whose save keeps the team the search sends.
    void OnFormationClick(GameObject go)
    {
        WindowManager.OpenWindow(WindowType.Formation, false, FormationType.RankingMatchScuffle);
    }

    public void InitData(RankingGameWindowController ctr)
    {
        controller = ctr;
        RefreshFighting();
    }

    public void SetData(int group, int score, int win, int lose, int dailyWin, int weeklyRankingPoint)
    {
        this.group = group;
        this.dailyWin = dailyWin;
        if (LblScore != null) LblScore.text = score.ToString();
        if (LblWin != null) LblWin.text = win.ToString();
        if (LblLose != null) LblLose.text = lose.ToString();
        if (LblDailyWin != null) LblDailyWin.text = dailyWin.ToString();
        if (LblWeeklyRankingPoint != null) LblWeeklyRankingPoint.text = weeklyRankingPoint.ToString();
        if (InfoContent != null) InfoContent.SetData(group);
        RefreshReward();
    }

    // The daily win rewards of the group are keyed group * 10 + wins needed; one row each, extra rows hidden.
    public void RefreshReward()
    {
        List<RewardSource> sources = SourceCache<RewardSource>.GetSourceList().Where(t => t.Type == RewardType.RankingMatchDailyWin && t.CompareValue / 10 == group).OrderBy(t => t.CompareValue).ToList();
        for (int i = 0; i < ListRewards.Count; i++)
        {
            RankingGameReward reward = ListRewards[i];
            UnityHelper.SetGOActive(reward, i < sources.Count);
            if (i < sources.Count) reward.SetData(controller, group, dailyWin, sources[i].CompareValue % 10);
        }
    }

    public void RefreshFighting()
    {
        if (LblFighting != null) LblFighting.text = LocalCache.Gamer.RankingMatchData.Fighting.ToString();
    }
}
