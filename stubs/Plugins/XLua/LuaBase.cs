// Stands in for xLua's LuaBase, LuaTable and DelegateBridgeBase: C# handles on Lua values kept in the registry.
using System;

namespace XLua
{
    public abstract class LuaBase
    {
        protected internal int luaReference;
        protected internal LuaEnv luaEnv;

        protected LuaBase()
        {
        }

        protected LuaBase(int reference, LuaEnv luaenv)
        {
            luaReference = reference;
            luaEnv = luaenv;
        }
    }

    public class LuaTable : LuaBase
    {
        public LuaTable(int reference, LuaEnv luaenv) : base(reference, luaenv)
        {
        }
    }

    /// <summary>The base of the generated DelegateBridge: one Lua function, handed out as delegates of the types it knows.</summary>
    public abstract class DelegateBridgeBase : LuaBase
    {
        protected internal int errorFuncRef;

        public virtual Delegate GetDelegateByType(Type type)
        {
            return null;
        }
    }
}
