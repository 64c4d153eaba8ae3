using System.Linq;
using Destiny.Game;
using UnityEngine;
using Xunit;

// A campaign from the zone map: the town mark whose boss campaign is not yet won leads to the campaign's
// formation, its battle is fought, and the win counts in the campaign's history.
[Collection("Engine")]
public class CampaignTests
{
    [Fact]
    public void TheZoneMapsTownMarkLeadsToItsBossCampaignsBattle()
    {
        QuestTests.EnterTownAs("campaigner", account =>
        {
            account.Heroes.AddRange(GameSession.Server.State.Find("tester").Heroes);
            // The goblin fort's quest is done and its final quest held: its boss campaign is next.
            account.QuestData.QuestHistory.Add(301);
            account.QuestData.ProgressList.Add(QuestTests.Progress(302));
        });
        GameServer.Account campaigner = GameSession.Server.State.Find("campaigner");
        Player.Press(WindowManager.BottomButtonContent.BtnExplore);
        MapMark fort = null;
        Assert.True(Player.RunUntil(() => Player.InScene("Zone") && !LoadManager.HasLoadingProgress
            && (fort = Object.FindObjectsOfType<MapMark>().FirstOrDefault(mark => mark.LablMapName.text == "Goblin fort")) != null));
        Assert.True(Player.PressWired(fort.gameObject));
        FormationWindow formation = BattleTests.PlaceBothHeroes();
        Assert.True(Player.PressWired(formation.BtnStart.gameObject));
        Assert.True(Player.RunUntil(() => Player.InScene("Battle") && GameControl.Instance != null && GameControl.Instance.LoadFinished));
        Assert.Equal(new[] { 1, 2 }, campaigner.Battle.GroupList[0].HeroInfoList.Select(hero => hero.HeroID));
        Assert.Equal(BattleType.Campaign, BattleCache.GetInstance().BattleInfo.Type);
        Assert.Equal(1, BattleCache.GetInstance().BattleInfo.Var.CampaignID);
        Assert.True(Player.RunUntil(() => campaigner.BattleResults.Count > 0, 60));
        Assert.Equal(BattleResultStatus.Win, campaigner.BattleResults.Last().Status);
        Assert.True(Player.RunUntil(() => LocalCache.Gamer.CampaignHistoryList.Any(history => history.CampaignID == 1 && history.WinTimes == 1)));
        Assert.True(CampaignHelper.CheckCampaignIsComplete(1));
        BattleExitUI exit = null;
        Assert.True(Player.RunUntil(() => (exit = Object.FindObjectOfType<BattleExitUI>()) != null && exit.GetComponent<ButtonBase>().PressFunc != null));
        UICamera.Notify(exit.gameObject, "OnPress", false);
        Assert.True(Player.RunUntil(() => Player.InScene("Zone") && !LoadManager.HasLoadingProgress));
    }
}
