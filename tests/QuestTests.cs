using System;
using System.Collections.Generic;
using System.Linq;
using Destiny.Game;
using UnityEngine;
using Xunit;

// J23: the HUD's quest button opens the quest window on the quests in progress, by zone; its second tab lists the
// quests the player may take, and taking one reaches the server.
[Collection("Engine")]
public class QuestTests
{
    // A player of the town (level 12, zone 1) whose server state the set-up fills.
    public static void EnterTownAs(string userName, Action<GameServer.Account> setUp)
    {
        GameServer.Account account = GameSession.NewGamer(userName);
        account.Level = 12;
        account.ZoneID = 1;
        setUp(account);
        GameSession.EnterTown(userName);
    }

    public static QuestProgress Progress(int questID, params ProgressObjective[] objectives)
    {
        return new QuestProgress { SourceID = questID, ObjectiveList = objectives.ToList() };
    }

    static QuestRegionListItem ShownQuest(QuestWindow window, string name)
    {
        return window.TabRegion.GetComponentsInChildren<QuestRegionListItem>().FirstOrDefault(item => item.NameTxt.text == name);
    }

    [Fact]
    public void TheWindowListsTheQuestsInProgressAndTakesAnotherFromItsSecondTab()
    {
        EnterTownAs("questfollower", account => account.QuestData.ProgressList.Add(Progress(101)));
        Assert.True(Player.PressWired(WindowManager.GamerInfoContent.BtnQuest.gameObject));
        QuestWindow window = null;
        Assert.True(Player.RunUntil(() => (window = UnityEngine.Object.FindObjectOfType<QuestWindow>()) != null && window.listTabs[0].Checked));
        Assert.NotNull(ShownQuest(window, "The lost map"));
        Assert.Equal("First zone", window.TabRegion.GetComponentInChildren<QuestRegionItem>().TxtZoneName.text);
        Assert.Null(ShownQuest(window, "The harbour"));

        Player.Press(window.listTabs[1]);
        Assert.True(Player.RunUntil(() => ShownQuest(window, "The harbour") != null));
        Assert.True(Player.PressWired(ShownQuest(window, "The harbour").ColliderObj));
        Assert.Equal("The harbour", window.DetailContent.NameTxt.text);
        Assert.True(Player.PressWired(window.DetailContent.BtnAccept));
        Assert.True(Player.RunUntil(() => LocalCache.Gamer.QuestList.Exists(quest => quest.SourceID == 102)));
        Assert.Contains(GameSession.Server.State.Find("questfollower").QuestData.ProgressList, quest => quest.SourceID == 102);
    }

    // Achievements: the HUD's achievement button lists the main quests in progress and the main chain's finished ends.
    [Fact]
    public void TheAchievementWindowListsTheMainQuestsInProgressAndThoseDone()
    {
        EnterTownAs("achiever", account =>
        {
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
    // J25: the quest window's world tab shows the day's world quests by their slots; a finished one is claimed at once.
    [Fact]
    public void TheWorldTabShowsTheWorldQuestsAndClaimsAFinishedOne()
    {
        EnterTownAs("worldquester", account => account.WorldQuestData.ProgressList.AddRange(new[]
        {
            new WorldQuest { QuestID = 1300, QuestMode = WorldQuestBaseMode.ChallengeCopy, CopyID = 1, ObjectiveList = { new ProgressObjective { MaxStatus = 1 } } },
            new WorldQuest { QuestID = 1301, QuestMode = WorldQuestBaseMode.ChallengeCopy, CopyID = 2 },
        }));
        Assert.True(Player.PressWired(WindowManager.GamerInfoContent.BtnQuest.gameObject));
        QuestWindow window = null;
        Assert.True(Player.RunUntil(() => (window = UnityEngine.Object.FindObjectOfType<QuestWindow>()) != null && window.listTabs[0].Checked));
        WorldQuestContent world = window.GetComponentInChildren<WorldQuestContent>(true);
        Assert.False(world.gameObject.activeSelf);

        Player.Press(window.listTabs[2]);
        Assert.True(Player.RunUntil(() => LocalCache.Gamer.WorldQuestData.ProgressList.Count == 1));
        Assert.DoesNotContain(GameSession.Server.State.Find("worldquester").WorldQuestData.ProgressList, quest => quest.QuestID == 1301);
        Assert.True(world.gameObject.activeSelf);
        Assert.Equal("Clear the goblin camp", world.ListQuestItems[0].QuestItem.txtTitle.text);
        Assert.Null(world.ListQuestItems[1].mQuest);
        WindowManager.CloseWindow(WindowType.Quest);
    }
}
