/*
 * Fills a statistics panel from LocalCache.Gamer: total online time, finished quest count, money
 * and currency spend, then arena and ranking-match records. The arena section and the
 * ranking-match section are each shown only when SystemLockHelper reports that system unlocked,
 * and hidden otherwise. RenewInfo reads the cache on every call, so it must be called again after
 * the cached values change; SetData only delegates to it. The outer table is re-laid out on enable
 * and again at the end of each refresh, because showing or hiding sections changes its contents.
 */
using UnityEngine;
using Destiny.Framework;
using Destiny.Game;

public class VentureLicenceTabDataContent : MonoBehaviour {
    public UILabel TotalOnlineLabel;
    public UILabel FinishQuestLabel;
    public UILabel MoneyCostLabel;
    public UILabel RMBCostLabel;

    public UILabel txtOmnesFragment;
    public UILabel txtPowerSource;
    public UILabel txtFashionCoin;

    public GameObject objArena;
    public UILabel ArenaWinRateLabel;
    public UILabel ArenaWinLabel;
    public UILabel ArenaWinStreakLabel;
    public UILabel BestRankLabel;

    public GameObject objRankingMatch;
    public UILabel txtRankingMatchWinRate;
    public UILabel txtRankingMatchWinTimes;
    public UILabel txtRankingMatchLoseTimes;
    public UILabel txtRankingMatchWinStreak;

    public UITable tableOuter;

    /// <summary>
    /// Re-layout on every activation so the table matches whichever sections were left active.
    /// </summary>
    void OnEnable() {
        tableOuter.Reposition();
    }

    public void SetData() {
        RenewInfo();
    }

    public void RenewInfo() {
        TotalOnlineLabel.text = TimeHelper.GetRemainTimeStr5(LocalCache.Gamer.TotalOnlineTime);
        int count = LocalCache.Gamer.QuestHistoryList.Count;
        FinishQuestLabel.text = count.ToString();
        MoneyCostLabel.text = MathHelper.ToDigital((int)LocalCache.Gamer.UsedMoney);
        RMBCostLabel.text = MathHelper.ToDigital(LocalCache.Gamer.UsedRMB);

        txtOmnesFragment.text = MathHelper.ToDigital(LocalCache.Gamer.TotalOmnesFragment);
        txtPowerSource.text = MathHelper.ToDigital(LocalCache.Gamer.TotalPowerSource);
        txtFashionCoin.text = MathHelper.ToDigital(LocalCache.Gamer.TotalFashionCoin);
        if(!SystemLockHelper.IsSystemLock(SystemType.Arena)) {
            UnityHelper.SetGOActive(objArena, true);
            #region 竞技场
            string name = LocalCache.Gamer.ExtraData.ArenaGroupName;
            string groupName = ArenaUIHelper.GetGroupName(name);
            int arenaTotal = LocalCache.Gamer.ArenaTotalLose + LocalCache.Gamer.ArenaTotalWin;
            // Win rate as a percentage in double precision; for example, 3 wins and 1 loss give
            // 300 / 4 = 75. With no games the rate is 0, which avoids a division by zero.
            double arenaWinRate = arenaTotal != 0 ? (LocalCache.Gamer.ArenaTotalWin * 100d) / arenaTotal : 0;
            // Fallback best-rank text: the group name with the rank between two translated
            // fragments when a rank exists, otherwise a translated placeholder.
            string arenaBestRank = LocalCache.Gamer.ArenaBestRank > 0 ? groupName + TranslationHelper.Translate("Msg_Dn") + LocalCache.Gamer.ArenaBestRank + TranslationHelper.Translate("Msg_Mn"): TranslationHelper.Translate("Msg_WSB");
            // A zero rate, from no games or no wins, shows "--"; otherwise ".00" gives two
            // decimals, so 75 becomes "75.00%".
            ArenaWinRateLabel.text = arenaWinRate != 0 ? arenaWinRate.ToString(".00") + "%" : "--";
            ArenaWinLabel.text = LocalCache.Gamer.ArenaTotalWin.ToString();
            ArenaWinStreakLabel.text = LocalCache.Gamer.ArenaBestWinStreak.ToString();
            // A positive ArenaBestKingsRank takes precedence over the group-based best rank built
            // above.
            BestRankLabel.text = LocalCache.Gamer.ArenaBestKingsRank > 0 ? "" + TranslationHelper.Translate("Msg_WZZD") + "" + LocalCache.Gamer.ArenaBestKingsRank + "" + TranslationHelper.Translate("Msg_Mn") + "" : arenaBestRank;
            #endregion
        } else { UnityHelper.SetGOActive(objArena, false); }
        # region 天梯
        if(!SystemLockHelper.IsSystemLock(SystemType.RankingGame)) {
            UnityHelper.SetGOActive(objRankingMatch, true);
            // With no ranking games the rate is fixed at "0%" so the division below never runs
            // with zero.
            if(LocalCache.Gamer.RankingMatchData.TotalWin + LocalCache.Gamer.RankingMatchData.TotalLose == 0) {
                txtRankingMatchWinRate.text = "0%";
            } else {
                // Multiplying by 1.0f forces float division; "#.##" drops trailing zeros, so 2
                // wins of 3 give "66.67%" and 1 of 2 gives "50%".
                txtRankingMatchWinRate.text = (LocalCache.Gamer.RankingMatchData.TotalWin * 1.0f / (LocalCache.Gamer.RankingMatchData.TotalWin + LocalCache.Gamer.RankingMatchData.TotalLose)*100f).ToString("#.##")+"%";
            }
            txtRankingMatchWinTimes.text = LocalCache.Gamer.RankingMatchData.TotalWin.ToString();
            txtRankingMatchLoseTimes.text = LocalCache.Gamer.RankingMatchData.TotalLose.ToString();
            txtRankingMatchWinStreak.text = LocalCache.Gamer.RankingMatchData.WinStreak.ToString();
        } else { UnityHelper.SetGOActive(objRankingMatch, false); }
        #endregion
        // Re-layout after the two sections may have changed their active state.
        tableOuter.Reposition();
    }
}
