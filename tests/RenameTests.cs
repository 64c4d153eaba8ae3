using Destiny.Game;
using UnityEngine;
using Xunit;

// A new player's first naming (the quest board opens the naming window for a gamer not yet created)
// and a rename from the licence overview; each name reaches the server and the licence's name label.
[Collection("Engine")]
public class RenameTests
{
    [Fact]
    public void NamingAndRenamingReachTheServerAndTheLicence()
    {
        GameSession.EnterTown("newcomer");
        Assert.False(LocalCache.Gamer.HasCreated);
        BattleCache.GetInstance().CanTalkToQuestBoard = true;
        ExploreManager.ProcessExplore(new() { new ExploreSource { Type = ExploreType.CreateTeam, Value = new() } }, false, ExploreType.CreateTeam);
        var window = Object.FindObjectOfType<ChangeNameWindowController>();
        Assert.True(Player.PressWired(window.ChangeNameContent.RandomButton.gameObject));
        Assert.NotEmpty(window.ChangeNameContent.InputLabel.text);
        window.ChangeNameContent.InputLabel.text = "Firstname";
        Player.Press(window.ChangeNameContent.ConfirmButton);
        Assert.True(Player.RunUntil(() => !WindowManager.IsWindowOpened(WindowType.ChangeName)));
        Assert.Equal("Firstname", GameSession.Server.State.Find("newcomer").GamerName);
        Assert.True(LocalCache.Gamer.HasCreated);

        WindowManager.OpenWindow(WindowType.VentureLicence, true);
        var overview = Object.FindObjectOfType<VentureLicenceController>().VentureLicenceTabOverviewContent;
        Assert.True(Player.PressWired(overview.btnEditor.gameObject));
        var rename = Object.FindObjectOfType<GamerChangeNameContent>();
        rename.inputName.value = "Secondname";
        Assert.True(Player.PressWired(rename.btnChange.gameObject));
        Assert.True(Player.RunUntil(() => overview.TxtName.text == "Secondname"));
        Assert.Equal("Secondname", GameSession.Server.State.Find("newcomer").GamerName);
        GameSession.LogOut();
    }
}
