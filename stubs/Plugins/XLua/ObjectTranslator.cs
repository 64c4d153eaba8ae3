// Stands in for xLua's ObjectTranslator: moves values between C# and a Lua state; C# objects go to Lua as
// userdata holding a handle, with the metatable their type's wrapper registered (or a plain one).
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using KeraLua;

namespace XLua
{
    public partial class ObjectTranslator
    {
        internal readonly LuaEnv luaEnv;
        readonly Dictionary<int, object> objects = new Dictionary<int, object>();
        int nextHandle = 1;
        internal readonly Dictionary<Type, int> typeMetas = new Dictionary<Type, int>();
        // C functions handed to Lua, kept from the garbage collector while the state lives.
        internal readonly List<Delegate> functions = new List<Delegate>();
        internal readonly LuaFunction collect;
        int plainMetaRef;

        internal ObjectTranslator(LuaEnv env)
        {
            luaEnv = env;
            collect = Collect;
            functions.Add(collect);
            var state = KeraLua.Lua.FromIntPtr(env.L);
            state.NewTable();
            state.PushCFunction(collect);
            state.SetField(-2, "__gc");
            plainMetaRef = state.Ref(LuaRegistry.Index);
        }

        /// <summary>Keeps a C function handed to Lua from the garbage collector while the state lives.</summary>
        internal LuaFunction AddFunction(LuaFunction function)
        {
            functions.Add(function);
            return function;
        }

        // __gc of every object userdata: drops the C# object's handle.
        int Collect(IntPtr L)
        {
            objects.Remove(Marshal.ReadInt32(KeraLua.Lua.FromIntPtr(L).ToUserData(1)));
            return 0;
        }

        public void Push(IntPtr L, object o)
        {
            var state = KeraLua.Lua.FromIntPtr(L);
            switch (o)
            {
                case null: state.PushNil(); return;
                case string text: state.PushString(text); return;
                case bool flag: state.PushBoolean(flag); return;
                case LuaBase luaBase: LuaDLL.Lua.lua_getref(L, luaBase.luaReference); return;
                case Enum _: break;
                case float _: case double _: case decimal _: state.PushNumber(Convert.ToDouble(o)); return;
                case IConvertible convertible when convertible.GetTypeCode() >= TypeCode.Char && convertible.GetTypeCode() <= TypeCode.UInt64:
                    state.PushInteger(Convert.ToInt64(o)); return;
            }
            // Every push makes a new userdata and a new handle, even for an object Lua already
            // holds, so two pushes of one object are two different values in Lua; xLua reuses one
            // userdata per reference-type object.
            int handle = nextHandle++;
            objects[handle] = o;
            Marshal.WriteInt32(state.NewUserData(sizeof(int)), handle);
            int meta = plainMetaRef;
            for (var type = o.GetType(); type != null; type = type.BaseType)
                if (typeMetas.TryGetValue(type, out meta))
                    break;
            state.RawGetInteger(LuaRegistry.Index, meta == 0 ? plainMetaRef : meta);
            state.SetMetaTable(-2);
        }

        public void PushAny(IntPtr L, object o)
        {
            Push(L, o);
        }

        public object FastGetCSObj(IntPtr L, int index)
        {
            var state = KeraLua.Lua.FromIntPtr(L);
            if (state.Type(index) != LuaType.UserData)
                return null;
            objects.TryGetValue(Marshal.ReadInt32(state.ToUserData(index)), out var o);
            return o;
        }

        public object GetObject(IntPtr L, int index, Type type)
        {
            var state = KeraLua.Lua.FromIntPtr(L);
            switch (state.Type(index))
            {
                case LuaType.Boolean: return state.ToBoolean(index);
                case LuaType.String: return state.ToString(index, false);
                case LuaType.UserData: return FastGetCSObj(L, index);
                case LuaType.Number:
                    if (type.IsEnum)
                        return Enum.ToObject(type, state.ToInteger(index));
                    if (type == typeof(object))
                        return state.IsInteger(index) ? (object)state.ToInteger(index) : state.ToNumber(index);
                    return Convert.ChangeType(state.ToNumber(index), Nullable.GetUnderlyingType(type) ?? type);
                case LuaType.Table:
                    state.PushCopy(index);
                    // A table always comes back as a LuaTable, whatever type is asked for; xLua
                    // can also map a table onto a C# class, struct, interface or collection.
                    return new LuaTable(state.Ref(LuaRegistry.Index), luaEnv);
                case LuaType.Function:
                    // A Lua function asked for as object gives null here; xLua gives a
                    // LuaFunction.
                    return typeof(Delegate).IsAssignableFrom(type) ? GetDelegate(L, index, type) : null;
                default: return null;
            }
        }

        public void Get<T>(IntPtr L, int index, out T value)
        {
            object o = GetObject(L, index, typeof(T));
            value = o == null ? default(T) : (T)o;
        }

        public bool Assignable<T>(IntPtr L, int index)
        {
            var type = typeof(T);
            var state = KeraLua.Lua.FromIntPtr(L);
            switch (state.Type(index))
            {
                case LuaType.Nil: return !type.IsValueType;
                case LuaType.Boolean: return type == typeof(bool) || type == typeof(object);
                case LuaType.String: return type == typeof(string) || type == typeof(object);
                case LuaType.Number: return type.IsPrimitive || type.IsEnum || type == typeof(decimal) || type == typeof(object);
                // Tables fit only types a LuaTable can be assigned to, unlike xLua, which also
                // accepts them for types it can map a table onto.
                case LuaType.Table: return type.IsAssignableFrom(typeof(LuaTable));
                case LuaType.Function: return typeof(Delegate).IsAssignableFrom(type) || type == typeof(object);
                case LuaType.UserData: return type.IsInstanceOfType(FastGetCSObj(L, index));
                default: return false;
            }
        }

        /// <summary>The arguments from index to the top, as an array (a params argument).</summary>
        public T[] GetParams<T>(IntPtr L, int index)
        {
            int top = KeraLua.Lua.FromIntPtr(L).GetTop();
            var values = new T[Math.Max(0, top - index + 1)];
            for (int i = 0; i < values.Length; i++)
                Get(L, index + i, out values[i]);
            return values;
        }

        public T GetDelegate<T>(IntPtr L, int index) where T : class
        {
            return GetDelegate(L, index, typeof(T)) as T;
        }

        // A Lua function becomes a delegate through the project's DelegateBridge; a C# delegate comes back as it is.
        Delegate GetDelegate(IntPtr L, int index, Type type)
        {
            var state = KeraLua.Lua.FromIntPtr(L);
            if (state.Type(index) != LuaType.Function)
                return FastGetCSObj(L, index) as Delegate;
            var bridge = (DelegateBridgeBase)Activator.CreateInstance(typeof(LuaEnv).Assembly.GetType("XLua.DelegateBridge"));
            state.PushCopy(index);
            bridge.luaReference = state.Ref(LuaRegistry.Index);
            bridge.luaEnv = luaEnv;
            bridge.errorFuncRef = luaEnv.errorFuncRef;
            return bridge.GetDelegateByType(type);
        }
    }

    /// <summary>Finds the translator of a Lua state.</summary>
    public class ObjectTranslatorPool
    {
        public static readonly ObjectTranslatorPool Instance = new ObjectTranslatorPool();
        readonly Dictionary<IntPtr, ObjectTranslator> translators = new Dictionary<IntPtr, ObjectTranslator>();
        ObjectTranslator last;

        internal void Add(IntPtr L, ObjectTranslator translator)
        {
            translators[L] = translator;
            last = translator;
        }

        internal void Remove(IntPtr L)
        {
            translators.Remove(L);
        }

        /// <summary>The translator of L; a coroutine's own state gets the last made one.</summary>
        public ObjectTranslator Find(IntPtr L)
        {
            return translators.TryGetValue(L, out var translator) ? translator : last;
        }
    }
}
