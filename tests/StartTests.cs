/*
 * Logs in through GameSession.EnterTown on the shared Engine collection and checks that the cache
 * and the HUD show the account's name, level, money and queried system data.
 */
using Destiny.Game;
using Xunit;

[Collection("Engine")]
public class StartTests
{
    [Fact]
    public void AnAccountThatExistsLogsStraightIntoTheTown()
    {
        GameSession.EnterTown();

        GamerInfoContent hud = WindowManager.GamerInfoContent;
        Assert.Equal("Tester", LocalCache.Gamer.GamerName);
        Assert.Equal("12", hud.LevelTxt.text);
        // Money is shown with a thousands separator.
        Assert.Equal("25,000", hud.ValueList.Find(value => value.Type == GameValueType.Money).ValueLabel.text);
        // The login brings each system's data: the rooms', the follower's (DataListener.DelayToQuery).
        Assert.True(LocalCache.HasQueryData);
    }
}
