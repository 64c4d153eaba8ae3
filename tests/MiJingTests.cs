using System;
using System.Collections.Generic;
using System.Linq;
using Destiny.Game;
using Destiny.Mijing;
using UnityEngine;
using Xunit;

// The secret lands and the mijing crawl, from the HUD's secret-land button.
[Collection("Engine")]
public class MiJingTests
{
    // A player of this test's own, holding one open secret-land slot in the first town.
    static GameServer.Account Account(string userName)
    {
        GameServer.Account account = GameSession.NewGamer(userName);
        account.Level = 30;
        account.MiJingData.SlotList.Clear();
        account.MiJingData.SlotList.Add(new MiJingSlotInfo { Order = 1, TownID = 1, Status = MiJingDoorInfoStatus.Open,
            StartTime = DateTime.Now.AddHours(-1), MiJingActivity = new MiJingActivity { MiJingID = 1, UniqueID = Guid.NewGuid() } });
        return account;
    }

    // The secret-land list, opened from the HUD's button once the town's mijing query is answered (the button counts
    // the slots open to enter).
    static MiJingListWindow OpenList(string userName)
    {
        GameSession.EnterTown(userName);
        ButtonBase button = UnityEngine.Object.FindObjectOfType<GamerInfoContent>().BtnMiJing;
        Assert.True(Player.RunUntil(() => button.txtNum.text == "1"));
        Assert.True(Player.PressWired(button.gameObject));
        Assert.True(Player.RunUntil(() => WindowManager.IsWindowOpened(WindowType.SecretLand)));
        return UnityEngine.Object.FindObjectOfType<MiJingListWindow>();
    }

    // The list shows a point for the open slot, named after its mijing; the point opens the mijing's detail.
    [Fact]
    public void TheSecretLandListShowsTheSlots()
    {
        Account("landwalker");
        MiJingListWindow window = OpenList("landwalker");
        SecretLandPoint point = window.GetComponentsInChildren<SecretLandPoint>().Single();
        Assert.Equal("Crystal cave", point.txtName.text);
        Assert.True(Player.PressWired(point.gameObject));
        Assert.True(window.DetailContent.gameObject.activeInHierarchy);
        Assert.Equal("Crystal cave", window.DetailContent.SecretLandDetailContent.txtName.text);
        // The detail asks for the battlefield stones, kept for the mijings' hard difficulties.
        Assert.True(Player.RunUntil(() => LocalCache.MijingBattleFieldTable.SequenceEqual(GameSession.Server.State.StoneBattleField)));
    }

    // A closed slot asks for a key: without one in the bag the player is told so.
    [Fact]
    public void AClosedSlotWithoutAKeyOnlySaysSo()
    {
        GameServer.Account account = Account("keyless");
        account.MiJingData.SlotList.Add(new MiJingSlotInfo { Order = 2, TownID = 1, Status = MiJingDoorInfoStatus.Close,
            MiJingActivity = new MiJingActivity { MiJingID = 1 } });
        MiJingListWindow window = OpenList("keyless");
        Assert.True(Player.RunUntil(() => window.GetComponentsInChildren<SecretLandPoint>().Length == 2));
        SecretLandPoint closed = window.GetComponentsInChildren<SecretLandPoint>().Single(p => p.slotInfo.Status == MiJingDoorInfoStatus.Close);
        Assert.True(Player.PressWired(closed.gameObject));
        string text = TranslationHelper.Translate("Msg_ZWKSYDYS");
        Assert.True(Player.RunUntil(() => UnityEngine.Object.FindObjectsOfType<FixedMessage>().Any(m => m.IsPlaying && m.GetComponentsInChildren<UILabel>().Any(l => l.text == text))));
    }

    // The fight hub's mijing item counts the open slots and opens the list; a closed slot takes a key from the
    // bag (the key panel's use), and the server opens it on the key's mijing.
    [Fact]
    public void AKeyOpensAClosedSlotFromTheFightHub()
    {
        GameServer.Account account = Account("keyholder");
        account.Items.Add(new Item(1801, 1));
        account.MiJingData.SlotList.Add(new MiJingSlotInfo { Order = 2, TownID = 1, Status = MiJingDoorInfoStatus.Close,
            MiJingActivity = new MiJingActivity { MiJingID = 2 } });
        GameSession.EnterTown("keyholder");
        Assert.True(Player.RunUntil(() => UnityEngine.Object.FindObjectOfType<GamerInfoContent>().BtnMiJing.txtNum.text == "1"));
        FightWindow hub = GameModeTests.OpenFightHub("keyholder");
        FightItem item = GameModeTests.Item(hub, FightActivityType.MiJing);
        Assert.Equal("1/2", item.txtCurDesc.text);
        Assert.True(Player.PressWired(item.gameObject));
        Assert.True(Player.RunUntil(() => WindowManager.IsWindowOpened(WindowType.SecretLand)));
        MiJingListWindow window = UnityEngine.Object.FindObjectOfType<MiJingListWindow>();
        SecretLandPoint closed = null;
        Assert.True(Player.RunUntil(() => (closed = window.GetComponentsInChildren<SecretLandPoint>().FirstOrDefault(p => p.slotInfo.Status == MiJingDoorInfoStatus.Close)) != null));

        Assert.True(Player.PressWired(closed.gameObject));
        SecretLandKeyContent keys = window.UseKeyContent;
        Assert.True(keys.gameObject.activeInHierarchy);
        Assert.Equal("Crystal cave", keys.NameLabel.text);
        Assert.True(Player.PressWired(keys.BtnUse));
        Assert.True(Player.RunUntil(() => !keys.gameObject.activeSelf));
        Assert.Equal(MiJingDoorInfoStatus.Open, account.MiJingData.SlotList[1].Status);
        Assert.Equal(1, account.MiJingData.SlotList[1].MiJingActivity.MiJingID);
        Assert.DoesNotContain(account.Items, i => i.ItemID == 1801);
        Assert.True(Player.RunUntil(() => window.GetComponentsInChildren<SecretLandPoint>().Count(p => p.slotInfo.Status == MiJingDoorInfoStatus.Open && p.txtName.text == "Crystal cave") == 2));
        WindowManager.CloseAllWindow();
    }

    // The list's forge button lists the treasure keys; five keys of one kind, put in the forge's five places,
    // are forged on the server into the treasure key chosen.
    [Fact]
    public void FiveKeysAreForgedIntoATreasureKey()
    {
        GameServer.Account account = Account("forger");
        account.Items.Add(new Item(1801, 5));
        MiJingListWindow window = OpenList("forger");
        Assert.True(Player.PressWired(window.btnForgeKey.gameObject));
        SecretlandKeyMaterialContent treasureKeys = window.KeyMaterialContent;
        SecretlandKeyMaterialItem vaultKey = null;
        Assert.True(Player.RunUntil(() => (vaultKey = treasureKeys.GetComponentsInChildren<SecretlandKeyMaterialItem>().SingleOrDefault()) != null));
        Assert.Equal("Sunken vault", vaultKey.txtName.text);
        Assert.True(Player.PressWired(vaultKey.gameObject));
        Assert.True(Player.PressWired(treasureKeys.btnChoose.gameObject));

        SecretlandForgeKeyContent forge = treasureKeys.ForgeKeyContent;
        SecretLandForgeKeyItem keys = forge.GetComponentsInChildren<SecretLandForgeKeyItem>().Single();
        for (int i = 0; i < 5; i++)
            Assert.True(Player.PressWired(keys.gameObject));
        Assert.All(forge.listFormationKey, place => Assert.Equal("Crystal key", place.txtName.text));
        Assert.True(Player.PressWired(forge.btnForge.gameObject));
        Assert.True(Player.RunUntil(() => account.MiJingData.DailyForgeTreasureKeyTimes == 1 && ItemHelper.GetItemNumber(LocalCache.Gamer.ItemList, 1802) == 1));
        Assert.DoesNotContain(account.Items, i => i.ItemID == 1801);
        // Once the forge's effect is over, the new key is shown as gained; the player closes it.
        GainRewardList gained = null;
        Assert.True(Player.RunUntil(() => (gained = UnityEngine.Object.FindObjectOfType<GainRewardList>()) != null && gained.gameObject.activeInHierarchy));
        Assert.Contains(gained.GetComponentsInChildren<ItemIcon>(), icon => icon.Item != null && icon.Item.ItemID == 1802);
        Assert.True(Player.PressWired(gained.Determine.gameObject));
        Assert.True(Player.RunUntil(() => gained == null || !gained.gameObject.activeInHierarchy));
        WindowManager.CloseAllWindow();
    }

    // The list's ladder button shows the player's best record of each mijing with its ladder's leaders.
    [Fact]
    public void TheLadderShowsTheBestRecordsAndTheLeaders()
    {
        GameServer.Account account = Account("recordholder");
        account.MiJingData.BestRecordList.Add(new MiJingBestRecord { MiJingID = 1, DifficultyLevel = 1, Score = 420 });
        GameSession.Server.State.MiJingLadderList.RemoveAll(l => l.MiJingID == 1);
        GameSession.Server.State.MiJingLadderList.Add(new MiJingLadderTopDisplay { MiJingID = 1,
            TopGamerList = { new MiJingLadder { Rank = 1, Display = new GamerLadderDisplay { GamerName = "Champion" } } } });
        MiJingListWindow window = OpenList("recordholder");
        Assert.True(Player.PressWired(window.btnLadder.gameObject));
        SecretLandRecordListItem record = null;
        Assert.True(Player.RunUntil(() => (record = window.RankContent.GetComponentsInChildren<SecretLandRecordListItem>().SingleOrDefault()) != null));
        Assert.Equal(new[] { "Crystal cave", "420", "Champion" }, new[] { record.TxtName.text, record.TxtScore.text, record.TxtTopGamers.text });
        WindowManager.CloseAllWindow();
    }

    // From the mijing's detail and the formation, the player goes into the mijing: the crawl scene shows its
    // first room and takes the player's touches, the server holds the player there with the formation's heroes, and
    // the result's ladder shows the player's own row. Its result shows the crawl's score as the new best; leaving
    // goes back to the town of the mijing's slot, where the crawl's controller has gone; home is the tower.
    [Fact]
    public void AMijingIsEnteredFromItsDetail()
    {
        GameServer.Account account = Account("explorer");
        account.Heroes = new List<Hero> { new Hero { HeroID = 1, Level = 12 }, new Hero { HeroID = 2, Level = 12 } };
        GameSession.Server.State.MiJingLadderList.RemoveAll(l => l.MiJingID == 1);
        GameSession.Server.State.MiJingLadderList.Add(new MiJingLadderTopDisplay { MiJingID = 1,
            TopGamerList = { new MiJingLadder { Rank = 1, Display = new GamerLadderDisplay { GamerName = "Champion" } } } });
        MiJingListWindow window = OpenList("explorer");
        Assert.True(Player.PressWired(window.GetComponentsInChildren<SecretLandPoint>().Single().gameObject));
        Assert.True(Player.PressWired(window.DetailContent.SecretLandDetailContent.btnEnter.gameObject));
        FormationWindow formation = BattleTests.PlaceBothHeroes();
        Assert.True(Player.PressWired(formation.BtnStart.gameObject));
        float entered = Time.realtimeSinceStartup;
        Assert.True(Player.RunUntil(() => Player.InScene("MijingScene") && !LoadManager.HasLoadingProgress && MijingCache.Instance.CanTouch));
        Assert.Equal(1001, account.MiJing.GamerList.Single().RoomID);
        Assert.Equal(new[] { 1, 2 }, account.MiJing.GamerList.Single().HeroList.Select(h => h.HeroID));
        Assert.Equal(account.MiJing.UniqueID, account.CurrentMiJingID);
        MijingUIContent screen = UnityEngine.Object.FindObjectOfType<MijingUIContent>();
        Assert.Equal("Crystal hall", screen.MiJingRoomNameLabel.text);
        // The room holds the monster the state gives it.
        Assert.True(MijingCache.Instance.DictTagToGameObject.ContainsKey("Monster1"));
        Assert.True(Player.RunUntil(() => screen.ResultContent.SelfRank.TxtName.text == "explorer"));
        Assert.True(Player.RunUntil(() => !string.IsNullOrEmpty(screen.ResultContent.SelfRank.HeadIcon.AvatarIcon.spriteName)
            && screen.ResultContent.SelfRank.TxtLevel.text.StartsWith(account.Level.ToString())));

        // The crawl's score, as the server keeps it; a town is entered at most once in three seconds of the formation's
        // start (BattleMessageControl.SendEnterTown).
        account.MiJing.GamerList[0].Score = 300;
        Assert.True(Player.RunUntil(() => Time.realtimeSinceStartup > entered + 3));
        ShowTheResult(account, screen);
        Assert.True(Player.RunUntil(() => screen.ResultContent.HighScoreLabel.text.Contains("300")));
        Assert.Equal(300, account.MiJingData.BestRecordList.Single().Score);
        // The one try of the day (the global value 28) taken: the player leaves the mijing to try it again from its slot.
        Assert.True(Player.PressWired(screen.ResultContent.BtnTryAgain));
        TownTests.EnteredTown(account);
        Assert.Null(account.MiJing);
        Assert.Equal(1, LocalCache.Gamer.MiJingData.SlotList[0].TryTimes);
        Assert.True(MijingCache.Instance.MijingPrefab == null && UnityEngine.Object.FindObjectOfType<MijingController>() == null);
        Assert.True(Player.RunUntil(() => WindowManager.BottomButtonContent != null && WindowManager.BottomButtonContent.BtnHome.gameObject.activeInHierarchy));
        Player.Press(WindowManager.BottomButtonContent.BtnHome);
        Assert.True(Player.RunUntil(Player.InTown));
    }

    // A player of this test's own, who logged out inside a mijing of no slot's (leaving it goes back to the scene
    // it was entered from, the town), with two heroes, logs in again: the crawl scene loads.
    static GameServer.Account LogInInsideAMijing(string userName, Action<MiJing> setUp = null)
    {
        GameServer.Account account = Account(userName);
        account.CurrentMiJingID = Guid.NewGuid();
        account.MiJing = new MiJing { MiJingID = 1, UniqueID = account.CurrentMiJingID, EndDate = DateTime.Now.AddMinutes(10),
            RoomList = { new MiJingRoom { RoomID = 1001, IsUnlock = true } },
            GamerList = { new MiJingGamer { GamerID = new Guid(account.GamerID), RoomID = 1001, Name = userName,
                HeroList = { new HPHero { HeroID = 1, HPRatio = 1 } } } } };
        account.Heroes = new List<Hero> { new Hero { HeroID = 1, Level = 12 }, new Hero { HeroID = 2, Level = 12 } };
        account.MiJing.GamerList[0].HeroList.Add(new HPHero { HeroID = 2, HPRatio = 1 });
        account.MiJing.GamerList[0].HeroDisplayList.AddRange(account.Heroes.Select(h => new HeroDisplay { HeroID = h.HeroID, Level = h.Level }));
        setUp?.Invoke(account.MiJing);
        GameSession.LogOut();
        Assert.True(GameSession.LogIn(userName, "secret"));
        Assert.True(Player.RunUntil(() => Player.InScene("MijingScene")));
        return account;
    }

    // The player leaves the mijing: its exit, confirmed, computes the player's score, and the result shows.
    static void ShowTheResult(GameServer.Account account, MijingUIContent screen)
    {
        Assert.True(Player.PressWired(screen.BtnExit.gameObject));
        ConfirmPanel confirm = null;
        Assert.True(Player.RunUntil(() => (confirm = UnityEngine.Object.FindObjectOfType<ConfirmPanel>()) != null && confirm.BtnConfirm.activeSelf));
        Assert.True(Player.PressWired(confirm.BtnConfirm));
        Assert.True(Player.RunUntil(() => account.MiJing.GamerList.Find(g => g.Name == account.GamerName).HasCalculated && screen.ResultContent.gameObject.activeInHierarchy));
    }

    // The player leaves a mijing of no slot's through its result, back to the town and its secret-land list; the
    // crawl's controller goes with its scene.
    static void LeaveThroughTheResult(GameServer.Account account, MijingUIContent screen)
    {
        ShowTheResult(account, screen);
        Assert.True(Player.PressWired(screen.ResultContent.btnOnlyLeave));
        Assert.True(Player.RunUntil(() => Player.InTown() && WindowManager.IsWindowOpened(WindowType.SecretLand) && account.MiJing == null));
        Assert.Equal(Guid.Empty, LocalCache.Gamer.MiJingData.CurrentMiJingID);
        Assert.Null(UnityEngine.Object.FindObjectOfType<MijingController>());
    }

    // A player who logged out inside a mijing is taken back to it at login: the crawl scene shows its room,
    // and the player's place there reaches the server; leaving it, through its result, goes back to the town.
    [Fact]
    public void AMijingRunningAtLoginIsResumed()
    {
        GameServer.Account account = LogInInsideAMijing("crawler");
        Assert.True(Player.RunUntil(() => account.MiJing.GamerList[0].X == 2 && account.MiJing.GamerList[0].Y == 3));
        MijingUIContent screen = UnityEngine.Object.FindObjectOfType<MijingUIContent>();
        Assert.Equal("Crystal cave", screen.MiJingNameLabel.text);
        Assert.Equal("Crystal hall", screen.MiJingRoomNameLabel.text);
        // The second hero pressed, and asked, leads the player's heroes.
        Assert.True(Player.PressWired(screen.MyHeroContent.HeroList[1].gameObject));
        Assert.True(Player.PressWired(screen.ChangeLeaderHeroContent.BtnOK));
        Assert.True(Player.RunUntil(() => account.MiJing.GamerList[0].HeroList[0].HeroID == 2 && screen.MyHeroContent.HeroList[0].HPHero.HeroID == 2));
        LeaveThroughTheResult(account, screen);
    }

    // The player presses an open door of the room: the hero walks to it and goes through, the server moves the
    // gamer to the door's next room, and the crawl shows that room.
    [Fact]
    public void AnOpenDoorLeadsToTheNextRoom()
    {
        GameServer.Account account = LogInInsideAMijing("doorwalker", mijing =>
        {
            mijing.RoomList[0].DoorList.Add(new MiJingDoor { Tag = "Door1", RoomID = 1001, NextRoomID = 1401, IsOpen = true });
            mijing.RoomList.Add(new MiJingRoom { RoomID = 1401 });
        });
        PressInTheRoom("Door1");
        MijingUIContent screen = UnityEngine.Object.FindObjectOfType<MijingUIContent>();
        Assert.True(Player.RunUntil(() => account.MiJing.GamerList[0].RoomID == 1401 && screen.MiJingRoomNameLabel.text == "Crystal well"));
        Assert.True(account.MiJing.RoomList[1].IsUnlock);
        Assert.True(Player.RunUntil(() => MijingCache.Instance.CanTouch && MijingCache.Instance.CurRoom.RoomID == 1401));
        LeaveThroughTheResult(account, screen);
    }

    // Together: the secret-land list's team tab shows the mijing another gamer runs for its team; the player joins
    // it from its detail and formation, and the crawl shows the other gamer, who moves (the server stand-in playing its
    // client's MiJingMove): the player sees it, named over its head, walk there.
    [Fact]
    public void APlayerJoinsATeamsMijingAndSeesTheOtherMove()
    {
        GameServer.Account leader = GameSession.NewGamer("teamleader");
        leader.MiJing = new MiJing { MiJingID = 1, UniqueID = Guid.NewGuid(), Mode = MiJingMode.Multiple, EndDate = DateTime.Now.AddMinutes(10),
            RoomList = { new MiJingRoom { RoomID = 1001, IsUnlock = true } },
            GamerList = { new MiJingGamer { GamerID = new Guid(leader.GamerID), RoomID = 1001, Name = "teamleader", X = 4, Y = 4,
                HeroList = { new HPHero { HeroID = 1, HPRatio = 1 } }, HeroDisplayList = { new HeroDisplay { HeroID = 1, Level = 12 } } } } };
        GameServer.Account account = Account("teamjoiner");
        account.Heroes = new List<Hero> { new Hero { HeroID = 1, Level = 12 }, new Hero { HeroID = 2, Level = 12 } };
        account.MiJingDisplayList = new List<MiJingDisplay> { new MiJingDisplay { MiJingID = 1, UniqueID = leader.MiJing.UniqueID,
            Mode = MiJingMode.Multiple, CreateGamerName = "teamleader", CurrentNumber = 1, RemainSeconds = 600 },
            new MiJingDisplay { MiJingID = 1, UniqueID = Guid.NewGuid(), Mode = MiJingMode.Multiple, CreateGamerName = "stranger", CurrentNumber = 1, RemainSeconds = 600 } };
        // A friend of the player's, whom it invites from the crawl.
        GameServer.Account friend = GameSession.NewGamer("teamfriend");
        friend.Level = 40;
        account.Friends.Add(new Guid(friend.GamerID));
        MiJingListWindow window = OpenList("teamjoiner");
        Assert.True(Player.RunUntil(() => window.tabList[1].TabChangeAction != null));
        Player.Press(window.tabList[1]);
        MijingActivityItem item = null;
        // The stranger's mijing deleted from the team tab is refused.
        Assert.True(Player.RunUntil(() => window.activityContent.GetComponentsInChildren<MijingActivityItem>().Length == 2));
        Assert.True(Player.PressWired(window.activityContent.GetComponentsInChildren<MijingActivityItem>()[1].btnOtherDelete.gameObject));
        Assert.True(Player.RunUntil(() => account.MiJingDisplayList.Count == 1));
        Assert.True(Player.RunUntil(() => (item = window.activityContent.GetComponentsInChildren<MijingActivityItem>().FirstOrDefault()) != null));
        Assert.True(Player.PressWired(item.btnOtherEnter.gameObject));
        // The player has no card picks of the team's mijings left: it is asked whether to go in all the same.
        ConfirmPanel confirm = null;
        Assert.True(Player.RunUntil(() => (confirm = UnityEngine.Object.FindObjectOfType<ConfirmPanel>()) != null && confirm.BtnConfirm.activeSelf));
        Assert.True(Player.PressWired(confirm.BtnConfirm));
        Assert.True(Player.PressWired(window.DetailContent.SecretLandDetailContent.btnEnter.gameObject));
        FormationWindow formation = BattleTests.PlaceBothHeroes();
        Assert.True(Player.PressWired(formation.BtnStart.gameObject));
        Assert.True(Player.RunUntil(() => Player.InScene("MijingScene") && !LoadManager.HasLoadingProgress && MijingCache.Instance.CanTouch));
        Assert.Same(leader.MiJing, account.MiJing);
        Assert.Equal(2, account.MiJing.GamerList.Count);

        GameObject other = MijingCache.Instance.DictGamerIDToListUnits[leader.GamerID][0].gameObject;
        Assert.Equal(new Vector2(4, 4), new Vector2(other.transform.position.x, other.transform.position.z));
        Assert.Contains(MijingUIContainer.Instance.HPSliderPanel.GetComponentsInChildren<UILabel>(), l => l.text == "teamleader");
        GameSession.Server.MiJingMove(leader, 8, 6);
        Assert.True(Player.RunUntil(() => Vector3.Distance(other.transform.position, new Vector3(8, 0, 6)) < 1));
        // The player invites its friend: the invite is the mijing's, and the friend's team tab holds the mijing.
        MijingUIContent screen = UnityEngine.Object.FindObjectOfType<MijingUIContent>();
        Assert.True(Player.PressWired(screen.btnInvite.gameObject));
        InvitePlayerItem invited = null;
        Assert.True(Player.RunUntil(() => (invited = screen.inviteContent.GetComponentsInChildren<InvitePlayerItem>().FirstOrDefault()) != null));
        Assert.Equal("teamfriend", invited.txtName.text);
        Assert.True(Player.PressWired(invited.BtnInvite));
        Assert.True(Player.RunUntil(() => MijingCache.Instance.MijingInfo.InviteList.Count == 1));
        Assert.Equal(leader.MiJing.UniqueID, friend.MiJingDisplayList.Single().UniqueID);
        LeaveThroughTheResult(account, UnityEngine.Object.FindObjectOfType<MijingUIContent>());
        leader.MiJing = null;
    }

    // The guild's boss mijing on the secret-land list's team tab is entered from its detail and formation: a new one
    // opens, at its first room, with the player's heroes.
    [Fact]
    public void AGuildsBossMijingIsEntered()
    {
        // A battle start within 3 s of the last town or battle request is dropped (BattleMessageControl.SendBattleStart).
        float opened = Time.realtimeSinceStartup;
        GameServer.Account account = Account("bosshunter");
        account.Heroes = new List<Hero> { new Hero { HeroID = 1, Level = 12 }, new Hero { HeroID = 2, Level = 12 } };
        account.MiJingDisplayList = new List<MiJingDisplay> { new MiJingDisplay { MiJingID = 1, UniqueID = Guid.NewGuid(),
            Mode = MiJingMode.GuildBoss, CreateGamerName = "guildmaster", RemainSeconds = 600 } };
        MiJingListWindow window = OpenList("bosshunter");
        Assert.True(Player.RunUntil(() => window.tabList[1].TabChangeAction != null));
        Player.Press(window.tabList[1]);
        MijingActivityItem item = null;
        Assert.True(Player.RunUntil(() => (item = window.activityContent.GetComponentsInChildren<MijingActivityItem>().FirstOrDefault()) != null));
        Assert.True(Player.PressWired(item.btnGuildEnter.gameObject));
        Assert.True(Player.PressWired(window.DetailContent.SecretLandDetailContent.btnEnter.gameObject));
        FormationWindow formation = BattleTests.PlaceBothHeroes();
        Assert.True(Player.RunUntil(() => Time.realtimeSinceStartup > opened + 3));
        Assert.True(Player.PressWired(formation.BtnStart.gameObject));
        Assert.True(Player.RunUntil(() => Player.InScene("MijingScene") && !LoadManager.HasLoadingProgress && MijingCache.Instance.CanTouch));
        Assert.Equal(MiJingMode.GuildBoss, account.MiJing.Mode);
        Assert.Equal(new[] { 1, 2 }, account.MiJing.GamerList.Single().HeroList.Select(h => h.HeroID));
        MijingUIContent screen = UnityEngine.Object.FindObjectOfType<MijingUIContent>();
        Assert.Equal("Crystal hall", screen.MiJingRoomNameLabel.text);
        // Its exit, confirmed, leaves it at once, back to the town.
        Assert.True(Player.PressWired(screen.BtnExit.gameObject));
        ConfirmPanel confirm = null;
        Assert.True(Player.RunUntil(() => (confirm = UnityEngine.Object.FindObjectOfType<ConfirmPanel>()) != null && confirm.BtnConfirm.activeSelf));
        Assert.True(Player.PressWired(confirm.BtnConfirm));
        Assert.True(Player.RunUntil(() => Player.InTown() && account.MiJing == null));
    }

    // The team tab's guild boss mijing counts down its time left; a renewed list that holds another one shows that
    // one's time left.
    [Fact]
    public void ARenewedGuildBossMijingShowsItsOwnTimeLeft()
    {
        GameServer.Account account = Account("bosswatcher");
        account.MiJingDisplayList = new List<MiJingDisplay> { new MiJingDisplay { MiJingID = 1, UniqueID = Guid.NewGuid(),
            Mode = MiJingMode.GuildBoss, CreateGamerName = "guildmaster", RemainSeconds = 600 } };
        MiJingListWindow window = OpenList("bosswatcher");
        Assert.True(Player.RunUntil(() => window.tabList[1].TabChangeAction != null));
        Player.Press(window.tabList[1]);
        MijingActivityItem item = null;
        Assert.True(Player.RunUntil(() => (item = window.activityContent.GetComponentsInChildren<MijingActivityItem>().FirstOrDefault()) != null
            && item.txtState.text.Contains("00:09:")));
        account.MiJingDisplayList = new List<MiJingDisplay> { new MiJingDisplay { MiJingID = 1, UniqueID = Guid.NewGuid(),
            Mode = MiJingMode.GuildBoss, CreateGamerName = "guildmaster", RemainSeconds = 100 } };
        ClientHelper.SendRequest(GameRequestType.QueryMultipleMiJingList);
        Assert.True(Player.RunUntil(() => LocalCache.Gamer.MiJingDisplayList.Single().RemainSeconds == 100));
        Assert.Contains("00:01:", item.txtState.text);
        WindowManager.CloseWindow(WindowType.SecretLand);
    }

    // The player presses a thing of the room (a door, a monster, a chest) where it stands.
    static GameObject PressInTheRoom(string tag)
    {
        GameObject unit = null;
        Assert.True(Player.RunUntil(() => MijingCache.Instance.CanTouch && MijingCache.Instance.DictTagToGameObject.TryGetValue(tag, out unit)));
        Player.PressPointer(Camera.main.WorldToScreenPoint(unit.transform.position));
        Player.ReleasePointer();
        return unit;
    }

    // The player presses a monster of the room: the hero walks up to it and the gamer, with its heroes, is its
    // challenger; the team panel's confirm starts the monster's battle, fought to its end, and the crawl comes back.
    [Fact]
    public void AMonsterOfTheRoomIsFought()
    {
        GameServer.Account account = LogInInsideAMijing("monsterhunter", mijing =>
            mijing.RoomList[0].MonsterList.Add(new MiJingMonster { Tag = "Monster1", RoomID = 1001, BattleID = 1, Score = 40 }));
        PressInTheRoom("Monster1");
        MijingTeamContent team = UnityEngine.Object.FindObjectOfType<MijingUIContent>().MyMijingTeamContent;
        MijingTeamItem challenger = null;
        Assert.True(Player.RunUntil(() => team.gameObject.activeInHierarchy
            && (challenger = team.listTransGamerOuter[0].GetComponentInChildren<MijingTeamItem>()) != null));
        Assert.Equal("monsterhunter", challenger.txtGamerName.text);
        Assert.Equal(Vector3.one, team.BtnConfirm.transform.localScale);
        MiJingMonster monster = account.MiJing.RoomList[0].MonsterList[0];
        Assert.Equal(new[] { 1, 2 }, monster.HeroList.Select(h => h.HeroID));
        // The second hero pressed in the formation goes out of it; pressed in the player's row, it comes back.
        GameObject second = team.listTransHeroOuter[1].GetComponentInChildren<MijingFormationHeroItem>().gameObject;
        Assert.True(Player.PressWired(second));
        Assert.True(Player.RunUntil(() => monster.HeroList.Count == 1 && !second.activeSelf));
        Assert.True(Player.PressWired(challenger.GetComponentsInChildren<MijingTeamHeroItem>().Single(h => h.HeroID == 2).gameObject));
        Assert.True(Player.RunUntil(() => monster.HeroList.Count == 2 && second.activeSelf));
        Assert.True(Player.PressWired(team.BtnConfirm));
        Assert.True(Player.RunUntil(() => Player.InScene("Battle") && GameControl.Instance != null && GameControl.Instance.LoadFinished, 30));
        Assert.Equal(BattleType.MiJingBattle, BattleCache.GetInstance().BattleInfo.Type);
        Assert.Equal(2, UnitContainer.Instance.GetControllerFromCategory(FacadeCategoryEnum.Hero).Count);
        Assert.True(Player.RunUntil(() => account.BattleResults.Count > 0, 60));
        Assert.Equal(BattleResultStatus.Win, account.BattleResults.Last().Status);
        // The crawl's own result screen shows the score gained and the heroes who fought; its leave goes back to the crawl.
        MijingBattleResultContent result = null;
        Assert.True(Player.RunUntil(() => (result = UnityEngine.Object.FindObjectOfType<MijingBattleResultContent>()) != null && result.BattleScoreLabel.text == "40"));
        Assert.Equal(new[] { "Knight", "Archer" }, result.Heroes.Take(2).Select(h => h.heroContent.TxtName.text));
        Assert.True(Player.PressWired(result.BtnLeave.gameObject));
        Assert.True(Player.RunUntil(() => Player.InScene("MijingScene") && MijingCache.Instance.CanTouch, 30));
        // The won battle beat the monster: its score is the player's, and the room shows it no more.
        Assert.True(monster.HasRemoved);
        Assert.Equal(40, MijingCache.Instance.DictGamerIDToData[account.GamerID].Score);
        Assert.False(MijingCache.Instance.DictTagToGameObject.ContainsKey("Monster1"));
        LeaveThroughTheResult(account, UnityEngine.Object.FindObjectOfType<MijingUIContent>());
    }

    // The player presses a chest of the room: the hero walks up to it and opens it, the items of its drop group
    // reach the bag (a gain toast), and the chest, opened, goes from the room; the server holds the gamer as its picker.
    [Fact]
    public void AChestOfTheRoomIsOpened()
    {
        GameServer.Account account = LogInInsideAMijing("chestopener", mijing =>
        {
            mijing.RoomList[0].ChestList.Add(new MiJingChest { Tag = "Chest1", RoomID = 1001, ItemDropGroupID = 2800 });
            GameSession.Server.State.ItemDropGroups[2800] = new List<Item> { new Item(1801, 2) };
        });
        GameObject chest = PressInTheRoom("Chest1");
        Assert.True(Player.RunUntil(() => ItemHelper.GetItemNumber(LocalCache.Gamer.ItemList, 1801) == 2));
        GainReward toast = null;
        Assert.True(Player.RunUntil(() => (toast = UnityEngine.Object.FindObjectOfType<GainReward>()) != null && toast.TxtNum.text == "x2"));
        Assert.True(Player.RunUntil(() => chest == null && !MijingCache.Instance.DictTagToGameObject.ContainsKey("Chest1")));
        Assert.Equal(2, account.Items.Find(i => i.ItemID == 1801).Number);
        Assert.Equal(new Guid(account.GamerID), account.MiJing.RoomList[0].ChestList[0].PickedGamerList.Single());
        LeaveThroughTheResult(account, UnityEngine.Object.FindObjectOfType<MijingUIContent>());
    }

    // In a room of NPCs, the player presses the healer: asked, it heals the hurt hero for the heal's money; then
    // the trader: its item bought, for its price, reaches the bag, and the shop shows it sold out.
    [Fact]
    public void TheRoomsNpcsHealAndSell()
    {
        GameServer.Account account = LogInInsideAMijing("npcvisitor", mijing =>
        {
            mijing.RoomList.Add(new MiJingRoom { RoomID = 1002, IsUnlock = true, NPCList = {
                new MiJingNPC { Tag = "Npc1", RoomID = 1002, NPCType = MiJingNPCType.Revive },
                new MiJingNPC { Tag = "Npc2", RoomID = 1002, NPCType = MiJingNPCType.Shop, ShopItemList = {
                    new MiJingShopItem { ItemID = 1801, ItemNumber = 2, CostType = GameValueType.Money, CostValue = 30, MaxStackNumber = 1 } } } } });
            mijing.GamerList[0].RoomID = 1002;
            mijing.GamerList[0].HeroList[1].HPRatio = 0.5;
            GameSession.Server.State.Find("npcvisitor").Money = 100;
        });
        PressInTheRoom("Npc1");
        ConfirmPanel confirm = null;
        Assert.True(Player.RunUntil(() => (confirm = UnityEngine.Object.FindObjectOfType<ConfirmPanel>()) != null && confirm.BtnConfirm.activeSelf));
        Assert.True(Player.PressWired(confirm.BtnConfirm));
        Assert.True(Player.RunUntil(() => LocalCache.Gamer.Money == 75 && MijingCache.Instance.DictGamerIDToData[account.GamerID].HeroList[1].HPRatio == 1));

        PressInTheRoom("Npc2");
        MijingShopContent shop = UnityEngine.Object.FindObjectOfType<MijingUIContent>().MijingShopContent;
        MijingShopItem item = null;
        Assert.True(Player.RunUntil(() => (item = shop.GetComponentInChildren<MijingShopItem>()) != null));
        Assert.True(Player.PressWired(item.gameObject));
        ConfirmBuyPanel buy = null;
        Assert.True(Player.RunUntil(() => (buy = UnityEngine.Object.FindObjectOfType<ConfirmBuyPanel>()) != null));
        Assert.True(Player.PressWired(buy.btnConfirm));
        Assert.True(Player.RunUntil(() => LocalCache.Gamer.Money == 45 && ItemHelper.GetItemNumber(LocalCache.Gamer.ItemList, 1801) == 2));
        Assert.True(Player.RunUntil(() => item.BoughtMaxObj.activeSelf));
        Assert.Equal(new Guid(account.GamerID), account.MiJing.RoomList[1].NPCList[1].ShopItemList[0].BuyHistory.Single());
        LeaveThroughTheResult(account, UnityEngine.Object.FindObjectOfType<MijingUIContent>());
    }

    // The player's auto run waits in the secret-land list with its cards: a card turned for the run's score shows
    // its drop group's item, which reaches the bag; the turned cards dealt again for diamonds; the reward taken ends the run.
    [Fact]
    public void AnAutoRunsCardsArePicked()
    {
        GameServer.Account account = Account("autorunner");
        account.RMB = 100;
        account.MiJingData.AutoMiJingData = new AutoMiJingData { UniqueID = Guid.NewGuid(), MiJingID = 1, TotalScore = 100 };
        for (int i = 0; i < 3; i++)
            account.MiJingData.AutoMiJingData.CardList.Add(new MiJingCard { Index = i, Type = MiJingCardType.Copper, DropGroupID = 2801, CostValue = 30 });
        GameSession.Server.State.ItemDropGroups[2801] = new List<Item> { new Item(1801, 1) };
        MiJingListWindow window = OpenList("autorunner");
        MijingPickCardOutContent cards = window.PickCardContent;
        Assert.True(Player.RunUntil(() => cards.ScoreLabel.text == "100" && cards.CardList[0].OnCardClick != null));
        Assert.True(Player.PressWired(cards.CardList[0].CardTypeSprite.gameObject));
        Assert.True(Player.RunUntil(() => ItemHelper.GetItemNumber(LocalCache.Gamer.ItemList, 1801) == 1 && LocalCache.Gamer.MiJingData.AutoMiJingData.UsedScore == 30));
        Assert.Equal("70", cards.ScoreLabel.text);

        Assert.True(Player.PressWired(cards.btnRedrop.gameObject));
        ConfirmPanel confirm = null;
        Assert.True(Player.RunUntil(() => (confirm = UnityEngine.Object.FindObjectOfType<ConfirmPanel>()) != null && confirm.BtnConfirm.activeSelf));
        Assert.True(Player.PressWired(confirm.BtnConfirm));
        Assert.True(Player.RunUntil(() => LocalCache.Gamer.RMB == 80 && LocalCache.Gamer.MiJingData.AutoMiJingData.RedropTimes == 1));

        Assert.True(Player.PressWired(cards.BtnOK));
        Assert.True(Player.RunUntil(() => (confirm = UnityEngine.Object.FindObjectOfType<ConfirmPanel>()) != null && confirm.BtnConfirm.activeSelf));
        Assert.True(Player.PressWired(confirm.BtnConfirm));
        Assert.True(Player.RunUntil(() => LocalCache.Gamer.MiJingData.AutoMiJingData.MiJingID == 0 && cards == null));
        Assert.Equal(0, account.MiJingData.AutoMiJingData.MiJingID);
    }

    // The player's result offers its cards: the player turns one, its item reaches the bag and the card shows it;
    // then the player leaves the mijing from the cards.
    [Fact]
    public void ACardIsPickedFromTheResult()
    {
        GameServer.Account account = LogInInsideAMijing("cardpicker", mijing =>
        {
            for (int i = 0; i < 3; i++)
                mijing.GamerList[0].CardList.Add(new MiJingCard { Index = i, Type = MiJingCardType.Copper, Item = new Item(i == 1 ? 1802 : 1801, 1) });
            GameSession.Server.State.Find("cardpicker").RMB = 100;
        });
        MijingUIContent screen = UnityEngine.Object.FindObjectOfType<MijingUIContent>();
        Assert.True(Player.RunUntil(() => MijingCache.Instance.CanTouch));
        Assert.True(Player.PressWired(screen.BtnExit.gameObject));
        ConfirmPanel confirm = null;
        Assert.True(Player.RunUntil(() => (confirm = UnityEngine.Object.FindObjectOfType<ConfirmPanel>()) != null && confirm.BtnConfirm.activeSelf));
        Assert.True(Player.PressWired(confirm.BtnConfirm));
        Assert.True(Player.RunUntil(() => account.MiJing.GamerList[0].HasCalculated && screen.ResultContent.gameObject.activeInHierarchy));
        Assert.True(Player.PressWired(screen.ResultContent.BtnGoPickCard));
        MijingPickCardContent cards = screen.PickCardContent;
        Assert.True(cards.gameObject.activeInHierarchy);
        // The cards dealt again, for the first redrop's diamonds: the second card holds the third's item.
        Assert.True(Player.PressWired(cards.btnRedrop.gameObject));
        Assert.True(Player.RunUntil(() => (confirm = UnityEngine.Object.FindObjectOfType<ConfirmPanel>()) != null && confirm.BtnConfirm.activeSelf));
        Assert.True(Player.PressWired(confirm.BtnConfirm));
        Assert.True(Player.RunUntil(() => LocalCache.Gamer.RMB == 80 && MijingCache.Instance.DictGamerIDToData[account.GamerID].RedropCardTimes == 1));
        Assert.Equal(1802, account.MiJing.GamerList[0].CardList[0].Item.ItemID);
        Assert.True(Player.PressWired(cards.CardList[1].CardTypeSprite.gameObject));
        Assert.True(Player.RunUntil(() => account.MiJing.GamerList[0].HasPickedCard && ItemHelper.GetItemNumber(LocalCache.Gamer.ItemList, 1801) == 1));
        Assert.Equal(1801, cards.CardList[1].ItemIcon.Item.ItemID);

        Assert.True(Player.PressWired(cards.BtnOK));
        Assert.True(Player.RunUntil(() => (confirm = UnityEngine.Object.FindObjectOfType<ConfirmPanel>()) != null && confirm.BtnConfirm.activeSelf));
        Assert.True(Player.PressWired(confirm.BtnConfirm));
        Assert.True(Player.RunUntil(() => Player.InTown() && account.MiJing == null));
    }
}
