using Destiny.Game;
using UnityEngine;
using Xunit;

// J4: the first naming (the quest board opens the naming window for a gamer not yet created) and a
// rename from the licence overview; each name reaches the server and the licence's name label.
[Collection("Engine")]
public class RenameTests
{
    [Fact]
    public void NamingAndRenamingReachTheServerAndTheLicence()
    {
        var session = Town.Session;
        LocalCache.Gamer.HasCreated = false;
        BattleCache.GetInstance().CanTalkToQuestBoard = true;
        ExploreManager.ProcessExplore(new() { new ExploreSource { Type = ExploreType.CreateTeam, Value = new() } }, false, ExploreType.CreateTeam);
        session.Frames(3);
        var window = Object.FindObjectOfType<ChangeNameWindowController>();
        UICamera.Notify(window.ChangeNameContent.RandomButton.gameObject, "OnClick", null);
        Assert.NotEmpty(window.ChangeNameContent.InputLabel.text);
        window.ChangeNameContent.InputLabel.text = "Firstname";
        UICamera.Notify(window.ChangeNameContent.ConfirmButton.gameObject, "OnClick", null);
        session.Until(() => !WindowManager.IsWindowOpened(WindowType.ChangeName));
        Assert.Equal("Firstname", session.Account.GamerName);
        Assert.True(LocalCache.Gamer.HasCreated);

        WindowManager.OpenWindow(WindowType.VentureLicence, true);
        session.Frames(3);
        var overview = Object.FindObjectOfType<VentureLicenceController>().VentureLicenceTabOverviewContent;
        UICamera.Notify(overview.btnEditor.gameObject, "OnClick", null);
        session.Frames(1);
        var rename = Object.FindObjectOfType<GamerChangeNameContent>();
        rename.inputName.value = "Secondname";
        UICamera.Notify(rename.btnChange.gameObject, "OnClick", null);
        session.Until(() => overview.TxtName.text == "Secondname");
        Assert.Equal("Secondname", session.Account.GamerName);
        WindowManager.CloseAllWindow();
    }
}
