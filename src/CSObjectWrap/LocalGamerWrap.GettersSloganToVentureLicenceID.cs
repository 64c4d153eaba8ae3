/*
 * Exposes members of a LocalGamer object to Lua scripts through xLua, as static getters that
 * native code can call, in this part of the partial LocalGamerWrap class. Every getter takes the
 * same path. It looks up the ObjectTranslator bound to the calling Lua state, takes the LocalGamer
 * from stack slot 1, reads one member, pushes it onto the Lua stack and reports one result.
 * Strings, integers and booleans go through direct LuaDLL push calls, and every other member goes
 * through the translator's Push. Any C# exception raised on the way becomes a Lua error rather
 * than escaping into native code.
 */
using XLua;
using LuaDLL = XLua.LuaDLL;
using RealStatePtr = System.IntPtr;


namespace CSObjectWrap
{
    public partial class LocalGamerWrap
    {
        /// <summary>
        /// MonoPInvokeCallback marks the method as a target for calls from native code.
        /// Ahead-of-time compiled runtimes such as IL2CPP need this before a managed static method
        /// can be handed to Lua as a C function. The delegate type gives the lua_CSFunction shape:
        /// take the state pointer and return how many values were pushed.
        /// </summary>
        [XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_Slogan(RealStatePtr L)
        {
			// The translator is looked up from L on every call rather than stored, so one getter
			// serves whichever Lua state invoked it, and the object resolved below belongs to that
			// state's translator.
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            // The cast, the member read and the push all sit inside the try because a managed
            // exception must not unwind through the native Lua frames that called this function.
            try {
                // Slot 1 holds the object the member is read on. If FastGetCSObj resolves it to a
                // C# object of another type, the cast throws InvalidCastException. If it resolves
                // to null, the cast passes and the member read below throws
                // NullReferenceException. Both end in the catch.
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
                    // Slogan goes through lua_pushstring, which marshals the managed string into a
                    // Lua string value.
                    LuaDLL.Lua.lua_pushstring(L, gen_to_be_invoked.Slogan);
            } catch(System.Exception gen_e) {
                // luaL_error raises a Lua error and does not come back; the return only satisfies
                // the C# compiler. The message is the prefix plus the exception's ToString, for
                // example "c# exception:System.InvalidCastException: ..." followed by the managed
                // stack trace.
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            // Returning 1 tells Lua that exactly one value, the one just pushed, is the result of
            // the read.
            return 1;
        }
        
        
        /// <summary>
        /// Same flow as the Slogan getter, but xlua_pushinteger pushes the value, so Lua receives
        /// an integer rather than a float. The member must convert to int for this call to compile.
        /// </summary>
        [XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_Fighting(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
                    LuaDLL.Lua.xlua_pushinteger(L, gen_to_be_invoked.Fighting);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        
        /// <summary>
        /// HasCreated reaches Lua as a real boolean through lua_pushboolean, so false is falsy in
        /// Lua conditions, unlike the number 0, which Lua treats as true.
        /// </summary>
        [XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_HasCreated(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
                    LuaDLL.Lua.lua_pushboolean(L, gen_to_be_invoked.HasCreated);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        
        /// <summary>
        /// A boolean getter like HasCreated, so a Lua test such as if gamer.HasMiJingInvite then
        /// works directly on the pushed value.
        /// </summary>
        [XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_HasMiJingInvite(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
                    LuaDLL.Lua.lua_pushboolean(L, gen_to_be_invoked.HasMiJingInvite);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        
        [XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_NextEnergyRestoreTime(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
                    // Unlike the counters, this member goes to translator.Push, which chooses the
                    // Lua representation from the value itself. Its form in Lua therefore depends
                    // on the member's C# type rather than on this getter.
                    translator.Push(L, gen_to_be_invoked.NextEnergyRestoreTime);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        
        /// <summary>
        /// An integer counter pushed the same way as Fighting. Each Lua read reflects the value at
        /// the moment of the call, so Lua code that caches it sees an old number after C# changes
        /// it.
        /// </summary>
        [XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_DailyBuyEnergyTimes(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
                    LuaDLL.Lua.xlua_pushinteger(L, gen_to_be_invoked.DailyBuyEnergyTimes);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        
        /// <summary>
        /// Another integer read. Every Lua access re-enters C# through this callback, so reading it
        /// in a tight Lua loop pays the translator lookup and the cast each time.
        /// </summary>
        [XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_LoginDays(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
                    LuaDLL.Lua.xlua_pushinteger(L, gen_to_be_invoked.LoginDays);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        
        /// <summary>
        /// Pushed as an integer. A C# value wider than int could not reach xlua_pushinteger without
        /// an explicit conversion, because that call takes an int.
        /// </summary>
        [XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_AchievementPoint(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
                    LuaDLL.Lua.xlua_pushinteger(L, gen_to_be_invoked.AchievementPoint);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        
        /// <summary>
        /// An integer getter. Failures here carry the same prefix as every other getter, so the
        /// stack trace inside the message, which names _g_get_RankingPoint, shows which member
        /// failed.
        /// </summary>
        [XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_RankingPoint(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
                    LuaDLL.Lua.xlua_pushinteger(L, gen_to_be_invoked.RankingPoint);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        
        /// <summary>
        /// An integer getter. Nothing is popped before the push, so the result sits above the
        /// LocalGamer argument, and Lua takes only the top value as the single result.
        /// </summary>
        [XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_OmnesFragment(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
                    LuaDLL.Lua.xlua_pushinteger(L, gen_to_be_invoked.OmnesFragment);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        
        /// <summary>
        /// An integer getter. Being static with no captured state lets it be passed to Lua as a
        /// plain native function.
        /// </summary>
        [XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_PowerSource(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
                    LuaDLL.Lua.xlua_pushinteger(L, gen_to_be_invoked.PowerSource);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        
        /// <summary>
        /// An integer getter that only reads, so assigning FashionCoin from Lua is not handled by
        /// this method.
        /// </summary>
        [XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_FashionCoin(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
                    LuaDLL.Lua.xlua_pushinteger(L, gen_to_be_invoked.FashionCoin);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        
        /// <summary>
        /// An integer getter. A count of 0 is pushed as the integer 0, which Lua treats as true in
        /// a condition, so Lua code has to compare it explicitly.
        /// </summary>
        [XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_UnreadMailNumber(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
                    LuaDLL.Lua.xlua_pushinteger(L, gen_to_be_invoked.UnreadMailNumber);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        
        [XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_ListWeiXinShared(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
                    // The collection and data members from here on go through translator.Push. The
                    // read itself does not throw for a null member, because only the instance is
                    // dereferenced, not the member's value.
                    translator.Push(L, gen_to_be_invoked.ListWeiXinShared);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        
        /// <summary>
        /// Pushed through the translator. The member is read once per call, so two reads from Lua
        /// can return different objects if the member was replaced in between.
        /// </summary>
        [XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_ItemList(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
                    translator.Push(L, gen_to_be_invoked.ItemList);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        
        /// <summary>
        /// A translator push like ItemList. The instance is fetched fresh from slot 1 on each call,
        /// so the same getter serves every LocalGamer object Lua holds.
        /// </summary>
        [XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_HeroList(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
                    translator.Push(L, gen_to_be_invoked.HeroList);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        
        /// <summary>
        /// A translator push. Exceptions thrown inside Push are caught by the same handler as a
        /// failed cast, since the push sits inside the try.
        /// </summary>
        [XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_QuestList(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
                    translator.Push(L, gen_to_be_invoked.QuestList);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        
        /// <summary>
        /// A translator push. The object is resolved before the member is read, so a wrong argument
        /// fails before any value is pushed.
        /// </summary>
        [XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_QuestHistoryList(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
                    translator.Push(L, gen_to_be_invoked.QuestHistoryList);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        
        /// <summary>
        /// A translator push. The one-result contract holds only on the success path, because the
        /// error path leaves through luaL_error instead of returning 1.
        /// </summary>
        [XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_CampaignHistoryList(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
                    translator.Push(L, gen_to_be_invoked.CampaignHistoryList);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        
        /// <summary>
        /// A translator push. gen_to_be_invoked is the receiver of the member read and comes from
        /// the Lua argument, not from any field of this wrapper class.
        /// </summary>
        [XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_CopyHistoryList(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
                    translator.Push(L, gen_to_be_invoked.CopyHistoryList);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        
        /// <summary>
        /// A translator push of a single data member rather than a list. The getter treats both
        /// alike and leaves all type handling to the translator.
        /// </summary>
        [XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_AdventureData(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
                    translator.Push(L, gen_to_be_invoked.AdventureData);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        
        /// <summary>
        /// A translator push. The translator used is the one tied to L, which matters when more
        /// than one Lua state exists, since the pushed value is registered with that state's
        /// translator.
        /// </summary>
        [XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_MoneyHouseList(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
                    translator.Push(L, gen_to_be_invoked.MoneyHouseList);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        
        /// <summary>
        /// A translator push. The explicit cast to LocalGamer also accepts instances of a class
        /// derived from it, so such objects can be read through this getter too.
        /// </summary>
        [XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_LotteryData(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
                    translator.Push(L, gen_to_be_invoked.LotteryData);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        
        /// <summary>
        /// A translator push. The catch takes System.Exception, so every managed failure here
        /// becomes a Lua error, not only casting errors.
        /// </summary>
        [XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_WikiList(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
                    translator.Push(L, gen_to_be_invoked.WikiList);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        
        /// <summary>
        /// A translator push. The getter neither checks the stack size nor pops anything, so it
        /// depends on the caller having put the instance at index 1.
        /// </summary>
        [XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_FormationList(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
                    translator.Push(L, gen_to_be_invoked.FormationList);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        
        /// <summary>
        /// A translator push. For a null instance, the NullReferenceException is raised by the
        /// member read inside the try, after the cast has already passed.
        /// </summary>
        [XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_GroupList(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
                    translator.Push(L, gen_to_be_invoked.GroupList);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        
        /// <summary>
        /// A translator push. Building the error message calls the exception's ToString, which also
        /// includes any inner exceptions in the text Lua receives.
        /// </summary>
        [XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_EventDataList(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
                    translator.Push(L, gen_to_be_invoked.EventDataList);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        
        /// <summary>
        /// A translator push of AcademyData. The Academy getters that follow take the same path and
        /// differ only in the member they read.
        /// </summary>
        [XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_AcademyData(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
                    translator.Push(L, gen_to_be_invoked.AcademyData);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        
        /// <summary>
        /// A translator push. The wrapper keeps no cache between calls, so each read produces the
        /// Lua value from the member's current contents.
        /// </summary>
        [XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_AcademyActivityList(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
                    translator.Push(L, gen_to_be_invoked.AcademyActivityList);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        
        /// <summary>
        /// A translator push. The exception is turned into a string before luaL_error, so only
        /// text, not the exception object, reaches the Lua error.
        /// </summary>
        [XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_AcademyFreeHeroList(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
                    translator.Push(L, gen_to_be_invoked.AcademyFreeHeroList);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        
        [XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_AcademyNextRefreshFreeHeroTime(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
                    // Like NextEnergyRestoreTime, this time value is handed to translator.Push
                    // rather than pushed as an integer, so its Lua form follows its C# type.
                    translator.Push(L, gen_to_be_invoked.AcademyNextRefreshFreeHeroTime);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        
        /// <summary>
        /// A translator push. The getter uses a direct cast rather than as, so a wrong type throws
        /// instead of carrying on with null.
        /// </summary>
        [XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_ShopList(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
                    translator.Push(L, gen_to_be_invoked.ShopList);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        
        /// <summary>
        /// A translator push of ArenaData. Each arena getter reads a separate member in its own
        /// call, so Lua reads of arena state share no snapshot.
        /// </summary>
        [XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_ArenaData(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
                    translator.Push(L, gen_to_be_invoked.ArenaData);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        
        /// <summary>
        /// A translator push. This read is independent of the ArenaData getter, so the two can
        /// observe different moments if C# updates one between them.
        /// </summary>
        [XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_ArenaShadowData(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
                    translator.Push(L, gen_to_be_invoked.ArenaShadowData);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        
        /// <summary>
        /// A translator push. The Lua value is produced from whatever object the member holds at
        /// read time.
        /// </summary>
        [XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_ArenaShadowDisplay(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
                    translator.Push(L, gen_to_be_invoked.ArenaShadowDisplay);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        
        /// <summary>
        /// A translator push. No count or bounds checks are made, so an empty list is handed to the
        /// translator like any other value.
        /// </summary>
        [XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_ArenaOpponentDisplayList(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
                    translator.Push(L, gen_to_be_invoked.ArenaOpponentDisplayList);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        
        /// <summary>
        /// A translator push of HeroData, a member separate from HeroList. Both getters resolve the
        /// same instance from slot 1.
        /// </summary>
        [XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_HeroData(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
                    translator.Push(L, gen_to_be_invoked.HeroData);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        
        /// <summary>
        /// A translator push. The error handling is repeated in each getter, so a change to it must
        /// be made in every method separately.
        /// </summary>
        [XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_PetData(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
                    translator.Push(L, gen_to_be_invoked.PetData);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        
        /// <summary>
        /// A translator push of QuestData, a member separate from QuestList and QuestHistoryList,
        /// each read by its own callback.
        /// </summary>
        [XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_QuestData(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
                    translator.Push(L, gen_to_be_invoked.QuestData);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        
        /// <summary>
        /// A translator push. Even when the member is a composite object, Lua gets a single result,
        /// because the whole value is pushed as one item.
        /// </summary>
        [XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_SmithyData(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
                    translator.Push(L, gen_to_be_invoked.SmithyData);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        
        /// <summary>
        /// A translator push of GuildData. GuildPointData and GuildPointReplayResult below are each
        /// read in their own call.
        /// </summary>
        [XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_GuildData(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
                    translator.Push(L, gen_to_be_invoked.GuildData);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        
        /// <summary>
        /// A translator push. Both resolving the object and pushing the value use the translator
        /// found for L, so values are not mixed between Lua states here.
        /// </summary>
        [XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_GuildPointData(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
                    translator.Push(L, gen_to_be_invoked.GuildPointData);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        
        /// <summary>
        /// A translator push. A failure while reading this member is raised as a Lua error at the
        /// point of access, which a Lua pcall around the read can catch.
        /// </summary>
        [XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_GuildPointReplayResult(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
                    translator.Push(L, gen_to_be_invoked.GuildPointReplayResult);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        
        /// <summary>
        /// A translator push. No type check comes before the cast, so the cast itself serves as the
        /// argument check.
        /// </summary>
        [XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_ExtraData(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
                    translator.Push(L, gen_to_be_invoked.ExtraData);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        
        /// <summary>
        /// A translator push. A successful read has no path that returns anything other than 1, so
        /// Lua never receives zero results from it.
        /// </summary>
        [XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_CanteenData(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
                    translator.Push(L, gen_to_be_invoked.CanteenData);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        
        /// <summary>
        /// A translator push. RewardList and RewardHistoryList are separate members, read by
        /// separate callbacks.
        /// </summary>
        [XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_RewardList(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
                    translator.Push(L, gen_to_be_invoked.RewardList);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        
        /// <summary>
        /// A translator push. gen_e is used only to build the message, so nothing about the failure
        /// is kept on the C# side.
        /// </summary>
        [XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_RewardHistoryList(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
                    translator.Push(L, gen_to_be_invoked.RewardHistoryList);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        
        /// <summary>
        /// A translator push of SignData. The getter pushes the member itself, not a derived value,
        /// so any computation stays in LocalGamer.
        /// </summary>
        [XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_SignData(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
                    translator.Push(L, gen_to_be_invoked.SignData);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        
        /// <summary>
        /// A translator push. The value is pushed without conversion in this method, so Lua sees
        /// the member as C# holds it at that moment, in whatever form the translator gives it.
        /// </summary>
        [XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_SignRewardList(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
                    translator.Push(L, gen_to_be_invoked.SignRewardList);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        
        /// <summary>
        /// A translator push. An InvalidCastException here means slot 1 resolved to a C# object of
        /// a type other than LocalGamer.
        /// </summary>
        [XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_SocialData(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
                    translator.Push(L, gen_to_be_invoked.SocialData);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        
        /// <summary>
        /// A translator push of ReputationData. If the member read succeeds but Push throws, the
        /// Lua error still carries the prefix and the exception text.
        /// </summary>
        [XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_ReputationData(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
                    translator.Push(L, gen_to_be_invoked.ReputationData);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        
        /// <summary>
        /// Back on the integer path: xlua_pushinteger pushes AirshipID, so Lua can compare it
        /// directly with other integers.
        /// </summary>
        [XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_AirshipID(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
                    LuaDLL.Lua.xlua_pushinteger(L, gen_to_be_invoked.AirshipID);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        
        /// <summary>
        /// A translator push of the airship collection, which is separate from the AirshipID
        /// integer read above.
        /// </summary>
        [XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_AirshipList(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
                    translator.Push(L, gen_to_be_invoked.AirshipList);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        
        /// <summary>
        /// The last integer getter. Like AirshipID it yields a Lua integer, and the shared catch
        /// pattern makes a failure here reach Lua with the same prefix as the rest.
        /// </summary>
        [XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_VentureLicenceID(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
                    LuaDLL.Lua.xlua_pushinteger(L, gen_to_be_invoked.VentureLicenceID);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
    }
}
