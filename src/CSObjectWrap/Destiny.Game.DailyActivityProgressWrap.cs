/*
 * Exposes Destiny.Game.DailyActivityProgress to Lua through XLua using the same registration
 * pattern. __Register installs five property getters and four setters, and puts a no-argument
 * constructor and UnderlyingSystemType on the class table. SourceID and Group are moved as Lua
 * integers and IsPause as a Lua boolean. ObjectiveList and Data travel as objects through the
 * translator. Data has a getter but no setter, so Lua can read it but has no registered way to
 * assign it. Exceptions inside the wrappers' try blocks surface in Lua as errors carrying the
 * exception text.
 */
using System;
using System.Collections.Generic;
using XLua;
using LuaDLL = XLua.LuaDLL;
using RealStatePtr = System.IntPtr;
namespace CSObjectWrap
{
    using Utils = XLua.Utils;
    public class DestinyGameDailyActivityProgressWrap 
    {
		public static void __Register(RealStatePtr L)
		{
			XLua.ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			System.Type type = typeof(Destiny.Game.DailyActivityProgress);
			// No metamethods and no methods. There are five getters but only four setters, because
			// Data is registered only as a getter.
			Utils.BeginObjectRegister(type, L, translator, 0, 0, 5, 4, -1);
			
			
			
			
			
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "SourceID", _g_get_SourceID);
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "ObjectiveList", _g_get_ObjectiveList);
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "Group", _g_get_Group);
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "IsPause", _g_get_IsPause);
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "Data", _g_get_Data);
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "SourceID", _s_set_SourceID);
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "ObjectiveList", _s_set_ObjectiveList);
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "Group", _s_set_Group);
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "IsPause", _s_set_IsPause);
			
			Utils.EndObjectRegister(type, L, translator, null, null, null, null, null);

			// One class field, UnderlyingSystemType, and no static getters or setters.
			Utils.BeginClassRegister(type, L, __CreateInstance, 1, 0, 0);
			
			
            
            Utils.RegisterObject(L, translator, Utils.CLS_IDX, "UnderlyingSystemType", typeof(Destiny.Game.DailyActivityProgress));
			
			Utils.EndClassRegister(type, L, translator);
		}
		
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int __CreateInstance(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try {
                // Slot 1 holds the class table, so only a call with no arguments reaches the
                // constructor. Any argument leads to the "invalid arguments" error below.
                if(LuaDLL.Lua.lua_gettop(L) == 1)
                {
                    
                    Destiny.Game.DailyActivityProgress gen_ret = new Destiny.Game.DailyActivityProgress();
                    translator.Push(L, gen_ret);
                    return 1;
                }
                
            }
            catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaDLL.Lua.luaL_error(L, "invalid arguments to Destiny.Game.DailyActivityProgress constructor!");
            
        }
        
		
        
		
        
        
        
        
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_SourceID(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
			
                Destiny.Game.DailyActivityProgress gen_to_be_invoked = (Destiny.Game.DailyActivityProgress)translator.FastGetCSObj(L, 1);
                // SourceID is pushed as a Lua integer and the wrapper reports one result.
                LuaDLL.Lua.xlua_pushinteger(L, gen_to_be_invoked.SourceID);
			
			} catch(System.Exception gen_e) {
				return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// ObjectiveList is pushed through the translator rather than as a plain number, so Lua
        /// receives whatever form the translator produces for the list type.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_ObjectiveList(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
			
                Destiny.Game.DailyActivityProgress gen_to_be_invoked = (Destiny.Game.DailyActivityProgress)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.ObjectiveList);
			
			} catch(System.Exception gen_e) {
				return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_Group(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
			
                Destiny.Game.DailyActivityProgress gen_to_be_invoked = (Destiny.Game.DailyActivityProgress)translator.FastGetCSObj(L, 1);
                LuaDLL.Lua.xlua_pushinteger(L, gen_to_be_invoked.Group);
			
			} catch(System.Exception gen_e) {
				return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_IsPause(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
			
                Destiny.Game.DailyActivityProgress gen_to_be_invoked = (Destiny.Game.DailyActivityProgress)translator.FastGetCSObj(L, 1);
                // IsPause is pushed as a Lua boolean, so Lua sees true or false.
                LuaDLL.Lua.lua_pushboolean(L, gen_to_be_invoked.IsPause);
			
			} catch(System.Exception gen_e) {
				return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// The only Lua access to Data; no setter for it is registered above.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_Data(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
			
                Destiny.Game.DailyActivityProgress gen_to_be_invoked = (Destiny.Game.DailyActivityProgress)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.Data);
			
			} catch(System.Exception gen_e) {
				return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_SourceID(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                Destiny.Game.DailyActivityProgress gen_to_be_invoked = (Destiny.Game.DailyActivityProgress)translator.FastGetCSObj(L, 1);
                // xlua_tointeger converts slot 2 for the integer SourceID; Group below is written
                // the same way.
                gen_to_be_invoked.SourceID = LuaDLL.Lua.xlua_tointeger(L, 2);
            
			} catch(System.Exception gen_e) {
				return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_ObjectiveList(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                Destiny.Game.DailyActivityProgress gen_to_be_invoked = (Destiny.Game.DailyActivityProgress)translator.FastGetCSObj(L, 1);
                // GetObject converts the value in slot 2 toward List<ProgressObjective>, and the
                // cast then requires the result to be of that list type.
                gen_to_be_invoked.ObjectiveList = (System.Collections.Generic.List<Destiny.Game.ProgressObjective>)translator.GetObject(L, 2, typeof(System.Collections.Generic.List<Destiny.Game.ProgressObjective>));
            
			} catch(System.Exception gen_e) {
				return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_Group(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                Destiny.Game.DailyActivityProgress gen_to_be_invoked = (Destiny.Game.DailyActivityProgress)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.Group = LuaDLL.Lua.xlua_tointeger(L, 2);
            
			} catch(System.Exception gen_e) {
				return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_IsPause(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                Destiny.Game.DailyActivityProgress gen_to_be_invoked = (Destiny.Game.DailyActivityProgress)translator.FastGetCSObj(L, 1);
                // lua_toboolean follows Lua truth rules: only nil and false give false. For
                // example, assigning 0 or an empty string from Lua sets IsPause to true, while
                // assigning nil sets it to false.
                gen_to_be_invoked.IsPause = LuaDLL.Lua.lua_toboolean(L, 2);
            
			} catch(System.Exception gen_e) {
				return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
		
		
		
		
    }
}
