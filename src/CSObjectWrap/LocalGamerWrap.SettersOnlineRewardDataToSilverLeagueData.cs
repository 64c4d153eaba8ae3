/*
 * Lets Lua scripts assign properties on a LocalGamer object, with one static callback per
 * property. Each callback finds the ObjectTranslator bound to the calling Lua state, reads the
 * target object from stack slot 1 and the new value from slot 2, converts the value to the
 * property's C# type and stores it. The conversion depends on the type: reference types go through
 * GetObject with the exact target type, DateTime through an out-parameter Get, int through
 * xlua_tointeger, bool through lua_toboolean and string through lua_tostring. Each callback
 * returns 0, pushing nothing back. Any C# exception thrown inside the try becomes a Lua error
 * whose message carries the exception text.
 */
namespace CSObjectWrap                                   
{
    using System;
    using XLua;
    using LuaAPI = XLua.LuaDLL.Lua;
    public partial class LocalGamerWrap
    {
		/// <summary>
		/// Marks the method as callable from native code as a lua_CSFunction, so the Lua runtime
		/// can call back into it; ahead-of-time platforms such as IL2CPP need this on every such
		/// static callback.
		/// </summary>
		[XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_OnlineRewardData(System.IntPtr L)
        {
            // The translator is tied to this Lua state and maps Lua userdata to C# objects. It is
            // fetched before the try, so an exception from this lookup is not turned into a Lua
            // error by the handler below.
            XLua.ObjectTranslator translator = XLua.ObjectTranslatorPool.Instance.Find(L);
            try {
                // Slot 1 is the receiver in obj.OnlineRewardData = v. An object of another class
                // there throws InvalidCastException. A null result makes the assignment below
                // throw NullReferenceException. The catch reports both.
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
                // GetObject is asked for exactly GamerOnLineRewardData, and the cast then fixes
                // the static type; a Lua nil yields null, which leaves the property empty.
                gen_to_be_invoked.OnlineRewardData = (Destiny.Game.GamerOnLineRewardData)translator.GetObject(L, 2, typeof(Destiny.Game.GamerOnLineRewardData));
            } catch(System.Exception gen_e) {
                // luaL_error raises a Lua error carrying the full exception text, so the Lua
                // caller sees the C# failure rather than a silent no-op.
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            // Zero results, because an assignment gives Lua nothing back.
            return 0;
        }
        [XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_SpecialShopList(System.IntPtr L)
        {
            XLua.ObjectTranslator translator = XLua.ObjectTranslatorPool.Instance.Find(L);
            try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
                // Whatever GetObject returns is cast to the closed type List<SpecialShop>. A list
                // with another element type throws InvalidCastException at this cast, and the
                // catch reports it to Lua.
                gen_to_be_invoked.SpecialShopList = (System.Collections.Generic.List<Destiny.Game.SpecialShop>)translator.GetObject(L, 2, typeof(System.Collections.Generic.List<Destiny.Game.SpecialShop>));
            } catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        [XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_RedPointTable(System.IntPtr L)
        {
            XLua.ObjectTranslator translator = XLua.ObjectTranslatorPool.Instance.Find(L);
            try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
                // The typeof and the cast both name the full generic type with its enum key; keep
                // them in step with the property's declared type, since a mismatch only shows up
                // at run time as a Lua error.
                gen_to_be_invoked.RedPointTable = (System.Collections.Generic.Dictionary<RedPointSystemType, bool>)translator.GetObject(L, 2, typeof(System.Collections.Generic.Dictionary<RedPointSystemType, bool>));
            } catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        [XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_AdventureGuideData(System.IntPtr L)
        {
            // Slot numbers follow Lua's order for a field assignment: the object is pushed first
            // and the value second.
            XLua.ObjectTranslator translator = XLua.ObjectTranslatorPool.Instance.Find(L);
            try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.AdventureGuideData = (Destiny.Game.GamerAdventureGuideData)translator.GetObject(L, 2, typeof(Destiny.Game.GamerAdventureGuideData));
            } catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        [XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_CurListAstrology(System.IntPtr L)
        {
            XLua.ObjectTranslator translator = XLua.ObjectTranslatorPool.Instance.Find(L);
            try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
                // The list is assigned as a single value; this callback does no per-element
                // conversion of its own.
                gen_to_be_invoked.CurListAstrology = (System.Collections.Generic.List<Destiny.Game.Astrology>)translator.GetObject(L, 2, typeof(System.Collections.Generic.List<Destiny.Game.Astrology>));
            } catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        [XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_RedPacketList(System.IntPtr L)
        {
            XLua.ObjectTranslator translator = XLua.ObjectTranslatorPool.Instance.Find(L);
            try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.RedPacketList = (System.Collections.Generic.List<Destiny.Game.RedPacketDisplay>)translator.GetObject(L, 2, typeof(System.Collections.Generic.List<Destiny.Game.RedPacketDisplay>));
            } catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        [XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_CuRedPacketDisplay(System.IntPtr L)
        {
            XLua.ObjectTranslator translator = XLua.ObjectTranslatorPool.Instance.Find(L);
            try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
                // The target type is a single RedPacketDisplay, unlike RedPacketList above.
                // Passing that list here fails the cast and comes back as a Lua error.
                gen_to_be_invoked.CuRedPacketDisplay = (Destiny.Game.RedPacketDisplay)translator.GetObject(L, 2, typeof(Destiny.Game.RedPacketDisplay));
            } catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        [XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_ListRMBBuyRMBRecord(System.IntPtr L)
        {
            XLua.ObjectTranslator translator = XLua.ObjectTranslatorPool.Instance.Find(L);
            try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
                // The element type RMBBuyRMBRecord must match exactly for the cast to
                // List<RMBBuyRMBRecord> to succeed.
                gen_to_be_invoked.ListRMBBuyRMBRecord = (System.Collections.Generic.List<Destiny.Game.RMBBuyRMBRecord>)translator.GetObject(L, 2, typeof(System.Collections.Generic.List<Destiny.Game.RMBBuyRMBRecord>));
            } catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        [XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_RmbBuyRmbActivity(System.IntPtr L)
        {
            XLua.ObjectTranslator translator = XLua.ObjectTranslatorPool.Instance.Find(L);
            try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
                // This target is a single RMBBuyRMBActivity object rather than a record list.
                gen_to_be_invoked.RmbBuyRmbActivity = (Destiny.Game.RMBBuyRMBActivity)translator.GetObject(L, 2, typeof(Destiny.Game.RMBBuyRMBActivity));
            } catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        [XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_RankingMatchData(System.IntPtr L)
        {
            XLua.ObjectTranslator translator = XLua.ObjectTranslatorPool.Instance.Find(L);
            try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
                // Same conversion path as the other single-object setters: GetObject with the
                // exact type, then a cast.
                gen_to_be_invoked.RankingMatchData = (Destiny.Game.RankingMatchGamerDisplay)translator.GetObject(L, 2, typeof(Destiny.Game.RankingMatchGamerDisplay));
            } catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        [XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_WantedData(System.IntPtr L)
        {
            XLua.ObjectTranslator translator = XLua.ObjectTranslatorPool.Instance.Find(L);
            try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
                // A value of another type in slot 2 ends in a cast failure that is reported to
                // Lua, and WantedData keeps its old value.
                gen_to_be_invoked.WantedData = (Destiny.Game.GamerWantedData)translator.GetObject(L, 2, typeof(Destiny.Game.GamerWantedData));
            } catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        [XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_IsIgnoreExpandMojingBag(System.IntPtr L)
        {
            XLua.ObjectTranslator translator = XLua.ObjectTranslatorPool.Instance.Find(L);
            try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
                // This relies on Lua truthiness rather than a type check: nil and false give
                // false, and every other value gives true. For example,
                // gamer.IsIgnoreExpandMojingBag = 0 stores true.
                gen_to_be_invoked.IsIgnoreExpandMojingBag = LuaAPI.lua_toboolean(L, 2);
            } catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        [XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_NextAirshipTransportTime(System.IntPtr L)
        {
            XLua.ObjectTranslator translator = XLua.ObjectTranslatorPool.Instance.Find(L);
            try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
                // Get fills a DateTime local directly. A GetObject-and-cast form would throw on a
                // null result, because a struct cannot hold null.
                System.DateTime gen_value;translator.Get(L, 2, out gen_value);
                    // The store happens only after Get returns, so if reading slot 2 throws,
                    // NextAirshipTransportTime keeps its previous value.
                    gen_to_be_invoked.NextAirshipTransportTime = gen_value;
            } catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        [XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_AirshipTranportTimes(System.IntPtr L)
        {
            XLua.ObjectTranslator translator = XLua.ObjectTranslatorPool.Instance.Find(L);
            try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
                // The value is read as a Lua integer with no type check first. A numeric string
                // such as "5" gives 5, and a value Lua cannot turn into a number reads as 0
                // instead of raising an error.
                gen_to_be_invoked.AirshipTranportTimes = LuaAPI.xlua_tointeger(L, 2);
            } catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        [XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_ShareRewardID(System.IntPtr L)
        {
            XLua.ObjectTranslator translator = XLua.ObjectTranslatorPool.Instance.Find(L);
            try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
                // This uses the same integer path as AirshipTranportTimes. Once stored, an
                // explicit 0 cannot be told apart from an unconvertible value.
                gen_to_be_invoked.ShareRewardID = LuaAPI.xlua_tointeger(L, 2);
            } catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        [XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_NextShareRewardTime(System.IntPtr L)
        {
            XLua.ObjectTranslator translator = XLua.ObjectTranslatorPool.Instance.Find(L);
            try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
                // This is the DateTime path described for NextAirshipTransportTime: an
                // out-parameter read, then a separate store.
                System.DateTime gen_value;translator.Get(L, 2, out gen_value);
                    gen_to_be_invoked.NextShareRewardTime = gen_value;
            } catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        [XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_NextChangeNameDate(System.IntPtr L)
        {
            XLua.ObjectTranslator translator = XLua.ObjectTranslatorPool.Instance.Find(L);
            try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
                // If Get throws, NextChangeNameDate is left untouched, because the assignment on
                // the next line never runs.
                System.DateTime gen_value;translator.Get(L, 2, out gen_value);
                    gen_to_be_invoked.NextChangeNameDate = gen_value;
            } catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        [XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_CurrentSpecialActivityCollectionIDList(System.IntPtr L)
        {
            XLua.ObjectTranslator translator = XLua.ObjectTranslatorPool.Instance.Find(L);
            try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
                // The result must be a List<int>. Anything GetObject returns for slot 2 that is
                // not one fails this cast.
                gen_to_be_invoked.CurrentSpecialActivityCollectionIDList = (System.Collections.Generic.List<int>)translator.GetObject(L, 2, typeof(System.Collections.Generic.List<int>));
            } catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        [XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_SpecialActivityCollectionList(System.IntPtr L)
        {
            XLua.ObjectTranslator translator = XLua.ObjectTranslatorPool.Instance.Find(L);
            try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
                // The list is cast to List<SpecialActivityCollection>; the ID list set by the
                // callback above is a separate property, and this callback does not touch it.
                gen_to_be_invoked.SpecialActivityCollectionList = (System.Collections.Generic.List<Destiny.Game.SpecialActivityCollection>)translator.GetObject(L, 2, typeof(System.Collections.Generic.List<Destiny.Game.SpecialActivityCollection>));
            } catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        [XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_WantedNPCList(System.IntPtr L)
        {
            XLua.ObjectTranslator translator = XLua.ObjectTranslatorPool.Instance.Find(L);
            try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
                // The element type is WantedRefreshData, not the GamerWantedData used by the
                // WantedData setter.
                gen_to_be_invoked.WantedNPCList = (System.Collections.Generic.List<Destiny.Game.WantedRefreshData>)translator.GetObject(L, 2, typeof(System.Collections.Generic.List<Destiny.Game.WantedRefreshData>));
            } catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        [XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_DailyActivityData(System.IntPtr L)
        {
            XLua.ObjectTranslator translator = XLua.ObjectTranslatorPool.Instance.Find(L);
            try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
                // Single-object setter: exact-type GetObject, then a cast.
                gen_to_be_invoked.DailyActivityData = (Destiny.Game.GamerDailyActivityData)translator.GetObject(L, 2, typeof(Destiny.Game.GamerDailyActivityData));
            } catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        [XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_DicCommentTable(System.IntPtr L)
        {
            XLua.ObjectTranslator translator = XLua.ObjectTranslatorPool.Instance.Find(L);
            try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
                // The value type is itself List<Comment>, so the whole nested generic type has to
                // match for the cast to succeed.
                gen_to_be_invoked.DicCommentTable = (System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<Destiny.Game.Comment>>)translator.GetObject(L, 2, typeof(System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<Destiny.Game.Comment>>));
            } catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        [XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_ListCacheComment(System.IntPtr L)
        {
            XLua.ObjectTranslator translator = XLua.ObjectTranslatorPool.Instance.Find(L);
            try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
                // The element type is Comment, the same one that appears inside the
                // DicCommentTable values, but this property holds one flat list.
                gen_to_be_invoked.ListCacheComment = (System.Collections.Generic.List<Destiny.Game.Comment>)translator.GetObject(L, 2, typeof(System.Collections.Generic.List<Destiny.Game.Comment>));
            } catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        [XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_DicGamerCommentNum(System.IntPtr L)
        {
            XLua.ObjectTranslator translator = XLua.ObjectTranslatorPool.Instance.Find(L);
            try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
                // The target is a string-keyed dictionary of ints and is replaced as one value
                // through the property.
                gen_to_be_invoked.DicGamerCommentNum = (System.Collections.Generic.Dictionary<string, int>)translator.GetObject(L, 2, typeof(System.Collections.Generic.Dictionary<string, int>));
            } catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        [XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_FollowerData(System.IntPtr L)
        {
            XLua.ObjectTranslator translator = XLua.ObjectTranslatorPool.Instance.Find(L);
            try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
                // Slot 2 must convert to GamerFollowerData; any exception from the conversion or
                // the property setter becomes a Lua error.
                gen_to_be_invoked.FollowerData = (Destiny.Game.GamerFollowerData)translator.GetObject(L, 2, typeof(Destiny.Game.GamerFollowerData));
            } catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        [XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_ServerFollowerList(System.IntPtr L)
        {
            XLua.ObjectTranslator translator = XLua.ObjectTranslatorPool.Instance.Find(L);
            try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
                // This uses the same List<int> type and conversion as
                // CurrentSpecialActivityCollectionIDList.
                gen_to_be_invoked.ServerFollowerList = (System.Collections.Generic.List<int>)translator.GetObject(L, 2, typeof(System.Collections.Generic.List<int>));
            } catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        [XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_CollectionList(System.IntPtr L)
        {
            XLua.ObjectTranslator translator = XLua.ObjectTranslatorPool.Instance.Find(L);
            try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
                // The element type is Collection; a list of another element type fails the cast.
                gen_to_be_invoked.CollectionList = (System.Collections.Generic.List<Destiny.Game.Collection>)translator.GetObject(L, 2, typeof(System.Collections.Generic.List<Destiny.Game.Collection>));
            } catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        [XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_InviteCode(System.IntPtr L)
        {
            XLua.ObjectTranslator translator = XLua.ObjectTranslatorPool.Instance.Find(L);
            try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
                // lua_tostring gives null for nil, so assigning nil clears InviteCode. A Lua
                // number is turned into its text, for example 12345 becomes "12345".
                gen_to_be_invoked.InviteCode = LuaAPI.lua_tostring(L, 2);
            } catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        [XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_InviteNumber(System.IntPtr L)
        {
            XLua.ObjectTranslator translator = XLua.ObjectTranslatorPool.Instance.Find(L);
            try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
                // This is the same unchecked integer read as the other int properties: an
                // unconvertible value stores 0.
                gen_to_be_invoked.InviteNumber = LuaAPI.xlua_tointeger(L, 2);
            } catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        [XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_CommentData(System.IntPtr L)
        {
            XLua.ObjectTranslator translator = XLua.ObjectTranslatorPool.Instance.Find(L);
            try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
                // Single-object setter: exact-type GetObject, then a cast.
                gen_to_be_invoked.CommentData = (Destiny.Game.GamerCommentData)translator.GetObject(L, 2, typeof(Destiny.Game.GamerCommentData));
            } catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        [XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_SilverLeagueData(System.IntPtr L)
        {
            XLua.ObjectTranslator translator = XLua.ObjectTranslatorPool.Instance.Find(L);
            try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
                // Same shape as the other object setters. Nothing is pushed back, so Lua does not
                // see the stored value unless it reads the property again.
                gen_to_be_invoked.SilverLeagueData = (Destiny.Game.GamerSilverLeagueData)translator.GetObject(L, 2, typeof(Destiny.Game.GamerSilverLeagueData));
            } catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
    }
}
