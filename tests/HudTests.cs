using Destiny.Game;
using UnityEngine;
using Xunit;

// The town's HUD, its top bar showing the gamer, its top bar and bottom bar buttons each opening their window, the avatar (a button the
// prefab binds) opening the venture licence, the board switch showing the extra buttons, and a locked system's
// button kept hidden; the setting and quest windows close with their own close button.
[Collection("Engine")]
public class HudTests
{
    [Fact]
    public void HudButtonsOpenTheirWindows()
    {
        GameSession.EnterTown("hudwalker");
        SystemButtonContent bottom = WindowManager.BottomButtonContent;
        GamerInfoContent top = WindowManager.GamerInfoContent;
        Opens(bottom.BtnPackage, WindowType.Package);
        Opens(bottom.BtnFight, WindowType.FightWindow);
        Opens(bottom.BtnGod, WindowType.Pet);
        Opens(bottom.BtnSocial, WindowType.Social);
        Opens(bottom.BtnAchievement, WindowType.Achievement);
        Opens(bottom.BtnBoat, WindowType.Worldmap);
        Opens(bottom.BtnGuild, WindowType.Association);
        Opens(bottom.BtnWiki, WindowType.Wiki);
        Closes(bottom.BtnSetting, WindowType.Setting);
        Closes(top.BtnQuest, WindowType.Quest);
        Opens(top.BtnDailyQuest, WindowType.QuestDaily);

        Player.Press(top.AvtarSprite);
        Assert.True(Player.RunUntil(() => WindowManager.IsWindowOpened(WindowType.VentureLicence) && !UIManager.IsLoading));
        WindowManager.CloseAllWindow();

        Assert.False(bottom.ExtraShow);
        Player.Press(bottom.BtnSwithArrow);
        Assert.True(bottom.ExtraShow);
        Assert.True(bottom.systemBoard.gameObject.activeSelf);
        Assert.Equal(-1f, bottom.BtnSwithArrow.localScale.y);

        // The ranking game stays locked while the server has no cross-server play.
        Assert.False(top.btnRankingGame.gameObject.activeSelf);
    }

    [Fact]
    public void TheTopBarShowsTheGamersLevelAndCurrencies()
    {
        GameSession.EnterTown();
        GamerInfoContent top = WindowManager.GamerInfoContent;
        Assert.Equal("12", top.LevelTxt.text);
        Assert.Equal("25,000", top.ValueList.Find(v => v.Type == GameValueType.Money).ValueLabel.text);
        Assert.Equal("300", top.ValueList.Find(v => v.Type == GameValueType.RMB).ValueLabel.text);
        // Energy over the level's maximum (60 + level) shows in its own colour.
        Assert.Equal("[29B1EA]80[-]/[FFC600]72[-]", top.ValueList.Find(v => v.Type == GameValueType.Energy).ValueLabel.text);
    }

    // The button opens its window (the only one open, its loading over); then it is closed.
    static void Opens(Component button, WindowType type)
    {
        Assert.True(Player.PressWired(button.gameObject), type.ToString());
        Assert.True(Player.RunUntil(() => WindowManager.IsWindowOpened(type) && !UIManager.IsLoading), type.ToString());
        Assert.Single(WindowManager.listOpenedWindows);
        WindowManager.CloseAllWindow();
        Assert.True(Player.RunUntil(() => !WindowManager.IsWindowOpened(type)), type.ToString());
    }

    // The button opens its window, whose own close button closes it.
    static void Closes(Component button, WindowType type)
    {
        Assert.True(Player.PressWired(button.gameObject), type.ToString());
        Assert.True(Player.RunUntil(() => WindowManager.IsWindowOpened(type) && !UIManager.IsLoading), type.ToString());
        Player.Press(WindowManager._GetOpenedWindow(type).transform.Find("BtnClose"));
        Assert.True(Player.RunUntil(() => !WindowManager.IsWindowOpened(type)), type.ToString());
    }
}
