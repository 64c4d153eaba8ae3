/*
 * Lets Lua scripts read and write members of a LocalGamer object. Each static method here is a Lua
 * C function: a getter reads one member and pushes it onto the Lua stack, and a setter takes a
 * value from the stack and assigns it to one member. Every method takes the same path. It finds
 * the ObjectTranslator tied to the Lua state, takes the LocalGamer from stack slot 1, then moves
 * one value in one direction. Getters return 1 because they push one result and setters return 0
 * because they push none; an exception inside the try block becomes a Lua error instead of
 * escaping.
 */
using System;
using XLua;
using System.Linq.Expressions;

namespace CSObjectWrap {
    public partial class LocalGamerWrap {
		/// <summary>
		/// The attribute marks the method as a native callback, so the Lua runtime can call it on
		/// ahead-of-time compiled platforms such as IL2CPP; every method in this file carries it
		/// for that reason.
		/// </summary>
		[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
		static int _g_get_ListCacheComment(IntPtr L)
        {
			// The translator is found from the Lua state pointer before the try block, so an
			// exception thrown by this lookup is not turned into a Lua error by the catch below.
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                // Slot 1 holds the receiver, because Lua passes the object as the first argument
                // for an access like gamer.ListCacheComment. If that slot maps to an object of
                // another type, the cast throws InvalidCastException and the catch turns it into a
                // Lua error. A null result would instead throw when the member is read on the next
                // step.
                LocalGamer gen_to_push = (LocalGamer)translator.FastGetCSObj(L, 1);
                // translator.Push picks the Lua form of the value from its runtime type, so this
                // getter does no conversion of its own and works for whatever type
                // ListCacheComment has.
                translator.Push(L, gen_to_push.ListCacheComment);
            } catch(System.Exception gen_e) {
                // The message is the fixed prefix plus the exception's ToString, which includes
                // the exception type, message and stack trace. It is raised as a Lua error, so the
                // calling script sees a failure rather than a silent nil.
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            // Returning 1 tells Lua that one value, the one just pushed, is the result; for local
            // c = gamer.ListCacheComment, c receives it.
            return 1;
        }
		
		[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
		static int _g_get_DicGamerCommentNum(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                // Same receiver rule as the first getter: the Lua value in slot 1 must map to a
                // LocalGamer, or the cast fails and a Lua error is raised.
                LocalGamer gen_to_push = (LocalGamer)translator.FastGetCSObj(L, 1);
                // The member is read fresh on each Lua access and the wrapper keeps nothing
                // between calls, so two reads at different times can give different results if the
                // object changed in between.
                translator.Push(L, gen_to_push.DicGamerCommentNum);
            } catch(System.Exception gen_e) {
                // Any exception from the cast or the property read ends up here, so a getter never
                // returns a partial result to Lua.
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
		
		[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
		static int _g_get_FollowerData(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                // The receiver is fetched again for each call; nothing is shared between these
                // getters except the translator pool lookup.
                LocalGamer gen_to_push = (LocalGamer)translator.FastGetCSObj(L, 1);
                // FollowerData goes through the translator's type-based Push, like most getters in
                // this file.
                translator.Push(L, gen_to_push.FollowerData);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
		
		[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
		static int _g_get_ServerFollowerList(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LocalGamer gen_to_push = (LocalGamer)translator.FastGetCSObj(L, 1);
                // ServerFollowerList is pushed the same way, with no conversion or copying done in
                // this method.
                translator.Push(L, gen_to_push.ServerFollowerList);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
		
		[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
		static int _g_get_CollectionList(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LocalGamer gen_to_push = (LocalGamer)translator.FastGetCSObj(L, 1);
                // CollectionList is passed to the translator as it is; the way Lua sees it depends
                // only on its runtime type.
                translator.Push(L, gen_to_push.CollectionList);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
		
		[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
		static int _g_get_InviteCode(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LocalGamer gen_to_push = (LocalGamer)translator.FastGetCSObj(L, 1);
                // Unlike most getters, this one pushes with lua_pushstring rather than the
                // translator, so InviteCode reaches Lua as a plain Lua string.
                LuaDLL.Lua.lua_pushstring(L, gen_to_push.InviteCode);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            // Even though the push path differs, one value is still placed on the stack, so the
            // result count stays 1.
            return 1;
        }
		
		[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
		static int _g_get_InviteNumber(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LocalGamer gen_to_push = (LocalGamer)translator.FastGetCSObj(L, 1);
                // InviteNumber is pushed straight as a Lua integer; a member value of 12 arrives
                // in Lua as the number 12 with no translator step.
                LuaDLL.Lua.xlua_pushinteger(L, gen_to_push.InviteNumber);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
		
		[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
		static int _g_get_CommentData(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LocalGamer gen_to_push = (LocalGamer)translator.FastGetCSObj(L, 1);
                // CommentData uses the general translator Push again.
                translator.Push(L, gen_to_push.CommentData);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
		
		[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
		static int _g_get_SilverLeagueData(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LocalGamer gen_to_push = (LocalGamer)translator.FastGetCSObj(L, 1);
                // SilverLeagueData is the last getter here and follows the same pattern: one
                // member read, one value pushed, result count 1.
                translator.Push(L, gen_to_push.SilverLeagueData);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
		
        
		[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_Money(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                // In setters, slot 1 is still the receiver and slot 2 holds the assigned value;
                // for gamer.Money = 250 the stack holds gamer and then 250.
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
                // xlua_tointeger reads slot 2 as an integer and the result is assigned directly,
                // so gamer.Money = 250 stores 250 on the C# object.
                gen_to_be_invoked.Money = LuaDLL.Lua.xlua_tointeger(L, 2);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
			// Returning 0 tells Lua that nothing is pushed back; the only effect of the call is
			// the change to the C# object.
			return 0;
        }

		[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_Level(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
                // Level takes an integer from slot 2, read the same way as in the Money setter.
                gen_to_be_invoked.Level = LuaDLL.Lua.xlua_tointeger(L, 2);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
			return 0;
        }

		[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_MaxLevel(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
                // MaxLevel is set separately from Level; this setter does not compare the two
                // values or keep any order between them.
                gen_to_be_invoked.MaxLevel = LuaDLL.Lua.xlua_tointeger(L, 2);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
			return 0;
        }

		[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_Exp(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
                // Exp is stored exactly as read, with no range check in this method.
                gen_to_be_invoked.Exp = LuaDLL.Lua.xlua_tointeger(L, 2);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
			return 0;
        }

		[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_LotteryTicket(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
                // LotteryTicket is assigned from the integer read of slot 2.
                gen_to_be_invoked.LotteryTicket = LuaDLL.Lua.xlua_tointeger(L, 2);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
			return 0;
        }

		[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_Passport(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
                // GetObject is asked for System.Object as the target type, so this setter sets no
                // narrower type on the value, unlike the integer and string setters around it.
                gen_to_be_invoked.Passport = translator.GetObject(L, 2, typeof(System.Object));
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
			return 0;
        }

		[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_UserName(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
                // lua_tostring reads slot 2 as a string for UserName.
                gen_to_be_invoked.UserName = LuaDLL.Lua.lua_tostring(L, 2);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
			return 0;
        }

		[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_Token(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
                // Token is read from slot 2 as a string in the same way as UserName.
                gen_to_be_invoked.Token = LuaDLL.Lua.lua_tostring(L, 2);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
			return 0;
        }

		[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_GamerID(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
                // GamerID is read as a string from the stack here, not as an integer.
                gen_to_be_invoked.GamerID = LuaDLL.Lua.lua_tostring(L, 2);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
			return 0;
        }

		[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_GamerName(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
                // GamerName is assigned from the string read of slot 2.
                gen_to_be_invoked.GamerName = LuaDLL.Lua.lua_tostring(L, 2);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
			return 0;
        }

		[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_UniqueCode(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
                // UniqueCode is assigned as read; this method checks neither format nor length.
                gen_to_be_invoked.UniqueCode = LuaDLL.Lua.lua_tostring(L, 2);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
			return 0;
        }

		[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_Version(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
                // Version is taken from slot 2 as a string, the last of the string setters in this
                // file.
                gen_to_be_invoked.Version = LuaDLL.Lua.lua_tostring(L, 2);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
			return 0;
        }

		[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_NextSoundChatTime(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
                 // DateTime has no direct Lua form, so the translator's Get overload converts slot
                 // 2 into a local through an out parameter first. If Get throws, the next
                 // assignment never runs and NextSoundChatTime keeps its old value.
                 System.DateTime gen_value;translator.Get(L, 2, out gen_value);
				// The assignment is kept apart from the read so the member changes only after the
				// conversion has finished.
				gen_to_be_invoked.NextSoundChatTime = gen_value;
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
			return 0;
        }

		[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_CreatedTime(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
                 // CreatedTime uses the same two-step DateTime conversion as NextSoundChatTime.
                 System.DateTime gen_value;translator.Get(L, 2, out gen_value);
				gen_to_be_invoked.CreatedTime = gen_value;
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
			return 0;
        }

		[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_RMB(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
                // RMB is taken from slot 2 as an integer.
                gen_to_be_invoked.RMB = LuaDLL.Lua.xlua_tointeger(L, 2);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
			return 0;
        }

		[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_ForgeCoin(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
                // ForgeCoin is set from an integer read of slot 2.
                gen_to_be_invoked.ForgeCoin = LuaDLL.Lua.xlua_tointeger(L, 2);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
			return 0;
        }

		[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_ForgeCoinBlue(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
                // ForgeCoinBlue follows the ForgeCoin setter; each of these values is set on its
                // own with no link between them.
                gen_to_be_invoked.ForgeCoinBlue = LuaDLL.Lua.xlua_tointeger(L, 2);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
			return 0;
        }

		[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_ForgeCoinPurple(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
                // ForgeCoinPurple is the third of the separately set ForgeCoin values.
                gen_to_be_invoked.ForgeCoinPurple = LuaDLL.Lua.xlua_tointeger(L, 2);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
			return 0;
        }

		[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_Gender(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
                // Gender is assigned from an integer read of slot 2.
                gen_to_be_invoked.Gender = LuaDLL.Lua.xlua_tointeger(L, 2);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
			return 0;
        }

		[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_Energy(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
                // Energy is stored exactly as read; this method applies no cap.
                gen_to_be_invoked.Energy = LuaDLL.Lua.xlua_tointeger(L, 2);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
			return 0;
        }

		[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_Avatar(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
                // Avatar takes the integer from slot 2.
                gen_to_be_invoked.Avatar = LuaDLL.Lua.xlua_tointeger(L, 2);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
			return 0;
        }

		[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_AvatarAura(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
                // AvatarAura is set apart from Avatar and does not depend on it here.
                gen_to_be_invoked.AvatarAura = LuaDLL.Lua.xlua_tointeger(L, 2);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
			return 0;
        }

		[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_ZoneID(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
                // ZoneID is assigned from an integer read of slot 2.
                gen_to_be_invoked.ZoneID = LuaDLL.Lua.xlua_tointeger(L, 2);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
			return 0;
        }

		[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_ChapterOrder(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
                // ChapterOrder is stored as read, in the same way as the other integer members.
                gen_to_be_invoked.ChapterOrder = LuaDLL.Lua.xlua_tointeger(L, 2);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
			return 0;
        }

		[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_TechCoin(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
                // TechCoin takes an integer from slot 2.
                gen_to_be_invoked.TechCoin = LuaDLL.Lua.xlua_tointeger(L, 2);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
			return 0;
        }

		[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_PvPToken(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
                // PvPToken is read as an integer, unlike Token above, which is read as a string.
                gen_to_be_invoked.PvPToken = LuaDLL.Lua.xlua_tointeger(L, 2);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
			return 0;
        }

		[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_GuildCoin(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
                // GuildCoin is assigned from the integer read of slot 2.
                gen_to_be_invoked.GuildCoin = LuaDLL.Lua.xlua_tointeger(L, 2);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
			return 0;
        }

		[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_StoneCoin(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
                // StoneCoin follows the same integer path.
                gen_to_be_invoked.StoneCoin = LuaDLL.Lua.xlua_tointeger(L, 2);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
			return 0;
        }

		[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_VoidTestCoin(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
                // VoidTestCoin is set like every other integer setter in this file.
                gen_to_be_invoked.VoidTestCoin = LuaDLL.Lua.xlua_tointeger(L, 2);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
			return 0;
        }

		[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_ReputationCoin(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
                // ReputationCoin takes its integer value from slot 2.
                gen_to_be_invoked.ReputationCoin = LuaDLL.Lua.xlua_tointeger(L, 2);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
			return 0;
        }

		[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_ArenaTotalWin(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
                // ArenaTotalWin is written directly; this setter does not keep it in step with
                // ArenaTotalLose.
                gen_to_be_invoked.ArenaTotalWin = LuaDLL.Lua.xlua_tointeger(L, 2);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
			return 0;
        }

		[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_ArenaTotalLose(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
                // ArenaTotalLose is stored on its own, with no check against ArenaTotalWin.
                gen_to_be_invoked.ArenaTotalLose = LuaDLL.Lua.xlua_tointeger(L, 2);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
			return 0;
        }

		[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_ArenaBestWinStreak(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
                // ArenaBestWinStreak is assigned as read, so a lower value than the current one
                // still replaces it.
                gen_to_be_invoked.ArenaBestWinStreak = LuaDLL.Lua.xlua_tointeger(L, 2);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
			return 0;
        }

		[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_ArenaBestRank(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
                // ArenaBestRank is overwritten by the integer from slot 2, with no best-value
                // comparison made here.
                gen_to_be_invoked.ArenaBestRank = LuaDLL.Lua.xlua_tointeger(L, 2);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
			return 0;
        }

		[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_ArenaBestKingsRank(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
                // ArenaBestKingsRank is also overwritten directly, just as ArenaBestRank is.
                gen_to_be_invoked.ArenaBestKingsRank = LuaDLL.Lua.xlua_tointeger(L, 2);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
			return 0;
        }

		[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_TotalOnlineTime(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
                // TotalOnlineTime is taken from slot 2 as an integer.
                gen_to_be_invoked.TotalOnlineTime = LuaDLL.Lua.xlua_tointeger(L, 2);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
			return 0;
        }

		[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_UsedRMB(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
                // UsedRMB is read as an integer, while UsedMoney in the next setter is read as a
                // floating-point number.
                gen_to_be_invoked.UsedRMB = LuaDLL.Lua.xlua_tointeger(L, 2);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
			return 0;
        }

		[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_UsedMoney(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
                // lua_tonumber reads slot 2 as a floating-point number rather than an integer, so
                // gamer.UsedMoney = 12.5 passes 12.5 to the member.
                gen_to_be_invoked.UsedMoney = LuaDLL.Lua.lua_tonumber(L, 2);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
			return 0;
        }

		[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_TodayOnlineTime(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
                // TodayOnlineTime takes an integer from slot 2.
                gen_to_be_invoked.TodayOnlineTime = LuaDLL.Lua.xlua_tointeger(L, 2);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
			return 0;
        }

		[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_RewardOnlineTime(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
                // RewardOnlineTime is set apart from TodayOnlineTime and TotalOnlineTime; this
                // setter does not keep the three in step.
                gen_to_be_invoked.RewardOnlineTime = LuaDLL.Lua.xlua_tointeger(L, 2);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
			return 0;
        }

		[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_DailyRenewTime(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
                 // DailyRenewTime uses the same out-parameter DateTime conversion as
                 // NextSoundChatTime and CreatedTime.
                 System.DateTime gen_value;translator.Get(L, 2, out gen_value);
				gen_to_be_invoked.DailyRenewTime = gen_value;
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
			return 0;
        }

		[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_LastRenewTime(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
                 // LastRenewTime is converted and assigned the same way, and is not compared with
                 // DailyRenewTime.
                 System.DateTime gen_value;translator.Get(L, 2, out gen_value);
				gen_to_be_invoked.LastRenewTime = gen_value;
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
			return 0;
        }

		[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_TotalOmnesFragment(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LocalGamer gen_to_be_invoked = (LocalGamer)translator.FastGetCSObj(L, 1);
                // TotalOmnesFragment is the last setter and takes an integer from slot 2 like the
                // others.
                gen_to_be_invoked.TotalOmnesFragment = LuaDLL.Lua.xlua_tointeger(L, 2);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
			// As with every setter, nothing is returned to Lua, so the assignment expression in
			// the script yields no value.
			return 0;
        }
	}
}
