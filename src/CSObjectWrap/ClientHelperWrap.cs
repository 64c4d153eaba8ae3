/*
 * Exposes the static request-sending functions of ClientHelper to Lua through xLua. __Register
 * sets up an instance table with no members and a class table holding six static functions plus
 * UnderlyingSystemType. Each function reads its arguments from the Lua stack, converts them with
 * the ObjectTranslator found for that state, and forwards them to the matching ClientHelper
 * method. Every wrapper returns no Lua values on success. A C# exception or an argument pattern
 * that no branch accepts is turned into a Lua error through luaL_error.
 */
using System;
using XLua;
using System.Collections.Generic;
using UnityEngine;
using LuaAPI = XLua.LuaDLL.Lua;


namespace CSObjectWrap
{
    using Utils = XLua.Utils;
    public class ClientHelperWrap 
	{
        /// <summary>
        /// Lua scripts can reach ClientHelper only after this has run against their Lua state.
        /// </summary>
        public static void __Register(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			System.Type type = typeof(ClientHelper);
			// Object registration is begun and ended with nothing in between and all counts zero,
			// so ClientHelper instances expose no methods, fields or properties to Lua.
			Utils.BeginObjectRegister(type, L, translator, 0, 0, 0, 0, -1);
			
			
			Utils.EndObjectRegister(type, L, translator, null, null, null, null, null);

            // The 7 is the number of class-table entries registered below: six functions and
            // UnderlyingSystemType. Adding or removing an entry means changing this count.
            Utils.BeginClassRegister(type, L, __CreateInstance, 7, 0, 0);
			Utils.RegisterFunc(L, Utils.CLS_IDX, "SendRequest", _m_SendRequest_xlua_st_);
			Utils.RegisterFunc(L, Utils.CLS_IDX, "SendRequestNoAuth", _m_SendRequestNoAuth_xlua_st_);
			Utils.RegisterFunc(L, Utils.CLS_IDX, "SendNoneReliableRequest", _m_SendNoneReliableRequest_xlua_st_);
			Utils.RegisterFunc(L, Utils.CLS_IDX, "SendRequestData", _m_SendRequestData_xlua_st_);
			Utils.RegisterFunc(L, Utils.CLS_IDX, "SendRequestToCross", _m_SendRequestToCross_xlua_st_);
			Utils.RegisterFunc(L, Utils.CLS_IDX, "SendRequestDataToCross", _m_SendRequestDataToCross_xlua_st_);
			// Lets Lua code obtain the System.Type of ClientHelper itself.
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "UnderlyingSystemType", typeof(ClientHelper));
            
			
			Utils.EndClassRegister(type, L, translator);
        }

		
		[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int __CreateInstance(IntPtr L)
        {
            // Calling ClientHelper() from Lua always raises this error, so the class is reachable
            // only through its static functions.
            return LuaAPI.luaL_error(L, "ClientHelper does not have a constructor!");
        }
		
		
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_SendRequest_xlua_st_(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                // Counts the arguments passed; for example, SendRequest(3, "a", 7) gives 3.
                int __gen_param_count = LuaAPI.lua_gettop(L);
            
                // The number test runs first, so a Lua number in slot 1 always selects the int
                // overload and never reaches the enum branch. Slot 2 must be absent or convertible
                // to object. GetParams then gathers slot 2 through the top of the stack into
                // object[], so SendRequest(3, "a", 7) becomes SendRequest(3, {"a", 7}).
                if(__gen_param_count >= 1&& LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER&& (LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TNONE || translator.Assignable<object>(L, 2)))
                {
                    int _readType = LuaAPI.xlua_tointeger(L, 1);
                    object[] _params = translator.GetParams<object>(L, 2);
                    
                    ClientHelper.SendRequest( _readType, _params );
                    
                    
                    
                    return 0;
                }
                // Reached only when slot 1 is not a Lua number, such as an enum value pushed from
                // C#. translator.Get converts that value into a GameRequestType.
                if(__gen_param_count >= 1&& translator.Assignable<GameRequestType>(L, 1)&& (LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TNONE || translator.Assignable<object>(L, 2)))
                {
                    GameRequestType _readType;translator.Get(L, 1, out _readType);
                    object[] _params = translator.GetParams<object>(L, 2);
                    
                    ClientHelper.SendRequest( _readType, _params );
                    
                    
                    
                    return 0;
                }
            } 
            catch(System.Exception __gen_e) {
                // The exception text is appended so that the calling Lua script sees the full C#
                // error as a Lua error.
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            
            // Reached when neither branch matched, for example with no arguments or with a string
            // in slot 1.
            return LuaAPI.luaL_error(L, "invalid arguments to ClientHelper.SendRequest!");
            
        }
        
		
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_SendRequestNoAuth_xlua_st_(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                
			    // No argument checks are made here. Slot 1 is read as an integer, and slot 2
			    // follows Lua truthiness, where only nil and false, including a missing argument,
			    // give false. Everything from slot 3 onward becomes the params array.
			    int _readType = LuaAPI.xlua_tointeger(L, 1);
			    bool _authKey = LuaAPI.lua_toboolean(L, 2);
			    object[] _params = translator.GetParams<object>(L, 3);
			    
				    ClientHelper.SendRequestNoAuth( _readType, _authKey, _params );
				    
                
                
                
                return 0;
            } 
            catch(System.Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
        }
        
		
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_SendNoneReliableRequest_xlua_st_(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                
			    // Uses the same unchecked pattern without the auth flag: an integer from slot 1
			    // and params from slot 2 onward.
			    int _readType = LuaAPI.xlua_tointeger(L, 1);
			    object[] _params = translator.GetParams<object>(L, 2);
			    
				    ClientHelper.SendNoneReliableRequest( _readType, _params );
				    
                
                
                
                return 0;
            } 
            catch(System.Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
        }
        
		
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_SendRequestData_xlua_st_(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int __gen_param_count = LuaAPI.lua_gettop(L);
            
                // The argument count must be exactly 3 or 2. The three-argument form requires slot
                // 1 to be a number, slot 2 to convert to List<string> and slot 3 to convert to
                // List<byte[]>.
                if(__gen_param_count == 3&& LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER&& translator.Assignable<System.Collections.Generic.List<string>>(L, 2)&& translator.Assignable<System.Collections.Generic.List<byte[]>>(L, 3))
                {
                    int _readType = LuaAPI.xlua_tointeger(L, 1);
                    System.Collections.Generic.List<string> _bodyStrings = (System.Collections.Generic.List<string>)translator.GetObject(L, 2, typeof(System.Collections.Generic.List<string>));
                    System.Collections.Generic.List<byte[]> _bodyBytes = (System.Collections.Generic.List<byte[]>)translator.GetObject(L, 3, typeof(System.Collections.Generic.List<byte[]>));
                    
                    ClientHelper.SendRequestData( _readType, _bodyStrings, _bodyBytes );
                    
                    
                    
                    return 0;
                }
                // With two arguments the byte list is passed as null, so SendRequestData(5,
                // strings) calls SendRequestData(5, strings, null). Any other count, such as four,
                // falls through to the invalid-arguments error.
                if(__gen_param_count == 2&& LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER&& translator.Assignable<System.Collections.Generic.List<string>>(L, 2))
                {
                    int _readType = LuaAPI.xlua_tointeger(L, 1);
                    System.Collections.Generic.List<string> _bodyStrings = (System.Collections.Generic.List<string>)translator.GetObject(L, 2, typeof(System.Collections.Generic.List<string>));
                        
                    ClientHelper.SendRequestData( _readType, _bodyStrings, null );
                    
                    
                    
                    return 0;
                }
            } 
            catch(System.Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            
            return LuaAPI.luaL_error(L, "invalid arguments to ClientHelper.SendRequestData!");
            
        }
        
		
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_SendRequestToCross_xlua_st_(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                
			    // Cross requests have only the GameRequestType form. Slot 1 is converted through
			    // translator.Get with no prior type check, and params start at slot 2.
			    GameRequestType _readType;translator.Get(L, 1, out _readType);
			    object[] _params = translator.GetParams<object>(L, 2);
			    
				    ClientHelper.SendRequestToCross( _readType, _params );
				    
                
                
                
                return 0;
            } 
            catch(System.Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
        }
        
		
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_SendRequestDataToCross_xlua_st_(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int __gen_param_count = LuaAPI.lua_gettop(L);
            
                // Uses the same two-shape dispatch as SendRequestData but forwards to
                // SendRequestDataToCross. The two-argument form below passes null for the byte
                // list.
                if(__gen_param_count == 3&& LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER&& translator.Assignable<System.Collections.Generic.List<string>>(L, 2)&& translator.Assignable<System.Collections.Generic.List<byte[]>>(L, 3))
                {
                    int _readType = LuaAPI.xlua_tointeger(L, 1);
                    System.Collections.Generic.List<string> _bodyStrings = (System.Collections.Generic.List<string>)translator.GetObject(L, 2, typeof(System.Collections.Generic.List<string>));
                    System.Collections.Generic.List<byte[]> _bodyBytes = (System.Collections.Generic.List<byte[]>)translator.GetObject(L, 3, typeof(System.Collections.Generic.List<byte[]>));
                    
                    ClientHelper.SendRequestDataToCross( _readType, _bodyStrings, _bodyBytes );
                    
                    
                    
                    return 0;
                }
                if(__gen_param_count == 2&& LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER&& translator.Assignable<System.Collections.Generic.List<string>>(L, 2))
                {
                    int _readType = LuaAPI.xlua_tointeger(L, 1);
                    System.Collections.Generic.List<string> _bodyStrings = (System.Collections.Generic.List<string>)translator.GetObject(L, 2, typeof(System.Collections.Generic.List<string>));
                        
                    ClientHelper.SendRequestDataToCross( _readType, _bodyStrings, null );
                    
                    
                    
                    return 0;
                }
            } 
            catch(System.Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            
            return LuaAPI.luaL_error(L, "invalid arguments to ClientHelper.SendRequestDataToCross!");
            
        }
	}

	
}
