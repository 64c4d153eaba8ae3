/*
 * Lets Lua scripts read LocalGamer properties through xLua. Each static method is a Lua C function
 * that takes the LocalGamer in the first Lua stack slot and pushes one property value back. Every
 * method runs the same steps: find the ObjectTranslator for the Lua state, fetch and cast the C#
 * object at index 1, push one property, and return 1. Integer properties use xlua_pushinteger and
 * boolean properties use lua_pushboolean. All other properties go through translator.Push, which
 * picks the Lua form for the value. An exception raised inside the try block (fetching, casting,
 * reading or pushing) is caught and reported to Lua as an error that carries the exception text.
 */
using System;
using XLua;

namespace CSObjectWrap
{
    public partial class LocalGamerWrap
    {
        /// <summary>
        /// The attribute marks this static method as a callback of the lua_CSFunction delegate
        /// type, so builds compiled ahead of time can call it from native Lua code. Every getter
        /// here carries the same attribute, and any new getter added beside them needs it too.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int _g_get_TodayLicenceRewardTimes(System.IntPtr L)
        {
            // Gets the translator bound to this Lua state L. This lookup sits before the try
            // block, so the catch below does not turn a failure here into a Lua error.
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            // Everything that touches the object or the Lua stack runs inside this try. A bad
            // first argument or a throwing property getter then becomes a Lua error instead of an
            // exception leaving the callback.
            try
            {
                // Stack index 1 holds the object whose property is read. The direct cast throws
                // InvalidCastException if slot 1 holds a different C# type. If the fetch yields
                // null, the property read on the next line throws NullReferenceException. Both
                // exceptions reach the catch.
                LocalGamer obj = (LocalGamer)translator.FastGetCSObj(L, 1);
                // The raw integer push puts the value on the Lua stack as a plain number,
                // bypassing the translator's general Push.
                LuaDLL.Lua.xlua_pushinteger(L, obj.TodayLicenceRewardTimes);
            }
            catch (System.Exception e)
            {
                // Concatenating the exception calls its ToString, so the Lua error message is "c#
                // exception:" followed by the exception type, its message and its stack trace.
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            // Worked example of the stack: on entry slot 1 holds the LocalGamer; after the push,
            // slot 2 holds the property value. Returning 1 makes Lua take only the top value, slot
            // 2, as the result. A larger count would hand Lua extra slots as results, including
            // the receiver itself.
            return 1;
        }
        
        /// <summary>
        /// Getter for MissionHistoryList. This value is neither an integer nor a boolean, so it
        /// goes through translator.Push, the general path this file uses for every such property.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int _g_get_MissionHistoryList(System.IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try
            {
                LocalGamer obj = (LocalGamer)translator.FastGetCSObj(L, 1);
                // Push picks the Lua representation from the value itself. If the translator maps
                // this type differently, Lua sees the change without any edit to this method.
                translator.Push(L, obj.MissionHistoryList);
            }
            catch (System.Exception e)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }
        
        /// <summary>
        /// Getter for SecretLandData with the same steps: translator lookup, cast of slot 1, one
        /// push and one result.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int _g_get_SecretLandData(System.IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try
            {
                // If Lua passes something other than a LocalGamer as the first argument, the call
                // fails at this cast. The catch then reports it as a Lua error instead of
                // returning a value.
                LocalGamer obj = (LocalGamer)translator.FastGetCSObj(L, 1);
                translator.Push(L, obj.SecretLandData);
            }
            catch (System.Exception e)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }
        
        /// <summary>
        /// Getter for RewardedMapChestList. When the receiver resolves to null, the caller gets the
        /// error path rather than nil, because the property read throws before anything is pushed.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int _g_get_RewardedMapChestList(System.IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try
            {
                LocalGamer obj = (LocalGamer)translator.FastGetCSObj(L, 1);
                // Nothing is pushed until the property read succeeds. On the error path the stack
                // holds no partial result, and the only return is the one from the catch.
                translator.Push(L, obj.RewardedMapChestList);
            }
            catch (System.Exception e)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }
        
        /// <summary>
        /// Getter for LadderData, pushed through the translator like the other non-scalar
        /// properties.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int _g_get_LadderData(System.IntPtr L)
        {
            // The translator is looked up from L on every call instead of being cached. Each
            // getter therefore uses the translator of whichever Lua state called it.
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try
            {
                LocalGamer obj = (LocalGamer)translator.FastGetCSObj(L, 1);
                translator.Push(L, obj.LadderData);
            }
            catch (System.Exception e)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }
        
        /// <summary>
        /// Getter for UnlockRoomList through the general Push path.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int _g_get_UnlockRoomList(System.IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try
            {
                LocalGamer obj = (LocalGamer)translator.FastGetCSObj(L, 1);
                translator.Push(L, obj.UnlockRoomList);
            }
            catch (System.Exception e)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }
        
        /// <summary>
        /// Getter for DailyBuyMoneyTimes, one of the properties pushed as a raw integer.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int _g_get_DailyBuyMoneyTimes(System.IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try
            {
                LocalGamer obj = (LocalGamer)translator.FastGetCSObj(L, 1);
                // The count reaches Lua as a number. A stored 2 reads as 2 and a stored 0 reads as
                // 0, and Lua treats 0 as true in a condition, so a Lua check for no purchases must
                // compare with 0 explicitly.
                LuaDLL.Lua.xlua_pushinteger(L, obj.DailyBuyMoneyTimes);
            }
            catch (System.Exception e)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }
        
        /// <summary>
        /// Getter for VIPData through translator.Push.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int _g_get_VIPData(System.IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try
            {
                LocalGamer obj = (LocalGamer)translator.FastGetCSObj(L, 1);
                translator.Push(L, obj.VIPData);
            }
            catch (System.Exception e)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }
        
        /// <summary>
        /// Getter for NextVIPBuyTime. The value goes through translator.Push, not an integer push,
        /// so Lua code must not assume it arrives as a number.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int _g_get_NextVIPBuyTime(System.IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try
            {
                LocalGamer obj = (LocalGamer)translator.FastGetCSObj(L, 1);
                // The form Lua receives is the one the translator chooses for this property's
                // type. Arithmetic or comparisons in Lua depend on that mapping.
                translator.Push(L, obj.NextVIPBuyTime);
            }
            catch (System.Exception e)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }
        
        /// <summary>
        /// Getter for NoviceQuestList through the general Push path.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int _g_get_NoviceQuestList(System.IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try
            {
                LocalGamer obj = (LocalGamer)translator.FastGetCSObj(L, 1);
                translator.Push(L, obj.NoviceQuestList);
            }
            catch (System.Exception e)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }
        
        /// <summary>
        /// Getter for NoviceRewardDays, pushed as a raw integer.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int _g_get_NoviceRewardDays(System.IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try
            {
                LocalGamer obj = (LocalGamer)translator.FastGetCSObj(L, 1);
                // xlua_pushinteger is called directly with the property. If the property's type
                // changes to one this call cannot take, this line has to switch to
                // translator.Push.
                LuaDLL.Lua.xlua_pushinteger(L, obj.NoviceRewardDays);
            }
            catch (System.Exception e)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }
        
        /// <summary>
        /// Getter for NoviceQuestExpireTime. Like NextVIPBuyTime, it uses translator.Push, so its
        /// Lua form follows the translator's mapping for its type.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int _g_get_NoviceQuestExpireTime(System.IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try
            {
                LocalGamer obj = (LocalGamer)translator.FastGetCSObj(L, 1);
                translator.Push(L, obj.NoviceQuestExpireTime);
            }
            catch (System.Exception e)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }
        
        /// <summary>
        /// Getter for SpecialActivityData.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int _g_get_SpecialActivityData(System.IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try
            {
                LocalGamer obj = (LocalGamer)translator.FastGetCSObj(L, 1);
                translator.Push(L, obj.SpecialActivityData);
            }
            catch (System.Exception e)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }
        
        /// <summary>
        /// Getter for TreasuremapData, using the same cast of slot 1 and translator push.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int _g_get_TreasuremapData(System.IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try
            {
                LocalGamer obj = (LocalGamer)translator.FastGetCSObj(L, 1);
                translator.Push(L, obj.TreasuremapData);
            }
            catch (System.Exception e)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }
        
        /// <summary>
        /// Getter for SpecialActivityList through translator.Push.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int _g_get_SpecialActivityList(System.IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try
            {
                LocalGamer obj = (LocalGamer)translator.FastGetCSObj(L, 1);
                translator.Push(L, obj.SpecialActivityList);
            }
            catch (System.Exception e)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }
        
        /// <summary>
        /// Getter for SpecialVIPSourceIDList. This is a collection rather than a single integer, so
        /// it uses the general push instead of xlua_pushinteger.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int _g_get_SpecialVIPSourceIDList(System.IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try
            {
                LocalGamer obj = (LocalGamer)translator.FastGetCSObj(L, 1);
                translator.Push(L, obj.SpecialVIPSourceIDList);
            }
            catch (System.Exception e)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }
        
        /// <summary>
        /// Getter for MiJingData through translator.Push.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int _g_get_MiJingData(System.IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try
            {
                LocalGamer obj = (LocalGamer)translator.FastGetCSObj(L, 1);
                translator.Push(L, obj.MiJingData);
            }
            catch (System.Exception e)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }
        
        /// <summary>
        /// Getter for MiJingList through translator.Push.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int _g_get_MiJingList(System.IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try
            {
                LocalGamer obj = (LocalGamer)translator.FastGetCSObj(L, 1);
                translator.Push(L, obj.MiJingList);
            }
            catch (System.Exception e)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }
        
        /// <summary>
        /// Getter for MiJingDisplayList through translator.Push.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int _g_get_MiJingDisplayList(System.IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try
            {
                LocalGamer obj = (LocalGamer)translator.FastGetCSObj(L, 1);
                translator.Push(L, obj.MiJingDisplayList);
            }
            catch (System.Exception e)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }
        
        /// <summary>
        /// Getter for DailyQuestPoint, pushed as a raw integer.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int _g_get_DailyQuestPoint(System.IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try
            {
                LocalGamer obj = (LocalGamer)translator.FastGetCSObj(L, 1);
                // As with the other integer getters, a zero value reaches Lua as 0, not nil.
                LuaDLL.Lua.xlua_pushinteger(L, obj.DailyQuestPoint);
            }
            catch (System.Exception e)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }
        
        /// <summary>
        /// Getter for DailyQuestRewardList through translator.Push.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int _g_get_DailyQuestRewardList(System.IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try
            {
                LocalGamer obj = (LocalGamer)translator.FastGetCSObj(L, 1);
                translator.Push(L, obj.DailyQuestRewardList);
            }
            catch (System.Exception e)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }
        
        /// <summary>
        /// Getter for PrestigeDailyQuestList.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int _g_get_PrestigeDailyQuestList(System.IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try
            {
                LocalGamer obj = (LocalGamer)translator.FastGetCSObj(L, 1);
                translator.Push(L, obj.PrestigeDailyQuestList);
            }
            catch (System.Exception e)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }
        
        /// <summary>
        /// Getter for PrestigeWeeklyQuestList, with the same steps as the daily list above.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int _g_get_PrestigeWeeklyQuestList(System.IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try
            {
                LocalGamer obj = (LocalGamer)translator.FastGetCSObj(L, 1);
                translator.Push(L, obj.PrestigeWeeklyQuestList);
            }
            catch (System.Exception e)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }
        
        /// <summary>
        /// Getter for VoidTestData through translator.Push.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int _g_get_VoidTestData(System.IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try
            {
                LocalGamer obj = (LocalGamer)translator.FastGetCSObj(L, 1);
                translator.Push(L, obj.VoidTestData);
            }
            catch (System.Exception e)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }
        
        /// <summary>
        /// Getter for HasNewMail, the first of the properties pushed as a Lua boolean.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int _g_get_HasNewMail(System.IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try
            {
                LocalGamer obj = (LocalGamer)translator.FastGetCSObj(L, 1);
                // lua_pushboolean maps C# true and false to Lua true and false. A pushed false is
                // falsy in a Lua condition, unlike a pushed 0.
                LuaDLL.Lua.lua_pushboolean(L, obj.HasNewMail);
            }
            catch (System.Exception e)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }
        
        /// <summary>
        /// Getter for HasBindMobile, pushed as a Lua boolean.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int _g_get_HasBindMobile(System.IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try
            {
                LocalGamer obj = (LocalGamer)translator.FastGetCSObj(L, 1);
                LuaDLL.Lua.lua_pushboolean(L, obj.HasBindMobile);
            }
            catch (System.Exception e)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }
        
        /// <summary>
        /// Getter for ShadowHeroData through translator.Push.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int _g_get_ShadowHeroData(System.IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try
            {
                LocalGamer obj = (LocalGamer)translator.FastGetCSObj(L, 1);
                translator.Push(L, obj.ShadowHeroData);
            }
            catch (System.Exception e)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }
        
        /// <summary>
        /// Getter for AllowHireBasicRoleList through translator.Push.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int _g_get_AllowHireBasicRoleList(System.IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try
            {
                LocalGamer obj = (LocalGamer)translator.FastGetCSObj(L, 1);
                translator.Push(L, obj.AllowHireBasicRoleList);
            }
            catch (System.Exception e)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }
        
        /// <summary>
        /// Getter for ShadowHeroTable through translator.Push.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int _g_get_ShadowHeroTable(System.IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try
            {
                LocalGamer obj = (LocalGamer)translator.FastGetCSObj(L, 1);
                translator.Push(L, obj.ShadowHeroTable);
            }
            catch (System.Exception e)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }
        
        /// <summary>
        /// Getter for WorldQuestData through translator.Push.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int _g_get_WorldQuestData(System.IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try
            {
                LocalGamer obj = (LocalGamer)translator.FastGetCSObj(L, 1);
                translator.Push(L, obj.WorldQuestData);
            }
            catch (System.Exception e)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }
        
        /// <summary>
        /// Getter for TechData through translator.Push.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int _g_get_TechData(System.IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try
            {
                LocalGamer obj = (LocalGamer)translator.FastGetCSObj(L, 1);
                translator.Push(L, obj.TechData);
            }
            catch (System.Exception e)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }
        
        /// <summary>
        /// Getter for OnlineRewardData through translator.Push.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int _g_get_OnlineRewardData(System.IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try
            {
                LocalGamer obj = (LocalGamer)translator.FastGetCSObj(L, 1);
                translator.Push(L, obj.OnlineRewardData);
            }
            catch (System.Exception e)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }
        
        /// <summary>
        /// Getter for SpecialShopList through translator.Push.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int _g_get_SpecialShopList(System.IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try
            {
                LocalGamer obj = (LocalGamer)translator.FastGetCSObj(L, 1);
                translator.Push(L, obj.SpecialShopList);
            }
            catch (System.Exception e)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }
        
        /// <summary>
        /// Getter for RedPointTable through translator.Push.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int _g_get_RedPointTable(System.IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try
            {
                LocalGamer obj = (LocalGamer)translator.FastGetCSObj(L, 1);
                translator.Push(L, obj.RedPointTable);
            }
            catch (System.Exception e)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }
        
        /// <summary>
        /// Getter for AdventureGuideData through translator.Push.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int _g_get_AdventureGuideData(System.IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try
            {
                LocalGamer obj = (LocalGamer)translator.FastGetCSObj(L, 1);
                translator.Push(L, obj.AdventureGuideData);
            }
            catch (System.Exception e)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }
        
        /// <summary>
        /// Getter for CurListAstrology through translator.Push.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int _g_get_CurListAstrology(System.IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try
            {
                LocalGamer obj = (LocalGamer)translator.FastGetCSObj(L, 1);
                translator.Push(L, obj.CurListAstrology);
            }
            catch (System.Exception e)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }
        
        /// <summary>
        /// Getter for RedPacketList through translator.Push.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int _g_get_RedPacketList(System.IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try
            {
                LocalGamer obj = (LocalGamer)translator.FastGetCSObj(L, 1);
                translator.Push(L, obj.RedPacketList);
            }
            catch (System.Exception e)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }
        
        /// <summary>
        /// Getter for CuRedPacketDisplay through translator.Push.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int _g_get_CuRedPacketDisplay(System.IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try
            {
                LocalGamer obj = (LocalGamer)translator.FastGetCSObj(L, 1);
                translator.Push(L, obj.CuRedPacketDisplay);
            }
            catch (System.Exception e)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }
        
        /// <summary>
        /// Getter for ListRMBBuyRMBRecord through translator.Push.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int _g_get_ListRMBBuyRMBRecord(System.IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try
            {
                LocalGamer obj = (LocalGamer)translator.FastGetCSObj(L, 1);
                translator.Push(L, obj.ListRMBBuyRMBRecord);
            }
            catch (System.Exception e)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }
        
        /// <summary>
        /// Getter for RmbBuyRmbActivity through translator.Push.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int _g_get_RmbBuyRmbActivity(System.IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try
            {
                LocalGamer obj = (LocalGamer)translator.FastGetCSObj(L, 1);
                translator.Push(L, obj.RmbBuyRmbActivity);
            }
            catch (System.Exception e)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }
        
        /// <summary>
        /// Getter for RankingMatchData through translator.Push.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int _g_get_RankingMatchData(System.IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try
            {
                LocalGamer obj = (LocalGamer)translator.FastGetCSObj(L, 1);
                translator.Push(L, obj.RankingMatchData);
            }
            catch (System.Exception e)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }
        
        /// <summary>
        /// Getter for WantedData through translator.Push.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int _g_get_WantedData(System.IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try
            {
                LocalGamer obj = (LocalGamer)translator.FastGetCSObj(L, 1);
                translator.Push(L, obj.WantedData);
            }
            catch (System.Exception e)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }
        
        /// <summary>
        /// Getter for IsIgnoreExpandMojingBag, pushed as a Lua boolean.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int _g_get_IsIgnoreExpandMojingBag(System.IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try
            {
                LocalGamer obj = (LocalGamer)translator.FastGetCSObj(L, 1);
                // A Lua caller can test this result directly in an if. No comparison is needed,
                // because the value arrives as a true Lua boolean.
                LuaDLL.Lua.lua_pushboolean(L, obj.IsIgnoreExpandMojingBag);
            }
            catch (System.Exception e)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }
        
        /// <summary>
        /// Getter for NextAirshipTransportTime. Like the other time-named properties here, it goes
        /// through translator.Push rather than a raw integer push.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int _g_get_NextAirshipTransportTime(System.IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try
            {
                LocalGamer obj = (LocalGamer)translator.FastGetCSObj(L, 1);
                translator.Push(L, obj.NextAirshipTransportTime);
            }
            catch (System.Exception e)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }
        
        /// <summary>
        /// Getter for AirshipTranportTimes, pushed as a raw integer.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int _g_get_AirshipTranportTimes(System.IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try
            {
                LocalGamer obj = (LocalGamer)translator.FastGetCSObj(L, 1);
                LuaDLL.Lua.xlua_pushinteger(L, obj.AirshipTranportTimes);
            }
            catch (System.Exception e)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }
        
        /// <summary>
        /// Getter for ShareRewardID, pushed as a raw integer.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int _g_get_ShareRewardID(System.IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try
            {
                LocalGamer obj = (LocalGamer)translator.FastGetCSObj(L, 1);
                // An identifier of 0 is still a number in Lua and therefore truthy, so a Lua check
                // for no reward has to compare with 0 explicitly.
                LuaDLL.Lua.xlua_pushinteger(L, obj.ShareRewardID);
            }
            catch (System.Exception e)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }
        
        /// <summary>
        /// Getter for NextShareRewardTime through translator.Push.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int _g_get_NextShareRewardTime(System.IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try
            {
                LocalGamer obj = (LocalGamer)translator.FastGetCSObj(L, 1);
                translator.Push(L, obj.NextShareRewardTime);
            }
            catch (System.Exception e)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }
        
        /// <summary>
        /// Getter for NextChangeNameDate through translator.Push.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int _g_get_NextChangeNameDate(System.IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try
            {
                LocalGamer obj = (LocalGamer)translator.FastGetCSObj(L, 1);
                translator.Push(L, obj.NextChangeNameDate);
            }
            catch (System.Exception e)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }
        
        /// <summary>
        /// Getter for CurrentSpecialActivityCollectionIDList through translator.Push.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int _g_get_CurrentSpecialActivityCollectionIDList(System.IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try
            {
                LocalGamer obj = (LocalGamer)translator.FastGetCSObj(L, 1);
                translator.Push(L, obj.CurrentSpecialActivityCollectionIDList);
            }
            catch (System.Exception e)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }
        
        /// <summary>
        /// Getter for SpecialActivityCollectionList through translator.Push.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int _g_get_SpecialActivityCollectionList(System.IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try
            {
                LocalGamer obj = (LocalGamer)translator.FastGetCSObj(L, 1);
                translator.Push(L, obj.SpecialActivityCollectionList);
            }
            catch (System.Exception e)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }

        /// <summary>
        /// Getter for WantedNPCList through translator.Push.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int _g_get_WantedNPCList(System.IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try
            {
                LocalGamer obj = (LocalGamer)translator.FastGetCSObj(L, 1);
                translator.Push(L, obj.WantedNPCList);
            }
            catch (System.Exception e)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }
        
        /// <summary>
        /// Getter for DailyActivityData through translator.Push.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int _g_get_DailyActivityData(System.IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try
            {
                LocalGamer obj = (LocalGamer)translator.FastGetCSObj(L, 1);
                translator.Push(L, obj.DailyActivityData);
            }
            catch (System.Exception e)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }
        
        /// <summary>
        /// Getter for DicCommentTable, pushed through the translator like the other non-scalar
        /// properties.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int _g_get_DicCommentTable(System.IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try
            {
                LocalGamer obj = (LocalGamer)translator.FastGetCSObj(L, 1);
                // As in every getter above, nothing is pushed if the read throws. The catch below
                // then reports the exception instead of returning a result.
                translator.Push(L, obj.DicCommentTable);
            }
            catch (System.Exception e)
            {
                // This error path gives the same message format as every other getter here, so
                // Lua-side handlers can match on the "c# exception:" prefix.
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }
    }
}
