using System.Collections.Generic;
using System.Linq;
using Destiny.Framework;
using Destiny.Game;
using UnityEngine;
using Xunit;

// A ranking match found on the cross server, its online battle synced by that server to its result, and
// back to the town; the ranking match's daily chest.
[Collection("Engine")]
public class PvpTests
{
    // The ranking match window open from the top bar, with cross-server play on and the match open all day; the
    // settings go back at the end.
    static RankingGameWindowController OpenRankingMatch(string userName)
    {
        GameSession.Server.State.GlobalVar[40] = 1;
        GameSession.Server.State.GlobalVarText.Add("0_1440");
        GameSession.EnterTown(userName);
        Assert.True(Player.PressWired(WindowManager.GamerInfoContent.btnRankingGame.gameObject));
        Assert.True(Player.RunUntil(() => WindowManager.IsWindowOpened(WindowType.RankingGame) && !UIManager.IsLoading));
        return Object.FindObjectOfType<RankingGameWindowController>();
    }

    static void CloseRankingMatch()
    {
        GameSession.Server.State.GlobalVar[40] = 0;
        GameSession.Server.State.GlobalVarText.RemoveAt(1);
        GameSession.LogOut();
    }

    // A gamer of this test's own with the tester's heroes, its scuffle formation of the first two.
    static GameServer.Account Gamer(string userName)
    {
        GameServer.Account account = GameSession.NewGamer(userName);
        account.Level = 12;
        if (account.Heroes.Count == 0)
            account.Heroes.AddRange(GameSession.Server.State.Find("tester").Heroes);
        return account;
    }

    // A search finds the rival searching too: the client goes to the cross server the search names, which
    // starts the match; the battle loads with the rival's heroes as the enemy, its turns run as the server's sync
    // checks allow, the win is taken over the cross server and the win board leads back to the town's ranking match.
    [Fact]
    public void ARankingMatchIsFoundAndFoughtOnTheCrossServer()
    {
        GameServer.Account account = Gamer("matcher");
        account.FormationList.Add(new Formation { Type = FormationType.RankingMatchScuffle, HeroList = { 1, 2, 0, 0, 0 } });
        GameServer.Account rival = Gamer("rival");
        rival.RankingMatchSearchHeroes = "1,2";
        try
        {
            RankingGameWindowController window = OpenRankingMatch("matcher");
            Assert.True(Player.PressWired(window.RankingGameContent.BtnSearch));
            Assert.True(Player.RunUntil(() => Player.InScene("Battle") && GameControl.Instance != null && GameControl.Instance.LoadFinished));
            Assert.True(BattleCache.GetInstance().IsCrossServer);
            Assert.Equal(GameSession.Server.TcpPort, GameClient.Instance().ServerPort_CrossServer);
            Assert.Null(rival.RankingMatchSearchHeroes);
            Assert.Equal(BattleType.RankingMatch, BattleCache.GetInstance().BattleInfo.Type);
            List<BaseController> enemies = UnitContainer.Instance.GetControllerFromCategory(FacadeCategoryEnum.Enemy);
            Assert.Equal(2, enemies.Count);
            // The battle runs only up to the turn the server's checks give.
            CoreExecutor executor = GameControl.Instance.CoreExecutor;
            Assert.True(Player.RunUntil(() => executor.GetTurn(true) > 20));
            Assert.True(executor.GetTurn(true) <= executor.SyncTurn);

            int score = account.RankingMatchData.Score;
            BattleTests.WinAndLeave(account);
            // The win counts at the server, with its score.
            Assert.Equal(1, account.RankingMatchData.TotalWin);
            Assert.Equal(score + GameSession.Server.State.RankingMatchWinScore, account.RankingMatchData.Score);
            Assert.True(Player.RunUntil(() => Player.InTown() && WindowManager.IsWindowOpened(WindowType.RankingGame)));
        }
        finally
        {
            rival.RankingMatchSearchHeroes = null;
            CloseRankingMatch();
        }
    }

    // In a ranking match the heroes' hits on the rival's heroes, and the rival's on them, are counted: the lost
    // match's screen names the rival, and its statistics button shows each side's damage on its heroes' rows.
    [Fact]
    public void TheLostRankingMatchsStatisticsShowBothSidesDamage()
    {
        Gamer("counter").FormationList.Add(new Formation { Type = FormationType.RankingMatchScuffle, HeroList = { 1, 2, 0, 0, 0 } });
        GameServer.Account rival = Gamer("counted");
        rival.RankingMatchSearchHeroes = "1,2";
        try
        {
            Assert.True(Player.PressWired(OpenRankingMatch("counter").RankingGameContent.BtnSearch));
            Assert.True(Player.RunUntil(() => Player.InScene("Battle") && GameControl.Instance != null && GameControl.Instance.LoadFinished));
            List<MobController> heroes = UnitContainer.Instance.GetControllerFromCategory(FacadeCategoryEnum.Hero).Cast<MobController>().ToList();
            List<MobController> enemies = UnitContainer.Instance.GetControllerFromCategory(FacadeCategoryEnum.Enemy).Cast<MobController>().ToList();
            System.Func<List<MobController>, bool> hurt = units => units.Any(unit => unit.MobModel.GetAttribute(AttributeType.HitPoint) < unit.MobModel.GetAttribute(AttributeType.MaxHitPoint));
            Assert.True(Player.RunUntil(() => hurt(heroes) && hurt(enemies)));
            foreach (MobController hero in heroes)
                hero.AddjustHp(new BattleDamage { Damage = -hero.MobModel.GetAttribute(AttributeType.HitPoint) }, null);
            BattleLoseResultUI lose = null;
            Assert.True(Player.RunUntil(() => (lose = Object.FindObjectOfType<BattleLoseResultUI>()) != null && !lose.BtnAgain.activeSelf));
            Assert.Equal(rival.GamerName, lose.RankingMatchGamerName.text);
            Player.Press(lose.transform.Find("BtnStatistic"));
            BattleStatisticMain board = UIContainer.Instance.StatisticMain;
            Assert.True(board.PVPContainer.activeSelf);
            foreach (BattleStatisticMainItemUI[] rows in new[] { board.MyItems, board.EnemyItems })
                Assert.True(rows.Where(row => row.gameObject.activeSelf).Sum(row => int.Parse(row.LabelNumValue.text.Replace(",", ""))) > 0);
            Assert.True(Player.PressWired(board.CloseBG));
            Player.Press(lose.transform.Find("BtnExit"));
            Assert.True(Player.RunUntil(() => Player.InTown() && WindowManager.IsWindowOpened(WindowType.RankingGame)));
        }
        finally
        {
            rival.RankingMatchSearchHeroes = null;
            CloseRankingMatch();
        }
    }

    // The cross server falls silent in the match: five seconds on, the lost-connection warning shows and stays; thirty
    // seconds on, the player is asked to leave, and leaving takes the game back to the town.
    [Fact]
    public void ASilentCrossServerWarnsAndThenOffersToLeaveTheMatch()
    {
        GameServer.Account account = Gamer("unheard");
        account.FormationList.Add(new Formation { Type = FormationType.RankingMatchScuffle, HeroList = { 1, 2, 0, 0, 0 } });
        GameServer.Account rival = Gamer("silent");
        rival.RankingMatchSearchHeroes = "1,2";
        try
        {
            Assert.True(Player.PressWired(OpenRankingMatch("unheard").RankingGameContent.BtnSearch));
            Assert.True(Player.RunUntil(() => Player.InScene("Battle") && GameControl.Instance != null && GameControl.Instance.LoadFinished));
            Assert.True(Player.RunUntil(() => GameControl.Instance.CoreExecutor.GetTurn(true) > 20));
            // The server's sync checks end with the battle it holds.
            account.Battle = null;
            UISprite warning = BattleSignalUI.Instance.SpriteMsg;
            Assert.True(Player.RunUntil(() => warning.alpha == 1, 10));
            ConfirmPanel confirm = null;
            Assert.True(Player.RunUntil(() => (confirm = Object.FindObjectOfType<ConfirmPanel>()) != null && confirm.gameObject.activeInHierarchy, 30));
            Assert.Equal(0, warning.alpha);
            Assert.True(Player.PressWired(confirm.BtnConfirm));
            Assert.True(Player.RunUntil(Player.InTown));
        }
        finally
        {
            rival.RankingMatchSearchHeroes = null;
            CloseRankingMatch();
        }
    }

    // The day's chest of one win, that win reached, opens from the ranking match's reward row: the server holds it
    // opened and the row's button goes dark.
    [Fact]
    public void TheDaysChestOfAWinOpensOnce()
    {
        GameServer.Account account = Gamer("chester");
        account.RankingMatchData = new RankingMatchGamerDisplay { Group = 2, DailyWin = 1 };
        try
        {
            RankingGameReward chest = OpenRankingMatch("chester").RankingGameContent.ListRewards[0];
            Assert.True(chest.gameObject.activeSelf);
            Assert.False(chest.BtnLingquDark.activeSelf);
            Assert.True(Player.PressWired(chest.BtnLingqu));
            Assert.True(Player.RunUntil(() => chest.BtnLingquDark.activeSelf));
            Assert.Equal(new[] { 1 }, account.RankingMatchData.RewardedWinTimes);
            // The chest's 100 money (its reward row's) is given.
            Assert.True(Player.RunUntil(() => LocalCache.Gamer.Money == 100));
            Assert.Equal(100, account.Money);
        }
        finally
        {
            CloseRankingMatch();
        }
    }
}
