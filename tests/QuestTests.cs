/*
 * Plays quest features through the running game. Each test creates its own server account, fills
 * its state, enters town, then presses wired buttons and polls until the HUD, the local cache and
 * the server state agree. The helpers build the account and in-progress entries and find shown
 * rows by name. The Engine collection keeps these tests from running alongside each other, and
 * several close their windows so the next one starts clean.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Destiny.Game;
using UnityEngine;
using Xunit;

// The HUD's quest button opens the quest window on the quests in progress, by zone; its second tab lists the
// quests the player may take, and taking one reaches the server.
[Collection("Engine")]
public class QuestTests
{
    // A player of the town (level 12, zone 1) whose server state the set-up fills.
    public static void EnterTownAs(string userName, Action<GameServer.Account> setUp)
    {
        // The account is made and filled before entering town, so the client's first load already
        // carries the set-up state.
        GameServer.Account account = GameSession.NewGamer(userName);
        account.Level = 12;
        account.ZoneID = 1;
        setUp(account);
        GameSession.EnterTown(userName);
    }

    /// <summary>
    /// With no objectives given the list is empty; the entry is only the quest's ID and its
    /// objective list.
    /// </summary>
    public static QuestProgress Progress(int questID, params ProgressObjective[] objectives)
    {
        return new QuestProgress { SourceID = questID, ObjectiveList = objectives.ToList() };
    }

    static QuestRegionListItem ShownQuest(QuestWindow window, string name)
    {
        // Matches the displayed name, not an ID, and gives null when no such row is shown, so it
        // serves both presence and absence checks.
        return window.TabRegion.GetComponentsInChildren<QuestRegionListItem>().FirstOrDefault(item => item.NameTxt.text == name);
    }

    [Fact]
    public void TheWindowListsTheQuestsInProgressAndTakesAnotherFromItsSecondTab()
    {
        // Only quest 101 is in progress, so the first tab must show it and not the takeable quest.
        EnterTownAs("questfollower", account => account.QuestData.ProgressList.Add(Progress(101)));
        Assert.True(Player.PressWired(WindowManager.GamerInfoContent.BtnQuest.gameObject));
        QuestWindow window = null;
        // The window opens over later frames; the poll assigns window and also waits for the first
        // tab to be the checked one.
        Assert.True(Player.RunUntil(() => (window = UnityEngine.Object.FindObjectOfType<QuestWindow>()) != null && window.listTabs[0].Checked));
        Assert.NotNull(ShownQuest(window, "The lost map"));
        Assert.Equal("First zone", window.TabRegion.GetComponentInChildren<QuestRegionItem>().TxtZoneName.text);
        Assert.Null(ShownQuest(window, "The harbour"));

        Player.Press(window.listTabs[1]);
        Assert.True(Player.RunUntil(() => ShownQuest(window, "The harbour") != null));
        Assert.True(Player.PressWired(ShownQuest(window, "The harbour").ColliderObj));
        Assert.Equal("The harbour", window.DetailContent.NameTxt.text);
        Assert.True(Player.PressWired(window.DetailContent.BtnAccept));
        // Accepting waits on the server's reply: 102 must reach the local cache, and the server
        // account too.
        Assert.True(Player.RunUntil(() => LocalCache.Gamer.QuestList.Exists(quest => quest.SourceID == 102)));
        Assert.Contains(GameSession.Server.State.Find("questfollower").QuestData.ProgressList, quest => quest.SourceID == 102);
    }

    // A quest done is handed in to the NPC who ends it: its reward's money and experience reach the server and the HUD,
    // and the quest's pop-up shows.
    [Fact]
    public void ADoneQuestIsHandedInToItsNPCForItsReward()
    {
        GameServer.Account account = null;
        EnterTownAs("handingin", gamer =>
        {
            account = gamer;
            gamer.Money = 1000;
            gamer.Heroes.Add(new Hero { HeroID = 1, Level = 12 });
            gamer.QuestData.ProgressList.Add(Progress(101));
        });
        // Enters the first town with the same account and returns the harbour NPC's dialogue
        // controller, whose yellow question option for the quest hands it in.
        NPCDialogueController harbour = TownTests.EnterFirstTown(account);
        Player.Press(TownTests.Talk(harbour, "question_yellow", "The lost map"));
        // Money goes from 1000 to 1300, so the reward adds 300, with 50 experience; the HUD label
        // shows it with a thousands separator.
        Assert.True(Player.RunUntil(() => WindowManager.GamerInfoContent.ValueList.Find(value => value.Type == GameValueType.Money).ValueLabel.text == "1,300"));
        Assert.Equal(new[] { 1300, 50 }, new[] { account.Money, account.Exp });
        Assert.Contains(101, account.QuestData.QuestHistory);
        Assert.True(Player.RunUntil(() => UnityEngine.Object.FindObjectOfType<QuestCompleteContent>() != null));
        Player.Press(WindowManager.BottomButtonContent.BtnHome);
        Assert.True(Player.RunUntil(Player.InTown));
    }

    // Achievements: the HUD's achievement button lists the main quests in progress and the main chain's finished ends.
    [Fact]
    public void TheAchievementWindowListsTheMainQuestsInProgressAndThoseDone()
    {
        EnterTownAs("achiever", account =>
        {
            // Three entries, 101 and 301 in progress and 302 in history, yield two rows, so one of
            // them is not listed.
            account.QuestData.ProgressList.AddRange(new[] { Progress(101), Progress(301) });
            account.QuestData.QuestHistory.Add(302);
        });
        Assert.True(Player.PressWired(WindowManager.BottomButtonContent.BtnAchievement.gameObject));
        AchievmentWindow window = null;
        Assert.True(Player.RunUntil(() => (window = UnityEngine.Object.FindObjectOfType<AchievmentWindow>()) != null
            && window.QuestAchievemetn.GetComponentsInChildren<QuestAchievementItem>().Length == 2));
        Assert.Equal(new[] { "Defeat the first boss", "Clear the first zone" },
            window.QuestAchievemetn.GetComponentsInChildren<QuestAchievementItem>().Select(item => item.txtName.text));
    }
    // The quest window's world tab shows the day's world quests by their slots; a finished one is claimed at once, its
    // money gained.
    [Fact]
    public void TheWorldTabShowsTheWorldQuestsAndClaimsAFinishedOne()
    {
        // 1300 has one objective still open; 1301 has none and a 250 money reward, and the world
        // tab claims it as soon as it opens.
        EnterTownAs("worldquester", account => account.WorldQuestData.ProgressList.AddRange(new[]
        {
            new WorldQuest { QuestID = 1300, QuestMode = WorldQuestBaseMode.ChallengeCopy, CopyID = 1, ObjectiveList = { new ProgressObjective { MaxStatus = 1 } } },
            new WorldQuest { QuestID = 1301, QuestMode = WorldQuestBaseMode.ChallengeCopy, CopyID = 2, RewardValueList = { new GameValue { Type = GameValueType.Money, Value = 250 } } },
        }));
        Assert.True(Player.PressWired(WindowManager.GamerInfoContent.BtnQuest.gameObject));
        QuestWindow window = null;
        Assert.True(Player.RunUntil(() => (window = UnityEngine.Object.FindObjectOfType<QuestWindow>()) != null && window.listTabs[0].Checked));
        WorldQuestContent world = window.GetComponentInChildren<WorldQuestContent>(true);
        // The world content starts inactive and is found only because inactive children are
        // included; it becomes active once its tab is pressed.
        Assert.False(world.gameObject.activeSelf);

        Player.Press(window.listTabs[2]);
        // After the claim the client keeps only 1300, the server has dropped 1301, and money
        // reaches 250 on both sides.
        Assert.True(Player.RunUntil(() => LocalCache.Gamer.WorldQuestData.ProgressList.Count == 1));
        Assert.DoesNotContain(GameSession.Server.State.Find("worldquester").WorldQuestData.ProgressList, quest => quest.QuestID == 1301);
        Assert.True(Player.RunUntil(() => LocalCache.Gamer.Money == 250));
        Assert.Equal(250, GameSession.Server.State.Find("worldquester").Money);
        Assert.True(world.gameObject.activeSelf);
        Assert.Equal("Clear the goblin camp", world.ListQuestItems[0].QuestItem.txtTitle.text);
        Assert.Null(world.ListQuestItems[1].mQuest);
        // Closed so the next test in the collection starts without an open window.
        WindowManager.CloseWindow(WindowType.Quest);
    }

    // A world quest is changed, once a day, for the next the server offers; another's detail leads to its copy on the
    // chapter map, whose quest row's challenge enters the copy's battle as the quest's, left from the pause panel.
    [Fact]
    public void AWorldQuestIsChangedAndAnothersCopyBattleIsEntered()
    {
        EnterTownAs("worldfighter", account =>
        {
            account.Energy = 80;
            // The tester account's heroes give this gamer a team for the formation; 1300 starts in
            // the first slot and 2400, with copy 101, in the second.
            account.Heroes.AddRange(GameSession.Server.State.Find("tester").Heroes);
            account.WorldQuestData.ProgressList.AddRange(new[]
            {
                new WorldQuest { QuestID = 1300, QuestMode = WorldQuestBaseMode.ChallengeCopy, CopyID = 1, ObjectiveList = { new ProgressObjective { MaxStatus = 1 } } },
                new WorldQuest { QuestID = 2400, QuestMode = WorldQuestBaseMode.ChallengeCopy, CopyID = 101, ObjectiveList = { new ProgressObjective { MaxStatus = 1 } } },
            });
        });
        GameServer.Account account = GameSession.Server.State.Find("worldfighter");
        Assert.True(Player.PressWired(WindowManager.GamerInfoContent.BtnQuest.gameObject));
        QuestWindow window = null;
        Assert.True(Player.RunUntil(() => (window = UnityEngine.Object.FindObjectOfType<QuestWindow>()) != null && window.listTabs[0].Checked));
        Player.Press(window.listTabs[2]);
        WorldQuestContent world = window.GetComponentInChildren<WorldQuestContent>(true);
        // Waits until the first slot shows 1300's title with its change button visible, so the
        // press lands on a live button.
        Assert.True(Player.RunUntil(() => world.ListQuestItems[0].QuestItem.txtTitle.text == "Clear the goblin camp" && world.ListQuestItems[0].QuestItem.btnChange.gameObject.activeSelf));
        Assert.True(Player.PressWired(world.ListQuestItems[0].QuestItem.btnChange.gameObject));
        Assert.True(Player.RunUntil(() => world.ListQuestItems[0].QuestItem.txtTitle.text == "Rout the goblin warband"));
        // After one change the button hides, and the server's list has 1301 in place of 1300 at
        // the same position.
        Assert.False(world.ListQuestItems[0].QuestItem.btnChange.gameObject.activeSelf);
        Assert.Equal(new[] { 1301, 2400 }, account.WorldQuestData.ProgressList.Select(quest => quest.QuestID));

        Assert.True(Player.PressWired(world.ListQuestItems[1].QuestItem.gameObject));
        Assert.Equal("Storm the forest gate", world.QuestDetailContent.txtTitle.text);
        Assert.True(Player.PressWired(world.QuestDetailContent.btnGoTo.gameObject));
        CopyWinController copies = null;
        // The map's enemy items load after the window, so the poll waits for the one for copy 101
        // before pressing it.
        Assert.True(Player.RunUntil(() => (copies = UnityEngine.Object.FindObjectOfType<CopyWinController>()) != null
            && copies.MapItemOuter.GetComponentsInChildren<CopyEnemyItem>().Any(item => item.CopyID == 101)));
        Assert.True(Player.PressWired(copies.MapItemOuter.GetComponentsInChildren<CopyEnemyItem>().First(item => item.CopyID == 101).gameObject));
        // The copy's first quest row is the world quest, and its challenge leads to the formation.
        QuestCopyItem row = copies.CopyQuestCtx.ListQuestItem[0];
        Assert.Equal("Storm the forest gate", row.txtName.text);
        Assert.True(Player.PressWired(row.btnChallenge.gameObject));
        FormationWindow formation = BattleTests.PlaceBothHeroes();
        // Presses start on each poll until the server has a battle; a press that is not wired ends
        // the poll early and fails the assertion.
        Assert.True(Player.RunUntil(() => account.Battle != null || !Player.PressWired(formation.BtnStart.gameObject)));
        Assert.Equal(BattleType.WorldQuestCopy, account.Battle.Type);
        Assert.Equal(101, account.Battle.Var.CopyID);
        Assert.True(Player.RunUntil(() => Player.InScene("Battle") && GameControl.Instance != null && GameControl.Instance.LoadFinished));
        BattleUI hud = UnityEngine.Object.FindObjectOfType<BattleUI>();
        Player.Press(hud.Btn_Pause);
        Player.Press(hud.transform.Find("BtnExit"));
        Assert.True(Player.RunUntil(() => account.Battle == null && Player.InTown()));
        WindowManager.CloseAllWindow(false);
    }

    // The activity hall's achievement points tab (its activity on): with the ten points a reward asks, the reward is got.
    [Fact]
    public void TheAchievementPointsTabGivesTheRewardOfThePointsHeld()
    {
        EnterTownAs("pointholder", account =>
        {
            account.AchievementPoint = 10;
            // Adds an activity running from yesterday for a week only when the new account has
            // none, so the achievement tab has an activity on.
            if (account.SpecialActivityList.Count == 0)
                account.SpecialActivityList.Add(new SpecialActivity { UniqueID = Guid.NewGuid(), SpecialActivityID = 7665, StartTime = DateTime.Today.AddDays(-1), EndTime = DateTime.Today.AddDays(7), RemoveTime = DateTime.Today.AddDays(7) });
        });
        // Money is read after entering, so the check is relative: the reward must add 100 whatever
        // the start.
        int money = LocalCache.Gamer.Money;
        Assert.True(Player.PressWired(WindowManager.GamerInfoContent.leftBtnContent.BtnActivity.gameObject));
        ActivityHallContent hall = null;
        // Waits until the hall has cached the achievement tab, since its button is read from that
        // cache.
        Assert.True(Player.RunUntil(() => (hall = UnityEngine.Object.FindObjectOfType<ActivityHallContent>()) != null && hall.dicCacheTab.ContainsKey((int)ActivityTabType.Achievement)));
        Player.Press(hall.dicCacheTab[(int)ActivityTabType.Achievement].tabButton);
        AchievementPointItem reward = null;
        // The first reward row must be shown with its button enabled; with 10 points held it
        // matches the 10 shown on the row.
        Assert.True(Player.RunUntil(() => (reward = hall.TabAchievPoint.GetComponentsInChildren<AchievementPointItem>().FirstOrDefault()) != null && reward.btnReward.GetEnable));
        Assert.Equal("10", reward.txtPoint.text);
        Assert.True(Player.PressWired(reward.btnReward.gameObject));
        // Both the money and transGetted scaled to one show the claim; the server's money is
        // checked after.
        Assert.True(Player.RunUntil(() => LocalCache.Gamer.Money == money + 100 && reward.transGetted.localScale == UnityEngine.Vector3.one));
        Assert.Equal(money + 100, GameSession.Server.State.Find("pointholder").Money);
        WindowManager.CloseWindow(WindowType.ActivityHall);
    }
}
