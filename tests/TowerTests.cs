using System.Linq;
using UnityEngine;
using Xunit;

// The home tower's rooms open their buildings from the town, and the return button closes them.
[Collection("Engine")]
public class TowerTests
{
    [Fact]
    public void ARoomOpensItsBuildingAndTheReturnButtonClosesIt()
    {
        GameSession.EnterTown();
        TowerRoom room = Object.FindObjectsOfType<TowerRoom>().First(each => each.Type == TowerRoomType.Headquater);
        Assert.False(room.ISLock);
        Assert.True(Player.PressWired(room.gameObject));
        Assert.IsType<HQBuilding>(TowerManager.towerController.OpenedUI);
        Assert.Equal(Vector3.one, WindowManager.ReturnButton.transform.localScale);

        Player.Press(WindowManager.ReturnButton.transform);
        Assert.False(TowerManager.HasRoomOpen);
        Assert.Equal(Vector3.zero, WindowManager.ReturnButton.transform.localScale);
    }
}
