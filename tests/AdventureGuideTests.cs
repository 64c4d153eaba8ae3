using Destiny.Game;
using UnityEngine;
using Xunit;

// J26: the HUD's adventure guide button opens the guide on its quests; a done quest's reward and then the guide's
// own reward are taken at the server.
[Collection("Engine")]
public class AdventureGuideTests
{
    [Fact]
    public void TheGuideTakesADoneQuestsRewardAndThenItsOwn()
    {
        // Quest 201 is done; 202, the guide's other quest, had its reward taken before.
        QuestTests.EnterTownAs("adventurer", account => account.AdventureGuideData.ProgressList.Add(QuestTests.Progress(201)));
        Assert.True(Player.PressWired(WindowManager.GamerInfoContent.leftBtnContent.btnAdventureGuide.gameObject));
        AdventureWindow window = null;
        Assert.True(Player.RunUntil(() => (window = Object.FindObjectOfType<AdventureWindow>()) != null && window.txtName.text == "First steps"));
        Assert.Equal("Reach level ten", window.listQuestButton[0].Text);
        Assert.True(window.listQuestButton[0].GetEnable);
        Assert.False(window.listQuestButton[1].GetEnable);
        Assert.False(window.listQuestButton[2].gameObject.activeSelf);

        Assert.True(Player.PressWired(window.listQuestButton[0].gameObject));
        Assert.True(Player.RunUntil(() => !window.listQuestButton[0].GetEnable));
        Assert.Empty(GameSession.Server.State.Find("adventurer").AdventureGuideData.ProgressList);

        Assert.True(window.btnTotalReward.GetEnable);
        Assert.True(Player.PressWired(window.btnTotalReward.gameObject));
        Assert.True(Player.RunUntil(() => !window.btnTotalReward.GetEnable));
        Assert.True(GameSession.Server.State.Find("adventurer").AdventureGuideData.HistoryList.Find(history => history.GuideID == 1).HasRewarded);
        WindowManager.CloseWindow(WindowType.AdventureGuide);
    }
}
