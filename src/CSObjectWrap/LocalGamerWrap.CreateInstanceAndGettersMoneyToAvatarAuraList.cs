/*
 * Exposes LocalGamer to Lua through xLua with one constructor callback and a set of property
 * getters. Every callback follows the same path: it finds the ObjectTranslator for the calling Lua
 * state, does its work inside a try block, pushes the result onto the Lua stack and returns the
 * number of results, turning any C# exception into a Lua error. Getters take the target object
 * from stack index 1 and ignore any further arguments. Each getter reads its property afresh on
 * every call. Values leave through one of five push routes chosen per property: xlua_pushinteger,
 * lua_pushnumber, lua_pushstring, translator.Push or translator.PushAny.
 */
using System;
using XLua;
using LuaDLL = XLua.LuaDLL;
namespace CSObjectWrap
{
    public partial class LocalGamerWrap 
    {
        /// <summary>
        /// MonoPInvokeCallback marks this static method as callable from native code through the
        /// lua_CSFunction delegate type, which ahead-of-time compiled runtimes need before Lua's C
        /// side can invoke it. Every callback in this class carries the same attribute and
        /// signature: it takes the Lua state pointer and returns how many results it left on the
        /// stack.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int __CreateInstance(IntPtr L)
        {
            // The translator is looked up from the state pointer on every call. It is what
            // converts between Lua values and C# objects for the pushes below.
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try 
            {
                // lua_gettop counts the values on the stack, so construction goes ahead only when
                // exactly one is present. For example, a stack holding that value plus a stray
                // argument gives 2, skips this block and ends in the invalid-arguments error
                // below. Only the parameterless LocalGamer constructor can be reached.
                if(LuaDLL.Lua.lua_gettop(L) == 1)
                {
                    
                    // The constructor runs inside the try block, so if it throws, the catch below
                    // turns the exception into a Lua error instead of letting it escape this
                    // callback.
                    LocalGamer gen_ret = new LocalGamer();
                    // translator.Push places the new object on the stack for Lua to hold; it is
                    // the single result counted by the return below.
                    translator.Push(L, gen_ret);
                    // Returning 1 tells Lua that the one value on top of the stack is the call's
                    // result.
                    return 1;
                }
            }
            catch(Exception gen_e) 
            {
                // Exception.ToString gives the type, message and stack trace, which are appended
                // to a fixed prefix and raised with luaL_error. The return statement only
                // satisfies the method's int signature.
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            // Reached only when the argument-count check fails, because the successful branch and
            // the catch both return earlier.
            return LuaDLL.Lua.luaL_error(L, "invalid arguments to LocalGamer constructor!");
        }
        
        
        /// <summary>
        /// First of the property getters. All of them repeat this shape, and only the property read
        /// and the push call change, so a change to the self lookup or to error handling must be
        /// made in each one.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_Money(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                // FastGetCSObj fetches the C# object behind the Lua value at stack index 1, the
                // self argument. If that object is some other C# type, the cast throws
                // InvalidCastException. If the result is null, the property read throws
                // NullReferenceException. Both are caught and become Lua errors.
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
                    // xlua_pushinteger puts the value on the stack as a Lua integer. The property
                    // is read at call time, so Lua sees its current value, not a snapshot.
                    LuaDLL.Lua.xlua_pushinteger(L, gen_to_be_invoked.Money);
            } catch(Exception gen_e) {
                // Same conversion as in the constructor: any exception from the lookup, cast or
                // property read becomes a Lua error with the "c# exception:" prefix.
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            // Reached only when the try block finished, so exactly one value was pushed and is
            // reported as the single result.
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_Level(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
                    // Level and MaxLevel come from separate callbacks, so Lua code that uses both
                    // reads the two properties in two distinct calls.
                    LuaDLL.Lua.xlua_pushinteger(L, gen_to_be_invoked.Level);
            } catch(Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_MaxLevel(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
                    // MaxLevel is not checked against Level here; Lua receives it exactly as the
                    // property returns it.
                    LuaDLL.Lua.xlua_pushinteger(L, gen_to_be_invoked.MaxLevel);
            } catch(Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_Exp(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
                    // Exp takes the same integer route as Money, and this wrapper adds no
                    // conversion or limit.
                    LuaDLL.Lua.xlua_pushinteger(L, gen_to_be_invoked.Exp);
            } catch(Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_LotteryTicket(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
                    // Zero or negative values pass through the integer route unchanged.
                    LuaDLL.Lua.xlua_pushinteger(L, gen_to_be_invoked.LotteryTicket);
            } catch(Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_Passport(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
                    // PushAny picks its push route from the runtime type of Passport rather than
                    // its declared type, so what Lua receives depends on the value held at the
                    // moment of the call.
                    translator.PushAny(L, gen_to_be_invoked.Passport);
            } catch(Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_UserName(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
                    // lua_pushstring sends the value as a Lua string rather than as a wrapped C#
                    // object.
                    LuaDLL.Lua.lua_pushstring(L, gen_to_be_invoked.UserName);
            } catch(Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_Token(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
                    // Token, like UserName, arrives in Lua as a plain string.
                    LuaDLL.Lua.lua_pushstring(L, gen_to_be_invoked.Token);
            } catch(Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_GamerID(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
                    // GamerID goes out as a string, so a Lua comparison with a number such as "1"
                    // == 1 is false.
                    LuaDLL.Lua.lua_pushstring(L, gen_to_be_invoked.GamerID);
            } catch(Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_GamerName(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
                    // GamerName uses the same string push as UserName.
                    LuaDLL.Lua.lua_pushstring(L, gen_to_be_invoked.GamerName);
            } catch(Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_UniqueCode(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
                    // UniqueCode is pushed as a string, and its format is not checked here.
                    LuaDLL.Lua.lua_pushstring(L, gen_to_be_invoked.UniqueCode);
            } catch(Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_Version(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
                    // Version is pushed as a string, so Lua compares it as text: "10" < "9" is
                    // true because the comparison goes character by character.
                    LuaDLL.Lua.lua_pushstring(L, gen_to_be_invoked.Version);
            } catch(Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_NextSoundChatTime(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
                    // translator.Push takes the general route for this value, which is neither an
                    // integer push nor a string push, and lets the translator choose its Lua form.
                    translator.Push(L, gen_to_be_invoked.NextSoundChatTime);
            } catch(Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_CreatedTime(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
                    // CreatedTime goes through the same translator route as NextSoundChatTime.
                    translator.Push(L, gen_to_be_invoked.CreatedTime);
            } catch(Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_RMB(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
                    // RMB is pushed as an integer, like the other counters.
                    LuaDLL.Lua.xlua_pushinteger(L, gen_to_be_invoked.RMB);
            } catch(Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_ForgeCoin(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
                    // ForgeCoin, ForgeCoinBlue and ForgeCoinPurple are independent properties,
                    // each with its own callback, so Lua reads of all three make three separate
                    // calls.
                    LuaDLL.Lua.xlua_pushinteger(L, gen_to_be_invoked.ForgeCoin);
            } catch(Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_ForgeCoinBlue(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
                    LuaDLL.Lua.xlua_pushinteger(L, gen_to_be_invoked.ForgeCoinBlue);
            } catch(Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_ForgeCoinPurple(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
                    LuaDLL.Lua.xlua_pushinteger(L, gen_to_be_invoked.ForgeCoinPurple);
            } catch(Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_Gender(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
                    // Lua gets the raw Gender integer; no mapping of its values is applied here.
                    LuaDLL.Lua.xlua_pushinteger(L, gen_to_be_invoked.Gender);
            } catch(Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_Energy(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
                    // Energy is read at call time, so a value that changes over time must be read
                    // again from Lua to stay current.
                    LuaDLL.Lua.xlua_pushinteger(L, gen_to_be_invoked.Energy);
            } catch(Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_Avatar(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
                    // Avatar and AvatarAura are pushed as integers, while AvatarList and
                    // AvatarAuraList near the end go through translator.Push.
                    LuaDLL.Lua.xlua_pushinteger(L, gen_to_be_invoked.Avatar);
            } catch(Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_AvatarAura(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
                    LuaDLL.Lua.xlua_pushinteger(L, gen_to_be_invoked.AvatarAura);
            } catch(Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_ZoneID(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
                    // ZoneID is pushed as an integer, unlike GamerID, which goes out as a string.
                    LuaDLL.Lua.xlua_pushinteger(L, gen_to_be_invoked.ZoneID);
            } catch(Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_ChapterOrder(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
                    LuaDLL.Lua.xlua_pushinteger(L, gen_to_be_invoked.ChapterOrder);
            } catch(Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_TechCoin(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
                    // TechCoin through ReputationCoin share the integer route, one callback per
                    // property.
                    LuaDLL.Lua.xlua_pushinteger(L, gen_to_be_invoked.TechCoin);
            } catch(Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_PvPToken(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
                    LuaDLL.Lua.xlua_pushinteger(L, gen_to_be_invoked.PvPToken);
            } catch(Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_GuildCoin(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
                    LuaDLL.Lua.xlua_pushinteger(L, gen_to_be_invoked.GuildCoin);
            } catch(Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_StoneCoin(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
                    LuaDLL.Lua.xlua_pushinteger(L, gen_to_be_invoked.StoneCoin);
            } catch(Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_VoidTestCoin(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
                    LuaDLL.Lua.xlua_pushinteger(L, gen_to_be_invoked.VoidTestCoin);
            } catch(Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_ReputationCoin(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
                    LuaDLL.Lua.xlua_pushinteger(L, gen_to_be_invoked.ReputationCoin);
            } catch(Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_ArenaTotalWin(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
                    // Each arena statistic has its own getter and is pushed as an integer; no
                    // ratio or total is computed in the wrapper.
                    LuaDLL.Lua.xlua_pushinteger(L, gen_to_be_invoked.ArenaTotalWin);
            } catch(Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_ArenaTotalLose(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
                    LuaDLL.Lua.xlua_pushinteger(L, gen_to_be_invoked.ArenaTotalLose);
            } catch(Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_ArenaBestWinStreak(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
                    LuaDLL.Lua.xlua_pushinteger(L, gen_to_be_invoked.ArenaBestWinStreak);
            } catch(Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_ArenaBestRank(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
                    // ArenaBestRank is pushed as stored, with no interpretation of its value here.
                    LuaDLL.Lua.xlua_pushinteger(L, gen_to_be_invoked.ArenaBestRank);
            } catch(Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_ArenaBestKingsRank(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
                    LuaDLL.Lua.xlua_pushinteger(L, gen_to_be_invoked.ArenaBestKingsRank);
            } catch(Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_TotalOnlineTime(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
                    // The online-time counters go out as plain integers, unlike the time values
                    // pushed with translator.Push.
                    LuaDLL.Lua.xlua_pushinteger(L, gen_to_be_invoked.TotalOnlineTime);
            } catch(Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_UsedRMB(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
                    // UsedRMB takes the integer route, while UsedMoney below uses lua_pushnumber.
                    LuaDLL.Lua.xlua_pushinteger(L, gen_to_be_invoked.UsedRMB);
            } catch(Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_UsedMoney(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
                    // lua_pushnumber sends UsedMoney as a Lua floating-point number rather than
                    // through xlua_pushinteger, so Lua may see fractional values, and whole values
                    // arrive in float form.
                    LuaDLL.Lua.lua_pushnumber(L, gen_to_be_invoked.UsedMoney);
            } catch(Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_TodayOnlineTime(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
                    LuaDLL.Lua.xlua_pushinteger(L, gen_to_be_invoked.TodayOnlineTime);
            } catch(Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_RewardOnlineTime(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
                    LuaDLL.Lua.xlua_pushinteger(L, gen_to_be_invoked.RewardOnlineTime);
            } catch(Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_DailyRenewTime(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
                    // DailyRenewTime and LastRenewTime use translator.Push, the same route as
                    // CreatedTime, rather than an integer push.
                    translator.Push(L, gen_to_be_invoked.DailyRenewTime);
            } catch(Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_LastRenewTime(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
                    translator.Push(L, gen_to_be_invoked.LastRenewTime);
            } catch(Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_TotalOmnesFragment(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
                    // The counters from TotalOmnesFragment through SmithyCoin return to the
                    // integer route.
                    LuaDLL.Lua.xlua_pushinteger(L, gen_to_be_invoked.TotalOmnesFragment);
            } catch(Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_TotalPowerSource(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
                    LuaDLL.Lua.xlua_pushinteger(L, gen_to_be_invoked.TotalPowerSource);
            } catch(Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_TotalFashionCoin(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
                    LuaDLL.Lua.xlua_pushinteger(L, gen_to_be_invoked.TotalFashionCoin);
            } catch(Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_TechModule(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
                    LuaDLL.Lua.xlua_pushinteger(L, gen_to_be_invoked.TechModule);
            } catch(Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_TechBreakCoin(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
                    LuaDLL.Lua.xlua_pushinteger(L, gen_to_be_invoked.TechBreakCoin);
            } catch(Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_CanteenCoin(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
                    LuaDLL.Lua.xlua_pushinteger(L, gen_to_be_invoked.CanteenCoin);
            } catch(Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_SmithyCoin(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
                    LuaDLL.Lua.xlua_pushinteger(L, gen_to_be_invoked.SmithyCoin);
            } catch(Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_AvatarList(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
                    // AvatarList is handed to translator.Push, so Lua receives it in whatever form
                    // the translator gives that type; this method does not build a Lua table from
                    // it.
                    translator.Push(L, gen_to_be_invoked.AvatarList);
            } catch(Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_AvatarAuraList(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
                    // AvatarAuraList takes the same route as AvatarList and, like every getter,
                    // leaves one value on the stack and returns 1.
                    translator.Push(L, gen_to_be_invoked.AvatarAuraList);
            } catch(Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
    }
}
