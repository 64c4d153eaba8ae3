// Stands in for xLua's Utils: the registration calls of the generated wrappers. An object registration keeps
// three tables on the stack (methods, getters, setters), a class registration three more (class, getters, setters).
using System;
using KeraLua;
using static XLua.LuaDLL;

namespace XLua
{
    public static class Utils
    {
        public const int METHOD_IDX = -3;
        public const int GETTER_IDX = -2;
        public const int SETTER_IDX = -1;
        public const int CLS_IDX = -3;
        public const int CLS_GETTER_IDX = -2;
        public const int CLS_SETTER_IDX = -1;

        static void PushFunction(KeraLua.Lua state, ObjectTranslator translator, lua_CSFunction function)
        {
            var pushed = new LuaFunction(function);
            translator.functions.Add(pushed);
            state.PushCFunction(pushed);
        }

        public static void RegisterFunc(IntPtr L, int index, string name, lua_CSFunction function)
        {
            var state = KeraLua.Lua.FromIntPtr(L);
            index = state.AbsIndex(index);
            state.PushString(name);
            PushFunction(state, ObjectTranslatorPool.Instance.Find(L), function);
            state.RawSet(index);
        }

        public static void RegisterObject(IntPtr L, ObjectTranslator translator, int index, string name, object obj)
        {
            var state = KeraLua.Lua.FromIntPtr(L);
            index = state.AbsIndex(index);
            state.PushString(name);
            translator.PushAny(L, obj);
            state.RawSet(index);
        }

        public static void BeginObjectRegister(Type type, IntPtr L, ObjectTranslator translator, int metaCount, int methodCount, int getterCount, int setterCount, int typeId = -1)
        {
            var state = KeraLua.Lua.FromIntPtr(L);
            // metaCount and typeId are ignored and no metatable is pushed; xLua's version also
            // pushes the type's metatable beneath these three tables.
            state.CreateTable(0, methodCount);
            state.CreateTable(0, getterCount);
            state.CreateTable(0, setterCount);
        }

        /// <summary>Makes the type's metatable from the three tables and takes them off the stack.</summary>
        public static void EndObjectRegister(Type type, IntPtr L, ObjectTranslator translator, lua_CSFunction csIndexer, lua_CSFunction csNewIndexer, Type baseType, lua_CSFunction arrayIndexer, lua_CSFunction arrayNewIndexer)
        {
            var state = KeraLua.Lua.FromIntPtr(L);
            int top = state.GetTop();
            // csIndexer, csNewIndexer, baseType and the array indexers are ignored; xLua builds
            // the type's __index and __newindex from them, including the base type's members.
            state.RawGetInteger(LuaRegistry.Index, translator.luaEnv.objectMetaRef);
            for (int i = top - 2; i <= top; i++)
                state.PushCopy(i);
            state.PushCFunction(translator.collect);
            state.Call(4, 1);
            translator.typeMetas[type] = state.Ref(LuaRegistry.Index);
            state.SetTop(top - 3);
        }

        public static void BeginClassRegister(Type type, IntPtr L, lua_CSFunction creator, int classFieldCount, int staticGetterCount, int staticSetterCount)
        {
            var state = KeraLua.Lua.FromIntPtr(L);
            state.CreateTable(0, classFieldCount);
            if (creator != null)
            {
                state.NewTable();
                state.PushString("__call");
                PushFunction(state, ObjectTranslatorPool.Instance.Find(L), creator);
                state.RawSet(-3);
                state.SetMetaTable(-2);
            }
            state.CreateTable(0, staticGetterCount);
            state.CreateTable(0, staticSetterCount);
        }

        /// <summary>Puts the class table under CS by the type's full name and takes the three tables off the stack.</summary>
        public static void EndClassRegister(Type type, IntPtr L, ObjectTranslator translator)
        {
            var state = KeraLua.Lua.FromIntPtr(L);
            int top = state.GetTop();
            state.RawGetInteger(LuaRegistry.Index, translator.luaEnv.classMetaRef);
            for (int i = top - 2; i <= top; i++)
                state.PushCopy(i);
            state.PushString(type.FullName.Replace('+', '.'));
            translator.Push(L, type);
            state.Call(5, 0);
            state.SetTop(top - 3);
        }
    }
}
