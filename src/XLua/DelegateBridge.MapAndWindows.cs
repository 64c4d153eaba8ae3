/*
 * Lets C# call one Lua function, held by reference, through many different delegate signatures.
 * Each method takes the environment lock and pushes the error handler, the referenced function and
 * its arguments onto the shared Lua stack. It then runs a protected call, converts the single
 * result (if any) to the declared C# type and trims the stack back to its starting height. Every
 * method follows this same sequence and differs only in how arguments are pushed and how the
 * result is read. A change to the protocol must therefore be repeated in each method. Lua errors
 * are routed to the environment's exception path.
 */
using System.Collections.Generic;
using LuaAPI = XLua.LuaDLL.Lua;


namespace XLua
{
    public partial class DelegateBridge : DelegateBridgeBase
    {
        public MapBubble MapBubble(object self)
        {
            // The lock serializes use of the one Lua state shared by the environment. Without it,
            // two threads could interleave pushes and pops, and each would read or trim the
            // other's stack slots. The result is also taken before the lock is released.
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.L;
                // translator converts between C# objects and Lua values on this same state; it is
                // used both to push the arguments and to read the result back.
                var translator = luaEnv.translator;
                // load_error_func pushes the error handler and returns its stack index, and every
                // later position is computed from it. The function and its result sit at errFunc +
                // 1, and errFunc - 1 is the height the stack had before this call. For example,
                // with 3 values already on the stack, the handler lands at 4, so errFunc is 4, the
                // function goes to 5 and the argument to 6.
                int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                // Pushes the Lua function this bridge wraps, fetched by luaReference. It must come
                // after the handler and before the arguments, because lua_pcall expects the
                // function directly below its arguments.
                LuaAPI.lua_getref(L, luaReference);
                // PushAny picks the Lua representation from the runtime type of self, so any
                // object can be passed; it becomes the single argument.
                translator.PushAny(L, self);
                // Calls with 1 argument and asks for exactly 1 result; Lua pads with nil when the
                // function returns nothing, so the result slot exists after a successful call.
                // errFunc tells lua_pcall which slot holds the handler to run on failure. A
                // non-zero code means the call raised an error.
                int __gen_error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
                if (__gen_error != 0)
                {
                    // Receives the stack height from before this method pushed anything, the same
                    // level the success path trims back to below.
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                }

                // After the call, the function and its argument are replaced by the result, which
                // starts at the function's old slot, errFunc + 1 (5 in the example). GetObject
                // converts that Lua value toward MapBubble, and the cast throws if the converted
                // object is of another type.
                var __gen_ret = (MapBubble)translator.GetObject(L, errFunc + 1, typeof(MapBubble));
                // Drops the result and the handler in one step, restoring the height from before
                // the call (3 in the example). Without it, each call would leave two values behind
                // and the shared stack would keep growing.
                LuaAPI.lua_settop(L, errFunc - 1);

                // The value is already a C# reference held in a local, so returning it after its
                // stack slot was trimmed does not depend on the stack.
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Passes self, time and text in that order, so the Lua function receives three parameters;
        /// the result is read back as an enumerator.
        /// </summary>
        public System.Collections.IEnumerator SystemCollectionsIEnumerator(object self, float time, object text)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.L;
                var translator = luaEnv.translator;
                int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, self);
                // The float is widened to a Lua number, which is a double, so the Lua side
                // receives the same value.
                LuaAPI.lua_pushnumber(L, time);
                translator.PushAny(L, text);
                // The argument count must equal the three pushes above, since lua_pcall finds the
                // function by counting down from the top of the stack.
                int __gen_error = LuaAPI.lua_pcall(L, 3, 1, errFunc);
                if (__gen_error != 0)
                {
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                }

                var __gen_ret = (System.Collections.IEnumerator)translator.GetObject(L, errFunc + 1, typeof(System.Collections.IEnumerator));
                LuaAPI.lua_settop(L, errFunc - 1);

                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Overload of the enumerator signature, chosen by its parameter types: an object and a
        /// Vector3 instead of a float and an object.
        /// </summary>
        public System.Collections.IEnumerator SystemCollectionsIEnumerator(object self, object npc, UnityEngine.Vector3 position)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.L;
                var translator = luaEnv.translator;
                int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, self);
                translator.PushAny(L, npc);
                // Vector3 goes through the translator's dedicated push for that struct rather than
                // PushAny.
                translator.PushUnityEngineVector3(L, position);
                int __gen_error = LuaAPI.lua_pcall(L, 3, 1, errFunc);
                if (__gen_error != 0)
                {
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                }

                var __gen_ret = (System.Collections.IEnumerator)translator.GetObject(L, errFunc + 1, typeof(System.Collections.IEnumerator));
                LuaAPI.lua_settop(L, errFunc - 1);

                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Same single-argument sequence as MapBubble; GetObject converts the Lua result to a
        /// List&lt;MapPositionTag&gt;.
        /// </summary>
        public System.Collections.Generic.List<MapPositionTag> SystemCollectionsGenericList_1MapPositionTag(object self)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.L;
                var translator = luaEnv.translator;
                int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, self);
                int __gen_error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
                if (__gen_error != 0)
                {
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                }

                var __gen_ret = (System.Collections.Generic.List<MapPositionTag>)translator.GetObject(L, errFunc + 1, typeof(System.Collections.Generic.List<MapPositionTag>));
                LuaAPI.lua_settop(L, errFunc - 1);

                return __gen_ret;
            }
        }
        
        public MapInputPosition MapInputPosition(object self)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.L;
                var translator = luaEnv.translator;
                int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, self);
                int __gen_error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
                if (__gen_error != 0)
                {
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                }

                var __gen_ret = (MapInputPosition)translator.GetObject(L, errFunc + 1, typeof(MapInputPosition));
                LuaAPI.lua_settop(L, errFunc - 1);

                return __gen_ret;
            }
        }
        
        /// <summary>
        /// The parameter is named a but is passed the same way as self in the methods above; the
        /// Lua result must convert to a string array.
        /// </summary>
        public string[] SystemString_1_(object a)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.L;
                var translator = luaEnv.translator;
                int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, a);
                int __gen_error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
                if (__gen_error != 0)
                {
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                }

                var __gen_ret = (string[])translator.GetObject(L, errFunc + 1, typeof(string[]));
                LuaAPI.lua_settop(L, errFunc - 1);

                return __gen_ret;
            }
        }
        
        public string SystemString(System.Collections.Generic.KeyValuePair<int, int> a)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.L;
                var translator = luaEnv.translator;
                int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                LuaAPI.lua_getref(L, luaReference);
                // The pair goes through the translator's Push instead of PushAny; how its two ints
                // appear on the Lua side is decided there.
                translator.Push(L, a);
                int __gen_error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
                if (__gen_error != 0)
                {
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                }

                // lua_tostring reads the result slot directly, with no GetObject step; a Lua
                // number there is turned into its text form by Lua's own conversion.
                var __gen_ret = LuaAPI.lua_tostring(L, errFunc + 1);
                LuaAPI.lua_settop(L, errFunc - 1);

                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Takes no arguments, so the stack holds only the handler and the function, and
        /// lua_pcall(L, 0, 1, ...) replaces the function with its one result at errFunc + 1. With 3
        /// values before the call, errFunc is 4 and the result lands at 5.
        /// </summary>
        public MapMark MapMark()
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.L;
                var translator = luaEnv.translator;
                int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                LuaAPI.lua_getref(L, luaReference);
                int __gen_error = LuaAPI.lua_pcall(L, 0, 1, errFunc);
                if (__gen_error != 0)
                {
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                }

                var __gen_ret = (MapMark)translator.GetObject(L, errFunc + 1, typeof(MapMark));
                LuaAPI.lua_settop(L, errFunc - 1);

                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Same zero-argument sequence, converting the result to GuildPointItem.
        /// </summary>
        public GuildPointItem GuildPointItem()
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.L;
                var translator = luaEnv.translator;
                int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                LuaAPI.lua_getref(L, luaReference);
                int __gen_error = LuaAPI.lua_pcall(L, 0, 1, errFunc);
                if (__gen_error != 0)
                {
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                }

                var __gen_ret = (GuildPointItem)translator.GetObject(L, errFunc + 1, typeof(GuildPointItem));
                LuaAPI.lua_settop(L, errFunc - 1);

                return __gen_ret;
            }
        }
        
        public Destiny.Game.NPCSource DestinyGameNPCSource(int a)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.L;
                var translator = luaEnv.translator;
                int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                LuaAPI.lua_getref(L, luaReference);
                // The int is pushed directly as a Lua integer with xlua_pushinteger, so it is not
                // boxed into an object as PushAny would require.
                LuaAPI.xlua_pushinteger(L, a);
                int __gen_error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
                if (__gen_error != 0)
                {
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                }

                var __gen_ret = (Destiny.Game.NPCSource)translator.GetObject(L, errFunc + 1, typeof(Destiny.Game.NPCSource));
                LuaAPI.lua_settop(L, errFunc - 1);

                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Returns the collection the Lua function produces; GetObject must be able to map that Lua
        /// value to List&lt;WindowBase&gt;.
        /// </summary>
        public System.Collections.Generic.List<WindowBase> SystemCollectionsGenericList_1WindowBase()
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.L;
                var translator = luaEnv.translator;
                int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                LuaAPI.lua_getref(L, luaReference);
                int __gen_error = LuaAPI.lua_pcall(L, 0, 1, errFunc);
                if (__gen_error != 0)
                {
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                }

                var __gen_ret = (System.Collections.Generic.List<WindowBase>)translator.GetObject(L, errFunc + 1, typeof(System.Collections.Generic.List<WindowBase>));
                LuaAPI.lua_settop(L, errFunc - 1);

                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Zero-argument call whose result must convert to a Dictionary keyed by WindowType.
        /// </summary>
        public System.Collections.Generic.Dictionary<WindowType, WindowBase> SystemCollectionsGenericDictionary_2WindowTypeWindowBase()
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.L;
                var translator = luaEnv.translator;
                int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                LuaAPI.lua_getref(L, luaReference);
                int __gen_error = LuaAPI.lua_pcall(L, 0, 1, errFunc);
                if (__gen_error != 0)
                {
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                }

                var __gen_ret = (System.Collections.Generic.Dictionary<WindowType, WindowBase>)translator.GetObject(L, errFunc + 1, typeof(System.Collections.Generic.Dictionary<WindowType, WindowBase>));
                LuaAPI.lua_settop(L, errFunc - 1);

                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Forwards a window type, a flag and any number of extra values, then reads the Lua result
        /// as a boolean. vars must not be null, because its Length is read both in the loop and in
        /// the argument count.
        /// </summary>
        public bool SystemBoolean(WindowType windowType, bool isNoDependent, object[] vars)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.L;
                var translator = luaEnv.translator;
                int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                LuaAPI.lua_getref(L, luaReference);
                translator.Push(L, windowType);
                LuaAPI.lua_pushboolean(L, isNoDependent);
                // Each element becomes a separate Lua argument after the two fixed ones, in array
                // order; an empty array adds nothing.
                for (int i = 0; i < vars.Length; i++)
                {
                    translator.PushAny(L, vars[i]);
                }
                // The count is the two fixed arguments plus one per element. With vars of length
                // 3, five values sit above the function and lua_pcall is told 5.
                int __gen_error = LuaAPI.lua_pcall(L, 2 + vars.Length, 1, errFunc);
                if (__gen_error != 0)
                {
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                }

                // lua_toboolean follows Lua truthiness: only nil and false give false. A Lua
                // function that returns nothing therefore yields false here, while 0 or an empty
                // string yields true.
                var __gen_ret = LuaAPI.lua_toboolean(L, errFunc + 1);
                LuaAPI.lua_settop(L, errFunc - 1);

                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Returns nothing, so the call asks for zero results and no value is read back.
        /// </summary>
        public void SystemVoid(WindowType windowType, bool hasEffect, bool triggerEvent, bool playSound)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.L;
                var translator = luaEnv.translator;
                int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                LuaAPI.lua_getref(L, luaReference);
                translator.Push(L, windowType);
                LuaAPI.lua_pushboolean(L, hasEffect);
                LuaAPI.lua_pushboolean(L, triggerEvent);
                LuaAPI.lua_pushboolean(L, playSound);
                // With zero results requested, Lua leaves nothing above the handler on success,
                // yet the settop below is still needed to pop the handler itself.
                int __gen_error = LuaAPI.lua_pcall(L, 4, 0, errFunc);
                if (__gen_error != 0)
                {
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                }

                // Here settop removes only the error handler, returning the stack to its height
                // before the call.
                LuaAPI.lua_settop(L, errFunc - 1);
            }
        }
        
        /// <summary>
        /// Two-argument overload: the window type and one flag, with no result.
        /// </summary>
        public void SystemVoid(WindowType type, bool hasEffect)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.L;
                var translator = luaEnv.translator;
                int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                LuaAPI.lua_getref(L, luaReference);
                translator.Push(L, type);
                LuaAPI.lua_pushboolean(L, hasEffect);
                int __gen_error = LuaAPI.lua_pcall(L, 2, 0, errFunc);
                if (__gen_error != 0)
                {
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                }

                LuaAPI.lua_settop(L, errFunc - 1);
            }
        }
        
        /// <summary>
        /// Single-argument overload that passes only the window type.
        /// </summary>
        public void SystemVoid(WindowType type)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.L;
                var translator = luaEnv.translator;
                int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                LuaAPI.lua_getref(L, luaReference);
                translator.Push(L, type);
                int __gen_error = LuaAPI.lua_pcall(L, 1, 0, errFunc);
                if (__gen_error != 0)
                {
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                }

                LuaAPI.lua_settop(L, errFunc - 1);
            }
        }
        
        /// <summary>
        /// Void counterpart of the vararg boolean method, with the same argument layout and count
        /// but zero results; vars must likewise be non-null.
        /// </summary>
        public void SystemVoid(WindowType type, bool isNoDependent, object[] vars)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.L;
                var translator = luaEnv.translator;
                int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                LuaAPI.lua_getref(L, luaReference);
                translator.Push(L, type);
                LuaAPI.lua_pushboolean(L, isNoDependent);
                for (int i = 0; i < vars.Length; i++)
                {
                    translator.PushAny(L, vars[i]);
                }
                // With an empty vars array, the call passes exactly 2 arguments.
                int __gen_error = LuaAPI.lua_pcall(L, 2 + vars.Length, 0, errFunc);
                if (__gen_error != 0)
                {
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                }

                LuaAPI.lua_settop(L, errFunc - 1);
            }
        }
        
        /// <summary>
        /// The WindowBase overloads differ only in their argument. An arbitrary object goes through
        /// PushAny, while the WindowType overload below uses Push.
        /// </summary>
        public WindowBase WindowBase(object go)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.L;
                var translator = luaEnv.translator;
                int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, go);
                int __gen_error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
                if (__gen_error != 0)
                {
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                }

                var __gen_ret = (WindowBase)translator.GetObject(L, errFunc + 1, typeof(WindowBase));
                LuaAPI.lua_settop(L, errFunc - 1);

                return __gen_ret;
            }
        }
        
        public WindowBase WindowBase(WindowType type)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.L;
                var translator = luaEnv.translator;
                int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                LuaAPI.lua_getref(L, luaReference);
                // Typed push for the enum value; the result is converted back to WindowBase as in
                // the object overload.
                translator.Push(L, type);
                int __gen_error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
                if (__gen_error != 0)
                {
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                }

                var __gen_ret = (WindowBase)translator.GetObject(L, errFunc + 1, typeof(WindowBase));
                LuaAPI.lua_settop(L, errFunc - 1);

                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Returns the Lua result for a window type as a C# bool, using the truthiness rule of
        /// lua_toboolean.
        /// </summary>
        public bool SystemBoolean(WindowType type)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.L;
                var translator = luaEnv.translator;
                int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                LuaAPI.lua_getref(L, luaReference);
                translator.Push(L, type);
                int __gen_error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
                if (__gen_error != 0)
                {
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                }

                var __gen_ret = LuaAPI.lua_toboolean(L, errFunc + 1);
                LuaAPI.lua_settop(L, errFunc - 1);

                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Passes an int and an enum in that order: the town ID as a Lua integer and the land type
        /// through the translator's Push. No result is requested.
        /// </summary>
        public void SystemVoid(int townID, Destiny.Game.SecretLandType type)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.L;
                var translator = luaEnv.translator;
                int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                LuaAPI.lua_getref(L, luaReference);
                LuaAPI.xlua_pushinteger(L, townID);
                translator.Push(L, type);
                int __gen_error = LuaAPI.lua_pcall(L, 2, 0, errFunc);
                if (__gen_error != 0)
                {
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                }

                LuaAPI.lua_settop(L, errFunc - 1);
            }
        }
        
        /// <summary>
        /// String result for a window type, read directly with lua_tostring as in the KeyValuePair
        /// overload.
        /// </summary>
        public string SystemString(WindowType type)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.L;
                var translator = luaEnv.translator;
                int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                LuaAPI.lua_getref(L, luaReference);
                translator.Push(L, type);
                int __gen_error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
                if (__gen_error != 0)
                {
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                }

                var __gen_ret = LuaAPI.lua_tostring(L, errFunc + 1);
                LuaAPI.lua_settop(L, errFunc - 1);

                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Sends one int, named y, and converts the Lua result to NGUIRoot.
        /// </summary>
        public NGUIRoot NGUIRoot(int y)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.L;
                var translator = luaEnv.translator;
                int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                LuaAPI.lua_getref(L, luaReference);
                LuaAPI.xlua_pushinteger(L, y);
                int __gen_error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
                if (__gen_error != 0)
                {
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                }

                var __gen_ret = (NGUIRoot)translator.GetObject(L, errFunc + 1, typeof(NGUIRoot));
                LuaAPI.lua_settop(L, errFunc - 1);

                return __gen_ret;
            }
        }
        
        /// <summary>
        /// The parameterless getters from here on share the zero-argument layout: only the handler
        /// and the function are pushed, and the result at errFunc + 1 is cast to the declared
        /// return type.
        /// </summary>
        public GamerInfoContent GamerInfoContent()
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.L;
                var translator = luaEnv.translator;
                int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                LuaAPI.lua_getref(L, luaReference);
                int __gen_error = LuaAPI.lua_pcall(L, 0, 1, errFunc);
                if (__gen_error != 0)
                {
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                }

                var __gen_ret = (GamerInfoContent)translator.GetObject(L, errFunc + 1, typeof(GamerInfoContent));
                LuaAPI.lua_settop(L, errFunc - 1);

                return __gen_ret;
            }
        }
        
        public SystemButtonContent SystemButtonContent()
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.L;
                var translator = luaEnv.translator;
                int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                LuaAPI.lua_getref(L, luaReference);
                int __gen_error = LuaAPI.lua_pcall(L, 0, 1, errFunc);
                if (__gen_error != 0)
                {
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                }

                var __gen_ret = (SystemButtonContent)translator.GetObject(L, errFunc + 1, typeof(SystemButtonContent));
                LuaAPI.lua_settop(L, errFunc - 1);

                return __gen_ret;
            }
        }
        
        public GamerChatContent GamerChatContent()
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.L;
                var translator = luaEnv.translator;
                int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                LuaAPI.lua_getref(L, luaReference);
                int __gen_error = LuaAPI.lua_pcall(L, 0, 1, errFunc);
                if (__gen_error != 0)
                {
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                }

                var __gen_ret = (GamerChatContent)translator.GetObject(L, errFunc + 1, typeof(GamerChatContent));
                LuaAPI.lua_settop(L, errFunc - 1);

                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Same zero-argument layout; the converted result is cast to Transform.
        /// </summary>
        public UnityEngine.Transform UnityEngineTransform()
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.L;
                var translator = luaEnv.translator;
                int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                LuaAPI.lua_getref(L, luaReference);
                int __gen_error = LuaAPI.lua_pcall(L, 0, 1, errFunc);
                if (__gen_error != 0)
                {
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                }

                var __gen_ret = (UnityEngine.Transform)translator.GetObject(L, errFunc + 1, typeof(UnityEngine.Transform));
                LuaAPI.lua_settop(L, errFunc - 1);

                return __gen_ret;
            }
        }
        
        public UnityEngine.GameObject UnityEngineGameObject()
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.L;
                var translator = luaEnv.translator;
                int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                LuaAPI.lua_getref(L, luaReference);
                int __gen_error = LuaAPI.lua_pcall(L, 0, 1, errFunc);
                if (__gen_error != 0)
                {
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                }

                var __gen_ret = (UnityEngine.GameObject)translator.GetObject(L, errFunc + 1, typeof(UnityEngine.GameObject));
                LuaAPI.lua_settop(L, errFunc - 1);

                return __gen_ret;
            }
        }
        
        public WindowRoot WindowRoot()
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.L;
                var translator = luaEnv.translator;
                int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                LuaAPI.lua_getref(L, luaReference);
                int __gen_error = LuaAPI.lua_pcall(L, 0, 1, errFunc);
                if (__gen_error != 0)
                {
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                }

                var __gen_ret = (WindowRoot)translator.GetObject(L, errFunc + 1, typeof(WindowRoot));
                LuaAPI.lua_settop(L, errFunc - 1);

                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Same zero-argument sequence for FightBeginPrompt; each of these getters differs only in
        /// the type passed to GetObject and the cast.
        /// </summary>
        public FightBeginPrompt FightBeginPrompt()
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.L;
                var translator = luaEnv.translator;
                int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                LuaAPI.lua_getref(L, luaReference);
                int __gen_error = LuaAPI.lua_pcall(L, 0, 1, errFunc);
                if (__gen_error != 0)
                {
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                }

                var __gen_ret = (FightBeginPrompt)translator.GetObject(L, errFunc + 1, typeof(FightBeginPrompt));
                LuaAPI.lua_settop(L, errFunc - 1);

                return __gen_ret;
            }
        }
        
        public LoadingPanel LoadingPanel()
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.L;
                var translator = luaEnv.translator;
                int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                LuaAPI.lua_getref(L, luaReference);
                int __gen_error = LuaAPI.lua_pcall(L, 0, 1, errFunc);
                if (__gen_error != 0)
                {
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                }

                var __gen_ret = (LoadingPanel)translator.GetObject(L, errFunc + 1, typeof(LoadingPanel));
                LuaAPI.lua_settop(L, errFunc - 1);

                return __gen_ret;
            }
        }
        
        public FixedMessage FixedMessage()
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.L;
                var translator = luaEnv.translator;
                int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                LuaAPI.lua_getref(L, luaReference);
                int __gen_error = LuaAPI.lua_pcall(L, 0, 1, errFunc);
                if (__gen_error != 0)
                {
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                }

                var __gen_ret = (FixedMessage)translator.GetObject(L, errFunc + 1, typeof(FixedMessage));
                LuaAPI.lua_settop(L, errFunc - 1);

                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Passes a message of any type and an error flag, and returns the Lua function's result as
        /// a bool by Lua truthiness.
        /// </summary>
        public bool SystemBoolean(object message, bool isError)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.L;
                var translator = luaEnv.translator;
                int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, message);
                LuaAPI.lua_pushboolean(L, isError);
                int __gen_error = LuaAPI.lua_pcall(L, 2, 1, errFunc);
                if (__gen_error != 0)
                {
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                }

                var __gen_ret = LuaAPI.lua_toboolean(L, errFunc + 1);
                LuaAPI.lua_settop(L, errFunc - 1);

                return __gen_ret;
            }
        }
        
    }
}
