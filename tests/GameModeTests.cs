using System.Linq;
using Destiny.Game;
using UnityEngine;
using Xunit;

// The fight hub and what it leads to (copies, arena, void tower, treasure maps), from the HUD's Fight button; the
// ranking match and the wanted board, from the top bar.
[Collection("Engine")]
public class GameModeTests
{
    // The fight hub window, open from the HUD, its items filled from the server's answers.
    internal static FightWindow OpenFightHub(string userName = "tester")
    {
        GameSession.EnterTown(userName);
        if (!WindowManager.IsWindowOpened(WindowType.FightWindow))
        {
            // Back to the town's HUD from whatever window an earlier test left open.
            WindowManager.CloseAllWindow();
            Assert.True(Player.PressWired(WindowManager.BottomButtonContent.BtnFight.gameObject));
        }
        Assert.True(Player.RunUntil(() => WindowManager.IsWindowOpened(WindowType.FightWindow)));
        return Object.FindObjectOfType<FightWindow>();
    }

    // A player of this test's own, created before its first login with what the server holds for it.
    static GameServer.Account Account(string userName)
    {
        GameServer.Account account = GameSession.NewGamer(userName);
        account.Level = 12;
        account.Energy = 80;
        return account;
    }

    // The confirm panel, once shown, confirmed.
    static void PressConfirm()
    {
        ConfirmPanel confirm = null;
        Assert.True(Player.RunUntil(() => (confirm = Object.FindObjectOfType<ConfirmPanel>()) != null && confirm.gameObject.activeInHierarchy));
        Assert.True(Player.PressWired(confirm.BtnConfirm));
    }

    internal static FightItem Item(FightWindow window, FightActivityType type)
    {
        return window.TabFight.ListItems.Find(item => item.Type == type);
    }

    // The hub asks for the copies, arena, void tower and treasure maps and shows where the player stands.
    [Fact]
    public void TheFightHubShowsWhereThePlayerStands()
    {
        FightWindow window = OpenFightHub();
        Assert.True(Player.RunUntil(() => Item(window, FightActivityType.VoidTest).txtCurDesc.text == "3/20"));
        Assert.True(Player.RunUntil(() => Item(window, FightActivityType.Arena).txtRank.text == "42"));
        // Two maps out, of the queues given at the start and the three bought (those idle the client adds).
        Assert.True(Player.RunUntil(() => Item(window, FightActivityType.Treasure).txtCurDesc.text == "2/" + (GlobalVar.TreasuremapInitNumber + 3)));
        Assert.Equal("The first chapter", Item(window, FightActivityType.Copy).txtCurDesc.text);
        Assert.Equal("open", Item(window, FightActivityType.Copy).spItemBG.spriteName);
    }

    // The hub's copy item opens the chapter map; a copy cleared with three stars is swept for its energy: its times
    // left go down and it drops the copy's items; its times used up, a reset bought gives them back. The chapter passed
    // with three stars and its first copy's keeper won, a relic's source leads to the chapter's chest, opened once.
    [Fact]
    public void ACopyOpensFromTheHubAndIsSwept()
    {
        GameServer.Account account = Account("sweeper");
        account.CopyHistoryList.Add(new CopyHistory { CopyID = 101, StarLevel = 3, DailyWinTimes = 4, MaxFinishedLevel = 2 });
        account.CopyHistoryList.Add(new CopyHistory { CopyID = 102, StarLevel = 3 });
        account.Items.Add(new Item(505, 1));
        account.RMB = 50;
        FightWindow hub = OpenFightHub("sweeper");
        Assert.True(Player.PressWired(Item(hub, FightActivityType.Copy).gameObject));
        Assert.True(Player.RunUntil(() => WindowManager.IsWindowOpened(WindowType.Copy)));
        var chapter = Object.FindObjectOfType<CopyWinController>();
        Assert.Equal("The first chapter", chapter.ChapterNameLabel.text);
        CopyEnemyItem[] copies = chapter.MapItemOuter.GetComponentsInChildren<CopyEnemyItem>();
        Assert.Equal(new[] { "Forest gate", "Old mill" }, copies.Select(c => c.TxtName.text));
        Assert.Equal("1/5", copies[0].TxtTimes.text);

        Assert.True(Player.PressWired(copies[0].gameObject));
        var detail = Object.FindObjectOfType<CopyDetailContent>();
        Assert.Equal("Forest gate", detail.CopyNameLabel.text);
        Assert.True(detail.StartList.All(star => star.gameObject.activeSelf));
        Assert.True(Player.PressWired(detail.AutoOneBtn.gameObject));
        Assert.True(Player.RunUntil(() => detail.RemainTimesLabel.text == "0/5"));
        CopySweepRewardItem swept = detail.SweepContent.ListRewardItem.Single();
        Assert.Equal("第1战", swept.TimesLabel.text);
        Assert.Equal(504, swept.list_item.Single().Item.ItemID);
        Assert.Equal("0/5", copies[0].TxtTimes.text);
        Assert.Equal(5, account.CopyHistoryList.First().DailyWinTimes);
        Assert.Equal(80 - 6, LocalCache.Gamer.Energy);
        Assert.Equal(1, account.Items.Single(item => item.ItemID == 504).Number);

        // The reset's price (the copy's first reset cost) is confirmed and paid; the times come back.
        Assert.True(Player.PressWired(detail.ResetBtn));
        PressConfirm();
        Assert.True(Player.RunUntil(() => detail.RemainTimesLabel.text == "5/5"));
        Assert.Equal(30, account.RMB);
        Assert.Equal(30, LocalCache.Gamer.RMB);
        // The multi-sweep takes the copy's daily limit, five.
        Assert.True(Player.PressWired(detail.AutoThreeBtn.gameObject));
        Assert.True(Player.RunUntil(() => detail.RemainTimesLabel.text == "0/5"));
        Assert.Equal(5, account.CopyHistoryList.First().DailyWinTimes);

        WindowManager.CloseAllWindow();
        BagAndRoomsTests.PressInTheBag(505);
        MaterialFromItem source = null;
        Assert.True(Player.RunUntil(() => (source = Object.FindObjectsOfType<MaterialFromItem>().FirstOrDefault(each => each.redirection?.Type == RedirectionType.CopyTreasure)) != null));
        Assert.True(Player.PressWired(source.BtnGo.gameObject));
        Assert.True(Player.RunUntil(() => WindowManager.IsWindowOpened(WindowType.CopyTreasure)));
        var treasure = Object.FindObjectOfType<CopyTreasureContent>();
        Assert.True(Player.RunUntil(() => treasure.TxtName.text == "Gate keeper" && treasure.TreasureObj.activeSelf));
        Assert.True(Player.PressWired(treasure.TreasureObj));
        Assert.True(Player.RunUntil(() => LocalCache.Gamer.ItemList.Single(item => item.ItemID == 505).Number == 3));
        Assert.Equal(new[] { 2 }, account.CopyHistoryList.First().ChestList);
        // The box's opening ends: the chest's items are shown as gained, and the keeper stands done.
        GainRewardList gained = null;
        Assert.True(Player.RunUntil(() => (gained = Object.FindObjectOfType<GainRewardList>()) != null && gained.gameObject.activeInHierarchy));
        Assert.Contains(gained.GetComponentsInChildren<ItemIcon>(), icon => icon.Item != null && icon.Item.ItemID == 505 && icon.Item.Number == 2);
        Assert.Empty(LocalCache.ListCopyTreasureItems);
        Assert.True(treasure.txtDone.gameObject.activeSelf);
        Assert.False(treasure.TreasureObj.activeSelf);
        Assert.True(Player.PressWired(gained.Determine.gameObject));
        Assert.True(Player.RunUntil(() => gained == null || !gained.gameObject.activeInHierarchy));
        WindowManager.CloseAllWindow();
    }

    // A material's sources, from the bag, lead to a dungeon's detail; a dungeon won with three stars is swept, and
    // entered from its team setup: its battle is fought for its energy and drop, and the win leads back to the zone map.
    [Fact]
    public void AMaterialsDungeonOpensItsDetailAndIsSwept()
    {
        GameServer.Account account = Account("delver");
        account.Items.Add(new Item(504, 1));
        account.Heroes.AddRange(GameSession.Server.State.Find("tester").Heroes);
        account.SecretLandData.SecretLandHistoryList.Add(new SecretLandHistory { SecretLandID = 1, StarLevel = 3 });
        GameSession.EnterTown("delver");
        BagAndRoomsTests.PressInTheBag(504);
        MaterialFromListContent from = null;
        Assert.True(Player.RunUntil(() => (from = Object.FindObjectOfType<MaterialFromListContent>()) != null && from.SourceName.text == "Crystal shard"));
        MaterialFromItem dungeon = from.GetComponentsInChildren<MaterialFromItem>().Single();
        Assert.Equal("Goblin cellar", dungeon.PlaceBattle.text);

        Assert.True(Player.PressWired(dungeon.BtnGo.gameObject));
        Assert.True(Player.RunUntil(() => WindowManager.IsWindowOpened(WindowType.DungeonDetail)));
        var detail = Object.FindObjectOfType<DungeonDetailContent>();
        Assert.Equal("Goblin cellar", detail.NameLabel.text);
        Assert.True(detail.StartList.All(star => star.transform.localScale == Vector3.one));
        Assert.True(Player.PressWired(detail.AutoOneBtn.gameObject));
        Assert.True(Player.RunUntil(() => detail.SweepContent.gameObject.activeSelf && detail.SweepContent.ListRewardItem.Count == 1));
        Assert.Equal(1, account.SecretLandData.SecretLandHistoryList.Single().DailyTimes);
        // It takes the energy shown and gives the dungeon's drop.
        Assert.Equal(80 - 6, LocalCache.Gamer.Energy);
        Assert.Equal(2, account.Items.Single(item => item.ItemID == 504).Number);

        Assert.True(Player.PressWired(detail.EnterBtn));
        Assert.True(Player.PressWired(BattleTests.PlaceBothHeroes().BtnStart.gameObject));
        Assert.True(Player.RunUntil(() => Player.InScene("Battle") && GameControl.Instance != null && GameControl.Instance.LoadFinished));
        Assert.Equal(BattleType.SecretLand, BattleCache.GetInstance().BattleInfo.Type);
        Assert.Equal(1, BattleCache.GetInstance().CurrentBattleID);
        BattleTests.WinAndLeave(account);
        // None of the heroes fell: three stars.
        Assert.Equal(3, account.BattleResults.Last().Star);
        Assert.True(Player.RunUntil(() => Player.InScene("Zone") && !LoadManager.HasLoadingProgress));
        // The win counts in the dungeon's history, as the sweep's did.
        SecretLandHistory history = LocalCache.Gamer.SecretLandData.SecretLandHistoryList.Single();
        Assert.Equal(1, history.TotalWinTimes);
        Assert.Equal(2, history.DailyTimes);
        // And, as the sweep, takes its energy and gives its drop.
        Assert.Equal(80 - 6 - 6, account.Energy);
        Assert.Equal(80 - 6 - 6, LocalCache.Gamer.Energy);
        Assert.Equal(3, LocalCache.Gamer.ItemList.Single(item => item.ItemID == 504).Number);
    }

    // The walking town's delver, pressed, opens the town's dungeon list (ExploreManager.GetSecretLand); a dungeon
    // of the list opens its detail.
    [Fact]
    public void TheTownsDelverListsItsDungeons()
    {
        GameServer.Account account = Account("spelunker");
        account.ZoneID = 1;
        if (account.Heroes.Count == 0) account.Heroes.Add(new Hero { HeroID = 1, Level = 12 });
        GameSession.EnterTown("spelunker");
        TownTests.EnterFirstTown(account);
        TownTests.PressNPC(TownTests.NPC(12));
        DungeonListContent list = null;
        DungeonItem cellar = null;
        Assert.True(Player.RunUntil(() => WindowManager.IsWindowOpened(WindowType.Dungeons) && (list = Object.FindObjectOfType<DungeonListContent>()) != null
            && (cellar = list.GetComponentsInChildren<DungeonItem>().FirstOrDefault()) != null));
        Assert.Equal("First town", list.TownName.text);
        Assert.Equal("Goblin cellar", cellar.NameLabel.text);

        Assert.True(Player.PressWired(cellar.gameObject));
        Assert.True(Player.RunUntil(() => WindowManager.IsWindowOpened(WindowType.DungeonDetail)));
        Assert.Equal("Goblin cellar", Object.FindObjectOfType<DungeonDetailContent>().NameLabel.text);
        WindowManager.CloseAllWindow();
        Player.Press(WindowManager.BottomButtonContent.BtnHome);
        Assert.True(Player.RunUntil(Player.InTown));
    }

    // The hub's arena item opens the arena with the player's rank and its ladder; the cooldown is cleared for its
    // RMB; a refresh brings the next opponents, and an opponent's detail leads to the challenge's formation, whose start
    // fights the opponent's heroes for the energy shown. Won, the player takes the opponent's rank, a new best; the
    // battle field lists the challenge, which is shared; the day's first chest and the best rank's waiting reward are
    // taken.
    [Fact]
    public void TheArenaShowsTheOpponentsAndAChallengeOpensItsFormation()
    {
        GameServer.Account account = Account("challenger");
        account.ArenaShadowData = new ArenaGamerData { Rank = 42, BestRank = 42, BattleGamer = new BattleGamer { Fighting = 1234 } };
        account.ArenaData.NextChallengeTime = System.DateTime.Now.AddMinutes(10);
        account.RMB = 100;
        account.RewardList.Add(new Reward { RewardID = 7511, DepositType = DepositType.ArenaBestRank, RewardValueList = { new GameValue { Type = GameValueType.RMB, Value = 50 } } });
        account.Heroes.AddRange(GameSession.Server.State.Find("tester").Heroes);
        account.ArenaNextOpponentList.Add(new ArenaGamerDisplay { GamerID = System.Guid.NewGuid(), Name = "Rival", Avatar = "3", Rank = 41, Fighting = 1500, BattleHeroList = { new BattleHeroInfo { HeroID = 1, Level = 13 }, new BattleHeroInfo { HeroID = 2, Level = 13 } } });
        account.ArenaNextOpponentList.Add(new ArenaGamerDisplay { GamerID = System.Guid.NewGuid(), Name = "Champion", Avatar = "5", Rank = 40, Fighting = 2100 });
        FightWindow hub = OpenFightHub("challenger");
        Assert.True(Player.PressWired(Item(hub, FightActivityType.Arena).gameObject));
        Assert.True(Player.RunUntil(() => WindowManager.IsWindowOpened(WindowType.Arena)));
        var window = Object.FindObjectOfType<ArenaWindowController>();
        ArenaChallengeContent arena = window.ArenaChallengeContent;
        // The window has started (its Start hands the content the window its buttons ask).
        Assert.True(Player.RunUntil(() => window.OnReturn != null));
        Assert.True(Player.RunUntil(() => arena.MyRankLabel.text == "42"));
        Assert.Equal("1234", arena.MyFightingLabel.text);
        Assert.True(arena.CDObject.activeSelf);
        Assert.True(Player.PressWired(arena.CleanCDBtn.gameObject));
        PressConfirm();
        Assert.True(Player.RunUntil(() => !arena.CDObject.activeSelf));
        Assert.Equal(90, account.RMB);
        // The window asked for the arena's ladder too.
        Assert.True(Player.RunUntil(() => LocalCache.ArenaRankTable.ContainsKey(0) && LocalCache.ArenaRankTable[0].Count == 2));
        // A refresh asks the server for the opponents; they come into view one after another.
        Assert.True(Player.PressWired(arena.RefreshEnemyBtn.gameObject));
        ArenaOpponentItem[] opponents = null;
        Assert.True(Player.RunUntil(() => (opponents = arena.EnemyListRoot.GetComponentsInChildren<ArenaOpponentItem>()).Length == 2));
        Assert.Equal(new[] { "Champion", "Rival" }, opponents.Select(o => o.NameLabel.text));
        // The gamer's own place shows among them.
        Assert.True(arena.EnemyListRoot.GetComponentsInChildren<ArenaSelfPosItem>(true).Single().gameObject.activeSelf);

        Assert.True(Player.PressWired(opponents[1].gameObject));
        ArenaEnemyDetailContent detail = arena.EnemyDetailContent;
        Assert.Equal("Rival", detail.TxtTargetName.text);
        Assert.Equal("1500", detail.TxtFighting.text);
        // Rival has no guardian; the challenge's energy cost and the special challenges left show all the same.
        Assert.Equal(GlobalVar.ArenaConsumeEnergyNumber.ToString(), detail.btnFight.txtCost.text);
        Assert.Equal("0/0", detail.txtSPTimes.text);
        Assert.True(Player.PressWired(detail.btnFight.gameObject));
        // Once today's arena coins reach the settings' cap, the challenge goes on only when confirmed.
        ConfirmPanel confirm = null;
        Assert.True(Player.RunUntil(() => WindowManager.IsWindowOpened(WindowType.Formation)
            || ((confirm = Object.FindObjectOfType<ConfirmPanel>()) != null && confirm.gameObject.activeInHierarchy)));
        if (!WindowManager.IsWindowOpened(WindowType.Formation))
            Assert.True(Player.PressWired(confirm.BtnConfirm));
        Assert.True(Player.RunUntil(() => WindowManager.IsWindowOpened(WindowType.Formation)));
        Assert.True(Player.PressWired(BattleTests.PlaceBothHeroes().BtnStart.gameObject));
        Assert.True(Player.RunUntil(() => Player.InScene("Battle") && GameControl.Instance != null && GameControl.Instance.LoadFinished));
        Assert.Equal(BattleType.Arena, BattleCache.GetInstance().BattleInfo.Type);
        Assert.Equal(80 - GlobalVar.ArenaConsumeEnergyNumber, LocalCache.Gamer.Energy);
        Assert.Equal(new[] { 1, 2 }, UnitContainer.Instance.GetControllerFromCategory(FacadeCategoryEnum.Enemy).Cast<MobController>().Select(enemy => enemy.MobModel.mobID).OrderBy(id => id));
        BattleTests.WinAndLeave(account);
        Assert.True(Player.RunUntil(() => Player.InTown() && WindowManager.IsWindowOpened(WindowType.Arena)));
        window = Object.FindObjectOfType<ArenaWindowController>();
        arena = window.ArenaChallengeContent;
        Assert.True(Player.RunUntil(() => arena.MyRankLabel.text == "41"));
        Assert.Equal(42, account.ArenaOpponentList.Single(o => o.Name == "Rival").Rank);
        // A new best rank, one place up, shows.
        ArenaHistoryRankContent best = null;
        Assert.True(Player.RunUntil(() => (best = Object.FindObjectOfType<ArenaHistoryRankContent>()) != null && best.gameObject.activeInHierarchy));
        Assert.Equal("1", best.txtUpgradeRank.text);
        Assert.True(Player.RunUntil(() => !best.gameObject.activeSelf));

        Assert.True(Player.PressWired(arena.BattleFieldBtn.gameObject));
        ArenaBattleFieldItem fought = Object.FindObjectsOfType<ArenaBattleFieldItem>().Single(item => item.gameObject.activeInHierarchy);
        Assert.Equal("Rival", fought.TxtName.text);
        Assert.True(Player.PressWired(fought.btnShare.gameObject));
        PressConfirm();
        Assert.True(Player.RunUntil(() => SocialTests.Shown(TranslationHelper.Translate("Msg_Share_Success"))));

        Assert.True(Player.PressWired(arena.btnDailyWinChest.gameObject));
        ArenaDailyWinChest chest = window.ArenaDailyWinChestContent.ChestList[0];
        Assert.True(chest.RewardBtn.gameObject.activeSelf);
        int money = account.Money;
        Assert.True(Player.PressWired(chest.RewardBtn.gameObject));
        Assert.True(Player.RunUntil(() => chest.Rewarded.gameObject.activeSelf));
        Assert.Equal(money + 200, account.Money);

        Assert.True(Player.PressWired(arena.btnReward.gameObject));
        ArenaRewardItem rankReward = arena.RewardContent.listRewardItem.Single();
        Assert.True(Player.PressWired(rankReward.BtnGet));
        Assert.True(Player.RunUntil(() => LocalCache.Gamer.RMB == 140));
        Assert.Equal(140, account.RMB);
        // Taken, it shows so, its button gone.
        Assert.True(Player.RunUntil(() => rankReward.goGetted.activeSelf && !rankReward.BtnGet.activeSelf));
    }

    // The arena's defence: its formation, the heroes placed and saved, has them defend the gamer.
    [Fact]
    public void TheArenaDefenceIsSet()
    {
        GameServer.Account account = Account("defender");
        if (account.Heroes.Count == 0)
            account.Heroes.AddRange(GameSession.Server.State.Find("tester").Heroes);
        FightWindow hub = OpenFightHub("defender");
        Assert.True(Player.PressWired(Item(hub, FightActivityType.Arena).gameObject));
        ArenaWindowController window = null;
        Assert.True(Player.RunUntil(() => (window = Object.FindObjectOfType<ArenaWindowController>()) != null && window.OnReturn != null));
        Assert.True(Player.PressWired(window.ArenaChallengeContent.AdjustDefenceFormationBtn.gameObject));
        Assert.True(Player.RunUntil(() => WindowManager.IsWindowOpened(WindowType.Formation)));
        Assert.True(Player.PressWired(BattleTests.PlaceBothHeroes().BtnSave.gameObject));
        Assert.True(Player.RunUntil(() => !WindowManager.IsWindowOpened(WindowType.Formation)));
        Assert.Equal(new[] { 1, 2 }, LocalCache.Gamer.ArenaShadowData.BattleGamer.HeroInfoList.Select(hero => hero.HeroID).OrderBy(id => id));
        Assert.Equal(new[] { 1, 2 }, account.ArenaShadowData.BattleGamer.HeroInfoList.Select(hero => hero.HeroID).OrderBy(id => id));
        WindowManager.CloseWindow(WindowType.Arena);
        // The save went out as a battle's start, and the next start within 3 s is dropped (BattleMessageControl): the
        // next test's battle waits that long.
        Player.RunUntil(() => false, 3);
    }

    // The hub's treasure item opens the expeditions: the maps out and the idle queues, as the server lists them; a
    // finished one's row opens its report, whose confirm collects its finds; the window's map list leads to a map's
    // start, with a hero chosen, for the money shown; one under way opens its map, from which it is stopped or quick
    // finished.
    [Fact]
    public void TheTreasureWindowListsTheExpeditions()
    {
        GameServer.Account account = Account("digger");
        account.Money = 1000;
        account.RMB = 100;
        account.Heroes.AddRange(GameSession.Server.State.Find("tester").Heroes);
        var sailing = new Treasuremap { UniqueID = System.Guid.NewGuid(), MapID = 1, Status = TreasuremapGamerStatus.Path, ExpiredDate = System.DateTime.Now.AddHours(1) };
        account.Treasuremaps.Add(sailing);
        account.TreasuremapList.Add(new TreasuremapDisplay { UniqueID = sailing.UniqueID, MapID = 1, Status = TreasuremapGamerStatus.Path });
        var done = new Treasuremap { UniqueID = System.Guid.NewGuid(), MapID = 2, Status = TreasuremapGamerStatus.Done,
            EventList = { new TreasuremapEventHistory { GameValueList = { new GameValue(GameValueType.Money, 300) }, ItemList = { new Item(504, 2) } } } };
        account.Treasuremaps.Add(done);
        account.TreasuremapList.Add(new TreasuremapDisplay { UniqueID = done.UniqueID, MapID = 2, Status = TreasuremapGamerStatus.Done });
        account.TreasuremapBuyQueueNumber = 3;
        FightWindow hub = OpenFightHub("digger");
        Assert.True(Player.PressWired(Item(hub, FightActivityType.Treasure).gameObject));
        Assert.True(Player.RunUntil(() => WindowManager.IsWindowOpened(WindowType.Treasure)));
        var window = Object.FindObjectOfType<TreasureWindowController>();
        Assert.True(window.ListTabs[0].Checked);
        // The queues are those given at the start and the three bought; those with no map out are idle.
        int queues = GlobalVar.TreasuremapInitNumber + 3;
        ExploreListItem[] expeditions = null;
        Assert.True(Player.RunUntil(() => (expeditions = window.ExploreListContent.GetComponentsInChildren<ExploreListItem>()).Length == queues));
        Assert.Equal(new[] { "Desert tomb", "Sunken ship" }, expeditions.Take(2).Select(e => e.TxtName.text));
        Assert.All(expeditions.Skip(2), idle => Assert.Equal("Idle", idle.TxtStatus.text));
        // A finished expedition marks the explore tab.
        Assert.True(window.ListTabs[0].spRedpoint.gameObject.activeSelf);

        Player.Press(expeditions[0]);
        // The report shows the expedition once the server has sent it.
        Assert.True(Player.RunUntil(() => window.ReportContent.gameObject.activeSelf && LocalCache.Gamer.TreasuremapData.MapList.Any(map => map.UniqueID == done.UniqueID)));
        Assert.True(Player.PressWired(window.ReportContent.BtnConfirm));
        Assert.True(Player.RunUntil(() => LocalCache.Gamer.Money == 1300));
        Assert.Equal(2, account.Items.Single(item => item.ItemID == 504).Number);
        Assert.True(Player.RunUntil(() => window.ExploreListContent.GetComponentsInChildren<ExploreListItem>().Count(e => e.TxtName.text == "Desert tomb") == 0));
        Assert.False(window.ListTabs[0].spRedpoint.gameObject.activeSelf);

        Player.Press(window.transform.Find("BtnMapList"));
        TreasureMapListItem ship = null;
        Assert.True(Player.RunUntil(() => (ship = window.MapListContent.GetComponentsInChildren<TreasureMapListItem>().FirstOrDefault(map => map.TxtName.text == "Sunken ship")) != null));
        Assert.True(Player.PressWired(ship.gameObject));
        ExploreDetailContent start = window.ExploreDetail;
        Assert.True(Player.RunUntil(() => start.gameObject.activeInHierarchy && start.TxtMapName.text == "Sunken ship"));
        // The default time is the third of the settings' (12 hours), at the map's money an hour.
        Assert.Equal("1,200", start.txtCost.text);
        Assert.True(Player.PressWired(start.ListHeroOuters[0].gameObject));
        HeroChooseContentItem hero = null;
        Assert.True(Player.RunUntil(() => (hero = window.HeroChooseCtx.GetComponentsInChildren<HeroChooseContentItem>().FirstOrDefault()) != null));
        Assert.True(Player.PressWired(hero.gameObject));
        Assert.True(Player.PressWired(window.HeroChooseCtx.BtnConfirm.gameObject));
        Assert.True(Player.PressWired(start.BtnExplore));
        Assert.True(Player.RunUntil(() => LocalCache.Gamer.Money == 100));
        Assert.Equal(1, account.Treasuremaps.Last().MapID);
        Assert.True(Player.RunUntil(() => window.ExploreListContent.GetComponentsInChildren<ExploreListItem>().Count(e => e.TxtName.text == "Sunken ship") == 2));

        // An expedition under way shows its map, which asks for its events: its leg ends with it. Stopped, it is done.
        TreasureMapDetailContent map = OpenTheExpedition(window, sailing.UniqueID);
        Assert.True(Player.RunUntil(() => LocalCache.Gamer.TreasuremapData.MapList.Single(m => m.UniqueID == sailing.UniqueID).NodeCompleteDate == sailing.ExpiredDate));
        Assert.True(Player.PressWired(map.BtnInterrupt));
        PressConfirm();
        Assert.True(Player.RunUntil(() => LocalCache.Gamer.TreasuremapData.MapDisplayList.Single(m => m.UniqueID == sailing.UniqueID).Status == TreasuremapGamerStatus.Done));
        // The one set out is quick finished for the RMB shown.
        map = OpenTheExpedition(window, account.Treasuremaps.Single(m => m.Status == TreasuremapGamerStatus.Path).UniqueID);
        Assert.Equal("50", map.txtCost.text);
        Assert.True(Player.PressWired(map.BtnComplete));
        PressConfirm();
        Assert.True(Player.RunUntil(() => LocalCache.Gamer.TreasuremapData.DailyQuickFinishTimes == 1));
        Assert.Equal(50, account.RMB);
        Assert.Equal(2, LocalCache.Gamer.TreasuremapData.MapDisplayList.Count(m => m.Status == TreasuremapGamerStatus.Done));
        WindowManager.CloseAllWindow();
    }

    // The treasure window's row of the expedition, pressed, opens its map.
    static TreasureMapDetailContent OpenTheExpedition(TreasureWindowController window, System.Guid uniqueID)
    {
        ExploreListItem row = null;
        Assert.True(Player.RunUntil(() => (row = window.ExploreListContent.GetComponentsInChildren<ExploreListItem>().FirstOrDefault(e => e.mapUniqueID == uniqueID)) != null));
        TreasureMapDetailContent map = null;
        Assert.True(Player.RunUntil(() => { Player.Press(row); return (map = Object.FindObjectOfType<TreasureMapDetailContent>()) != null && map.TxtMapName.text == "Sunken ship"; }));
        return map;
    }

    // The hub's void item loads the void tower's scene, whose tower shows the floors about the player's
    // and whose window the stars the server holds; the floor's guard is challenged, and the battle won, the player goes
    // up to the next floor, whose chest opens free with its coins.
    [Fact]
    public void TheVoidTowerLoadsWithTheStarsWon()
    {
        GameServer.Account account = Account("voidclimber");
        account.VoidTestData = new GamerVoidTestData { Floor = 4, CompleteFloor = 3, TotalStar = 7, CurrentTest = new VoidTest { Type = VoidTestFloorType.Battle, Opponent = GameSession.Server.State.VoidTestFloors[4].Opponent } };
        account.Heroes.AddRange(GameSession.Server.State.Find("tester").Heroes);
        account.VoidTestMaxFloor = 20;
        FightWindow hub = OpenFightHub("voidclimber");
        Assert.True(Player.PressWired(Item(hub, FightActivityType.VoidTest).gameObject));
        Assert.True(Player.RunUntil(() => Player.InScene("VoidScene") && WindowManager.IsWindowOpened(WindowType.VoidWindow)));
        var window = Object.FindObjectOfType<VoidWindow>();
        Assert.True(Player.RunUntil(() => window.txtStar.text == "x7"));
        // The floors in view start one below the player's.
        VoidTower tower = Object.FindObjectOfType<VoidControl>().Tower;
        Assert.Equal(new[] { "3", "4", "5", "6" }, tower.ListFloor.Select(floor => floor.txtFloor.text));
        Assert.True(Player.RunUntil(() => !LoadManager.HasLoadingProgress));
        // The floor answers a press once the tower stands still: its guard is shown.
        Assert.True(Player.RunUntil(() => { Player.Press(tower.ListFloor[1].enemyObj.transform); return tower.EnemyContent.txtGamerName.text == "Shade"; }));
        Assert.True(Player.PressWired(tower.EnemyContent.btnFight.gameObject));
        Assert.True(Player.PressWired(BattleTests.PlaceBothHeroes().BtnStart.gameObject));
        Assert.True(Player.RunUntil(() => Player.InScene("Battle") && GameControl.Instance != null && GameControl.Instance.LoadFinished));
        Assert.Equal(BattleType.VoidTest, BattleCache.GetInstance().BattleInfo.Type);
        BattleTests.WinAndLeave(account);
        Assert.True(Player.RunUntil(() => Player.InScene("VoidScene") && LocalCache.Gamer.VoidTestData.Floor == 5));
        Assert.Equal(VoidTestFloorType.Chest, account.VoidTestData.CurrentTest.Type);
        window = Object.FindObjectOfType<VoidWindow>();
        Assert.True(Player.RunUntil(() => !LoadManager.HasLoadingProgress));
        tower = Object.FindObjectOfType<VoidControl>().Tower;
        Assert.True(Player.PressWired(tower.ListFloor.Single(floor => floor.Floor == 5).amTreasure.gameObject));
        Assert.True(Player.PressWired(tower.TreasureContent.btnOpen.gameObject));
        Assert.True(Player.RunUntil(() => LocalCache.Gamer.VoidTestCoin == 10 && LocalCache.Gamer.VoidTestData.CurrentTest.Chest.HasRewarded));
        // The player goes on to the buff floor (once the tower has moved there) and buys its buff for the coins.
        Assert.True(Player.PressWired(tower.TreasureContent.btnGiveup.gameObject));
        VoidTowerFloor buffFloor = null;
        Assert.True(Player.RunUntil(() => LocalCache.Gamer.VoidTestData.Floor == 6 && (buffFloor = tower.ListFloor.SingleOrDefault(floor => floor.Floor == 6)) != null));
        // The floor answers a press once the tower has stopped moving: the buffs of the floor are shown.
        Assert.True(Player.RunUntil(() => { Player.Press(buffFloor.amBuff); return tower.BuffContent.txtTitle.text.Contains("6"); }));
        Assert.True(Player.PressWired(tower.BuffContent.listBuffItem[0].btnBuy.gameObject));
        Assert.True(Player.RunUntil(() => LocalCache.Gamer.VoidTestData.Buff.AttributeTable.Count == 1));
        Assert.Equal(0, account.VoidTestCoin);
        // Once the loading screen has gone, the window's return (its return button's handler) leads back to the town.
        window.OnReturn(null);
        Assert.True(Player.RunUntil(Player.InTown));
    }

    // With cross-server play on and the match open, the top bar's ranking button opens the ranking match with the
    // player's record; a search with no team is refused; the team button's formation saves the scuffle team, and a
    // search sends it and shows the wait, which the player cancels.
    [Fact]
    public void TheRankingMatchShowsTheRecordAndSearches()
    {
        GameServer.Account account = Account("ranker");
        account.RankingMatchData = new RankingMatchGamerDisplay { Group = 2, Score = 640, TotalWin = 7, TotalLose = 3, DailyWin = 1 };
        account.Heroes.AddRange(GameSession.Server.State.Find("tester").Heroes);
        // The scuffle team as the client's daily renew leaves it: no heroes.
        account.FormationList.Add(new Formation { Type = FormationType.RankingMatchScuffle });
        // The settings of every login: cross-server play (40) and the match's open times (text 1, all day).
        System.Collections.Generic.List<int> settings = GameSession.Server.State.GlobalVar;
        System.Collections.Generic.List<string> texts = GameSession.Server.State.GlobalVarText;
        settings[40] = 1;
        texts.Add("0_1440");
        try
        {
            GameSession.EnterTown("ranker");
            ButtonBase button = WindowManager.GamerInfoContent.btnRankingGame;
            Assert.True(button.gameObject.activeSelf);
            Assert.True(Player.PressWired(button.gameObject));
            Assert.True(Player.RunUntil(() => WindowManager.IsWindowOpened(WindowType.RankingGame)));
            var window = Object.FindObjectOfType<RankingGameWindowController>();
            RankingGameContent record = window.RankingGameContent;
            Assert.True(Player.RunUntil(() => record.LblScore.text == "640" && !UIManager.IsLoading));
            Assert.Equal(new[] { "640", "7", "3", "1" }, new[] { record.LblScore, record.LblWin, record.LblLose, record.LblDailyWin }.Select(l => l.text));

            Assert.True(Player.PressWired(record.BtnSearch));
            Assert.True(Player.RunUntil(() => SocialTests.Shown(TranslationHelper.Translate("GameExceptionType_RankingMatchFormationNotSet"))));
            Assert.Null(account.RankingMatchSearchHeroes);

            Assert.True(Player.PressWired(record.BtnFormation));
            FormationWindow formation = BattleTests.PlaceBothHeroes();
            Assert.True(Player.PressWired(formation.BtnSave.gameObject));
            Assert.True(Player.RunUntil(() => !WindowManager.IsWindowOpened(WindowType.Formation)
                && FormationHelper.GetFormation(LocalCache.Gamer, FormationType.RankingMatchScuffle).HeroList.Count(id => id != 0) == 2));
            Assert.Equal(2, account.FormationList.Single(f => f.Type == FormationType.RankingMatchScuffle).HeroList.Count(id => id != 0));
            // The formation, opened from the top bar's window, closed it: the player opens it again and searches. (The save
            // went as a battle start, which holds the next for three seconds, BattleMessageControl.SendBattleStart; a
            // window opens again only half a second after its last opening, WindowManager.IsWindowOpenTooOpfen.)
            float saved = Time.realtimeSinceStartup;
            Assert.True(Player.RunUntil(() => Time.realtimeSinceStartup > saved + 3));
            Assert.True(Player.PressWired(button.gameObject));
            Assert.True(Player.RunUntil(() => (window = Object.FindObjectOfType<RankingGameWindowController>()) != null));
            Assert.True(Player.PressWired(window.RankingGameContent.BtnSearch));
            RankingGameSearch search = window.RankingGameSearch;
            Assert.True(Player.RunUntil(() => search.gameObject.activeSelf && search.LblLeftTime.text.Length > 0));
            Assert.Equal(new[] { 1, 2 }, account.RankingMatchSearchHeroes.Split(',').Select(int.Parse).Where(id => id != 0).OrderBy(id => id));
            Assert.True(Player.PressWired(search.BtnCancel));
            Assert.False(search.gameObject.activeSelf);
            // The cancel goes to the cross server the search was sent to.
            Assert.True(Player.RunUntil(() => account.RankingMatchSearchHeroes == null));
        }
        finally
        {
            settings[40] = 0;
            texts.RemoveAt(1);
            GameSession.LogOut();
        }
    }

    // The top bar's wanted button opens the board on its second tab, showing the mobs of the targets the server
    // lists (the top bar counts them) and the airship's trips left; one given up goes from the board and from the server;
    // the board's history.
    [Fact]
    public void TheWantedBoardListsTheTargetsAndOneIsGivenUp()
    {
        GameServer.Account account = Account("hunter");
        account.WantedData.GroupList.Add(new WantedNpcGroup { Rarity = Rarity.Uncommon,
            NpcList = { new WantedNpc { WantedID = 1, TownID = 1 }, new WantedNpc { WantedID = 2, TownID = 1 } } });
        account.WantedRefreshList.Add(new WantedRefreshData { WantedID = 1, RefreshTick = 10 });
        account.WantedRefreshList.Add(new WantedRefreshData { WantedID = 2, RefreshTick = 11 });
        GameSession.EnterTown("hunter");
        // A trip come back since the login: the board asks for the trips.
        account.AirshipTranportTimes = 3;
        ButtonBase button = WindowManager.GamerInfoContent.btnWanted;
        Assert.True(Player.PressWired(button.gameObject));
        Assert.True(Player.RunUntil(() => WindowManager.IsWindowOpened(WindowType.WantedList)));
        // The board asks for the targets; the top bar counts them too.
        var board = Object.FindObjectOfType<WantedListContent>();
        WantedIconItem[] targets = null;
        Assert.True(Player.RunUntil(() => (targets = board.gridMonsterItem.GetComponentsInChildren<WantedIconItem>().Where(i => i.Data.WantedID != 0).ToArray()).Length == 2));
        Assert.Equal(new[] { "Goblin", "Knight" }, targets.Select(t => t.txtName.text));
        Assert.Equal("2", button.txtNum.text);
        Assert.True(Player.RunUntil(() => board.txtBoatTimes.text.StartsWith("(3/")));
        // The next trip is to come: the board waits for it, asking no more till then.
        Assert.True(LocalCache.Gamer.NextAirshipTransportTime > System.DateTime.Now);

        Assert.True(Player.PressWired(targets[0].btnCancel.gameObject));
        Assert.True(Player.PressWired(Object.FindObjectOfType<WantedIgnorePanel>().btnConfirm.gameObject));
        Assert.True(Player.RunUntil(() => button.txtNum.text == "1"));
        Assert.Equal(2, account.WantedData.GroupList[0].NpcList.Single().WantedID);
        Assert.Equal(new[] { "Knight" }, board.gridMonsterItem.GetComponentsInChildren<WantedIconItem>().Where(i => i.Data.WantedID != 0).Select(t => t.txtName.text));

        // The board's detail button shows the targets of past refreshes (their names cut to four letters).
        Assert.True(Player.PressWired(board.btnRDDetail.gameObject));
        WantedEnemyListItem[] refreshes = null;
        Assert.True(Player.RunUntil(() => (refreshes = Object.FindObjectsOfType<WantedEnemyListItem>().Where(r => r.gameObject.activeInHierarchy).ToArray()).Length == 2));
        Assert.Equal(new[] { "Gobl...", "Knig..." }, refreshes.OrderBy(r => r.txtTime.text).Select(r => r.listEnemyIcon.Single(i => i.gameObject.activeSelf).txtName.text));
        WindowManager.CloseAllWindow();
    }

    // The board's Go flies to the chosen target's town (TownManager.EnterToUnitByUnitTagInTown): the walking town
    // loads with the target at its place and the gamer's follower beside the hero, and the trip is one of the day's
    // airship trips; the target's detail shows its spoils, and its challenge fights the target's battle, won back to the
    // zone map.
    [Fact]
    public void TheWantedBoardsGoFliesToTheTargetsTown()
    {
        GameServer.Account account = Account("tracker");
        account.ZoneID = 1;
        account.AirshipTranportTimes = 2;
        if (account.Heroes.Count == 0) account.Heroes.AddRange(GameSession.Server.State.Find("tester").Heroes);
        account.WantedData.GroupList.Clear();
        account.WantedData.GroupList.Add(new WantedNpcGroup { Rarity = Rarity.Uncommon, NpcList = { new WantedNpc { WantedID = 1, TownID = 1, TownPositionTag = "wanted1" } } });
        account.FollowerData.FollowerList.Clear();
        account.FollowerData.FollowerList.Add(1);
        GameSession.EnterTown("tracker");
        MobController target = GoToTheTarget(account, out float entered);
        Assert.Equal(1, account.AirshipTranportTimes);
        Assert.Equal(FacadeCategoryEnum.Enemy, target.Category);
        // The hero lands three steps before the target, the way it faces (TownManager.SetHeroPosByTargetTransform).
        Transform hero = UnitContainer.Instance.GetControllerFromCategory(FacadeCategoryEnum.Hero).Single().transform;
        Assert.Equal(target.transform.position.z - 3, hero.position.z, 1);
        // Pip, the follower, walks to the hero (NPCFollowerControl.InitFollower at the town's load).
        NPCFollowerController follower = UnitContainer.Instance.GetControllerFromCategory(FacadeCategoryEnum.Neutral).OfType<NPCFollowerController>().Single();
        Assert.True(Player.RunUntil(() => Vector3.Distance(follower.transform.position, hero.position) <= 3.5f));
        // The target, pressed, shows its detail (ExploreManager.GetWanted).
        TownTests.PressNPC(target);
        Assert.True(Player.RunUntil(() => WindowManager.IsWindowOpened(WindowType.WantedDetail)));
        var detail = Object.FindObjectOfType<WantedDetailContent>();
        Assert.Equal("Goblin", detail.txtName.text);
        Assert.Equal(1, LocalCache.Gamer.AirshipTranportTimes);
        Assert.Equal(504, detail.listReward[0].itemIcon.Item.ItemID);
        ChallengeAndWin(account, detail, entered);
    }

    // The top bar's wanted button opens the board, whose Go flies to the goblin thief's town: the thief, and when the town was entered.
    internal static MobController GoToTheTarget(GameServer.Account account, out float entered)
    {
        Assert.True(Player.PressWired(WindowManager.GamerInfoContent.btnWanted.gameObject));
        WantedListContent board = null;
        Assert.True(Player.RunUntil(() => (board = Object.FindObjectOfType<WantedListContent>()) != null && board.btnGoto.GetEnable));
        Assert.True(Player.PressWired(board.btnGoto.gameObject));
        entered = Time.realtimeSinceStartup;
        TownTests.EnteredTown(account);
        MobController target = null;
        Assert.True(Player.RunUntil(() => (target = UnitContainer.Instance.GetControllerByMobIDTag(3, "wanted1")?.FirstOrDefault()) != null));
        return target;
    }

    // The target's challenge fights its battle with both heroes, won back to the zone map; its spoils go to the bag,
    // shown with the target's name.
    internal static void ChallengeAndWin(GameServer.Account account, WantedDetailContent detail, float entered)
    {
        int spoils = account.Items.Where(item => item.ItemID == 504).Sum(item => item.Number);
        Assert.True(Player.PressWired(detail.btnChallenge.gameObject));
        FormationWindow formation = BattleTests.PlaceBothHeroes();
        // A battle starts at most three seconds after the town's entry (BattleMessageControl.SendBattleStart).
        Assert.True(Player.RunUntil(() => Time.realtimeSinceStartup > entered + 3));
        Assert.True(Player.PressWired(formation.BtnStart.gameObject));
        Assert.True(Player.RunUntil(() => Player.InScene("Battle") && BattleCache.GetInstance().BattleInfo.Type == BattleType.Wanted
            && GameControl.Instance != null && GameControl.Instance.LoadFinished));
        BattleTests.WinAndLeave(account);
        Assert.True(Player.RunUntil(() => Player.InScene("Zone") && !LoadManager.HasLoadingProgress));
        WantedRewardContent reward = null;
        Assert.True(Player.RunUntil(() => (reward = Object.FindObjectOfType<WantedRewardContent>()) != null && reward.gameObject.activeInHierarchy));
        Assert.Equal("Goblin", reward.txtName.text);
        Assert.True(Player.RunUntil(() => !reward.gameObject.activeSelf));
        Assert.Equal(spoils + 1, account.Items.Where(item => item.ItemID == 504).Sum(item => item.Number));
    }
}
