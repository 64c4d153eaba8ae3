/*
 * Exposes Coroutine_Runner to Lua. Instances get YieldAndCallback, SendRequest and
 * SendPassportRequest, and the class table gets a constructor plus UnderlyingSystemType. A Lua
 * method call on an instance puts the runner in slot 1, so each method reads the runner from there
 * and takes its real arguments from slot 2 onward. The two request methods forward to ClientHelper
 * static methods that take the runner as their first argument.
 */
using System;
using XLua;
using UnityEngine;
using LuaAPI = XLua.LuaDLL.Lua;


namespace CSObjectWrap
{
    using Utils = XLua.Utils;
    public class Coroutine_RunnerWrap 
	{
        public static void __Register(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			System.Type type = typeof(Coroutine_Runner);
			// The 3 is the number of instance methods registered next at METHOD_IDX and must match
			// those RegisterFunc calls.
			Utils.BeginObjectRegister(type, L, translator, 0, 3, 0, 0, -1);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "YieldAndCallback", _m_YieldAndCallback);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "SendRequest", _m_SendRequest);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "SendPassportRequest", _m_SendPassportRequest);
			
			
			Utils.EndObjectRegister(type, L, translator, null, null, null, null, null);

            // __CreateInstance handles Coroutine_Runner(...) calls from Lua. The 1 is the single
            // class entry, UnderlyingSystemType.
            Utils.BeginClassRegister(type, L, __CreateInstance, 1, 0, 0);
            
            
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "UnderlyingSystemType", typeof(Coroutine_Runner));
            
			
			Utils.EndClassRegister(type, L, translator);
        }

		
		[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int __CreateInstance(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try
			{
				// An object is built only when exactly one value is on the stack. Passing any
				// further argument falls through to the invalid-arguments error.
				if(LuaAPI.lua_gettop(L) == 1)
				{
					
					Coroutine_Runner __cl_gen_ret = new Coroutine_Runner();
					// The new runner is pushed back to Lua, and returning 1 tells Lua that one
					// value was produced.
					translator.Push(L, __cl_gen_ret);
				    
					return 1;
				}
				
			}
			catch(System.Exception __gen_e)
			{
				return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
			}
			
			return LuaAPI.luaL_error(L, "invalid arguments to Coroutine_Runner constructor!");
			
        }
		
		
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_YieldAndCallback(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                
                // FastGetCSObj fetches the C# object behind slot 1 without a type check. A wrong
                // receiver therefore surfaces as an exception, which the catch turns into a Lua
                // error.
                Coroutine_Runner gen_to_be_invoked = (Coroutine_Runner)translator.FastGetCSObj(L, 1);
                
			    object _value = translator.GetObject(L, 2, typeof(object));
			    // The Lua function in slot 3 is wrapped as a System.Action, so the callback runs
			    // Lua code whenever the runner invokes it.
			    System.Action _action = translator.GetDelegate<System.Action>(L, 3);
			    
			    gen_to_be_invoked.YieldAndCallback( _value, _action );
			    
                
                
                
                return 0;
            } 
            catch(System.Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_SendRequest(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                Coroutine_Runner gen_to_be_invoked = (Coroutine_Runner)translator.FastGetCSObj(L, 1);
                int __gen_param_count = LuaAPI.lua_gettop(L);
            
                // Follows the same order as ClientHelper.SendRequest, shifted by one slot. A
                // number in slot 2 selects the int overload first, otherwise a GameRequestType is
                // used, and params start at slot 3. For example, runner:SendRequest(4, x) calls
                // ClientHelper.SendRequest(runner, 4, {x}).
                if(__gen_param_count >= 2&& LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TNUMBER&& (LuaAPI.lua_type(L, 3) == LuaTypes.LUA_TNONE || translator.Assignable<object>(L, 3)))
                {
                    int _readType = LuaAPI.xlua_tointeger(L, 2);
                    object[] _params = translator.GetParams<object>(L, 3);
                    
                    ClientHelper.SendRequest(gen_to_be_invoked, _readType, _params );
                    
                    
                    
                    return 0;
                }
                if(__gen_param_count >= 2&& translator.Assignable<GameRequestType>(L, 2)&& (LuaAPI.lua_type(L, 3) == LuaTypes.LUA_TNONE || translator.Assignable<object>(L, 3)))
                {
                    GameRequestType _readType;translator.Get(L, 2, out _readType);
                    object[] _params = translator.GetParams<object>(L, 3);
                    
                    ClientHelper.SendRequest(gen_to_be_invoked, _readType, _params );
                    
                    
                    
                    return 0;
                }
            } 
            catch(System.Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            
            return LuaAPI.luaL_error(L, "invalid arguments to Coroutine_Runner.SendRequest!");
            
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_SendPassportRequest(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                Coroutine_Runner gen_to_be_invoked = (Coroutine_Runner)translator.FastGetCSObj(L, 1);
                
			    // Only the enum form exists here, with no type check. Slot 2 is converted to
			    // GameRequestType, slots 3 onward become params, and the runner is passed first to
			    // ClientHelper.SendPassportRequest.
			    GameRequestType _readType;translator.Get(L, 2, out _readType);
			    object[] _params = translator.GetParams<object>(L, 3);
			    
			    ClientHelper.SendPassportRequest( gen_to_be_invoked, _readType, _params );
			    
                
                
                
                return 0;
            } 
            catch(System.Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
        }
    }
}
