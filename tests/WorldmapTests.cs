using System.Linq;
using UnityEngine;
using Xunit;

// The HUD's boat button opens the world map; a zone the player may enter asks to fly there, and on yes the new
// zone's map opens and the server keeps the zone; a zone not open is drawn dark and only says so.
[Collection("Engine")]
public class WorldmapTests
{
    [Fact]
    public void TheWorldMapFliesToAZoneThePlayerMayEnter()
    {
        // The second zone opens to a player holding quest 101; the third needs level 999.
        QuestTests.EnterTownAs("traveller", account => account.QuestData.ProgressList.Add(QuestTests.Progress(101)));
        Assert.True(Player.PressWired(WindowManager.BottomButtonContent.BtnBoat.gameObject));
        MapZone[] zones = null;
        Assert.True(Player.RunUntil(() => (zones = Object.FindObjectsOfType<MapZone>()).Length == 3
            && zones.First(zone => zone.ZoneID == 3).GetComponent<UISprite>().color == Color.black));
        Assert.True(zones.First(zone => zone.ZoneID == 2).GetComponent<UISprite>().color == Color.white);

        // The dark zone only says it is not open.
        Player.Press(zones.First(zone => zone.ZoneID == 3));
        ConfirmPanel confirm = null;
        Assert.True(Player.RunUntil(() => (confirm = Object.FindObjectOfType<ConfirmPanel>()) != null && confirm.BtnOk.activeSelf));
        Assert.False(confirm.BtnConfirm.activeSelf);
        Assert.True(Player.PressWired(confirm.BtnOk));

        Player.Press(zones.First(zone => zone.ZoneID == 2));
        Assert.True(Player.RunUntil(() => (confirm = Object.FindObjectOfType<ConfirmPanel>()) != null && confirm.BtnConfirm.activeSelf));
        Assert.True(Player.PressWired(confirm.BtnConfirm));
        Assert.True(Player.RunUntil(() => Player.InScene("Zone") && ZoneController.Instance != null && ZoneController.Instance.ZoneID == 2 && !LoadManager.HasLoadingProgress));
        Assert.True(Player.RunUntil(() => GameSession.Server.State.Find("traveller").ZoneID == 2 && LocalCache.Gamer.ZoneID == 2));
    }
}
