// Stands in for xLua's LuaDLL: the Lua C API as the generated wrappers call it, handed on to KeraLua's Lua 5.4;
// xLua's own C helpers (xlua_*, lua_getref, load_error_func) are written over that API.
using System;
using KeraLua;

namespace XLua
{
    /// <summary>Lua value types, numbered as the C API numbers them.</summary>
    public enum LuaTypes
    {
        LUA_TNONE = -1,
        LUA_TNIL = 0,
        LUA_TBOOLEAN = 1,
        LUA_TLIGHTUSERDATA = 2,
        LUA_TNUMBER = 3,
        LUA_TSTRING = 4,
        LUA_TTABLE = 5,
        LUA_TFUNCTION = 6,
        LUA_TUSERDATA = 7,
        LUA_TTHREAD = 8,
    }
}

namespace XLua
{
    // A class, not a namespace, so the wrappers' `LuaDLL.lua_CSFunction` resolves through `using XLua;`.
    public static class LuaDLL
    {
        /// <summary>A C# function Lua can call: reads its arguments from the stack of L, returns how many results it pushed.</summary>
        public delegate int lua_CSFunction(IntPtr L);

        public static class Lua
        {
            static KeraLua.Lua State(IntPtr L)
            {
                return KeraLua.Lua.FromIntPtr(L);
            }

            public static int luaL_error(IntPtr L, string message)
            {
                var state = State(L);
                state.PushString(message);
                return state.Error();
            }

            public static int lua_gettop(IntPtr L)
            {
                return State(L).GetTop();
            }

            public static void lua_settop(IntPtr L, int index)
            {
                State(L).SetTop(index);
            }

            public static LuaTypes lua_type(IntPtr L, int index)
            {
                return (LuaTypes)State(L).Type(index);
            }

            public static bool lua_isnil(IntPtr L, int index)
            {
                return State(L).IsNil(index);
            }

            public static int lua_pcall(IntPtr L, int nArgs, int nResults, int errorFunction)
            {
                return (int)State(L).PCall(nArgs, nResults, errorFunction);
            }

            public static void lua_pushboolean(IntPtr L, bool value)
            {
                State(L).PushBoolean(value);
            }

            public static bool lua_toboolean(IntPtr L, int index)
            {
                return State(L).ToBoolean(index);
            }

            public static void lua_pushnumber(IntPtr L, double number)
            {
                State(L).PushNumber(number);
            }

            public static double lua_tonumber(IntPtr L, int index)
            {
                return State(L).ToNumber(index);
            }

            public static void lua_pushstring(IntPtr L, string text)
            {
                State(L).PushString(text);
            }

            public static string lua_tostring(IntPtr L, int index)
            {
                return State(L).ToString(index, false);
            }

            public static void xlua_pushinteger(IntPtr L, int value)
            {
                State(L).PushInteger(value);
            }

            /// <summary>The integer at index; a float number is truncated, as xLua's helper does.</summary>
            public static int xlua_tointeger(IntPtr L, int index)
            {
                var state = State(L);
                return state.IsInteger(index) ? (int)state.ToInteger(index) : (int)state.ToNumber(index);
            }

            public static bool xlua_is_eq_str(IntPtr L, int index, string text)
            {
                var state = State(L);
                return state.Type(index) == LuaType.String && state.ToString(index, false) == text;
            }

            /// <summary>Pushes the registry value kept under reference.</summary>
            public static void lua_getref(IntPtr L, int reference)
            {
                State(L).RawGetInteger(LuaRegistry.Index, reference);
            }

            /// <summary>Pushes the error handler kept under reference and returns its stack index.</summary>
            public static int load_error_func(IntPtr L, int reference)
            {
                var state = State(L);
                state.RawGetInteger(LuaRegistry.Index, reference);
                return state.GetTop();
            }
        }
    }
}
