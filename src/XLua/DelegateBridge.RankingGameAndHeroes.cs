/*
 * Calls into Lua from C# through one referenced Lua function. Each public method is a typed entry
 * point: it pushes its arguments onto the shared Lua stack, invokes the function held in
 * luaReference as a protected call, and converts the single result, if there is one, back into a
 * C# value. Every method uses the same stack sequence: take the environment lock, push the error
 * handler, push the function and its arguments, call, then reset the stack to the height it had on
 * entry. Methods are named after their return type, so overloads differ only by parameter list.
 * Errors raised in Lua reach the caller through luaEnv.ThrowExceptionFromError.
 */
namespace XLua
{
    using System;
	using System.Collections.Generic;
	
	using LuaAPI = XLua.LuaDLL.Lua;
	using RealStatePtr = System.IntPtr;
    
    public partial class DelegateBridge : DelegateBridgeBase
    {
		/// <summary>
		/// Forwards a receiver, a second object and three integers to the Lua function and discards
		/// whatever it returns. Objects go through the translator, while integers are pushed
		/// directly as Lua integers.
		/// </summary>
		public void SystemVoid(object self,object ctr,int group,int winTimes,int times)
		{
			// The whole exchange runs under the environment lock because every method here shares
			// the one Lua state luaEnv.L. Pushes from two threads interleaving on that stack would
			// scramble argument positions.
			lock (luaEnv.luaEnvLock)
            {
				RealStatePtr L = luaEnv.L;
				// Pushes the registered error handler and returns its stack index, and every later
				// index in the method is relative to it. Example: with three values already on the
				// stack, the handler lands at 4, so errFunc is 4 and the height on entry is
				// errFunc - 1 = 3.
				int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
				ObjectTranslator translator = luaEnv.translator;
				// Pushes the Lua function stored under luaReference. It must sit directly above
				// the handler and below the arguments, because lua_pcall finds the function just
				// beneath the arguments it is told to take.
				LuaAPI.lua_getref(L, luaReference);
				// Argument order on the stack is the order the Lua function receives its
				// parameters: self first, then ctr, then group, winTimes and times.
				translator.PushAny(L, self);
				translator.PushAny(L, ctr);
				LuaAPI.xlua_pushinteger(L, group);
				LuaAPI.xlua_pushinteger(L, winTimes);
				LuaAPI.xlua_pushinteger(L, times);
				
				// Calls with 5 arguments and 0 expected results. The argument count must equal the
				// number of values pushed above, or the function would miss parameters or take the
				// handler's neighbours as arguments. Passing errFunc lets Lua run the handler on
				// failure before the stack unwinds.
				int __gen_error = LuaAPI.lua_pcall(L, 5, 0, errFunc);
				// A non-zero status means the Lua call failed. The pre-call height errFunc - 1 is
				// handed over so the error path works relative to the stack as it stood before
				// this method pushed anything.
				if (__gen_error != 0) luaEnv.ThrowExceptionFromError(errFunc - 1);
				
				// Drops the handler and anything above it, returning the stack to its height on
				// entry. Without this each call would leave a slot behind and the stack would grow
				// with every use.
				LuaAPI.lua_settop(L, errFunc - 1);
			}
		}
		
		/// <summary>
		/// Same void pattern with seven arguments: the receiver followed by six integers, pushed in
		/// parameter order. Adding or removing a parameter also means changing the 7 passed to
		/// lua_pcall.
		/// </summary>
		public void SystemVoid(object self,int group,int score,int win,int lose,int dailyWin,int weeklyPoint)
		{
			lock (luaEnv.luaEnvLock)
            {
				RealStatePtr L = luaEnv.L;
				int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
				ObjectTranslator translator = luaEnv.translator;
				LuaAPI.lua_getref(L, luaReference);
				translator.PushAny(L, self);
				LuaAPI.xlua_pushinteger(L, group);
				LuaAPI.xlua_pushinteger(L, score);
				LuaAPI.xlua_pushinteger(L, win);
				LuaAPI.xlua_pushinteger(L, lose);
				LuaAPI.xlua_pushinteger(L, dailyWin);
				LuaAPI.xlua_pushinteger(L, weeklyPoint);
				
				int __gen_error = LuaAPI.lua_pcall(L, 7, 0, errFunc);
				if (__gen_error != 0) luaEnv.ThrowExceptionFromError(errFunc - 1);
				
				LuaAPI.lua_settop(L, errFunc - 1);
			}
		}
		
		/// <summary>
		/// Calls the Lua function with only the receiver and expects exactly one result, read back
		/// as a FormationGodContent.
		/// </summary>
		public FormationGodContent FormationGodContent(object self)
		{
			lock (luaEnv.luaEnvLock)
            {
				RealStatePtr L = luaEnv.L;
				int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
				ObjectTranslator translator = luaEnv.translator;
				LuaAPI.lua_getref(L, luaReference);
				translator.PushAny(L, self);
				
				// One argument in, one result out. Standard Lua adjusts results to the requested
				// count, so a Lua function that returns nothing still leaves nil in the result
				// slot, and extra results are dropped.
				int __gen_error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
				if (__gen_error != 0) luaEnv.ThrowExceptionFromError(errFunc - 1);
				
				// After the call the function and its argument are replaced by the result, which
				// therefore sits at errFunc + 1, the slot the function held. Example: errFunc 4,
				// function at 5, argument at 6, and after the call the result is at 5. The cast
				// throws if the converted object is of some other type.
				FormationGodContent __gen_ret = (FormationGodContent)translator.GetObject(L, errFunc + 1, typeof(FormationGodContent));
				// The result is read into a local before the reset because lua_settop discards the
				// slot it lives in.
				LuaAPI.lua_settop(L, errFunc - 1);
				return __gen_ret;
			}
		}
		
		/// <summary>
		/// Same one-argument, one-result pattern as the FormationGodContent method, converting the
		/// result to RankingGameInfoContent.
		/// </summary>
		public RankingGameInfoContent RankingGameInfoContent(object self)
		{
			lock (luaEnv.luaEnvLock)
            {
				RealStatePtr L = luaEnv.L;
				int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
				ObjectTranslator translator = luaEnv.translator;
				LuaAPI.lua_getref(L, luaReference);
				translator.PushAny(L, self);
				
				int __gen_error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
				if (__gen_error != 0) luaEnv.ThrowExceptionFromError(errFunc - 1);
				
				RankingGameInfoContent __gen_ret = (RankingGameInfoContent)translator.GetObject(L, errFunc + 1, typeof(RankingGameInfoContent));
				LuaAPI.lua_settop(L, errFunc - 1);
				return __gen_ret;
			}
		}
		
		/// <summary>
		/// Receiver in, one result out, converted through the translator to RankingGameShopContent.
		/// </summary>
		public RankingGameShopContent RankingGameShopContent(object self)
		{
			lock (luaEnv.luaEnvLock)
            {
				RealStatePtr L = luaEnv.L;
				int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
				ObjectTranslator translator = luaEnv.translator;
				LuaAPI.lua_getref(L, luaReference);
				translator.PushAny(L, self);
				
				int __gen_error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
				if (__gen_error != 0) luaEnv.ThrowExceptionFromError(errFunc - 1);
				
				RankingGameShopContent __gen_ret = (RankingGameShopContent)translator.GetObject(L, errFunc + 1, typeof(RankingGameShopContent));
				LuaAPI.lua_settop(L, errFunc - 1);
				return __gen_ret;
			}
		}
		
		/// <summary>
		/// Receiver in, one result out, converted to RankingGameReward. The result index errFunc +
		/// 1 holds only because exactly one argument and one function were pushed above the
		/// handler.
		/// </summary>
		public RankingGameReward RankingGameReward(object self)
		{
			lock (luaEnv.luaEnvLock)
            {
				RealStatePtr L = luaEnv.L;
				int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
				ObjectTranslator translator = luaEnv.translator;
				LuaAPI.lua_getref(L, luaReference);
				translator.PushAny(L, self);
				
				int __gen_error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
				if (__gen_error != 0) luaEnv.ThrowExceptionFromError(errFunc - 1);
				
				RankingGameReward __gen_ret = (RankingGameReward)translator.GetObject(L, errFunc + 1, typeof(RankingGameReward));
				LuaAPI.lua_settop(L, errFunc - 1);
				return __gen_ret;
			}
		}
		
		/// <summary>
		/// Receiver in, result converted to RankingGameHeroWeak, following the same stack sequence
		/// as the other single-argument methods.
		/// </summary>
		public RankingGameHeroWeak RankingGameHeroWeak(object self)
		{
			lock (luaEnv.luaEnvLock)
            {
				RealStatePtr L = luaEnv.L;
				int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
				ObjectTranslator translator = luaEnv.translator;
				LuaAPI.lua_getref(L, luaReference);
				translator.PushAny(L, self);
				
				int __gen_error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
				if (__gen_error != 0) luaEnv.ThrowExceptionFromError(errFunc - 1);
				
				RankingGameHeroWeak __gen_ret = (RankingGameHeroWeak)translator.GetObject(L, errFunc + 1, typeof(RankingGameHeroWeak));
				LuaAPI.lua_settop(L, errFunc - 1);
				return __gen_ret;
			}
		}
		
		/// <summary>
		/// Receiver in, result converted to a UnityEngine.GameObject through the translator's
		/// object lookup.
		/// </summary>
		public UnityEngine.GameObject UnityEngineGameObject(object self)
		{
			lock (luaEnv.luaEnvLock)
            {
				RealStatePtr L = luaEnv.L;
				int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
				ObjectTranslator translator = luaEnv.translator;
				LuaAPI.lua_getref(L, luaReference);
				translator.PushAny(L, self);
				
				int __gen_error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
				if (__gen_error != 0) luaEnv.ThrowExceptionFromError(errFunc - 1);
				
				UnityEngine.GameObject __gen_ret = (UnityEngine.GameObject)translator.GetObject(L, errFunc + 1, typeof(UnityEngine.GameObject));
				LuaAPI.lua_settop(L, errFunc - 1);
				return __gen_ret;
			}
		}
		
		/// <summary>
		/// Passes one integer and reads the single result as a Lua truth value. Under standard Lua
		/// rules only nil and false count as false, so a Lua function returning 0 yields true here.
		/// No translator is needed because both values cross as primitives.
		/// </summary>
		public bool SystemBoolean(int a)
		{
			lock (luaEnv.luaEnvLock)
            {
				RealStatePtr L = luaEnv.L;
				int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
				LuaAPI.lua_getref(L, luaReference);
				LuaAPI.xlua_pushinteger(L, a);
				
				int __gen_error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
				if (__gen_error != 0) luaEnv.ThrowExceptionFromError(errFunc - 1);
				
				// Because the result count was fixed at 1, a Lua function that returns nothing
				// gives nil here, which reads as false.
				bool __gen_ret = LuaAPI.lua_toboolean(L, errFunc + 1);
				LuaAPI.lua_settop(L, errFunc - 1);
				return __gen_ret;
			}
		}
		
		/// <summary>
		/// Passes group, currentScore and opponentScore as integers and reads one integer back.
		/// Each value crosses as a primitive, so this overload never touches the translator.
		/// </summary>
		public int SystemInt32(int group,int currentScore,int opponentScore)
		{
			lock (luaEnv.luaEnvLock)
            {
				RealStatePtr L = luaEnv.L;
				int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
				LuaAPI.lua_getref(L, luaReference);
				LuaAPI.xlua_pushinteger(L, group);
				LuaAPI.xlua_pushinteger(L, currentScore);
				LuaAPI.xlua_pushinteger(L, opponentScore);
				
				// Three arguments and one result. The result lands at errFunc + 1, where the
				// function was.
				int __gen_error = LuaAPI.lua_pcall(L, 3, 1, errFunc);
				if (__gen_error != 0) luaEnv.ThrowExceptionFromError(errFunc - 1);
				
				int __gen_ret = LuaAPI.xlua_tointeger(L, errFunc + 1);
				LuaAPI.lua_settop(L, errFunc - 1);
				return __gen_ret;
			}
		}
		
		/// <summary>
		/// Same as the three-integer overload plus a trailing boolean, pushed with lua_pushboolean.
		/// The argument count rises to 4 to match.
		/// </summary>
		public int SystemInt32(int group,int currentScore,int opponentScore,bool isDraw)
		{
			lock (luaEnv.luaEnvLock)
            {
				RealStatePtr L = luaEnv.L;
				int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
				LuaAPI.lua_getref(L, luaReference);
				LuaAPI.xlua_pushinteger(L, group);
				LuaAPI.xlua_pushinteger(L, currentScore);
				LuaAPI.xlua_pushinteger(L, opponentScore);
				LuaAPI.lua_pushboolean(L, isDraw);
				
				int __gen_error = LuaAPI.lua_pcall(L, 4, 1, errFunc);
				if (__gen_error != 0) luaEnv.ThrowExceptionFromError(errFunc - 1);
				
				int __gen_ret = LuaAPI.xlua_tointeger(L, errFunc + 1);
				LuaAPI.lua_settop(L, errFunc - 1);
				return __gen_ret;
			}
		}
		
		/// <summary>
		/// Two integers, group and currentWeeklyPoint, go in and one integer comes back.
		/// </summary>
		public int SystemInt32(int group,int currentWeeklyPoint)
		{
			lock (luaEnv.luaEnvLock)
            {
				RealStatePtr L = luaEnv.L;
				int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
				LuaAPI.lua_getref(L, luaReference);
				LuaAPI.xlua_pushinteger(L, group);
				LuaAPI.xlua_pushinteger(L, currentWeeklyPoint);
				
				int __gen_error = LuaAPI.lua_pcall(L, 2, 1, errFunc);
				if (__gen_error != 0) luaEnv.ThrowExceptionFromError(errFunc - 1);
				
				int __gen_ret = LuaAPI.xlua_tointeger(L, errFunc + 1);
				LuaAPI.lua_settop(L, errFunc - 1);
				return __gen_ret;
			}
		}
		
		/// <summary>
		/// The two-integer overload plus a boolean. The count of 3 in lua_pcall covers both
		/// integers and the flag.
		/// </summary>
		public int SystemInt32(int group,int currentWeeklyPoint,bool isDraw)
		{
			lock (luaEnv.luaEnvLock)
            {
				RealStatePtr L = luaEnv.L;
				int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
				LuaAPI.lua_getref(L, luaReference);
				LuaAPI.xlua_pushinteger(L, group);
				LuaAPI.xlua_pushinteger(L, currentWeeklyPoint);
				LuaAPI.lua_pushboolean(L, isDraw);
				
				int __gen_error = LuaAPI.lua_pcall(L, 3, 1, errFunc);
				if (__gen_error != 0) luaEnv.ThrowExceptionFromError(errFunc - 1);
				
				int __gen_ret = LuaAPI.xlua_tointeger(L, errFunc + 1);
				LuaAPI.lua_settop(L, errFunc - 1);
				return __gen_ret;
			}
		}
		
		/// <summary>
		/// Calls the Lua function with no arguments, so the count is 0 and the function sits alone
		/// above the handler. The single result is converted to a list of TimeDurationSpan through
		/// the translator.
		/// </summary>
		public System.Collections.Generic.List<Destiny.Game.TimeDurationSpan> SystemCollectionsGenericList_1DestinyGameTimeDurationSpan()
		{
			lock (luaEnv.luaEnvLock)
            {
				RealStatePtr L = luaEnv.L;
				int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
				ObjectTranslator translator = luaEnv.translator;
				LuaAPI.lua_getref(L, luaReference);
				
				int __gen_error = LuaAPI.lua_pcall(L, 0, 1, errFunc);
				if (__gen_error != 0) luaEnv.ThrowExceptionFromError(errFunc - 1);
				
				System.Collections.Generic.List<Destiny.Game.TimeDurationSpan> __gen_ret = (System.Collections.Generic.List<Destiny.Game.TimeDurationSpan>)translator.GetObject(L, errFunc + 1, typeof(System.Collections.Generic.List<Destiny.Game.TimeDurationSpan>));
				LuaAPI.lua_settop(L, errFunc - 1);
				return __gen_ret;
			}
		}
		
		/// <summary>
		/// Passes a hero list object and an integer tag, returning a list of Hero. The list goes
		/// through PushAny, so its runtime type decides how it is represented in Lua.
		/// </summary>
		public System.Collections.Generic.List<Destiny.Game.Hero> SystemCollectionsGenericList_1DestinyGameHero(object heroList,int tag)
		{
			lock (luaEnv.luaEnvLock)
            {
				RealStatePtr L = luaEnv.L;
				int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
				ObjectTranslator translator = luaEnv.translator;
				LuaAPI.lua_getref(L, luaReference);
				translator.PushAny(L, heroList);
				LuaAPI.xlua_pushinteger(L, tag);
				
				int __gen_error = LuaAPI.lua_pcall(L, 2, 1, errFunc);
				if (__gen_error != 0) luaEnv.ThrowExceptionFromError(errFunc - 1);
				
				System.Collections.Generic.List<Destiny.Game.Hero> __gen_ret = (System.Collections.Generic.List<Destiny.Game.Hero>)translator.GetObject(L, errFunc + 1, typeof(System.Collections.Generic.List<Destiny.Game.Hero>));
				LuaAPI.lua_settop(L, errFunc - 1);
				return __gen_ret;
			}
		}
		
		/// <summary>
		/// Same inputs as the Hero overload with the integer tag, but the result is converted to a
		/// list of HeroSource.
		/// </summary>
		public System.Collections.Generic.List<Destiny.Game.HeroSource> SystemCollectionsGenericList_1DestinyGameHeroSource(object heroList,int tag)
		{
			lock (luaEnv.luaEnvLock)
            {
				RealStatePtr L = luaEnv.L;
				int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
				ObjectTranslator translator = luaEnv.translator;
				LuaAPI.lua_getref(L, luaReference);
				translator.PushAny(L, heroList);
				LuaAPI.xlua_pushinteger(L, tag);
				
				int __gen_error = LuaAPI.lua_pcall(L, 2, 1, errFunc);
				if (__gen_error != 0) luaEnv.ThrowExceptionFromError(errFunc - 1);
				
				System.Collections.Generic.List<Destiny.Game.HeroSource> __gen_ret = (System.Collections.Generic.List<Destiny.Game.HeroSource>)translator.GetObject(L, errFunc + 1, typeof(System.Collections.Generic.List<Destiny.Game.HeroSource>));
				LuaAPI.lua_settop(L, errFunc - 1);
				return __gen_ret;
			}
		}
		
		/// <summary>
		/// Differs from the previous overload only in its second argument: a boolean canGet is
		/// pushed instead of an integer tag. Overload resolution in C# picks between the two by
		/// that argument's type.
		/// </summary>
		public System.Collections.Generic.List<Destiny.Game.HeroSource> SystemCollectionsGenericList_1DestinyGameHeroSource(object heroList,bool canGet)
		{
			lock (luaEnv.luaEnvLock)
            {
				RealStatePtr L = luaEnv.L;
				int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
				ObjectTranslator translator = luaEnv.translator;
				LuaAPI.lua_getref(L, luaReference);
				translator.PushAny(L, heroList);
				LuaAPI.lua_pushboolean(L, canGet);
				
				int __gen_error = LuaAPI.lua_pcall(L, 2, 1, errFunc);
				if (__gen_error != 0) luaEnv.ThrowExceptionFromError(errFunc - 1);
				
				System.Collections.Generic.List<Destiny.Game.HeroSource> __gen_ret = (System.Collections.Generic.List<Destiny.Game.HeroSource>)translator.GetObject(L, errFunc + 1, typeof(System.Collections.Generic.List<Destiny.Game.HeroSource>));
				LuaAPI.lua_settop(L, errFunc - 1);
				return __gen_ret;
			}
		}
		
		/// <summary>
		/// Pushes the equipment list and an EquipPosition value, and returns a single Equip.
		/// </summary>
		public Destiny.Game.Equip DestinyGameEquip(object equipList,Destiny.Game.EquipPosition pos)
		{
			lock (luaEnv.luaEnvLock)
            {
				RealStatePtr L = luaEnv.L;
				int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
				ObjectTranslator translator = luaEnv.translator;
				LuaAPI.lua_getref(L, luaReference);
				translator.PushAny(L, equipList);
				// The position goes through the translator's typed Push rather than PushAny or an
				// integer push, so Lua receives it in whatever form the translator uses for
				// EquipPosition.
				translator.Push(L, pos);
				
				int __gen_error = LuaAPI.lua_pcall(L, 2, 1, errFunc);
				if (__gen_error != 0) luaEnv.ThrowExceptionFromError(errFunc - 1);
				
				Destiny.Game.Equip __gen_ret = (Destiny.Game.Equip)translator.GetObject(L, errFunc + 1, typeof(Destiny.Game.Equip));
				LuaAPI.lua_settop(L, errFunc - 1);
				return __gen_ret;
			}
		}
		
		/// <summary>
		/// Passes two objects, source then itemList, and reads one integer result.
		/// </summary>
		public int SystemInt32(object source,object itemList)
		{
			lock (luaEnv.luaEnvLock)
            {
				RealStatePtr L = luaEnv.L;
				int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
				ObjectTranslator translator = luaEnv.translator;
				LuaAPI.lua_getref(L, luaReference);
				translator.PushAny(L, source);
				translator.PushAny(L, itemList);
				
				int __gen_error = LuaAPI.lua_pcall(L, 2, 1, errFunc);
				if (__gen_error != 0) luaEnv.ThrowExceptionFromError(errFunc - 1);
				
				int __gen_ret = LuaAPI.xlua_tointeger(L, errFunc + 1);
				LuaAPI.lua_settop(L, errFunc - 1);
				return __gen_ret;
			}
		}
		
		/// <summary>
		/// One-argument Hero list overload. The hero list is pushed alone and the result is
		/// converted back to a list of Hero.
		/// </summary>
		public System.Collections.Generic.List<Destiny.Game.Hero> SystemCollectionsGenericList_1DestinyGameHero(object heroList)
		{
			lock (luaEnv.luaEnvLock)
            {
				RealStatePtr L = luaEnv.L;
				int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
				ObjectTranslator translator = luaEnv.translator;
				LuaAPI.lua_getref(L, luaReference);
				translator.PushAny(L, heroList);
				
				int __gen_error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
				if (__gen_error != 0) luaEnv.ThrowExceptionFromError(errFunc - 1);
				
				System.Collections.Generic.List<Destiny.Game.Hero> __gen_ret = (System.Collections.Generic.List<Destiny.Game.Hero>)translator.GetObject(L, errFunc + 1, typeof(System.Collections.Generic.List<Destiny.Game.Hero>));
				LuaAPI.lua_settop(L, errFunc - 1);
				return __gen_ret;
			}
		}
		
		/// <summary>
		/// Passes a hero list and converts the result to a list of Hero_UI.
		/// </summary>
		public System.Collections.Generic.List<Destiny.Game.Hero_UI> SystemCollectionsGenericList_1DestinyGameHero_UI(object heroList)
		{
			lock (luaEnv.luaEnvLock)
            {
				RealStatePtr L = luaEnv.L;
				int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
				ObjectTranslator translator = luaEnv.translator;
				LuaAPI.lua_getref(L, luaReference);
				translator.PushAny(L, heroList);
				
				int __gen_error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
				if (__gen_error != 0) luaEnv.ThrowExceptionFromError(errFunc - 1);
				
				System.Collections.Generic.List<Destiny.Game.Hero_UI> __gen_ret = (System.Collections.Generic.List<Destiny.Game.Hero_UI>)translator.GetObject(L, errFunc + 1, typeof(System.Collections.Generic.List<Destiny.Game.Hero_UI>));
				LuaAPI.lua_settop(L, errFunc - 1);
				return __gen_ret;
			}
		}
		
		/// <summary>
		/// Hero_UI overload that adds a HeroUIType, pushed with the typed Push after the list. The
		/// argument count of 2 covers both values.
		/// </summary>
		public System.Collections.Generic.List<Destiny.Game.Hero_UI> SystemCollectionsGenericList_1DestinyGameHero_UI(object heroList,Destiny.Game.HeroUIType type)
		{
			lock (luaEnv.luaEnvLock)
            {
				RealStatePtr L = luaEnv.L;
				int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
				ObjectTranslator translator = luaEnv.translator;
				LuaAPI.lua_getref(L, luaReference);
				translator.PushAny(L, heroList);
				translator.Push(L, type);
				
				int __gen_error = LuaAPI.lua_pcall(L, 2, 1, errFunc);
				if (__gen_error != 0) luaEnv.ThrowExceptionFromError(errFunc - 1);
				
				System.Collections.Generic.List<Destiny.Game.Hero_UI> __gen_ret = (System.Collections.Generic.List<Destiny.Game.Hero_UI>)translator.GetObject(L, errFunc + 1, typeof(System.Collections.Generic.List<Destiny.Game.Hero_UI>));
				LuaAPI.lua_settop(L, errFunc - 1);
				return __gen_ret;
			}
		}
		
		/// <summary>
		/// Passes one hero object and converts the result to a list of AttributeValue.
		/// </summary>
		public System.Collections.Generic.List<Destiny.Game.AttributeValue> SystemCollectionsGenericList_1DestinyGameAttributeValue(object hero)
		{
			lock (luaEnv.luaEnvLock)
            {
				RealStatePtr L = luaEnv.L;
				int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
				ObjectTranslator translator = luaEnv.translator;
				LuaAPI.lua_getref(L, luaReference);
				translator.PushAny(L, hero);
				
				int __gen_error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
				if (__gen_error != 0) luaEnv.ThrowExceptionFromError(errFunc - 1);
				
				System.Collections.Generic.List<Destiny.Game.AttributeValue> __gen_ret = (System.Collections.Generic.List<Destiny.Game.AttributeValue>)translator.GetObject(L, errFunc + 1, typeof(System.Collections.Generic.List<Destiny.Game.AttributeValue>));
				LuaAPI.lua_settop(L, errFunc - 1);
				return __gen_ret;
			}
		}
		
		/// <summary>
		/// Pushes foodList first and hero second, so the Lua function receives them in that order.
		/// The result is converted to a list of FoodItem_UI.
		/// </summary>
		public System.Collections.Generic.List<Destiny.Game.FoodItem_UI> SystemCollectionsGenericList_1DestinyGameFoodItem_UI(object foodList,object hero)
		{
			lock (luaEnv.luaEnvLock)
            {
				RealStatePtr L = luaEnv.L;
				int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
				ObjectTranslator translator = luaEnv.translator;
				LuaAPI.lua_getref(L, luaReference);
				translator.PushAny(L, foodList);
				translator.PushAny(L, hero);
				
				int __gen_error = LuaAPI.lua_pcall(L, 2, 1, errFunc);
				if (__gen_error != 0) luaEnv.ThrowExceptionFromError(errFunc - 1);
				
				System.Collections.Generic.List<Destiny.Game.FoodItem_UI> __gen_ret = (System.Collections.Generic.List<Destiny.Game.FoodItem_UI>)translator.GetObject(L, errFunc + 1, typeof(System.Collections.Generic.List<Destiny.Game.FoodItem_UI>));
				LuaAPI.lua_settop(L, errFunc - 1);
				return __gen_ret;
			}
		}
		
		/// <summary>
		/// Passes a hero list and converts the single result to a list of FormationHero_UI.
		/// </summary>
		public System.Collections.Generic.List<Destiny.Game.FormationHero_UI> SystemCollectionsGenericList_1DestinyGameFormationHero_UI(object heroList)
		{
			lock (luaEnv.luaEnvLock)
            {
				RealStatePtr L = luaEnv.L;
				int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
				ObjectTranslator translator = luaEnv.translator;
				LuaAPI.lua_getref(L, luaReference);
				translator.PushAny(L, heroList);
				
				int __gen_error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
				if (__gen_error != 0) luaEnv.ThrowExceptionFromError(errFunc - 1);
				
				System.Collections.Generic.List<Destiny.Game.FormationHero_UI> __gen_ret = (System.Collections.Generic.List<Destiny.Game.FormationHero_UI>)translator.GetObject(L, errFunc + 1, typeof(System.Collections.Generic.List<Destiny.Game.FormationHero_UI>));
				LuaAPI.lua_settop(L, errFunc - 1);
				return __gen_ret;
			}
		}
		
		/// <summary>
		/// Pushes a Rarity value with the typed Push and reads the result with lua_tostring.
		/// </summary>
		public string SystemString(Rarity rarity)
		{
			lock (luaEnv.luaEnvLock)
            {
				RealStatePtr L = luaEnv.L;
				int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
				ObjectTranslator translator = luaEnv.translator;
				LuaAPI.lua_getref(L, luaReference);
				translator.Push(L, rarity);
				
				int __gen_error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
				if (__gen_error != 0) luaEnv.ThrowExceptionFromError(errFunc - 1);
				
				// The string is read before lua_settop, which removes the result slot from the
				// stack.
				string __gen_ret = LuaAPI.lua_tostring(L, errFunc + 1);
				LuaAPI.lua_settop(L, errFunc - 1);
				return __gen_ret;
			}
		}
		
		/// <summary>
		/// Calls the Lua function with no arguments and reads one string result. No translator is
		/// fetched because nothing needs conversion beyond a string.
		/// </summary>
		public string SystemString()
		{
			lock (luaEnv.luaEnvLock)
            {
				RealStatePtr L = luaEnv.L;
				int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
				LuaAPI.lua_getref(L, luaReference);
				
				int __gen_error = LuaAPI.lua_pcall(L, 0, 1, errFunc);
				if (__gen_error != 0) luaEnv.ThrowExceptionFromError(errFunc - 1);
				
				string __gen_ret = LuaAPI.lua_tostring(L, errFunc + 1);
				LuaAPI.lua_settop(L, errFunc - 1);
				return __gen_ret;
			}
		}
		
		/// <summary>
		/// Passes three objects, sp, icon and defaultIcon, in that order, and reads the result as a
		/// Lua truth value, so only nil or false give false.
		/// </summary>
		public bool SystemBoolean(object sp,object icon,object defaultIcon)
		{
			lock (luaEnv.luaEnvLock)
            {
				RealStatePtr L = luaEnv.L;
				int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
				ObjectTranslator translator = luaEnv.translator;
				LuaAPI.lua_getref(L, luaReference);
				translator.PushAny(L, sp);
				translator.PushAny(L, icon);
				translator.PushAny(L, defaultIcon);
				
				int __gen_error = LuaAPI.lua_pcall(L, 3, 1, errFunc);
				if (__gen_error != 0) luaEnv.ThrowExceptionFromError(errFunc - 1);
				
				bool __gen_ret = LuaAPI.lua_toboolean(L, errFunc + 1);
				LuaAPI.lua_settop(L, errFunc - 1);
				return __gen_ret;
			}
		}
		
		/// <summary>
		/// Passes a hero ID as an integer and converts the single result into a UnityEngine.Color.
		/// </summary>
		public UnityEngine.Color UnityEngineColor(int heroID)
		{
			lock (luaEnv.luaEnvLock)
            {
				RealStatePtr L = luaEnv.L;
				int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
				ObjectTranslator translator = luaEnv.translator;
				LuaAPI.lua_getref(L, luaReference);
				LuaAPI.xlua_pushinteger(L, heroID);
				
				int __gen_error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
				if (__gen_error != 0) luaEnv.ThrowExceptionFromError(errFunc - 1);
				
				// translator.Get fills an out parameter of the exact target type, so unlike the
				// object-returning methods no cast is applied to the result.
				UnityEngine.Color __gen_ret;translator.Get(L, errFunc + 1, out __gen_ret);
				LuaAPI.lua_settop(L, errFunc - 1);
				return __gen_ret;
			}
		}
		
	}
}
