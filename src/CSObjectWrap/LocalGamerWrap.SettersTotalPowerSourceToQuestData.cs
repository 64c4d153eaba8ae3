/*
 * Gives Lua scripts write access to LocalGamer's properties through one private static callback
 * per property. Each callback finds the ObjectTranslator bound to L, reads the target LocalGamer
 * from Lua stack index 1 and the new value from index 2, converts the value according to the
 * property's type and assigns it. Integers are read with xlua_tointeger, booleans with
 * lua_toboolean, Slogan with lua_tostring, DateTime values with the translator's typed Get, and
 * lists, dictionaries and game data objects with translator.GetObject followed by a cast. Each
 * callback returns 0 and turns an exception thrown while reading or assigning into a Lua error.
 * The properties covered, in the same order, are the ones SetGamer copies from a Gamer.
 */
namespace CSObjectWrap
{
	using XLua;
	using System;
    using System.Collections.Generic;
    using LuaAPI = XLua.LuaDLL.Lua;

    public partial class LocalGamerWrap
	{
		/// <summary>
		/// The attribute lets this static method be handed to native Lua code as a lua_CSFunction
		/// callback, which ahead-of-time compiled builds need for calls coming back from native
		/// code.
		/// </summary>
		[XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
		private static int _s_set_TotalPowerSource(IntPtr L)
        {
		    // The translator lookup sits before the try block, so only failures from reading the
		    // arguments or assigning the property are turned into Lua errors.
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try{
				// Index 1 holds the object the Lua side is writing to. If it is not a LocalGamer,
				// the cast throws and the catch below reports it to the script.
				LocalGamer obj = (LocalGamer)translator.FastGetCSObj(L, 1);
				// Index 2 holds the new value. No type or range check is made here, so the integer
				// conversion alone decides what a non-integer argument becomes.
				obj.TotalPowerSource = LuaAPI.xlua_tointeger(L, 2);
				
			} catch(System.Exception e) {
				// Reports the exception to Lua as an error whose message is "c# exception:"
				// followed by the exception's full ToString text. This way the failure surfaces in
				// the calling script instead of being thrown out of a callback that native code
				// invoked.
				return LuaAPI.luaL_error(L, "c# exception:" + e);
			}
			// Zero means no results are pushed back onto the Lua stack, which is what a property
			// assignment from Lua expects.
			return 0;
        }
		
		[XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
		private static int _s_set_TotalFashionCoin(IntPtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try{
				LocalGamer obj = (LocalGamer)translator.FastGetCSObj(L, 1);
				// The assignment runs LocalGamer's own property setter, so an exception thrown
				// inside that setter is caught and reported the same way.
				obj.TotalFashionCoin = LuaAPI.xlua_tointeger(L, 2);
				
			} catch(System.Exception e) {
				return LuaAPI.luaL_error(L, "c# exception:" + e);
			}
			return 0;
        }
		
		[XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
		private static int _s_set_TechModule(IntPtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try{
				LocalGamer obj = (LocalGamer)translator.FastGetCSObj(L, 1);
				// Worked example: a Lua write that passes 3 leaves TechModule equal to 3. The old
				// value is overwritten, not added to.
				obj.TechModule = LuaAPI.xlua_tointeger(L, 2);
				
			} catch(System.Exception e) {
				return LuaAPI.luaL_error(L, "c# exception:" + e);
			}
			return 0;
        }
		
		[XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
		private static int _s_set_TechBreakCoin(IntPtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try{
				LocalGamer obj = (LocalGamer)translator.FastGetCSObj(L, 1);
				// A negative number from Lua is stored as given, because this wrapper enforces no
				// lower bound.
				obj.TechBreakCoin = LuaAPI.xlua_tointeger(L, 2);
				
			} catch(System.Exception e) {
				return LuaAPI.luaL_error(L, "c# exception:" + e);
			}
			return 0;
        }
		
		[XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
		private static int _s_set_CanteenCoin(IntPtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try{
				LocalGamer obj = (LocalGamer)translator.FastGetCSObj(L, 1);
				// The same integer path applies: self at index 1, new count at index 2, and the
				// result is a plain overwrite.
				obj.CanteenCoin = LuaAPI.xlua_tointeger(L, 2);
				
			} catch(System.Exception e) {
				return LuaAPI.luaL_error(L, "c# exception:" + e);
			}
			return 0;
        }
		
		[XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
		private static int _s_set_SmithyCoin(IntPtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try{
				LocalGamer obj = (LocalGamer)translator.FastGetCSObj(L, 1);
				// SmithyCoin is written independently of the other currency properties set by the
				// callbacks around it.
				obj.SmithyCoin = LuaAPI.xlua_tointeger(L, 2);
				
			} catch(System.Exception e) {
				return LuaAPI.luaL_error(L, "c# exception:" + e);
			}
			return 0;
        }
		
		[XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
		private static int _s_set_AvatarList(IntPtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try{
				LocalGamer obj = (LocalGamer)translator.FastGetCSObj(L, 1);
				// Non-primitive values go through translator.GetObject, which is asked for the
				// exact target type. The result is cast directly, so anything the translator
				// yields that is not a List<int> throws InvalidCastException, which is reported as
				// a Lua error. The whole list reference is replaced; nothing is merged into the
				// previous list.
				obj.AvatarList = (System.Collections.Generic.List<int>)translator.GetObject(L, 2, typeof(System.Collections.Generic.List<int>));
				
			} catch(System.Exception e) {
				return LuaAPI.luaL_error(L, "c# exception:" + e);
			}
			return 0;
        }
		
		[XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
		private static int _s_set_AvatarAuraList(IntPtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try{
				LocalGamer obj = (LocalGamer)translator.FastGetCSObj(L, 1);
				// AvatarAuraList uses the same List<int> conversion as AvatarList. This setter
				// replaces only this one list.
				obj.AvatarAuraList = (System.Collections.Generic.List<int>)translator.GetObject(L, 2, typeof(System.Collections.Generic.List<int>));
				
			} catch(System.Exception e) {
				return LuaAPI.luaL_error(L, "c# exception:" + e);
			}
			return 0;
        }
		
		[XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
		private static int _s_set_Slogan(IntPtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try{
				LocalGamer obj = (LocalGamer)translator.FastGetCSObj(L, 1);
				// Lua's string conversion also accepts numbers, so passing 42 from Lua stores the
				// text "42" as the slogan.
				obj.Slogan = LuaAPI.lua_tostring(L, 2);
				
			} catch(System.Exception e) {
				return LuaAPI.luaL_error(L, "c# exception:" + e);
			}
			return 0;
        }
		
		[XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
		private static int _s_set_Fighting(IntPtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try{
				LocalGamer obj = (LocalGamer)translator.FastGetCSObj(L, 1);
				// Fighting is stored as the integer read from index 2, with no recomputation from
				// other properties in this wrapper.
				obj.Fighting = LuaAPI.xlua_tointeger(L, 2);
				
			} catch(System.Exception e) {
				return LuaAPI.luaL_error(L, "c# exception:" + e);
			}
			return 0;
        }
		
		[XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
		private static int _s_set_HasCreated(IntPtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try{
				LocalGamer obj = (LocalGamer)translator.FastGetCSObj(L, 1);
				// Lua truthiness applies here: only nil and false give false. Passing 0 or an
				// empty string from Lua therefore sets HasCreated to true.
				obj.HasCreated = LuaAPI.lua_toboolean(L, 2);
				
			} catch(System.Exception e) {
				return LuaAPI.luaL_error(L, "c# exception:" + e);
			}
			return 0;
        }
		
		[XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
		private static int _s_set_HasMiJingInvite(IntPtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try{
				LocalGamer obj = (LocalGamer)translator.FastGetCSObj(L, 1);
				// The same truthiness rule applies. A call with no second argument reads index 2
				// as nil and so stores false.
				obj.HasMiJingInvite = LuaAPI.lua_toboolean(L, 2);
				
			} catch(System.Exception e) {
				return LuaAPI.luaL_error(L, "c# exception:" + e);
			}
			return 0;
        }
		
		[XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
		private static int _s_set_NextEnergyRestoreTime(IntPtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try{
				LocalGamer obj = (LocalGamer)translator.FastGetCSObj(L, 1);
				// DateTime is a struct, so it is read into a local through the translator's typed
				// Get with an out parameter rather than through GetObject and a cast. The local is
				// then assigned to the property.
				System.DateTime NextEnergyRestoreTime;translator.Get(L, 2, out NextEnergyRestoreTime);
				obj.NextEnergyRestoreTime = NextEnergyRestoreTime;
				
			} catch(System.Exception e) {
				return LuaAPI.luaL_error(L, "c# exception:" + e);
			}
			return 0;
        }
		
		[XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
		private static int _s_set_DailyBuyEnergyTimes(IntPtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try{
				LocalGamer obj = (LocalGamer)translator.FastGetCSObj(L, 1);
				// This setter changes only DailyBuyEnergyTimes. NextEnergyRestoreTime is written
				// by its own callback above.
				obj.DailyBuyEnergyTimes = LuaAPI.xlua_tointeger(L, 2);
				
			} catch(System.Exception e) {
				return LuaAPI.luaL_error(L, "c# exception:" + e);
			}
			return 0;
        }
		
		[XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
		private static int _s_set_LoginDays(IntPtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try{
				LocalGamer obj = (LocalGamer)translator.FastGetCSObj(L, 1);
				// LoginDays is overwritten with the integer read from index 2, not incremented.
				obj.LoginDays = LuaAPI.xlua_tointeger(L, 2);
				
			} catch(System.Exception e) {
				return LuaAPI.luaL_error(L, "c# exception:" + e);
			}
			return 0;
        }
		
		[XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
		private static int _s_set_AchievementPoint(IntPtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try{
				LocalGamer obj = (LocalGamer)translator.FastGetCSObj(L, 1);
				// AchievementPoint takes the integer from index 2 unchanged.
				obj.AchievementPoint = LuaAPI.xlua_tointeger(L, 2);
				
			} catch(System.Exception e) {
				return LuaAPI.luaL_error(L, "c# exception:" + e);
			}
			return 0;
        }
		
		[XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
		private static int _s_set_RankingPoint(IntPtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try{
				LocalGamer obj = (LocalGamer)translator.FastGetCSObj(L, 1);
				// RankingPoint is written independently of AchievementPoint, through its own
				// callback.
				obj.RankingPoint = LuaAPI.xlua_tointeger(L, 2);
				
			} catch(System.Exception e) {
				return LuaAPI.luaL_error(L, "c# exception:" + e);
			}
			return 0;
        }
		
		[XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
		private static int _s_set_OmnesFragment(IntPtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try{
				LocalGamer obj = (LocalGamer)translator.FastGetCSObj(L, 1);
				// OmnesFragment takes the integer read from index 2 as it stands.
				obj.OmnesFragment = LuaAPI.xlua_tointeger(L, 2);
				
			} catch(System.Exception e) {
				return LuaAPI.luaL_error(L, "c# exception:" + e);
			}
			return 0;
        }
		
		[XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
		private static int _s_set_PowerSource(IntPtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try{
				LocalGamer obj = (LocalGamer)translator.FastGetCSObj(L, 1);
				// This writes only PowerSource. TotalPowerSource has its own setter at the top of
				// the class, and this wrapper leaves it unchanged.
				obj.PowerSource = LuaAPI.xlua_tointeger(L, 2);
				
			} catch(System.Exception e) {
				return LuaAPI.luaL_error(L, "c# exception:" + e);
			}
			return 0;
        }
		
		[XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
		private static int _s_set_FashionCoin(IntPtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try{
				LocalGamer obj = (LocalGamer)translator.FastGetCSObj(L, 1);
				// Likewise, this writes only FashionCoin, not TotalFashionCoin.
				obj.FashionCoin = LuaAPI.xlua_tointeger(L, 2);
				
			} catch(System.Exception e) {
				return LuaAPI.luaL_error(L, "c# exception:" + e);
			}
			return 0;
        }
		
		[XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
		private static int _s_set_UnreadMailNumber(IntPtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try{
				LocalGamer obj = (LocalGamer)translator.FastGetCSObj(L, 1);
				// UnreadMailNumber is overwritten directly rather than adjusted by a difference.
				obj.UnreadMailNumber = LuaAPI.xlua_tointeger(L, 2);
				
			} catch(System.Exception e) {
				return LuaAPI.luaL_error(L, "c# exception:" + e);
			}
			return 0;
        }
		
		[XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
		private static int _s_set_ListWeiXinShared(IntPtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try{
				LocalGamer obj = (LocalGamer)translator.FastGetCSObj(L, 1);
				// The requested type is Dictionary<int, bool>. A value the translator cannot
				// produce as exactly that dictionary type fails the cast.
				obj.ListWeiXinShared = (System.Collections.Generic.Dictionary<int, bool>)translator.GetObject(L, 2, typeof(System.Collections.Generic.Dictionary<int, bool>));
				
			} catch(System.Exception e) {
				return LuaAPI.luaL_error(L, "c# exception:" + e);
			}
			return 0;
        }
		
		[XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
		private static int _s_set_ItemList(IntPtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try{
				LocalGamer obj = (LocalGamer)translator.FastGetCSObj(L, 1);
				// The element type is part of the requested type, so a list whose elements are not
				// Destiny.Game.Item fails the cast instead of being converted per element.
				obj.ItemList = (System.Collections.Generic.List<Destiny.Game.Item>)translator.GetObject(L, 2, typeof(System.Collections.Generic.List<Destiny.Game.Item>));
				
			} catch(System.Exception e) {
				return LuaAPI.luaL_error(L, "c# exception:" + e);
			}
			return 0;
        }
		
		[XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
		private static int _s_set_HeroList(IntPtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try{
				LocalGamer obj = (LocalGamer)translator.FastGetCSObj(L, 1);
				// HeroList is replaced as a whole list of Destiny.Game.Hero, the same way ItemList
				// is.
				obj.HeroList = (System.Collections.Generic.List<Destiny.Game.Hero>)translator.GetObject(L, 2, typeof(System.Collections.Generic.List<Destiny.Game.Hero>));
				
			} catch(System.Exception e) {
				return LuaAPI.luaL_error(L, "c# exception:" + e);
			}
			return 0;
        }
		
		[XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
		private static int _s_set_QuestList(IntPtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try{
				LocalGamer obj = (LocalGamer)translator.FastGetCSObj(L, 1);
				// QuestList holds QuestProgress objects, whereas QuestHistoryList below is a
				// List<int>. Each needs its own matching type from Lua.
				obj.QuestList = (System.Collections.Generic.List<Destiny.Game.QuestProgress>)translator.GetObject(L, 2, typeof(System.Collections.Generic.List<Destiny.Game.QuestProgress>));
				
			} catch(System.Exception e) {
				return LuaAPI.luaL_error(L, "c# exception:" + e);
			}
			return 0;
        }
		
		[XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
		private static int _s_set_QuestHistoryList(IntPtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try{
				LocalGamer obj = (LocalGamer)translator.FastGetCSObj(L, 1);
				// This conversion targets List<int>, unlike QuestList just above.
				obj.QuestHistoryList = (System.Collections.Generic.List<int>)translator.GetObject(L, 2, typeof(System.Collections.Generic.List<int>));
				
			} catch(System.Exception e) {
				return LuaAPI.luaL_error(L, "c# exception:" + e);
			}
			return 0;
        }
		
		[XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
		private static int _s_set_CampaignHistoryList(IntPtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try{
				LocalGamer obj = (LocalGamer)translator.FastGetCSObj(L, 1);
				// The target type is a List of CampaignHistory, and the previous list reference is
				// dropped from this property.
				obj.CampaignHistoryList = (System.Collections.Generic.List<Destiny.Game.CampaignHistory>)translator.GetObject(L, 2, typeof(System.Collections.Generic.List<Destiny.Game.CampaignHistory>));
				
			} catch(System.Exception e) {
				return LuaAPI.luaL_error(L, "c# exception:" + e);
			}
			return 0;
        }
		
		[XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
		private static int _s_set_CopyHistoryList(IntPtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try{
				LocalGamer obj = (LocalGamer)translator.FastGetCSObj(L, 1);
				// The target type is a List of CopyHistory, a different element type from
				// CampaignHistoryList.
				obj.CopyHistoryList = (System.Collections.Generic.List<Destiny.Game.CopyHistory>)translator.GetObject(L, 2, typeof(System.Collections.Generic.List<Destiny.Game.CopyHistory>));
				
			} catch(System.Exception e) {
				return LuaAPI.luaL_error(L, "c# exception:" + e);
			}
			return 0;
        }
		
		[XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
		private static int _s_set_AdventureData(IntPtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try{
				LocalGamer obj = (LocalGamer)translator.FastGetCSObj(L, 1);
				// This is a single data object rather than a list, so the value at index 2 must
				// come back from the translator as a GamerAdventureData.
				obj.AdventureData = (Destiny.Game.GamerAdventureData)translator.GetObject(L, 2, typeof(Destiny.Game.GamerAdventureData));
				
			} catch(System.Exception e) {
				return LuaAPI.luaL_error(L, "c# exception:" + e);
			}
			return 0;
        }
		
		[XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
		private static int _s_set_MoneyHouseList(IntPtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try{
				LocalGamer obj = (LocalGamer)translator.FastGetCSObj(L, 1);
				// The target type is a List of MoneyHouseData, replacing the whole property.
				obj.MoneyHouseList = (System.Collections.Generic.List<Destiny.Game.MoneyHouseData>)translator.GetObject(L, 2, typeof(System.Collections.Generic.List<Destiny.Game.MoneyHouseData>));
				
			} catch(System.Exception e) {
				return LuaAPI.luaL_error(L, "c# exception:" + e);
			}
			return 0;
        }
		
		[XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
		private static int _s_set_LotteryData(IntPtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try{
				LocalGamer obj = (LocalGamer)translator.FastGetCSObj(L, 1);
				// The target type is a single GamerLotteryData object.
				obj.LotteryData = (Destiny.Game.GamerLotteryData)translator.GetObject(L, 2, typeof(Destiny.Game.GamerLotteryData));
				
			} catch(System.Exception e) {
				return LuaAPI.luaL_error(L, "c# exception:" + e);
			}
			return 0;
        }
		
		[XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
		private static int _s_set_WikiList(IntPtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try{
				LocalGamer obj = (LocalGamer)translator.FastGetCSObj(L, 1);
				// The target type is a List of Destiny.Game.Wiki.
				obj.WikiList = (System.Collections.Generic.List<Destiny.Game.Wiki>)translator.GetObject(L, 2, typeof(System.Collections.Generic.List<Destiny.Game.Wiki>));
				
			} catch(System.Exception e) {
				return LuaAPI.luaL_error(L, "c# exception:" + e);
			}
			return 0;
        }
		
		[XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
		private static int _s_set_FormationList(IntPtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try{
				LocalGamer obj = (LocalGamer)translator.FastGetCSObj(L, 1);
				// FormationList holds Formation objects, while GroupList below holds
				// FormationGroup objects. The two element types are not interchangeable for the
				// cast.
				obj.FormationList = (System.Collections.Generic.List<Destiny.Game.Formation>)translator.GetObject(L, 2, typeof(System.Collections.Generic.List<Destiny.Game.Formation>));
				
			} catch(System.Exception e) {
				return LuaAPI.luaL_error(L, "c# exception:" + e);
			}
			return 0;
        }
		
		[XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
		private static int _s_set_GroupList(IntPtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try{
				LocalGamer obj = (LocalGamer)translator.FastGetCSObj(L, 1);
				// The target type is a List of FormationGroup, independent of FormationList.
				obj.GroupList = (System.Collections.Generic.List<Destiny.Game.FormationGroup>)translator.GetObject(L, 2, typeof(System.Collections.Generic.List<Destiny.Game.FormationGroup>));
				
			} catch(System.Exception e) {
				return LuaAPI.luaL_error(L, "c# exception:" + e);
			}
			return 0;
        }
		
		[XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
		private static int _s_set_EventDataList(IntPtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try{
				LocalGamer obj = (LocalGamer)translator.FastGetCSObj(L, 1);
				// The target type is a List of EventData.
				obj.EventDataList = (System.Collections.Generic.List<Destiny.Game.EventData>)translator.GetObject(L, 2, typeof(System.Collections.Generic.List<Destiny.Game.EventData>));
				
			} catch(System.Exception e) {
				return LuaAPI.luaL_error(L, "c# exception:" + e);
			}
			return 0;
        }
		
		[XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
		private static int _s_set_AcademyData(IntPtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try{
				LocalGamer obj = (LocalGamer)translator.FastGetCSObj(L, 1);
				// The target type is a single GamerAcademyData object. The academy lists and
				// refresh time that follow have their own setters.
				obj.AcademyData = (Destiny.Game.GamerAcademyData)translator.GetObject(L, 2, typeof(Destiny.Game.GamerAcademyData));
				
			} catch(System.Exception e) {
				return LuaAPI.luaL_error(L, "c# exception:" + e);
			}
			return 0;
        }
		
		[XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
		private static int _s_set_AcademyActivityList(IntPtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try{
				LocalGamer obj = (LocalGamer)translator.FastGetCSObj(L, 1);
				// The target type is a List of AcademyActivity.
				obj.AcademyActivityList = (System.Collections.Generic.List<Destiny.Game.AcademyActivity>)translator.GetObject(L, 2, typeof(System.Collections.Generic.List<Destiny.Game.AcademyActivity>));
				
			} catch(System.Exception e) {
				return LuaAPI.luaL_error(L, "c# exception:" + e);
			}
			return 0;
        }
		
		[XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
		private static int _s_set_AcademyFreeHeroList(IntPtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try{
				LocalGamer obj = (LocalGamer)translator.FastGetCSObj(L, 1);
				// The target type is a List<int>, the same conversion used for AvatarList.
				obj.AcademyFreeHeroList = (System.Collections.Generic.List<int>)translator.GetObject(L, 2, typeof(System.Collections.Generic.List<int>));
				
			} catch(System.Exception e) {
				return LuaAPI.luaL_error(L, "c# exception:" + e);
			}
			return 0;
        }
		
		[XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
		private static int _s_set_AcademyNextRefreshFreeHeroTime(IntPtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try{
				LocalGamer obj = (LocalGamer)translator.FastGetCSObj(L, 1);
				// The refresh time uses the same typed Get path as NextEnergyRestoreTime, because
				// DateTime is a struct.
				System.DateTime AcademyNextRefreshFreeHeroTime;translator.Get(L, 2, out AcademyNextRefreshFreeHeroTime);
				obj.AcademyNextRefreshFreeHeroTime = AcademyNextRefreshFreeHeroTime;
				
			} catch(System.Exception e) {
				return LuaAPI.luaL_error(L, "c# exception:" + e);
			}
			return 0;
        }
		
		[XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
		private static int _s_set_ShopList(IntPtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try{
				LocalGamer obj = (LocalGamer)translator.FastGetCSObj(L, 1);
				// The target type is a List of Destiny.Game.Shop.
				obj.ShopList = (System.Collections.Generic.List<Destiny.Game.Shop>)translator.GetObject(L, 2, typeof(System.Collections.Generic.List<Destiny.Game.Shop>));
				
			} catch(System.Exception e) {
				return LuaAPI.luaL_error(L, "c# exception:" + e);
			}
			return 0;
        }
		
		[XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
		private static int _s_set_ArenaData(IntPtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try{
				LocalGamer obj = (LocalGamer)translator.FastGetCSObj(L, 1);
				// The target type is a single GamerArenaData object.
				obj.ArenaData = (Destiny.Game.GamerArenaData)translator.GetObject(L, 2, typeof(Destiny.Game.GamerArenaData));
				
			} catch(System.Exception e) {
				return LuaAPI.luaL_error(L, "c# exception:" + e);
			}
			return 0;
        }
		
		[XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
		private static int _s_set_ArenaShadowData(IntPtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try{
				LocalGamer obj = (LocalGamer)translator.FastGetCSObj(L, 1);
				// The type here is ArenaGamerData, not the GamerArenaData used by ArenaData just
				// above. Passing one where the other is expected fails the cast.
				obj.ArenaShadowData = (Destiny.Game.ArenaGamerData)translator.GetObject(L, 2, typeof(Destiny.Game.ArenaGamerData));
				
			} catch(System.Exception e) {
				return LuaAPI.luaL_error(L, "c# exception:" + e);
			}
			return 0;
        }
		
		[XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
		private static int _s_set_ArenaShadowDisplay(IntPtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try{
				LocalGamer obj = (LocalGamer)translator.FastGetCSObj(L, 1);
				// This is a single ArenaGamerDisplay, whereas ArenaOpponentDisplayList below is a
				// list of the same type.
				obj.ArenaShadowDisplay = (Destiny.Game.ArenaGamerDisplay)translator.GetObject(L, 2, typeof(Destiny.Game.ArenaGamerDisplay));
				
			} catch(System.Exception e) {
				return LuaAPI.luaL_error(L, "c# exception:" + e);
			}
			return 0;
        }
		
		[XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
		private static int _s_set_ArenaOpponentDisplayList(IntPtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try{
				LocalGamer obj = (LocalGamer)translator.FastGetCSObj(L, 1);
				// The target type is a List of ArenaGamerDisplay.
				obj.ArenaOpponentDisplayList = (System.Collections.Generic.List<Destiny.Game.ArenaGamerDisplay>)translator.GetObject(L, 2, typeof(System.Collections.Generic.List<Destiny.Game.ArenaGamerDisplay>));
				
			} catch(System.Exception e) {
				return LuaAPI.luaL_error(L, "c# exception:" + e);
			}
			return 0;
        }
		
		[XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
		private static int _s_set_HeroData(IntPtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try{
				LocalGamer obj = (LocalGamer)translator.FastGetCSObj(L, 1);
				// The target type is a single GamerHeroData object, separate from HeroList.
				obj.HeroData = (Destiny.Game.GamerHeroData)translator.GetObject(L, 2, typeof(Destiny.Game.GamerHeroData));
				
			} catch(System.Exception e) {
				return LuaAPI.luaL_error(L, "c# exception:" + e);
			}
			return 0;
        }
		
		[XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
		private static int _s_set_PetData(IntPtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try{
				LocalGamer obj = (LocalGamer)translator.FastGetCSObj(L, 1);
				// The target type is a single GamerPetData object.
				obj.PetData = (Destiny.Game.GamerPetData)translator.GetObject(L, 2, typeof(Destiny.Game.GamerPetData));
				
			} catch(System.Exception e) {
				return LuaAPI.luaL_error(L, "c# exception:" + e);
			}
			return 0;
        }
		
		[XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
		private static int _s_set_QuestData(IntPtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try{
				LocalGamer obj = (LocalGamer)translator.FastGetCSObj(L, 1);
				// This is a single GamerQuestData object, distinct from QuestList and
				// QuestHistoryList, which are set by their own callbacks.
				obj.QuestData = (Destiny.Game.GamerQuestData)translator.GetObject(L, 2, typeof(Destiny.Game.GamerQuestData));
				
			} catch(System.Exception e) {
				return LuaAPI.luaL_error(L, "c# exception:" + e);
			}
			return 0;
        }
		
	}
}
