using System.Linq;
using Destiny.Game;
using Xunit;

// J14: a copy's battle from the town: the battle scene loads, the heroes and the goblins fight it out on the frame
// loop, the result reaches the server and the game goes back to the town.
[Collection("Engine")]
public class BattleTests
{
    [Fact]
    public void ACopyBattleIsFoughtToItsResultAndBackToTheTown()
    {
        GameSession.EnterTown();
        GameServer.Account account = GameSession.Server.State.Find("tester");
        int results = account.BattleResults.Count;
        BattleMessageControl.GetInstance().SendBattleStart(FormationType.Copy, "1,2", 1, 0, 0, 0, 1, FormationType.Copy, 1);
        Assert.True(Player.RunUntil(() => Player.InScene("Battle") && GameControl.Instance != null && GameControl.Instance.LoadFinished));
        Assert.Equal(2, UnitContainer.Instance.GetControllerFromCategory(FacadeCategoryEnum.Hero).Count);
        Assert.True(Player.RunUntil(() => account.BattleResults.Count > results, 60));
        Assert.Equal(BattleResultStatus.Win, account.BattleResults.Last().Status);
        Assert.True(Player.RunUntil(Player.InTown));
    }
}
