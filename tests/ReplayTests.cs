using System;
using System.Collections.Generic;
using System.Linq;
using Destiny.Game;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// J17: a battle's replay, from the arena's battle field: the replay the server holds is played in the battle scene
// as a record, and the player goes back to the town.
[Collection("Engine")]
public class ReplayTests
{
    [Fact]
    public void TheArenasBattleFieldReplaysAFight()
    {
        GameServer.Account account = GameSession.NewGamer("replayer");
        account.Level = 12;
        Guid replayID = Guid.NewGuid();
        List<Hero> heroes = GameSession.Server.State.Find("tester").Heroes;
        if (account.Heroes.Count == 0)
            account.Heroes.AddRange(heroes);
        account.ArenaShadowData = new ArenaGamerData { Rank = 42, BattleGamer = new BattleGamer { Fighting = 1234 } };
        account.ArenaShadowData.HistoryList.Add(new ArenaChallengeHistory { Name = "Rival", Avatar = "3", IsChallenge = true, Rank = 41, Date = DateTime.Now, BattleReplayID = replayID });
        // The fight as the server kept it: the gamer's heroes against the rival's, on the goblin warband's field.
        var battle = new BattleInfo { UniqueID = Guid.NewGuid(), BattleID = 2, Type = BattleType.Arena };
        battle.GroupList.Add(new BattleGroupInfo { GamerID = account.GamerID, Group = 1, ControllerName = "replayer", HeroInfoList = heroes.Select(h => new BattleHeroInfo { HeroID = h.HeroID, Level = h.Level }).ToList() });
        battle.GroupList.Add(new BattleGroupInfo { GamerID = Guid.NewGuid().ToString(), Group = 2, ControllerName = "Rival", HeroInfoList = { new BattleHeroInfo { HeroID = heroes[0].HeroID, Level = 1 } } });
        account.BattleReplayList.Clear();
        account.BattleReplayList.Add(new BattleReplay { BattleReplayID = replayID, BattleInfo = battle });
        int results = account.BattleResults.Count;
        FightWindow hub = P9aTests.OpenFightHub("replayer");
        Assert.True(Player.PressWired(P9aTests.Item(hub, FightActivityType.Arena).gameObject));
        ArenaWindowController window = null;
        Assert.True(Player.RunUntil(() => (window = Object.FindObjectOfType<ArenaWindowController>()) != null && window.OnReturn != null));
        ArenaChallengeContent arena = window.ArenaChallengeContent;
        Assert.True(Player.PressWired(arena.BattleFieldBtn.gameObject));
        ArenaBattleFieldItem fight = null;
        Assert.True(Player.RunUntil(() => (fight = arena.BattleFieldContent.GetComponentsInChildren<ArenaBattleFieldItem>().FirstOrDefault()) != null));
        Assert.True(Player.PressWired(fight.btnReplay.gameObject));
        Assert.True(Player.RunUntil(() => Player.InScene("Battle") && GameControl.Instance != null && GameControl.Instance.LoadFinished));
        Assert.Equal(BattleModeEnum.Record, LocalCache.BattleMode);
        Assert.Equal(replayID.ToString(), BattleCache.GetInstance().ReplayID);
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
