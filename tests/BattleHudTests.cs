using System.Linq;
using Destiny.Game;
using UnityEngine;
using Xunit;

// The battle's HUD in a copy's battle: pause and go on, auto-fight, double speed, and leaving from the pause panel.
[Collection("Engine")]
public class BattleHudTests
{
    // From the town to a copy's battle with both heroes placed (a player of its own, with the tester's heroes).
    internal static void EnterCopyBattle(int copyID = 1)
    {
        if (!(Player.InTown() && LocalCache.Gamer.UserName == "battlehud"))
            QuestTests.EnterTownAs("battlehud", account =>
            {
                account.Energy = 80;
                if (account.Heroes.Count == 0)
                    account.Heroes.AddRange(GameSession.Server.State.Find("tester").Heroes);
            });
        UIManager.ShowCopyDetail(copyID);
        Assert.True(Player.PressWired(UIManager.CopyDetailCtx.EnterBtn));
        FormationWindow formation = BattleTests.PlaceBothHeroes();
        // A start within three seconds of the last one is dropped: the player presses again until it goes.
        Assert.True(Player.PressWired(formation.BtnStart.gameObject));
        Assert.True(Player.RunUntil(() => GameSession.Server.State.Find("battlehud").Battle != null || !Player.PressWired(formation.BtnStart.gameObject)));
        Assert.True(Player.RunUntil(() => Player.InScene("Battle") && GameControl.Instance != null && GameControl.Instance.LoadFinished));
    }

    [Fact]
    public void TheBattleIsPausedSpedUpAndLeftFromThePausePanel()
    {
        EnterCopyBattle();
        GameServer.Account account = GameSession.Server.State.Find("battlehud");
        int results = account.BattleResults.Count;
        BattleUI hud = Object.FindObjectOfType<BattleUI>();
        // Double speed, then pause: time stops and the pause panel shows; going on brings the doubled speed back.
        BattleSpeedUpUI speed = hud.GetComponentInChildren<BattleSpeedUpUI>();
        Assert.True(Player.RunUntil(() => speed.GetComponent<ButtonBase>().PressFunc != null));
        UICamera.Notify(speed.gameObject, "OnPress", false);
        Assert.Equal(2f, Time.timeScale);
        Player.Press(hud.Btn_Pause);
        Assert.True(hud.PausePanel.activeSelf);
        Assert.Equal(0f, Time.timeScale);
        Assert.True(GameControl.Instance.GameIsPausing());
        Player.Press(hud.transform.Find("BtnContinue"));
        Assert.False(hud.PausePanel.activeSelf);
        Assert.Equal(2f, Time.timeScale);
        Assert.False(GameControl.Instance.GameIsPausing());
        // Auto-fight goes on and off with its button.
        bool auto = BattleCache.GetInstance().IsAuto;
        Assert.True(Player.PressWired(hud.BtnAuto.gameObject));
        Assert.Equal(!auto, BattleCache.GetInstance().IsAuto);
        Assert.Equal(auto ? "AutoOff" : "AutoOn", hud.BtnAuto.spriteName);
        Player.Press(hud.BtnAuto);
        Assert.Equal(auto, BattleCache.GetInstance().IsAuto);
        // Leaving from the pause panel ends the battle undecided: the server takes a draw, and the game goes back to the town.
        Player.Press(hud.Btn_Pause);
        Player.Press(hud.transform.Find("BtnExit"));
        Assert.True(Player.RunUntil(() => account.BattleResults.Count > results));
        Assert.Equal(BattleResultStatus.Draw, account.BattleResults.Last().Status);
        Assert.True(Player.RunUntil(Player.InTown));
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void TheTimeRunningOutLosesTheBattleAndItsScreenLeadsBackToTheTown()
    {
        // Copy 2's battle is lost when its two seconds are over with goblins still standing.
        EnterCopyBattle(2);
        GameServer.Account account = GameSession.Server.State.Find("battlehud");
        int results = account.BattleResults.Count;
        UILabel time = Object.FindObjectOfType<TimeSpanUI>().GetComponent<UILabel>();
        Assert.True(Player.RunUntil(() => time.text == "00:01"));
        BattleLoseResultUI lose = null;
        Assert.True(Player.RunUntil(() => (lose = Object.FindObjectOfType<BattleLoseResultUI>()) != null));
        Assert.Equal("00:00", time.text);
        Assert.True(Player.RunUntil(() => account.BattleResults.Count > results));
        Assert.Equal(BattleResultStatus.Lose, account.BattleResults.Last().Status);
        Assert.Null(Object.FindObjectOfType<BattleRewardBoardUI>());
        Assert.True(Player.RunUntil(() => !lose.BtnAgain.activeSelf));
        Player.Press(lose.transform.Find("BtnExit"));
        Assert.True(Player.RunUntil(Player.InTown));
    }

    // The lost battle's statistics button shows the board of the battle's heroes in place of the lose screen; closing
    // the board brings the screen back.
    [Fact]
    public void TheLoseScreenShowsTheBattlesStatistics()
    {
        EnterCopyBattle(2);
        BattleLoseResultUI lose = null;
        Assert.True(Player.RunUntil(() => (lose = Object.FindObjectOfType<BattleLoseResultUI>()) != null && !lose.BtnAgain.activeSelf));
        Player.Press(lose.transform.Find("BtnStatistic"));
        BattleStatisticMain board = UIContainer.Instance.StatisticMain;
        Assert.True(board.Container.activeSelf);
        Assert.False(lose.gameObject.activeSelf);
        Assert.Equal(new[] { "Knight", "Archer" }, board.PVEItems.Where(item => item.gameObject.activeSelf).Select(item => item.LabelName.text));
        Assert.True(Player.PressWired(board.CloseBG));
        Assert.True(lose.gameObject.activeSelf);
        Player.Press(lose.transform.Find("BtnExit"));
        Assert.True(Player.RunUntil(Player.InTown));
    }
}
