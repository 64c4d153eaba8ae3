// Stands in for xLua's LuaEnv: one Lua 5.4 state (KeraLua) with the generated wrappers registered under the CS table.
using System;
using System.Reflection;
using System.Text;

namespace XLua
{
    /// <summary>A Lua error carried into C#.</summary>
    public class LuaException : Exception
    {
        public LuaException(string message) : base(message)
        {
        }
    }

    public class LuaEnv : IDisposable
    {
        internal IntPtr L;
        internal readonly object luaEnvLock = new object();
        internal ObjectTranslator translator;
        internal int errorFuncRef;
        internal int objectMetaRef;
        internal int classMetaRef;
        KeraLua.Lua state;

        // Builds a type's metatable from its method, getter and setter tables.
        const string ObjectMetaSource = @"local methods, getters, setters, gc = ...
return { __gc = gc,
  __index = function(obj, key) local m = methods[key] if m ~= nil then return m end local g = getters[key] if g ~= nil then return g(obj) end end,
  __newindex = function(obj, key, value) local s = setters[key] if s == nil then error('cannot set ' .. tostring(key)) end s(obj, value) end }";

        // Gives a class table its static getters and setters and puts it under CS by its full name.
        const string ClassMetaSource = @"local cls, getters, setters, path, type = ...
rawset(cls, 'UnderlyingSystemType', type)
local meta = getmetatable(cls) or {}
meta.__index = function(t, key) local g = getters[key] if g ~= nil then return g() end end
meta.__newindex = function(t, key, value) local s = setters[key] if s == nil then rawset(t, key, value) else s(value) end end
setmetatable(cls, meta)
local node, last = CS, nil
for name in string.gmatch(path, '[^%.]+') do
  if last ~= nil then node[last] = node[last] or {} node = node[last] end
  last = name
end
node[last] = cls";

        // CS resolves a name no wrapper registered through import_type (a class table of that type) or as a namespace;
        // xlua.hotfix(cls, method, fn) sets the method's hot-fix slot.
        const string CSSource = @"local import_type, hotfix = ...
local function namespace(path)
  return setmetatable({}, { __index = function(t, name)
    local full = path and (path .. '.' .. name) or name
    local value = import_type(full) or namespace(full)
    rawset(t, name, value)
    return value
  end })
end
CS = namespace(nil)
xlua = { hotfix = function(cls, method, fn) hotfix(rawget(cls, 'UnderlyingSystemType'), method, fn) end }";

        public LuaEnv()
        {
            state = new KeraLua.Lua();
            L = state.Handle;
            translator = new ObjectTranslator(this);
            ObjectTranslatorPool.Instance.Add(L, translator);
            errorFuncRef = LoadRef("return debug.traceback(tostring((...)), 2)");
            objectMetaRef = LoadRef(ObjectMetaSource);
            classMetaRef = LoadRef(ClassMetaSource);
            if (state.LoadString(CSSource) != KeraLua.LuaStatus.OK)
                throw new LuaException(state.ToString(-1, false));
            state.PushCFunction(translator.AddFunction(ImportType));
            state.PushCFunction(translator.AddFunction(Hotfix));
            state.Call(2, 0);
            foreach (var type in typeof(LuaEnv).Assembly.GetTypes())
            {
                var register = type.Namespace == "CSObjectWrap" ? type.GetMethod("__Register", BindingFlags.Public | BindingFlags.Static) : null;
                if (register != null)
                    register.Invoke(null, new object[] { L });
            }
        }

        // The class table of a type of the game found by its full name, or nil.
        int ImportType(IntPtr L)
        {
            var type = typeof(LuaEnv).Assembly.GetType(state.ToString(1, false));
            if (type == null)
                return 0;
            state.NewTable();
            translator.Push(L, type);
            state.SetField(-2, "UnderlyingSystemType");
            return 1;
        }

        // Sets the static field __Hotfix0_<method> that the method tests on entry to a delegate calling the Lua
        // function (the DelegateBridge makes it), or back to null for nil.
        int Hotfix(IntPtr L)
        {
            var type = translator.FastGetCSObj(L, 1) as Type;
            string method = state.ToString(2, false);
            var field = type == null ? null : type.GetField("__Hotfix0_" + method, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
            if (field == null)
                return LuaDLL.Lua.luaL_error(L, "no hotfix for " + method);
            field.SetValue(null, translator.GetObject(L, 3, field.FieldType));
            return 0;
        }

        int LoadRef(string source)
        {
            if (state.LoadString(source) != KeraLua.LuaStatus.OK)
                throw new LuaException(state.ToString(-1, false));
            return state.Ref(KeraLua.LuaRegistry.Index);
        }

        /// <summary>Runs a chunk of Lua source and returns its results.</summary>
        public object[] DoString(string chunk, string chunkName = "chunk")
        {
            lock (luaEnvLock)
            {
                int oldTop = state.GetTop();
                int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
                if (state.LoadBuffer(Encoding.UTF8.GetBytes(chunk), chunkName) != KeraLua.LuaStatus.OK)
                    ThrowExceptionFromError(oldTop);
                if (state.PCall(0, -1, errFunc) != KeraLua.LuaStatus.OK)
                    ThrowExceptionFromError(oldTop);
                state.Remove(errFunc);
                var results = new object[state.GetTop() - oldTop];
                for (int i = 0; i < results.Length; i++)
                    results[i] = translator.GetObject(L, oldTop + 1 + i, typeof(object));
                state.SetTop(oldTop);
                return results;
            }
        }

        /// <summary>Throws the error on top of the stack as a LuaException, after trimming the stack to oldTop.</summary>
        public void ThrowExceptionFromError(int oldTop)
        {
            string message = state.ToString(-1, false) ?? "unknown lua error";
            state.SetTop(oldTop);
            throw new LuaException(message);
        }

        public void Dispose()
        {
            if (state == null)
                return;
            ObjectTranslatorPool.Instance.Remove(L);
            state.Close();
            state = null;
        }
    }
}
