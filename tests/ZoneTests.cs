using System.Linq;
using UnityEngine;
using Xunit;

// J21: the HUD's explore button (its click bound by the HUD's prefab) leaves the tower for the zone map, which shows
// its towns; the home button goes back to the tower.
[Collection("Engine")]
public class ZoneTests
{
    [Fact]
    public void TheExploreButtonOpensTheZoneMapAndHomeGoesBack()
    {
        QuestTests.EnterTownAs("explorer", account => { });
        SystemButtonContent hud = WindowManager.BottomButtonContent;
        Assert.True(hud.BtnExplore.gameObject.activeInHierarchy);
        Player.Press(hud.BtnExplore);
        Assert.True(Player.RunUntil(() => Player.InScene("Zone") && ZoneController.Instance != null && !LoadManager.HasLoadingProgress));
        Assert.True(Player.RunUntil(() => Object.FindObjectsOfType<MapMark>().Any(mark => mark.LablMapName.text == "First town")));

        Assert.True(Player.RunUntil(() => (hud = WindowManager.BottomButtonContent) != null && hud.BtnHome.gameObject.activeInHierarchy));
        Player.Press(hud.BtnHome);
        Assert.True(Player.RunUntil(Player.InTown));
    }
}
