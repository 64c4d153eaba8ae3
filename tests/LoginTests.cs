using System.Linq;
using Destiny.Framework;
using Xunit;

public class LoginTests
{
    // A message panel showing this text (a key, as the translation tables are empty).
    static bool Shows(string text)
    {
        return UnityEngine.Object.FindObjectsOfType<FixedMessage>().Any(m => m.IsPlaying && m.GetComponentsInChildren<UILabel>().Any(l => l.text == text));
    }

    // The login panel sends any user name on; the passport server refuses a wrong password and an empty name alike.
    [Theory]
    [InlineData("tester", "wrong")]
    [InlineData("", "secret")]
    public void ARefusedPassportLoginShowsTheFailureAndConnectsNowhere(string userName, string password)
    {
        FirstLoad firstLoad = GameSession.LoginScreen();
        Assert.True(Player.RunUntil(() => !Shows("Msg_LoginFailed")));
        SocketClient connection = GameClient.Instance().SocketClient;

        Player.SendPassport(firstLoad, userName, password);

        Assert.True(Player.RunUntil(() => Shows("Msg_LoginFailed")));
        Assert.False(firstLoad.ServerListContent.gameObject.activeSelf || firstLoad.LastLoginContent.gameObject.activeSelf);
        Assert.Same(connection, GameClient.Instance().SocketClient);
    }

    [Fact]
    public void AnEmptyUserNameIsRefusedOnTheRegisterPanelWithoutARequest()
    {
        FirstLoad firstLoad = GameSession.LoginScreen();

        Player.SendPassport(firstLoad, "", "secret", register: true);

        Assert.True(Shows("Msg_UserNameContainsSpecialChar"));
        Assert.False(UIManager.IsLoading);
    }

    [Fact]
    public void ARegisteredAccountLogsInAndTheServerAsksForItsCharacter()
    {
        Assert.True(GameSession.LogIn("registrant", "fresh", register: true));

        GameServer.Account account = GameSession.Server.State.Find("registrant");
        Assert.Equal("fresh", account.Password);
        // The server's Create is answered: the client asks for the character and takes the new gamer id.
        Assert.True(Player.RunUntil(() => account.GamerID != string.Empty && LocalCache.Gamer.GamerID == account.GamerID));
        // Back to the login screen once the town (its naming is RenameTests') has loaded, so no test takes it for tester's.
        Player.RunUntil(() => Player.InScene("Tower") && !LoadManager.HasLoadingProgress);
        GameSession.LoginScreen();
    }

    // A password with the signs of a query string ('+', '&', '=') reaches the passport server as typed.
    [Fact]
    public void APasswordWithQuerySignsLogsIn()
    {
        GameSession.NewGamer("querier").Password = "a+b&c=d";
        GameSession.EnterTown("querier", "a+b&c=d");
        Assert.Equal("querier", LocalCache.Gamer.UserName);
    }

    [Fact]
    public void TheLastServerIsOfferedOnTheNextLoginAndItsListOpensOnTheRecentServers()
    {
        GameSession.EnterTown();
        FirstLoad firstLoad = GameSession.LoginScreen();

        Player.SendPassport(firstLoad, "tester", "secret");

        Assert.True(Player.RunUntil(() => firstLoad.LastLoginContent.gameObject.activeSelf));
        Assert.False(firstLoad.ServerListContent.gameObject.activeSelf);
        Assert.Equal("Local", firstLoad.LastLoginContent.ServerNameLabel.text);
        Player.Press(firstLoad.LastLoginContent.DataObj.transform);
        ServerTabItem shown = firstLoad.ServerListContent.TabListRoot.GetComponentsInChildren<ServerTabItem>().Single(t => t.BGSprite.spriteName == "board_bottom_11");
        Assert.Equal("最近登录", shown.GroupNameLabel.text);
    }

    // The activity hall's phone tab: a code asked for the number is held by the server (no text message here); a wrong
    // code is refused with the server's text, the code held binds the phone.
    [Fact]
    public void ThePhoneTabBindsTheNumberWithTheCodeHeld()
    {
        GameServer.Account account = GameSession.NewGamer("phonebinder");
        GameSession.EnterTown("phonebinder");
        Assert.True(Player.PressWired(WindowManager.GamerInfoContent.leftBtnContent.BtnActivity.gameObject));
        ActivityHallContent hall = null;
        Assert.True(Player.RunUntil(() => (hall = UnityEngine.Object.FindObjectOfType<ActivityHallContent>()) != null && hall.dicCacheTab.ContainsKey((int)Destiny.Game.ActivityTabType.MobileBind)));
        Player.Press(hall.dicCacheTab[(int)Destiny.Game.ActivityTabType.MobileBind].tabButton);
        BindMobileTab tab = hall.TabMobileBind;
        Assert.True(Player.RunUntil(() => tab.btnBind.GetEnable));
        tab.inputNo.value = "13800000000";
        Assert.True(Player.PressWired(tab.btnGetCode.gameObject));
        Assert.True(Player.RunUntil(() => !tab.btnGetCode.GetEnable && account.MobileBindCode != string.Empty));
        tab.inputCode.value = "wrong";
        Assert.True(Player.PressWired(tab.btnBind.gameObject));
        Assert.True(Player.RunUntil(() => Shows("wrong verification code")));
        Assert.False(LocalCache.Gamer.HasBindMobile);
        tab.inputCode.value = account.MobileBindCode;
        Assert.True(Player.PressWired(tab.btnBind.gameObject));
        Assert.True(Player.RunUntil(() => LocalCache.Gamer.HasBindMobile && tab.spBindOK.gameObject.activeSelf && !tab.btnBind.GetEnable));
        Assert.True(account.HasBindMobile);
        WindowManager.CloseWindow(WindowType.ActivityHall);
    }
}
