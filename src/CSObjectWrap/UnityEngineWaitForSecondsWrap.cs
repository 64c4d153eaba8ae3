/*
 * Makes UnityEngine.WaitForSeconds constructible from Lua. __Register gives the type no instance
 * methods, getters or setters. It puts only a constructor callback and an UnderlyingSystemType
 * entry on the class side. __CreateInstance then builds a WaitForSeconds from one numeric argument
 * and pushes it back to Lua.
 */
using System;
using UnityEngine;
using XLua;
using LuaAPI = XLua.LuaDLL.Lua;
using LuaCSFunction = XLua.LuaDLL.lua_CSFunction;

namespace CSObjectWrap
{
    using Utils = XLua.Utils;
    public class UnityEngineWaitForSecondsWrap
    {
        public static void __Register(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            Utils.BeginObjectRegister(typeof(UnityEngine.WaitForSeconds), L, translator, 0, 0, 0, 0);
			
			Utils.EndObjectRegister(typeof(UnityEngine.WaitForSeconds), L, translator, null, null, 
			    null, null, null);
			
			Utils.BeginClassRegister(typeof(UnityEngine.WaitForSeconds), L, __CreateInstance, 1, 0, 0);
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "UnderlyingSystemType", typeof(UnityEngine.WaitForSeconds));
			
            Utils.EndClassRegister(typeof(UnityEngine.WaitForSeconds), L, translator);
        }
		
		
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int __CreateInstance(System.IntPtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try {
				// Exactly two stack values are accepted and only slot 2 is read as the duration;
				// any other count or type falls through to the invalid-arguments error below.
				if(LuaAPI.lua_gettop(L) == 2 && LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TNUMBER)
				{
					float _duration = (float)LuaAPI.lua_tonumber(L, 2);
					
			    		UnityEngine.WaitForSeconds gen_ret = new UnityEngine.WaitForSeconds(_duration);
					translator.Push(L, gen_ret);
			    		return 1;
			    }
			    
			} catch(System.Exception gen_e) {
				return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
			}
			return LuaAPI.luaL_error(L, "invalid arguments to UnityEngine.WaitForSeconds constructor!");
            
        }
    }
}
