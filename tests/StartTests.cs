using Destiny.Game;
using Xunit;

[Collection("Engine")]
public class StartTests
{
    [Fact]
    public void AnAccountThatExistsLogsStraightIntoTheTown()
    {
        GameSession.EnterTown();

        Assert.Equal("Tester", LocalCache.Gamer.GamerName);
        Assert.Equal("12", WindowManager.GamerInfoContent.LevelTxt.text);
    }
}
