using System.Linq;
using UnityEngine;
using Xunit;

// P10: the Lua hot-fix (J69), the developer login screen (J70) and the editor script (J71).
[Collection("Engine")]
public class P10Tests
{
    static string DropIconSprite()
    {
        DropItemIcon drop = UIManager.CopyDetailCtx.GetComponentsInChildren<DropItemIcon>().FirstOrDefault();
        return drop == null ? null : drop.itemIcon.IconSprite.spriteName;
    }

    // J69: the update's luafix script patches HeroUIHelper.GetDefaultHeroIcon; the copy detail's hero drop shows
    // the Lua function's icon, and a nil patch brings the C# body back.
    [Fact]
    public void ALuaFixPatchesAMethodAndTheScreenShowsTheLuaResult()
    {
        GameSession.EnterTown();
        // What FirstLoad hands on from the update's Data/luafix.
        Lua_Main.GetInstance().HotFix("xlua.hotfix(CS.HeroUIHelper, 'GetDefaultHeroIcon', function() return 'lua_icon' end)");
        UIManager.ShowCopyDetail(1);
        Assert.True(Player.RunUntil(() => DropIconSprite() == "lua_icon"));
        Lua_Main.GetInstance().HotFix("xlua.hotfix(CS.HeroUIHelper, 'GetDefaultHeroIcon', nil)");
        UIManager.ShowCopyDetail(1);
        Assert.True(Player.RunUntil(() => DropIconSprite() == "toud"));
        Assert.Throws<XLua.LuaException>(() => Lua_Main.GetInstance().HotFix("xlua.hotfix(CS.HeroUIHelper, 'NoSuchMethod', nil)"));
    }
}
