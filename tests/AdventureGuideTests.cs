using Destiny.Game;
using UnityEngine;
using Xunit;

// The HUD's adventure guide button opens the guide on its quests; a done quest's reward and then the guide's
// own reward (its money and items) are taken at the server.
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
        GameServer.Account account = GameSession.Server.State.Find("adventurer");
        Assert.True(account.AdventureGuideData.HistoryList.Find(history => history.GuideID == 1).HasRewarded);
        // The guide's reward: 500 money, on the HUD, and two irons in the bag.
        Assert.True(Player.RunUntil(() => WindowManager.GamerInfoContent.ValueList.Find(value => value.Type == GameValueType.Money).ValueLabel.text == "500"));
        Assert.Equal(new[] { 500, 2 }, new[] { account.Money, account.Items.Find(item => item.ItemID == 501).Number });
        WindowManager.CloseWindow(WindowType.AdventureGuide);
    }
}
