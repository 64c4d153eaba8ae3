using Destiny.Game;
using UnityEngine;
using Xunit;

// P9a: the fight hub and what it leads to (copies, arena, void tower, treasure maps), from the HUD's Fight button.
[Collection("Engine")]
public class P9aTests
{
    // The fight hub window, open from the HUD, its items filled from the server's answers.
    static FightWindow OpenFightHub(string userName = "tester")
    {
        GameSession.EnterTown(userName);
        if (!WindowManager.IsWindowOpened(WindowType.FightWindow))
            Assert.True(Player.PressWired(WindowManager.BottomButtonContent.BtnFight.gameObject));
        Assert.True(Player.RunUntil(() => WindowManager.IsWindowOpened(WindowType.FightWindow)));
        return Object.FindObjectOfType<FightWindow>();
    }

    static FightItem Item(FightWindow window, FightActivityType type)
    {
        return window.TabFight.ListItems.Find(item => item.Type == type);
    }

    // J59: the hub asks for the copies, arena, void tower and treasure maps and shows where the player stands.
    [Fact]
    public void TheFightHubShowsWhereThePlayerStands()
    {
        FightWindow window = OpenFightHub();
        Assert.True(Player.RunUntil(() => Item(window, FightActivityType.VoidTest).txtCurDesc.text == "3/20"));
        Assert.True(Player.RunUntil(() => Item(window, FightActivityType.Arena).txtRank.text == "42"));
        // Two maps out, of three queues (the third an idle one the client adds).
        Assert.True(Player.RunUntil(() => Item(window, FightActivityType.Treasure).txtCurDesc.text == "2/3"));
        Assert.Equal("The first chapter", Item(window, FightActivityType.Copy).txtCurDesc.text);
        Assert.Equal("open", Item(window, FightActivityType.Copy).spItemBG.spriteName);
    }
}
