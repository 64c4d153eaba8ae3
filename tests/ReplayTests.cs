using System;
using System.Collections.Generic;
using System.Linq;
using Destiny.Game;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// A battle's replay, from the arena's battle field: the replay the server holds is played in the battle scene
// as a record, and the player goes back to the town; one it no longer holds is only told.
[Collection("Engine")]
public class ReplayTests
{
    // The fight as the server kept it: the gamer's heroes against the rival's, on the goblin warband's field.
    static BattleReplay Replay(GameServer.Account account)
    {
        List<Hero> heroes = GameSession.Server.State.Find("tester").Heroes;
        var battle = new BattleInfo { UniqueID = Guid.NewGuid(), BattleID = 2, Type = BattleType.Arena };
        battle.GroupList.Add(new BattleGroupInfo { GamerID = account.GamerID, Group = 1, ControllerName = account.GamerName, HeroInfoList = heroes.Select(h => new BattleHeroInfo { HeroID = h.HeroID, Level = h.Level }).ToList() });
        battle.GroupList.Add(new BattleGroupInfo { GamerID = Guid.NewGuid().ToString(), Group = 2, ControllerName = "Rival", HeroInfoList = { new BattleHeroInfo { HeroID = heroes[0].HeroID, Level = 1 } } });
        return new BattleReplay { BattleReplayID = Guid.NewGuid(), BattleInfo = battle };
    }

    static ArenaChallengeHistory Fight(string name, BattleReplay replay)
    {
        return new ArenaChallengeHistory { Name = name, Avatar = "3", IsChallenge = true, Rank = 41, Date = DateTime.Now, BattleReplayID = replay.BattleReplayID };
    }

    [Fact]
    public void TheArenasBattleFieldReplaysAFight()
    {
        GameServer.Account account = GameSession.NewGamer("replayer");
        account.Level = 12;
        if (account.Heroes.Count == 0)
            account.Heroes.AddRange(GameSession.Server.State.Find("tester").Heroes);
        // Two fights: the rival's replay the server keeps, an older one's it no longer does.
        BattleReplay replay = Replay(account);
        account.ArenaShadowData = new ArenaGamerData { Rank = 42, BattleGamer = new BattleGamer { Fighting = 1234 } };
        account.ArenaShadowData.HistoryList.Add(Fight("Rival", replay));
        account.ArenaShadowData.HistoryList.Add(Fight("Old rival", Replay(account)));
        account.ArenaShadowData.HistoryList[1].Date = DateTime.Now.AddDays(-1);
        account.BattleReplayList.Clear();
        account.BattleReplayList.Add(replay);
        int results = account.BattleResults.Count;

        FightWindow hub = GameModeTests.OpenFightHub("replayer");
        Assert.True(Player.PressWired(GameModeTests.Item(hub, FightActivityType.Arena).gameObject));
        ArenaWindowController window = null;
        Assert.True(Player.RunUntil(() => (window = Object.FindObjectOfType<ArenaWindowController>()) != null && window.OnReturn != null));
        ArenaChallengeContent arena = window.ArenaChallengeContent;
        Assert.True(Player.PressWired(arena.BattleFieldBtn.gameObject));
        ArenaBattleFieldItem[] fights = null;
        Assert.True(Player.RunUntil(() => (fights = arena.BattleFieldContent.GetComponentsInChildren<ArenaBattleFieldItem>()).Length == 2));
        Assert.Equal(new[] { "Rival", "Old rival" }, fights.Select(f => f.TxtName.text));

        // The old fight's replay is gone: the player is told, and stays in the arena.
        FixedMessage[] before = Object.FindObjectsOfType<FixedMessage>().Where(m => m.IsPlaying).ToArray();
        Assert.True(Player.PressWired(fights[1].btnReplay.gameObject));
        Assert.True(Player.RunUntil(() => Object.FindObjectsOfType<FixedMessage>().Any(m => m.IsPlaying && !before.Contains(m))));
        Assert.True(WindowManager.IsWindowOpened(WindowType.Arena));

        Assert.True(Player.PressWired(fights[0].btnReplay.gameObject));
        Assert.True(Player.RunUntil(() => Player.InScene("Battle") && GameControl.Instance != null && GameControl.Instance.LoadFinished));
        Assert.Equal(BattleModeEnum.Record, LocalCache.BattleMode);
        Assert.Equal(replay.BattleReplayID.ToString(), BattleCache.GetInstance().ReplayID);
        Assert.Equal(2, BattleCache.GetInstance().CurrentBattleID);
        // The field's time runs out: the replay ends on the lose screen, and the player goes back to the town.
        BattleLoseResultUI lose = null;
        Assert.True(Player.RunUntil(() => (lose = Object.FindObjectOfType<BattleLoseResultUI>()) != null));
        Player.Press(lose.transform.Find("BtnExit"));
        Assert.True(Player.RunUntil(Player.InTown));
        // A replay sends no result, and the gamer is the player again.
        Assert.Equal(results, account.BattleResults.Count);
        Assert.Equal(account.GamerID, LocalCache.Gamer.GamerID);
    }
}
