using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The Lua hot-fix, the developer login screen and the editor script.
[Collection("Engine")]
public class HotFixAndToolsTests
{
    static string DropIconSprite()
    {
        DropItemIcon drop = UIManager.CopyDetailCtx.GetComponentsInChildren<DropItemIcon>().FirstOrDefault();
        return drop == null ? null : drop.itemIcon.IconSprite.spriteName;
    }

    // The server's data version asks for an update that carries a luafix script; the start downloads it and runs
    // it, patching HeroUIHelper.GetDefaultHeroIcon: the copy detail's hero drop shows the Lua function's icon, and a nil
    // patch brings the C# body back.
    [Fact]
    public void ALuaFixPatchesAMethodAndTheScreenShowsTheLuaResult()
    {
        GameSession.Start();
        GameSession.Server.State.UpdateFiles["Data/luafix"] = "xlua.hotfix(CS.HeroUIHelper, 'GetDefaultHeroIcon', function() return 'lua_icon' end)";
        GameSession.Server.State.DataVersion = "luafix";
        try
        {
            GameSession.LogOut();
            GameSession.EnterTown();
        }
        finally
        {
            // The update goes, and with it the downloaded files, so that later logins run no fix.
            GameSession.Server.State.UpdateFiles.Clear();
            GameSession.Server.State.DataVersion = string.Empty;
            File.Delete(Path.Combine(Application.persistentDataPath, "updatemd5.bytes"));
        }
        Assert.Equal("xlua.hotfix(CS.HeroUIHelper, 'GetDefaultHeroIcon', function() return 'lua_icon' end)",
            File.ReadAllText(Path.Combine(Application.persistentDataPath, "Data/luafix")));
        UIManager.ShowCopyDetail(1);
        Assert.True(Player.RunUntil(() => DropIconSprite() == "lua_icon"));
        Lua_Main.GetInstance().HotFix("xlua.hotfix(CS.HeroUIHelper, 'GetDefaultHeroIcon', nil)");
        UIManager.ShowCopyDetail(1);
        Assert.True(Player.RunUntil(() => DropIconSprite() == "toud"));
        Assert.Throws<XLua.LuaException>(() => Lua_Main.GetInstance().HotFix("xlua.hotfix(CS.HeroUIHelper, 'NoSuchMethod', nil)"));
    }

    // A patch of a class in a namespace gets the method's arguments and answers for it; an error in the Lua function
    // reaches the caller as a LuaException.
    [Fact]
    public void AHotFixGetsTheArgumentsAndItsErrorsReachTheCaller()
    {
        GameSession.EnterTown();
        Lua_Main.GetInstance().HotFix("xlua.hotfix(CS.Destiny.Game.RankingGameHelper, 'GetWeeklyMaxPoint', function(group) return group * 100 end)");
        Assert.Equal(300, Destiny.Game.RankingGameHelper.GetWeeklyMaxPoint(3));
        Lua_Main.GetInstance().HotFix("xlua.hotfix(CS.Destiny.Game.RankingGameHelper, 'GetWeeklyMaxPoint', function(group) error('broken fix') end)");
        Assert.Contains("broken fix", Assert.Throws<XLua.LuaException>(() => Destiny.Game.RankingGameHelper.GetWeeklyMaxPoint(3)).Message);
        Lua_Main.GetInstance().HotFix("xlua.hotfix(CS.Destiny.Game.RankingGameHelper, 'GetWeeklyMaxPoint', nil)");
        Assert.NotEqual(300, Destiny.Game.RankingGameHelper.GetWeeklyMaxPoint(3));
    }

    // The developer login screen starts at this machine's address, logs in as the account typed in with
    // GM_LOGIN_INFO and opens the town, whose systems' data is asked for; an account the server does not know is refused.
    [Fact]
    public void TheDeveloperLoginScreenLogsInTheAccountItNamesAndOpensTheTown()
    {
        wzContent screen = DeveloperLoginScreen();
        Assert.Equal("127.0.0.1", screen.lb1.value);
        screen.lb2.value = GameSession.Server.TcpPort.ToString();
        screen.lb3.value = "nobody";
        Assert.True(Player.PressWired(screen.b));
        Assert.True(Player.RunUntil(() => Object.FindObjectsOfType<FixedMessage>().Any(m => m.IsPlaying && m.GetComponentsInChildren<UILabel>().Any(l => l.text == "登陆失败"))));

        screen = DeveloperLoginScreen();
        screen.lb3.value = "tester";
        Assert.True(Player.PressWired(screen.b));
        Assert.True(Player.RunUntil(Player.InTown));
        Assert.Equal("tester", LocalCache.Gamer.UserName);
        // The server's time follows the gamer, so each system's data is asked for as at a normal login.
        Assert.True(Player.RunUntil(() => LocalCache.HasQueryData));
    }

    static wzContent DeveloperLoginScreen()
    {
        GameSession.Start();
        GameSession.LogOut();
        UnityEngine.SceneManagement.SceneManager.LoadScene("wz");
        wzContent screen = Player.DeveloperLoginScreen();
        Assert.NotNull(screen);
        return screen;
    }

    // The editor's XClass edits an Xcode project's controller on disk as its methods say (a line written below a
    // marker, a call replaced); a marker the file lacks leaves it as it was. No post-build step calls it (README).
    [Fact]
    public void XClassEditsAnXcodeProjectsSource()
    {
        string project = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        string controller = Path.Combine(project, "Classes", "UnityAppController.mm");
        Directory.CreateDirectory(Path.GetDirectoryName(controller));
        File.WriteAllText(controller, "#include \"UnityAppController.h\"\n- (void)start\n{\n    [self oldCall];\n}\n");
        using (var xclass = new UnityEditor.XCodeEditor.XClass(controller))
        {
            xclass.WriteBelow("#include \"UnityAppController.h\"", "#import \"SDKBridge.h\"");
            xclass.Replace("[self oldCall];", "[self newCall];");
            string edited = File.ReadAllText(controller);
            xclass.WriteBelow("no such marker", "lost");
            Assert.Equal(edited, File.ReadAllText(controller));
        }
        Assert.Equal("#include \"UnityAppController.h\"\n#import \"SDKBridge.h\"\n\n- (void)start\n{\n    [self newCall];\n}\n", File.ReadAllText(controller));
    }
}
