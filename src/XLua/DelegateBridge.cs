/*
 * Provides typed entry points that call one Lua function, held by luaReference, from C# with a
 * fixed argument list and a fixed return type, and each method is named after the type it returns.
 * Every method follows the same sequence under luaEnv.luaEnvLock: push the error handler from
 * errorFuncRef, push the referenced function, push the arguments in parameter order, run
 * lua_pcall, turn a raised error into a C# exception, read any result, and cut the stack back to
 * its height before the call. The methods share only the Lua state, its translator and the lock,
 * so no call relies on another having run first.
 */
using System;
using System.Collections.Generic;
using LuaAPI = XLua.LuaDLL.Lua;


namespace XLua
{
    public partial class DelegateBridge : DelegateBridgeBase
    {
        /// <summary>
        /// Calls the Lua function with self and an integer tab and expects no result. The steps
        /// below are the pattern every other method in this class repeats, with only the pushed
        /// arguments, the argument and result counts, and the result conversion changing.
        /// </summary>
        public void SystemVoid(System.Object self, int tab)
        {
            // The lock serializes use of the shared Lua state. A Lua state cannot be driven from
            // two threads at once, and interleaved pushes from two callers would hand one call's
            // arguments to the other.
            lock (luaEnv.luaEnvLock)
            {
                
                    // The state and translator are read inside the lock, so one call uses the same
                    // state for every push, the pcall and the final stack trim.
                    var L = luaEnv.L;
                    var translator = luaEnv.translator;
                    // load_error_func pushes the message handler and returns its stack index, so
                    // errFunc - 1 is the stack height before this call. For example, with 3 values
                    // already on the stack, errFunc is 4, the function lands at 5 and the two
                    // arguments at 6 and 7.
                    int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                    // The function has to be pushed after the handler and before its arguments,
                    // because lua_pcall takes the callee as the value directly below the top nargs
                    // values.
                    LuaAPI.lua_getref(L, luaReference);
                    // self is declared as object, so PushAny picks the Lua representation from its
                    // runtime type.
                    translator.PushAny(L, self);
                    // The int is pushed straight as a Lua integer, without going through the
                    // translator.
                    LuaAPI.xlua_pushinteger(L, tab);
                    
                    // nargs 2 must equal the number of values pushed after the function, and
                    // nresults 0 discards whatever the Lua function returns. On failure pcall
                    // leaves the error value above the handler instead of results.
                    int __gen_error = LuaAPI.lua_pcall(L, 2 , 0, errFunc);
                    // A nonzero status means the Lua side raised an error. ThrowExceptionFromError
                    // is given the pre-call height, the same value lua_settop uses on success.
                    if(__gen_error != 0)
                        luaEnv.ThrowExceptionFromError(errFunc - 1);
                    // Drops the handler and anything left above it, restoring the height recorded
                    // before the call; skipping this would leave at least one slot behind on every
                    // call.
                    LuaAPI.lua_settop(L, errFunc - 1);
                
            }
        }
        
        /// <summary>
        /// Same two-argument void call as the int overload above, but npc is also an object, so
        /// both values go through PushAny and their runtime types decide how Lua sees them.
        /// </summary>
        public void SystemVoid(System.Object self, System.Object npc)
        {
            lock (luaEnv.luaEnvLock)
            {
                
                    var L = luaEnv.L;
                    var translator = luaEnv.translator;
                    int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                    LuaAPI.lua_getref(L, luaReference);
                    translator.PushAny(L, self);
                    translator.PushAny(L, npc);
                    
                    // Two values, self then npc, were pushed after the function, matching nargs 2;
                    // the first value pushed becomes the first Lua parameter.
                    int __gen_error = LuaAPI.lua_pcall(L, 2 , 0, errFunc);
                    if(__gen_error != 0)
                        luaEnv.ThrowExceptionFromError(errFunc - 1);
                    LuaAPI.lua_settop(L, errFunc - 1);
                
            }
        }
        
        /// <summary>
        /// Calls the function with self alone and converts its single result to an int.
        /// </summary>
        public int SystemInt32(System.Object self)
        {
            lock (luaEnv.luaEnvLock)
            {
                
                    var L = luaEnv.L;
                    var translator = luaEnv.translator;
                    int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                    LuaAPI.lua_getref(L, luaReference);
                    translator.PushAny(L, self);
                    
                    // With nresults 1, pcall pads with nil if the function returns nothing and
                    // drops extra returns, so exactly one value ends up where the function was, at
                    // errFunc + 1.
                    int __gen_error = LuaAPI.lua_pcall(L, 1 , 1, errFunc);
                    if(__gen_error != 0)
                        luaEnv.ThrowExceptionFromError(errFunc - 1);
                    // The result is read before lua_settop, because that call pops the slot
                    // holding it.
                    int __gen_ret = LuaAPI.xlua_tointeger(L, errFunc + 1);
                    LuaAPI.lua_settop(L, errFunc - 1);
                    return __gen_ret;
                
            }
        }
        
        /// <summary>
        /// Passes self and an integer index and converts the one result back to a WantedIconItem.
        /// </summary>
        public WantedIconItem WantedIconItem(System.Object self, int index)
        {
            lock (luaEnv.luaEnvLock)
            {
                
                    var L = luaEnv.L;
                    var translator = luaEnv.translator;
                    int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                    LuaAPI.lua_getref(L, luaReference);
                    translator.PushAny(L, self);
                    LuaAPI.xlua_pushinteger(L, index);
                    
                    int __gen_error = LuaAPI.lua_pcall(L, 2 , 1, errFunc);
                    if(__gen_error != 0)
                        luaEnv.ThrowExceptionFromError(errFunc - 1);
                    // GetObject converts the value at errFunc + 1 to the requested type, and the
                    // cast narrows its object return to WantedIconItem. It runs before the stack
                    // is trimmed, while the value is still on the stack.
                    WantedIconItem __gen_ret = (WantedIconItem)translator.GetObject(L, errFunc + 1, typeof(WantedIconItem));
                    LuaAPI.lua_settop(L, errFunc - 1);
                    return __gen_ret;
                
            }
        }
        
        /// <summary>
        /// One-argument call whose single Lua result is converted to WantedIgnorePanel.
        /// </summary>
        public WantedIgnorePanel WantedIgnorePanel(System.Object self)
        {
            lock (luaEnv.luaEnvLock)
            {
                
                    var L = luaEnv.L;
                    var translator = luaEnv.translator;
                    int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                    LuaAPI.lua_getref(L, luaReference);
                    translator.PushAny(L, self);
                    
                    int __gen_error = LuaAPI.lua_pcall(L, 1 , 1, errFunc);
                    if(__gen_error != 0)
                        luaEnv.ThrowExceptionFromError(errFunc - 1);
                    // The result sits at errFunc + 1, the slot the function occupied before pcall
                    // replaced it with its return value.
                    WantedIgnorePanel __gen_ret = (WantedIgnorePanel)translator.GetObject(L, errFunc + 1, typeof(WantedIgnorePanel));
                    LuaAPI.lua_settop(L, errFunc - 1);
                    return __gen_ret;
                
            }
        }
        
        /// <summary>
        /// One-argument call whose single Lua result is converted to WantedRewardListContent.
        /// </summary>
        public WantedRewardListContent WantedRewardListContent(System.Object self)
        {
            lock (luaEnv.luaEnvLock)
            {
                
                    var L = luaEnv.L;
                    var translator = luaEnv.translator;
                    int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                    LuaAPI.lua_getref(L, luaReference);
                    translator.PushAny(L, self);
                    
                    int __gen_error = LuaAPI.lua_pcall(L, 1 , 1, errFunc);
                    if(__gen_error != 0)
                        luaEnv.ThrowExceptionFromError(errFunc - 1);
                    WantedRewardListContent __gen_ret = (WantedRewardListContent)translator.GetObject(L, errFunc + 1, typeof(WantedRewardListContent));
                    LuaAPI.lua_settop(L, errFunc - 1);
                    return __gen_ret;
                
            }
        }
        
        /// <summary>
        /// One-argument call whose single Lua result is converted to WantedEnemyListContent.
        /// </summary>
        public WantedEnemyListContent WantedEnemyListContent(System.Object self)
        {
            lock (luaEnv.luaEnvLock)
            {
                
                    var L = luaEnv.L;
                    var translator = luaEnv.translator;
                    int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                    LuaAPI.lua_getref(L, luaReference);
                    translator.PushAny(L, self);
                    
                    int __gen_error = LuaAPI.lua_pcall(L, 1 , 1, errFunc);
                    if(__gen_error != 0)
                        luaEnv.ThrowExceptionFromError(errFunc - 1);
                    // Converted and cast before lua_settop, for the same reason as the other
                    // object-returning calls: trimming the stack removes the result slot.
                    WantedEnemyListContent __gen_ret = (WantedEnemyListContent)translator.GetObject(L, errFunc + 1, typeof(WantedEnemyListContent));
                    LuaAPI.lua_settop(L, errFunc - 1);
                    return __gen_ret;
                
            }
        }
        
        /// <summary>
        /// Calls the function with one object t and reads its result as a bool.
        /// </summary>
        public bool SystemBoolean(System.Object t)
        {
            lock (luaEnv.luaEnvLock)
            {
                
                    var L = luaEnv.L;
                    var translator = luaEnv.translator;
                    int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                    LuaAPI.lua_getref(L, luaReference);
                    translator.PushAny(L, t);
                    
                    int __gen_error = LuaAPI.lua_pcall(L, 1 , 1, errFunc);
                    if(__gen_error != 0)
                        luaEnv.ThrowExceptionFromError(errFunc - 1);
                    // lua_toboolean treats only nil and false as false. A function that returns
                    // nothing, padded to nil by pcall, gives false, while any number, including 0,
                    // gives true.
                    bool __gen_ret = LuaAPI.lua_toboolean(L, errFunc + 1);
                    LuaAPI.lua_settop(L, errFunc - 1);
                    return __gen_ret;
                
            }
        }
        
        /// <summary>
        /// Void call that passes self and a C# bool.
        /// </summary>
        public void SystemVoid(System.Object self, bool value)
        {
            lock (luaEnv.luaEnvLock)
            {
                
                    var L = luaEnv.L;
                    var translator = luaEnv.translator;
                    int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                    LuaAPI.lua_getref(L, luaReference);
                    translator.PushAny(L, self);
                    // lua_pushboolean hands Lua a real boolean, so the Lua side sees true or false
                    // rather than a number.
                    LuaAPI.lua_pushboolean(L, value);
                    
                    int __gen_error = LuaAPI.lua_pcall(L, 2 , 0, errFunc);
                    if(__gen_error != 0)
                        luaEnv.ThrowExceptionFromError(errFunc - 1);
                    LuaAPI.lua_settop(L, errFunc - 1);
                
            }
        }
        
        /// <summary>
        /// One-argument call that converts its result to Destiny.Game.WantedNpc.
        /// </summary>
        public Destiny.Game.WantedNpc DestinyGameWantedNpc(System.Object self)
        {
            lock (luaEnv.luaEnvLock)
            {
                
                    var L = luaEnv.L;
                    var translator = luaEnv.translator;
                    int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                    LuaAPI.lua_getref(L, luaReference);
                    translator.PushAny(L, self);
                    
                    int __gen_error = LuaAPI.lua_pcall(L, 1 , 1, errFunc);
                    if(__gen_error != 0)
                        luaEnv.ThrowExceptionFromError(errFunc - 1);
                    // GetObject plus the cast turn the Lua value at errFunc + 1 into the declared
                    // WantedNpc type before the stack is cut back.
                    Destiny.Game.WantedNpc __gen_ret = (Destiny.Game.WantedNpc)translator.GetObject(L, errFunc + 1, typeof(Destiny.Game.WantedNpc));
                    LuaAPI.lua_settop(L, errFunc - 1);
                    return __gen_ret;
                
            }
        }
        
        /// <summary>
        /// Three-argument void call: self, go and the press flag.
        /// </summary>
        public void SystemVoid(System.Object self, System.Object go, bool isPress)
        {
            lock (luaEnv.luaEnvLock)
            {
                
                    var L = luaEnv.L;
                    var translator = luaEnv.translator;
                    int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                    LuaAPI.lua_getref(L, luaReference);
                    translator.PushAny(L, self);
                    translator.PushAny(L, go);
                    LuaAPI.lua_pushboolean(L, isPress);
                    
                    // nargs is 3 here, matching self, go and isPress pushed in that order after
                    // the function.
                    int __gen_error = LuaAPI.lua_pcall(L, 3 , 0, errFunc);
                    if(__gen_error != 0)
                        luaEnv.ThrowExceptionFromError(errFunc - 1);
                    LuaAPI.lua_settop(L, errFunc - 1);
                
            }
        }
        
        /// <summary>
        /// Three-argument call that returns a WantedNpc; its first argument is gamer, not self.
        /// </summary>
        public Destiny.Game.WantedNpc DestinyGameWantedNpc(System.Object gamer, Rarity rarity, int wantedID)
        {
            lock (luaEnv.luaEnvLock)
            {
                
                    var L = luaEnv.L;
                    var translator = luaEnv.translator;
                    int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                    LuaAPI.lua_getref(L, luaReference);
                    translator.PushAny(L, gamer);
                    // Rarity is pushed with translator.Push, which selects the push for its static
                    // type, rather than with PushAny, which works from an object's runtime type.
                    translator.Push(L, rarity);
                    LuaAPI.xlua_pushinteger(L, wantedID);
                    
                    // Three values were pushed after the function, so nargs is 3, and one result
                    // is requested.
                    int __gen_error = LuaAPI.lua_pcall(L, 3 , 1, errFunc);
                    if(__gen_error != 0)
                        luaEnv.ThrowExceptionFromError(errFunc - 1);
                    Destiny.Game.WantedNpc __gen_ret = (Destiny.Game.WantedNpc)translator.GetObject(L, errFunc + 1, typeof(Destiny.Game.WantedNpc));
                    LuaAPI.lua_settop(L, errFunc - 1);
                    return __gen_ret;
                
            }
        }
        
        /// <summary>
        /// Takes only an integer, so no object argument goes through the translator before the
        /// call.
        /// </summary>
        public string SystemString(int difficulty)
        {
            lock (luaEnv.luaEnvLock)
            {
                
                    var L = luaEnv.L;
                    var translator = luaEnv.translator;
                    int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                    LuaAPI.lua_getref(L, luaReference);
                    LuaAPI.xlua_pushinteger(L, difficulty);
                    
                    int __gen_error = LuaAPI.lua_pcall(L, 1 , 1, errFunc);
                    if(__gen_error != 0)
                        luaEnv.ThrowExceptionFromError(errFunc - 1);
                    // lua_tostring reads the single result as a C# string, and this must happen
                    // before lua_settop pops it.
                    string __gen_ret = LuaAPI.lua_tostring(L, errFunc + 1);
                    LuaAPI.lua_settop(L, errFunc - 1);
                    return __gen_ret;
                
            }
        }
        
        /// <summary>
        /// Passes one object, dataList, and converts the result to a List of WantedHistoryNPC_UI.
        /// </summary>
        public System.Collections.Generic.List<Destiny.Game.WantedHistoryNPC_UI> SystemCollectionsGenericList_1DestinyGameWantedHistoryNPC_UI(System.Object dataList)
        {
            lock (luaEnv.luaEnvLock)
            {
                
                    var L = luaEnv.L;
                    var translator = luaEnv.translator;
                    int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                    LuaAPI.lua_getref(L, luaReference);
                    translator.PushAny(L, dataList);
                    
                    int __gen_error = LuaAPI.lua_pcall(L, 1 , 1, errFunc);
                    if(__gen_error != 0)
                        luaEnv.ThrowExceptionFromError(errFunc - 1);
                    // GetObject is asked for the closed generic List type, and the cast gives the
                    // caller that static type.
                    System.Collections.Generic.List<Destiny.Game.WantedHistoryNPC_UI> __gen_ret = (System.Collections.Generic.List<Destiny.Game.WantedHistoryNPC_UI>)translator.GetObject(L, errFunc + 1, typeof(System.Collections.Generic.List<Destiny.Game.WantedHistoryNPC_UI>));
                    LuaAPI.lua_settop(L, errFunc - 1);
                    return __gen_ret;
                
            }
        }
        
        /// <summary>
        /// Passes npcList and an integer max and converts the result to a List of WantedNpc.
        /// </summary>
        public System.Collections.Generic.List<Destiny.Game.WantedNpc> SystemCollectionsGenericList_1DestinyGameWantedNpc(System.Object npcList, int max)
        {
            lock (luaEnv.luaEnvLock)
            {
                
                    var L = luaEnv.L;
                    var translator = luaEnv.translator;
                    int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                    LuaAPI.lua_getref(L, luaReference);
                    translator.PushAny(L, npcList);
                    LuaAPI.xlua_pushinteger(L, max);
                    
                    // Two arguments, npcList then max, and one result requested from pcall.
                    int __gen_error = LuaAPI.lua_pcall(L, 2 , 1, errFunc);
                    if(__gen_error != 0)
                        luaEnv.ThrowExceptionFromError(errFunc - 1);
                    System.Collections.Generic.List<Destiny.Game.WantedNpc> __gen_ret = (System.Collections.Generic.List<Destiny.Game.WantedNpc>)translator.GetObject(L, errFunc + 1, typeof(System.Collections.Generic.List<Destiny.Game.WantedNpc>));
                    LuaAPI.lua_settop(L, errFunc - 1);
                    return __gen_ret;
                
            }
        }
        
        /// <summary>
        /// Overload of SystemInt32 that takes only a Rarity; the overload is chosen by the
        /// argument's static type.
        /// </summary>
        public int SystemInt32(Rarity rarity)
        {
            lock (luaEnv.luaEnvLock)
            {
                
                    var L = luaEnv.L;
                    var translator = luaEnv.translator;
                    int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                    LuaAPI.lua_getref(L, luaReference);
                    // As in the other Rarity call, translator.Push is used for the enum instead of
                    // PushAny.
                    translator.Push(L, rarity);
                    
                    int __gen_error = LuaAPI.lua_pcall(L, 1 , 1, errFunc);
                    if(__gen_error != 0)
                        luaEnv.ThrowExceptionFromError(errFunc - 1);
                    // The integer result is read at errFunc + 1 before the stack is restored.
                    int __gen_ret = LuaAPI.xlua_tointeger(L, errFunc + 1);
                    LuaAPI.lua_settop(L, errFunc - 1);
                    return __gen_ret;
                
            }
        }
        
        /// <summary>
        /// Passes self and outer as objects and converts the result to HeroContentItem.
        /// </summary>
        public HeroContentItem HeroContentItem(System.Object self, System.Object outer)
        {
            lock (luaEnv.luaEnvLock)
            {
                
                    var L = luaEnv.L;
                    var translator = luaEnv.translator;
                    int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                    LuaAPI.lua_getref(L, luaReference);
                    translator.PushAny(L, self);
                    translator.PushAny(L, outer);
                    
                    // nargs 2 covers self and outer; nresults 1 fixes the result at errFunc + 1.
                    int __gen_error = LuaAPI.lua_pcall(L, 2 , 1, errFunc);
                    if(__gen_error != 0)
                        luaEnv.ThrowExceptionFromError(errFunc - 1);
                    HeroContentItem __gen_ret = (HeroContentItem)translator.GetObject(L, errFunc + 1, typeof(HeroContentItem));
                    LuaAPI.lua_settop(L, errFunc - 1);
                    return __gen_ret;
                
            }
        }
        
        /// <summary>
        /// Two-object overload of SystemBoolean; the order self then t decides which Lua parameter
        /// each fills.
        /// </summary>
        public bool SystemBoolean(System.Object self, System.Object t)
        {
            lock (luaEnv.luaEnvLock)
            {
                
                    var L = luaEnv.L;
                    var translator = luaEnv.translator;
                    int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                    LuaAPI.lua_getref(L, luaReference);
                    translator.PushAny(L, self);
                    translator.PushAny(L, t);
                    
                    int __gen_error = LuaAPI.lua_pcall(L, 2 , 1, errFunc);
                    if(__gen_error != 0)
                        luaEnv.ThrowExceptionFromError(errFunc - 1);
                    // Same truthiness rule as the one-argument boolean call: only nil or false
                    // reads as false.
                    bool __gen_ret = LuaAPI.lua_toboolean(L, errFunc + 1);
                    LuaAPI.lua_settop(L, errFunc - 1);
                    return __gen_ret;
                
            }
        }
        
        /// <summary>
        /// Passes one object, i, and reads the result as a string.
        /// </summary>
        public string SystemString(System.Object i)
        {
            lock (luaEnv.luaEnvLock)
            {
                
                    var L = luaEnv.L;
                    var translator = luaEnv.translator;
                    int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                    LuaAPI.lua_getref(L, luaReference);
                    translator.PushAny(L, i);
                    
                    int __gen_error = LuaAPI.lua_pcall(L, 1 , 1, errFunc);
                    if(__gen_error != 0)
                        luaEnv.ThrowExceptionFromError(errFunc - 1);
                    // The string is taken from errFunc + 1 while that slot still exists.
                    string __gen_ret = LuaAPI.lua_tostring(L, errFunc + 1);
                    LuaAPI.lua_settop(L, errFunc - 1);
                    return __gen_ret;
                
            }
        }
        
        /// <summary>
        /// Passes gamer as an object and buffType as an enum and returns the integer result.
        /// </summary>
        public int SystemInt32(System.Object gamer, Destiny.Game.DailyActivityBuffType buffType)
        {
            lock (luaEnv.luaEnvLock)
            {
                
                    var L = luaEnv.L;
                    var translator = luaEnv.translator;
                    int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                    LuaAPI.lua_getref(L, luaReference);
                    translator.PushAny(L, gamer);
                    // buffType goes through translator.Push, like the other enum arguments in this
                    // class.
                    translator.Push(L, buffType);
                    
                    int __gen_error = LuaAPI.lua_pcall(L, 2 , 1, errFunc);
                    if(__gen_error != 0)
                        luaEnv.ThrowExceptionFromError(errFunc - 1);
                    int __gen_ret = LuaAPI.xlua_tointeger(L, errFunc + 1);
                    LuaAPI.lua_settop(L, errFunc - 1);
                    return __gen_ret;
                
            }
        }
        
        /// <summary>
        /// Calls the function with no arguments and returns its result as a bool.
        /// </summary>
        public bool SystemBoolean()
        {
            lock (luaEnv.luaEnvLock)
            {
                
                    var L = luaEnv.L;
                    var translator = luaEnv.translator;
                    int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                    LuaAPI.lua_getref(L, luaReference);
                    
                    // nargs 0: the function is the only value above the handler, and its single
                    // result replaces it at errFunc + 1.
                    int __gen_error = LuaAPI.lua_pcall(L, 0 , 1, errFunc);
                    if(__gen_error != 0)
                        luaEnv.ThrowExceptionFromError(errFunc - 1);
                    // A missing return, padded to nil, reads as false here.
                    bool __gen_ret = LuaAPI.lua_toboolean(L, errFunc + 1);
                    LuaAPI.lua_settop(L, errFunc - 1);
                    return __gen_ret;
                
            }
        }
        
        /// <summary>
        /// Passes one object, t, and converts the result to DailyActivityQuest_UI.
        /// </summary>
        public Destiny.Game.DailyActivityQuest_UI DestinyGameDailyActivityQuest_UI(System.Object t)
        {
            lock (luaEnv.luaEnvLock)
            {
                
                    var L = luaEnv.L;
                    var translator = luaEnv.translator;
                    int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                    LuaAPI.lua_getref(L, luaReference);
                    translator.PushAny(L, t);
                    
                    int __gen_error = LuaAPI.lua_pcall(L, 1 , 1, errFunc);
                    if(__gen_error != 0)
                        luaEnv.ThrowExceptionFromError(errFunc - 1);
                    Destiny.Game.DailyActivityQuest_UI __gen_ret = (Destiny.Game.DailyActivityQuest_UI)translator.GetObject(L, errFunc + 1, typeof(Destiny.Game.DailyActivityQuest_UI));
                    LuaAPI.lua_settop(L, errFunc - 1);
                    return __gen_ret;
                
            }
        }
        
        /// <summary>
        /// Passes self and returns a UnityEngine.Color built from the Lua result.
        /// </summary>
        public UnityEngine.Color UnityEngineColor(System.Object self)
        {
            lock (luaEnv.luaEnvLock)
            {
                
                    var L = luaEnv.L;
                    var translator = luaEnv.translator;
                    int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                    LuaAPI.lua_getref(L, luaReference);
                    translator.PushAny(L, self);
                    
                    int __gen_error = LuaAPI.lua_pcall(L, 1 , 1, errFunc);
                    if(__gen_error != 0)
                        luaEnv.ThrowExceptionFromError(errFunc - 1);
                    // Color is a struct, so it is filled through translator.Get with an out
                    // parameter instead of a cast on GetObject's object result. Declaration and
                    // read share one line, and both run before the stack is trimmed.
                    UnityEngine.Color __gen_ret;translator.Get(L, errFunc + 1, out __gen_ret);
                    LuaAPI.lua_settop(L, errFunc - 1);
                    return __gen_ret;
                
            }
        }
        
        /// <summary>
        /// Void call with three arguments in the order self, week, data; week is pushed as an
        /// integer between the two objects.
        /// </summary>
        public void SystemVoid(System.Object self, int week, System.Object data)
        {
            lock (luaEnv.luaEnvLock)
            {
                
                    var L = luaEnv.L;
                    var translator = luaEnv.translator;
                    int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                    LuaAPI.lua_getref(L, luaReference);
                    translator.PushAny(L, self);
                    LuaAPI.xlua_pushinteger(L, week);
                    translator.PushAny(L, data);
                    
                    // The three pushes, object, integer, object, match nargs 3.
                    int __gen_error = LuaAPI.lua_pcall(L, 3 , 0, errFunc);
                    if(__gen_error != 0)
                        luaEnv.ThrowExceptionFromError(errFunc - 1);
                    LuaAPI.lua_settop(L, errFunc - 1);
                
            }
        }
        
        /// <summary>
        /// Calls the function with no arguments and converts the result to a List of strings.
        /// </summary>
        public System.Collections.Generic.List<string> SystemCollectionsGenericList_1SystemString()
        {
            lock (luaEnv.luaEnvLock)
            {
                
                    var L = luaEnv.L;
                    var translator = luaEnv.translator;
                    int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                    LuaAPI.lua_getref(L, luaReference);
                    
                    int __gen_error = LuaAPI.lua_pcall(L, 0 , 1, errFunc);
                    if(__gen_error != 0)
                        luaEnv.ThrowExceptionFromError(errFunc - 1);
                    // GetObject is asked for List of string, and the cast fixes that type for the
                    // caller.
                    System.Collections.Generic.List<string> __gen_ret = (System.Collections.Generic.List<string>)translator.GetObject(L, errFunc + 1, typeof(System.Collections.Generic.List<string>));
                    LuaAPI.lua_settop(L, errFunc - 1);
                    return __gen_ret;
                
            }
        }
        
        /// <summary>
        /// Void call passing self, sale and a ShopType enum.
        /// </summary>
        public void SystemVoid(System.Object self, System.Object sale, Destiny.Game.ShopType type)
        {
            lock (luaEnv.luaEnvLock)
            {
                
                    var L = luaEnv.L;
                    var translator = luaEnv.translator;
                    int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                    LuaAPI.lua_getref(L, luaReference);
                    translator.PushAny(L, self);
                    translator.PushAny(L, sale);
                    // The enum is pushed by static type with translator.Push, after the two
                    // objects.
                    translator.Push(L, type);
                    
                    int __gen_error = LuaAPI.lua_pcall(L, 3 , 0, errFunc);
                    if(__gen_error != 0)
                        luaEnv.ThrowExceptionFromError(errFunc - 1);
                    LuaAPI.lua_settop(L, errFunc - 1);
                
            }
        }
        
        /// <summary>
        /// Void call that passes self followed by a variable number of object arguments.
        /// </summary>
        public void SystemVoid(System.Object self, System.Object[] vars)
        {
            lock (luaEnv.luaEnvLock)
            {
                
                    var L = luaEnv.L;
                    var translator = luaEnv.translator;
                    int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                    LuaAPI.lua_getref(L, luaReference);
                    translator.PushAny(L, self);
                    // Each element is pushed as a separate argument after self, so Lua receives
                    // them spread out rather than as one table. An empty array passes only self.
                    for (int __gen_i = 0; __gen_i < vars.Length; __gen_i++)
                    {
                        translator.PushAny(L, vars[__gen_i]);
                    }
                    
                    // nargs is 1 for self plus the element count. With vars of length 2 the call
                    // passes 3 arguments, and the count has to match the pushes above or pcall
                    // would take the wrong stack slot as the function.
                    int __gen_error = LuaAPI.lua_pcall(L, 1 + vars.Length, 0, errFunc);
                    if(__gen_error != 0)
                        luaEnv.ThrowExceptionFromError(errFunc - 1);
                    LuaAPI.lua_settop(L, errFunc - 1);
                
            }
        }
        
        /// <summary>
        /// Four-argument call: self, itemList, a ShopType and an integer index; the result is read
        /// as an int.
        /// </summary>
        public int SystemInt32(System.Object self, System.Object itemList, Destiny.Game.ShopType type, int index)
        {
            lock (luaEnv.luaEnvLock)
            {
                
                    var L = luaEnv.L;
                    var translator = luaEnv.translator;
                    int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                    LuaAPI.lua_getref(L, luaReference);
                    translator.PushAny(L, self);
                    translator.PushAny(L, itemList);
                    translator.Push(L, type);
                    LuaAPI.xlua_pushinteger(L, index);
                    
                    // nargs 4 matches the four pushes in parameter order, and one result is
                    // requested.
                    int __gen_error = LuaAPI.lua_pcall(L, 4 , 1, errFunc);
                    if(__gen_error != 0)
                        luaEnv.ThrowExceptionFromError(errFunc - 1);
                    // The integer is read before the stack is restored to errFunc - 1.
                    int __gen_ret = LuaAPI.xlua_tointeger(L, errFunc + 1);
                    LuaAPI.lua_settop(L, errFunc - 1);
                    return __gen_ret;
                
            }
        }
        
        /// <summary>
        /// Void call passing self, saleData and an integer count num.
        /// </summary>
        public void SystemVoid(System.Object self, System.Object saleData, int num)
        {
            lock (luaEnv.luaEnvLock)
            {
                
                    var L = luaEnv.L;
                    var translator = luaEnv.translator;
                    int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                    LuaAPI.lua_getref(L, luaReference);
                    translator.PushAny(L, self);
                    translator.PushAny(L, saleData);
                    LuaAPI.xlua_pushinteger(L, num);
                    
                    // Three values pushed, two objects then an integer, so nargs is 3 and no
                    // result is kept.
                    int __gen_error = LuaAPI.lua_pcall(L, 3 , 0, errFunc);
                    if(__gen_error != 0)
                        luaEnv.ThrowExceptionFromError(errFunc - 1);
                    LuaAPI.lua_settop(L, errFunc - 1);
                
            }
        }
        
        /// <summary>
        /// Passes self and an integer index and converts the result to RankingGameShopItem.
        /// </summary>
        public RankingGameShopItem RankingGameShopItem(System.Object self, int index)
        {
            lock (luaEnv.luaEnvLock)
            {
                
                    var L = luaEnv.L;
                    var translator = luaEnv.translator;
                    int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                    LuaAPI.lua_getref(L, luaReference);
                    translator.PushAny(L, self);
                    LuaAPI.xlua_pushinteger(L, index);
                    
                    int __gen_error = LuaAPI.lua_pcall(L, 2 , 1, errFunc);
                    if(__gen_error != 0)
                        luaEnv.ThrowExceptionFromError(errFunc - 1);
                    // The converted item is taken before lua_settop removes the result slot.
                    RankingGameShopItem __gen_ret = (RankingGameShopItem)translator.GetObject(L, errFunc + 1, typeof(RankingGameShopItem));
                    LuaAPI.lua_settop(L, errFunc - 1);
                    return __gen_ret;
                
            }
        }
        
        /// <summary>
        /// One-argument call whose result is converted to ConfirmBuyPanel.
        /// </summary>
        public ConfirmBuyPanel ConfirmBuyPanel(System.Object self)
        {
            lock (luaEnv.luaEnvLock)
            {
                
                    var L = luaEnv.L;
                    var translator = luaEnv.translator;
                    int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                    LuaAPI.lua_getref(L, luaReference);
                    translator.PushAny(L, self);
                    
                    int __gen_error = LuaAPI.lua_pcall(L, 1 , 1, errFunc);
                    if(__gen_error != 0)
                        luaEnv.ThrowExceptionFromError(errFunc - 1);
                    ConfirmBuyPanel __gen_ret = (ConfirmBuyPanel)translator.GetObject(L, errFunc + 1, typeof(ConfirmBuyPanel));
                    LuaAPI.lua_settop(L, errFunc - 1);
                    return __gen_ret;
                
            }
        }
        
        /// <summary>
        /// One-argument call whose result is converted to ShopItemBuyContent, following the same
        /// push, pcall, read and trim order as the rest of the class.
        /// </summary>
        public ShopItemBuyContent ShopItemBuyContent(System.Object self)
        {
            lock (luaEnv.luaEnvLock)
            {
                
                    var L = luaEnv.L;
                    var translator = luaEnv.translator;
                    int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                    LuaAPI.lua_getref(L, luaReference);
                    translator.PushAny(L, self);
                    
                    int __gen_error = LuaAPI.lua_pcall(L, 1 , 1, errFunc);
                    if(__gen_error != 0)
                        luaEnv.ThrowExceptionFromError(errFunc - 1);
                    ShopItemBuyContent __gen_ret = (ShopItemBuyContent)translator.GetObject(L, errFunc + 1, typeof(ShopItemBuyContent));
                    // Restores the stack to its height before the call only after the result has
                    // been converted.
                    LuaAPI.lua_settop(L, errFunc - 1);
                    return __gen_ret;
                
            }
        }
        
    }
}
