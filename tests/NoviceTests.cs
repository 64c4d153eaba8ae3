using UnityEngine;
using Xunit;

// The novice guide's first steps for a new player in the town, from its table's rows: the guide's talk,
// then the step reported to the server. A gamer who has created his character gets no guide.
[Collection("Engine")]
public class NoviceTests
{
    [Fact]
    public void TheGuideWelcomesANewPlayerAndReportsItsStep()
    {
        GameSession.EnterTown("fledgling");
        GameServer.Account account = GameSession.Server.State.Find("fledgling");
        Assert.True(Player.RunUntil(() => account.GuideStep == 1));
        Assert.Equal("Welcome to your tower, adventurer.", Object.FindObjectOfType<NoviceTalk>().ContentLabel.text);
        Assert.True(Player.RunUntil(() => NoviceManager.Controller.CurrentNode == null));

        GameSession.EnterTown("herald");
        Assert.Null(NoviceManager.Controller.CurrentNode);
        Assert.Null(Object.FindObjectOfType<NoviceTalk>());
        Assert.Equal(0, GameSession.Server.State.Find("herald").GuideStep);
    }
}
