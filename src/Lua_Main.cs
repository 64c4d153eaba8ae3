using XLua;

/// <summary>
/// The Lua side of the game: one Lua environment, in which the hot-fix script sent with an update runs.
/// </summary>
public class Lua_Main
{
    private static Lua_Main _instance;

    private LuaEnv _luaEnv = new LuaEnv();

    public static Lua_Main GetInstance()
    {
        if (_instance == null)
            _instance = new Lua_Main();
        return _instance;
    }

    /// <summary>
    /// Runs the hot-fix script.
    /// </summary>
    public void HotFix(string luaSource)
    {
        _luaEnv.DoString(luaSource, "luafix");
    }
}
