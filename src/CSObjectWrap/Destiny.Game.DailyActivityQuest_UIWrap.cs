/*
 * Exposes Destiny.Game.DailyActivityQuest_UI to Lua through XLua. It registers a constructor that
 * takes a DailyActivityProgress, four getters and one setter. Group, Objective, RewardData and
 * Progress are all pushed through the translator as objects, and Progress is the only property Lua
 * can assign. The constructor argument must be something the translator accepts as a
 * DailyActivityProgress, such as an instance created through that type's registered constructor.
 */
using System;
using XLua;
using LuaDLL = XLua.LuaDLL;
using RealStatePtr = System.IntPtr;
namespace CSObjectWrap
{
    using Utils = XLua.Utils;
    public class DestinyGameDailyActivityQuest_UIWrap 
    {
		public static void __Register(RealStatePtr L)
		{
			XLua.ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			System.Type type = typeof(Destiny.Game.DailyActivityQuest_UI);
			// No metamethods or methods, four getters and one setter, matching the registrations
			// below.
			Utils.BeginObjectRegister(type, L, translator, 0, 0, 4, 1, -1);
			
			
			
			
			
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "Group", _g_get_Group);
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "Objective", _g_get_Objective);
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "RewardData", _g_get_RewardData);
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "Progress", _g_get_Progress);
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "Progress", _s_set_Progress);
			
			Utils.EndObjectRegister(type, L, translator, null, null, null, null, null);

			Utils.BeginClassRegister(type, L, __CreateInstance, 1, 0, 0);
			
			
            
            Utils.RegisterObject(L, translator, Utils.CLS_IDX, "UnderlyingSystemType", typeof(Destiny.Game.DailyActivityQuest_UI));
			
			Utils.EndClassRegister(type, L, translator);
		}
		
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int __CreateInstance(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try {
                // The stack must hold the class table plus exactly one argument, and Assignable
                // must accept slot 2 as a DailyActivityProgress. For example, calling with no
                // argument gives a top of 1 and ends at the "invalid arguments" error below.
                if(LuaDLL.Lua.lua_gettop(L) == 2 && translator.Assignable<Destiny.Game.DailyActivityProgress>(L, 2))
                {
                    // GetObject performs the conversion that Assignable just checked, and the
                    // result goes straight to the constructor.
                    Destiny.Game.DailyActivityProgress progress = (Destiny.Game.DailyActivityProgress)translator.GetObject(L, 2, typeof(Destiny.Game.DailyActivityProgress));
                    
                    Destiny.Game.DailyActivityQuest_UI gen_ret = new Destiny.Game.DailyActivityQuest_UI(progress);
                    translator.Push(L, gen_ret);
                    return 1;
                }
                
            }
            catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaDLL.Lua.luaL_error(L, "invalid arguments to Destiny.Game.DailyActivityQuest_UI constructor!");
            
        }
        
		
        
		
        
        
        
        
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_Group(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
			
                Destiny.Game.DailyActivityQuest_UI gen_to_be_invoked = (Destiny.Game.DailyActivityQuest_UI)translator.FastGetCSObj(L, 1);
                // Unlike the integer getters of the other wrapped types, Group here is pushed
                // through the translator, so Lua receives whatever form the translator picks for
                // the property's type.
                translator.Push(L, gen_to_be_invoked.Group);
			
			} catch(System.Exception gen_e) {
				return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_Objective(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
			
                Destiny.Game.DailyActivityQuest_UI gen_to_be_invoked = (Destiny.Game.DailyActivityQuest_UI)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.Objective);
			
			} catch(System.Exception gen_e) {
				return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_RewardData(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
			
                Destiny.Game.DailyActivityQuest_UI gen_to_be_invoked = (Destiny.Game.DailyActivityQuest_UI)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.RewardData);
			
			} catch(System.Exception gen_e) {
				return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_Progress(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
			
                Destiny.Game.DailyActivityQuest_UI gen_to_be_invoked = (Destiny.Game.DailyActivityQuest_UI)translator.FastGetCSObj(L, 1);
                // Progress is pushed through the translator like the other three getters.
                translator.Push(L, gen_to_be_invoked.Progress);
			
			} catch(System.Exception gen_e) {
				return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        
        
        /// <summary>
        /// The only writable property of this type from Lua; the value in slot 2 is converted with
        /// GetObject and cast to DailyActivityProgress before assignment.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_Progress(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                Destiny.Game.DailyActivityQuest_UI gen_to_be_invoked = (Destiny.Game.DailyActivityQuest_UI)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.Progress = (Destiny.Game.DailyActivityProgress)translator.GetObject(L, 2, typeof(Destiny.Game.DailyActivityProgress));
            
			} catch(System.Exception gen_e) {
				return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
		
		
		
		
    }
}
