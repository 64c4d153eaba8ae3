/*
 * Lets Lua scripts assign properties of a LocalGamer object, with one static callback per
 * property. Each callback takes the target object from Lua stack slot 1 and the new value from
 * slot 2. It converts the value to the property's C# type, stores it, and returns 0 because
 * nothing is pushed back. Object and list properties go through the translator's GetObject plus a
 * cast, integers through xlua_tointeger, flags through lua_toboolean, and DateTime values through
 * the translator's typed out overload. Every callback catches any exception and reports it to the
 * calling script as a Lua error instead of letting it unwind through the native Lua frames.
 */
using System;
using XLua;
using System.Collections.Generic;
using LuaAPI = XLua.LuaDLL.Lua;

namespace CSObjectWrap
{
    public partial class LocalGamerWrap
	{
        /// <summary>
        /// The method is static and carries MonoPInvokeCallback so it can be handed to the native
        /// Lua runtime as a lua_CSFunction pointer, which ahead-of-time compiled platforms need for
        /// managed callbacks. Every setter below repeats this signature and body shape; only the
        /// property and its conversion change.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_SmithyData(IntPtr L)
        {
            // A static callback has no instance to keep state on, so the translator for this Lua
            // state is fetched from L on every call. It provides both the lookup of the target
            // object and the conversion of the new value.
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			// Reading both stack slots and writing the property all sit inside the try. A bad
			// target, a value of the wrong type, or a setter that throws therefore all reach the
			// same error path.
			try {
                // Slot 1 holds the object being modified. If it maps to something other than a
                // LocalGamer, the cast throws InvalidCastException. If it maps to null, the cast
                // succeeds and the assignment below throws NullReferenceException instead.
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
				// The right-hand side runs first, so if the conversion or the cast to Smithy
				// throws, the assignment never happens and SmithyData keeps its previous value. A
				// null returned by GetObject passes the cast and is stored as null.
				gen_to_be_invoked.SmithyData = (Destiny.Game.Smithy)translator.GetObject(L, 2, typeof(Destiny.Game.Smithy));
            } catch(System.Exception gen_e) {
                // Exception.ToString includes the exception type, message and stack trace, so the
                // Lua error text after the prefix shows which conversion or setter failed and
                // where.
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            } 
            // Zero is the number of results left on the Lua stack; a setter gives nothing back to
            // the script.
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_GuildData(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
				// The value is checked at run time against GamerGuildData. An object of any
				// unrelated class in slot 2 throws InvalidCastException and leaves GuildData as it
				// was.
				gen_to_be_invoked.GuildData = (Destiny.Game.GamerGuildData)translator.GetObject(L, 2, typeof(Destiny.Game.GamerGuildData));
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            } 
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_GuildPointData(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
				// GuildPointData is typed as GuildPointDisplay, not as a guild-data type. A script
				// must pass that display object, or the cast rejects it.
				gen_to_be_invoked.GuildPointData = (Destiny.Game.GuildPointDisplay)translator.GetObject(L, 2, typeof(Destiny.Game.GuildPointDisplay));
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            } 
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_GuildPointReplayResult(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
				// The cast targets GuildPointReplayResult_UI exactly as declared. A mismatch
				// throws inside the try and is reported with the c# exception prefix.
				gen_to_be_invoked.GuildPointReplayResult = (Destiny.Game.GuildPointReplayResult_UI)translator.GetObject(L, 2, typeof(Destiny.Game.GuildPointReplayResult_UI));
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            } 
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_ExtraData(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
				// Only slot 1 and slot 2 are read. Any extra arguments the script passes stay on
				// the stack unused and do not affect ExtraData.
				gen_to_be_invoked.ExtraData = (Destiny.Game.GamerExtraData)translator.GetObject(L, 2, typeof(Destiny.Game.GamerExtraData));
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            } 
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_CanteenData(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
				// Same object path as above, with GamerCanteenData as the conversion target. A
				// failed conversion leaves CanteenData unchanged.
				gen_to_be_invoked.CanteenData = (Destiny.Game.GamerCanteenData)translator.GetObject(L, 2, typeof(Destiny.Game.GamerCanteenData));
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            } 
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_RewardList(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
				// For list properties the conversion target is the closed generic List<Reward>. A
				// List of any other element type is a different runtime type, so passing, for
				// example, a List<int> throws InvalidCastException.
				gen_to_be_invoked.RewardList = (System.Collections.Generic.List<Destiny.Game.Reward>)translator.GetObject(L, 2, typeof(System.Collections.Generic.List<Destiny.Game.Reward>));
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            } 
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_RewardHistoryList(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
				// The element type here is RewardHistory. A List<Reward> meant for RewardList
				// would be rejected by this cast even though both lists hold reward-related
				// entries.
				gen_to_be_invoked.RewardHistoryList = (System.Collections.Generic.List<Destiny.Game.RewardHistory>)translator.GetObject(L, 2, typeof(System.Collections.Generic.List<Destiny.Game.RewardHistory>));
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            } 
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_SignData(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
				// Assigns the converted GamerSignData. The setter replaces the whole reference; it
				// does not merge fields into the current SignData.
				gen_to_be_invoked.SignData = (Destiny.Game.GamerSignData)translator.GetObject(L, 2, typeof(Destiny.Game.GamerSignData));
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            } 
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_SignRewardList(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
				// List<DailySignReward> is the only accepted list type here. A null result from
				// GetObject is stored, so SignRewardList can end up null.
				gen_to_be_invoked.SignRewardList = (System.Collections.Generic.List<Destiny.Game.DailySignReward>)translator.GetObject(L, 2, typeof(System.Collections.Generic.List<Destiny.Game.DailySignReward>));
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            } 
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_SocialData(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
				// Converted against GamerSocialData. An exception thrown by the SocialData
				// property setter itself is caught and reported in the same way as a conversion
				// failure.
				gen_to_be_invoked.SocialData = (Destiny.Game.GamerSocialData)translator.GetObject(L, 2, typeof(Destiny.Game.GamerSocialData));
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            } 
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_ReputationData(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
				// ReputationData takes a GamerReputationData. The order of steps is fixed: look up
				// the target, convert the value, then assign.
				gen_to_be_invoked.ReputationData = (Destiny.Game.GamerReputationData)translator.GetObject(L, 2, typeof(Destiny.Game.GamerReputationData));
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            } 
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_AirshipID(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
				// Integer properties skip the translator and read slot 2 directly through the XLua
				// integer accessor, so no cast on the value can fail. A script setting AirshipID =
				// 5 stores 5. Errors can still come from the slot 1 lookup or from the setter.
				gen_to_be_invoked.AirshipID = LuaAPI.xlua_tointeger(L, 2);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            } 
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_AirshipList(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
				// AirshipList is held as List<Airship>, separate from the integer AirshipID above.
				// The two setters are independent, and neither updates the other.
				gen_to_be_invoked.AirshipList = (System.Collections.Generic.List<Destiny.Game.Airship>)translator.GetObject(L, 2, typeof(System.Collections.Generic.List<Destiny.Game.Airship>));
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            } 
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_VentureLicenceID(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
				// VentureLicenceID is read as an integer in the same way as AirshipID. There is no
				// range check here, so any integer the accessor yields is stored as is.
				gen_to_be_invoked.VentureLicenceID = LuaAPI.xlua_tointeger(L, 2);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            } 
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_TodayLicenceRewardTimes(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
				// TodayLicenceRewardTimes is overwritten, not incremented. A script that wants to
				// add one must read the current value, add to it, and write it back through this
				// setter.
				gen_to_be_invoked.TodayLicenceRewardTimes = LuaAPI.xlua_tointeger(L, 2);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            } 
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_MissionHistoryList(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
				// Converted as List<MissionHistory>. Entries of another type inside the Lua value
				// matter only as far as GetObject's conversion handles them; this line checks only
				// the list type.
				gen_to_be_invoked.MissionHistoryList = (System.Collections.Generic.List<Destiny.Game.MissionHistory>)translator.GetObject(L, 2, typeof(System.Collections.Generic.List<Destiny.Game.MissionHistory>));
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            } 
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_SecretLandData(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
				// Stores a GamerSecretLandData taken from slot 2. If slot 1 is not a LocalGamer,
				// the lookup's cast fails first and this conversion never runs.
				gen_to_be_invoked.SecretLandData = (Destiny.Game.GamerSecretLandData)translator.GetObject(L, 2, typeof(Destiny.Game.GamerSecretLandData));
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            } 
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_RewardedMapChestList(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
				// RewardedMapChestList is a List<int>, the same runtime type as UnlockRoomList,
				// SpecialVIPSourceIDList, DailyQuestRewardList and AllowHireBasicRoleList. Because
				// the types match, a list meant for one of those passes the cast here as well.
				gen_to_be_invoked.RewardedMapChestList = (System.Collections.Generic.List<int>)translator.GetObject(L, 2, typeof(System.Collections.Generic.List<int>));
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            } 
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_LadderData(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
				// Converted against GamerLadderData. A value of the wrong class leaves LadderData
				// untouched and raises a Lua error.
				gen_to_be_invoked.LadderData = (Destiny.Game.GamerLadderData)translator.GetObject(L, 2, typeof(Destiny.Game.GamerLadderData));
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            } 
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_UnlockRoomList(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
				// Accepts a List<int> under the same cast rule as RewardedMapChestList. Nothing
				// here checks the contents for duplicates or order.
				gen_to_be_invoked.UnlockRoomList = (System.Collections.Generic.List<int>)translator.GetObject(L, 2, typeof(System.Collections.Generic.List<int>));
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            } 
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_DailyBuyMoneyTimes(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
				// DailyBuyMoneyTimes comes straight from the integer accessor. Writing 0 simply
				// stores 0, since no count or limit is applied here.
				gen_to_be_invoked.DailyBuyMoneyTimes = LuaAPI.xlua_tointeger(L, 2);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            } 
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_VIPData(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
				// Converted against GamerVIPData. This setter is separate from NextVIPBuyTime
				// below; setting one does not touch the other.
				gen_to_be_invoked.VIPData = (Destiny.Game.GamerVIPData)translator.GetObject(L, 2, typeof(Destiny.Game.GamerVIPData));
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            } 
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_NextVIPBuyTime(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
				// DateTime is a struct, so this setter does not use GetObject plus a cast. It
				// reads slot 2 into a local through the translator's typed out overload and
				// assigns it afterwards, which means no null can reach NextVIPBuyTime.
				System.DateTime gen_value;
				translator.Get(L, 2, out gen_value);
				// The assignment happens only after Get has returned. If reading slot 2 throws,
				// NextVIPBuyTime keeps its old value.
				gen_to_be_invoked.NextVIPBuyTime = gen_value;
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            } 
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_NoviceQuestList(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
				// The element type is QuestProgress. The list reference that results from the
				// conversion becomes the new NoviceQuestList.
				gen_to_be_invoked.NoviceQuestList = (System.Collections.Generic.List<Destiny.Game.QuestProgress>)translator.GetObject(L, 2, typeof(System.Collections.Generic.List<Destiny.Game.QuestProgress>));
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            } 
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_NoviceRewardDays(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
				// NoviceRewardDays is read as an integer. Fractional day counts have no separate
				// path here.
				gen_to_be_invoked.NoviceRewardDays = LuaAPI.xlua_tointeger(L, 2);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            } 
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_NoviceQuestExpireTime(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
				// NoviceQuestExpireTime uses the same DateTime out-parameter route as
				// NextVIPBuyTime, reading into a local before assigning.
				System.DateTime gen_value;
				translator.Get(L, 2, out gen_value);
				gen_to_be_invoked.NoviceQuestExpireTime = gen_value;
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            } 
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_SpecialActivityData(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
				// Converted against GamerSpecialActivityData. It is unrelated by type to the
				// list-typed SpecialActivityList below.
				gen_to_be_invoked.SpecialActivityData = (Destiny.Game.GamerSpecialActivityData)translator.GetObject(L, 2, typeof(Destiny.Game.GamerSpecialActivityData));
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            } 
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_TreasuremapData(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
				// The property is spelled TreasuremapData while its type is GamerTreasureMapData.
				// Scripts must use the property's spelling to reach this setter.
				gen_to_be_invoked.TreasuremapData = (Destiny.Game.GamerTreasureMapData)translator.GetObject(L, 2, typeof(Destiny.Game.GamerTreasureMapData));
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            } 
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_SpecialActivityList(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
				// Converted as List<SpecialActivity>. A single SpecialActivity object is not a
				// list, so passing one throws InvalidCastException.
				gen_to_be_invoked.SpecialActivityList = (System.Collections.Generic.List<Destiny.Game.SpecialActivity>)translator.GetObject(L, 2, typeof(System.Collections.Generic.List<Destiny.Game.SpecialActivity>));
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            } 
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_SpecialVIPSourceIDList(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
				// Another List<int> property, accepted under the same runtime type check as the
				// other integer lists.
				gen_to_be_invoked.SpecialVIPSourceIDList = (System.Collections.Generic.List<int>)translator.GetObject(L, 2, typeof(System.Collections.Generic.List<int>));
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            } 
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_MiJingData(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
				// Takes a GamerMiJingData. The three MiJing setters, data, activity list and
				// display list, each replace their own property only.
				gen_to_be_invoked.MiJingData = (Destiny.Game.GamerMiJingData)translator.GetObject(L, 2, typeof(Destiny.Game.GamerMiJingData));
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            } 
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_MiJingList(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
				// The element type is MiJingActivity. A list of MiJingDisplay entries is a
				// different runtime type and is rejected here.
				gen_to_be_invoked.MiJingList = (System.Collections.Generic.List<Destiny.Game.MiJingActivity>)translator.GetObject(L, 2, typeof(System.Collections.Generic.List<Destiny.Game.MiJingActivity>));
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            } 
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_MiJingDisplayList(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
				// The element type is MiJingDisplay, the counterpart of MiJingList's check above.
				gen_to_be_invoked.MiJingDisplayList = (System.Collections.Generic.List<Destiny.Game.MiJingDisplay>)translator.GetObject(L, 2, typeof(System.Collections.Generic.List<Destiny.Game.MiJingDisplay>));
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            } 
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_DailyQuestPoint(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
				// DailyQuestPoint is read through the integer accessor and overwritten with
				// whatever value the script supplies.
				gen_to_be_invoked.DailyQuestPoint = LuaAPI.xlua_tointeger(L, 2);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            } 
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_DailyQuestRewardList(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
				// DailyQuestRewardList is typed List<int>. It does not share a type with the
				// reward-object lists RewardList and SignRewardList.
				gen_to_be_invoked.DailyQuestRewardList = (System.Collections.Generic.List<int>)translator.GetObject(L, 2, typeof(System.Collections.Generic.List<int>));
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            } 
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_PrestigeDailyQuestList(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
				// The daily and weekly prestige lists share the element type PrestigeQuest, so
				// either setter accepts a list built for the other. Only the property chosen by
				// the script decides which one changes.
				gen_to_be_invoked.PrestigeDailyQuestList = (System.Collections.Generic.List<Destiny.Game.PrestigeQuest>)translator.GetObject(L, 2, typeof(System.Collections.Generic.List<Destiny.Game.PrestigeQuest>));
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            } 
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_PrestigeWeeklyQuestList(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
				// Same List<PrestigeQuest> conversion as the daily list; it writes
				// PrestigeWeeklyQuestList.
				gen_to_be_invoked.PrestigeWeeklyQuestList = (System.Collections.Generic.List<Destiny.Game.PrestigeQuest>)translator.GetObject(L, 2, typeof(System.Collections.Generic.List<Destiny.Game.PrestigeQuest>));
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            } 
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_VoidTestData(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
				// Converted against GamerVoidTestData and assigned like the other single-object
				// properties.
				gen_to_be_invoked.VoidTestData = (Destiny.Game.GamerVoidTestData)translator.GetObject(L, 2, typeof(Destiny.Game.GamerVoidTestData));
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            } 
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_HasNewMail(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
				// lua_toboolean follows Lua truthiness: only nil and false give false. A script
				// passing 0 therefore sets HasNewMail to true.
				gen_to_be_invoked.HasNewMail = LuaAPI.lua_toboolean(L, 2);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            } 
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_HasBindMobile(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
				// If the script omits the value, slot 2 is empty; lua_toboolean treats an empty
				// index as false, so HasBindMobile becomes false.
				gen_to_be_invoked.HasBindMobile = LuaAPI.lua_toboolean(L, 2);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            } 
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_ShadowHeroData(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
				// Takes a GamerShadowHeroData object. It is a different type from the
				// List<ShadowHero> used by ShadowHeroTable.
				gen_to_be_invoked.ShadowHeroData = (Destiny.Game.GamerShadowHeroData)translator.GetObject(L, 2, typeof(Destiny.Game.GamerShadowHeroData));
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            } 
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_AllowHireBasicRoleList(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
				// AllowHireBasicRoleList is a List<int> and follows the same cast rule as the
				// other integer-list setters.
				gen_to_be_invoked.AllowHireBasicRoleList = (System.Collections.Generic.List<int>)translator.GetObject(L, 2, typeof(System.Collections.Generic.List<int>));
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            } 
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_ShadowHeroTable(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
				// Despite the name, ShadowHeroTable is declared as List<ShadowHero>, so slot 2
				// must convert to that list type.
				gen_to_be_invoked.ShadowHeroTable = (System.Collections.Generic.List<Destiny.Game.ShadowHero>)translator.GetObject(L, 2, typeof(System.Collections.Generic.List<Destiny.Game.ShadowHero>));
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            } 
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_WorldQuestData(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
				// Converted against GamerWorldQuestData. A failed conversion leaves WorldQuestData
				// unchanged and raises a Lua error.
				gen_to_be_invoked.WorldQuestData = (Destiny.Game.GamerWorldQuestData)translator.GetObject(L, 2, typeof(Destiny.Game.GamerWorldQuestData));
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            } 
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_TechData(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
				// TechData takes a GamerTechData and follows the same object path as the other
				// single-object properties.
				gen_to_be_invoked.TechData = (Destiny.Game.GamerTechData)translator.GetObject(L, 2, typeof(Destiny.Game.GamerTechData));
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            } 
            // Like every setter here, it pushes nothing and reports zero results to Lua.
            return 0;
        }
        
	}
}
