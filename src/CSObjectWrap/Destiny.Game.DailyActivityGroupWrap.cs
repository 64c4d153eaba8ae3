/*
 * Exposes Destiny.Game.DailyActivityGroup to Lua scripts through XLua. __Register fills the type's
 * instance tables with three method wrappers and four property getters and setters, then fills the
 * class table with a constructor and the UnderlyingSystemType field. Each wrapper is a
 * native-callable function that looks up the ObjectTranslator for the Lua state and takes the C#
 * object from stack slot 1. It then reads any argument from slot 2, forwards the call and pushes
 * the result. Exceptions thrown inside the try blocks become Lua errors carrying the exception
 * text, and the int a wrapper returns is the number of values it left on the Lua stack.
 */
using System;
using XLua;
using LuaDLL = XLua.LuaDLL;
using RealStatePtr = System.IntPtr;
namespace CSObjectWrap
{
    using Utils = XLua.Utils;
    public class DestinyGameDailyActivityGroupWrap 
    {
		/// <summary>
		/// Runs once per Lua state. Every wrapper in this class later fetches the translator from
		/// the pool by the same state pointer in the same way, so objects pushed by one wrapper are
		/// read back through the matching translator.
		/// </summary>
		public static void __Register(RealStatePtr L)
		{
			XLua.ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			System.Type type = typeof(Destiny.Game.DailyActivityGroup);
			// The counts after the translator are used to size the tables being built: no
			// metamethods, 3 methods, 4 getters and 4 setters, matching the RegisterFunc calls
			// below. The final -1 is the type id argument.
			Utils.BeginObjectRegister(type, L, translator, 0, 3, 4, 4, -1);
			
			
			
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "Serialize", _m_Serialize);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "Deserialize", _m_Deserialize);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "ToJSON", _m_ToJSON);
			// Getters and setters are kept in separate tables under the same property names.
			// Reading obj.Group from Lua reaches _g_get_Group, and assigning to obj.Group reaches
			// _s_set_Group.
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "Group", _g_get_Group);
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "RewardID", _g_get_RewardID);
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "RequireLevel", _g_get_RequireLevel);
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "RewardExp", _g_get_RewardExp);
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "Group", _s_set_Group);
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "RewardID", _s_set_RewardID);
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "RequireLevel", _s_set_RequireLevel);
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "RewardExp", _s_set_RewardExp);
			
			Utils.EndObjectRegister(type, L, translator, null, null, null, null, null);

			// Gives the class table __CreateInstance as its constructor and room for one class
			// field, the UnderlyingSystemType entry below. It has no static getters or setters.
			Utils.BeginClassRegister(type, L, __CreateInstance, 1, 0, 0);
			
			
            
            // Lets Lua code read the System.Type of the wrapped class from the class table, for
            // use where a Type value is expected.
            Utils.RegisterObject(L, translator, Utils.CLS_IDX, "UnderlyingSystemType", typeof(Destiny.Game.DailyActivityGroup));
			
			Utils.EndClassRegister(type, L, translator);
		}
		
        
        /// <summary>
        /// The attribute marks the method as a callback invoked from native Lua code, which
        /// ahead-of-time compiled builds need in order to call it.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int __CreateInstance(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try {
                // Calling the class table as a constructor puts the table itself in slot 1, so a
                // stack of exactly one entry means Lua passed no arguments. Any extra argument
                // changes the count and falls through to the "invalid arguments" error below.
                if(LuaDLL.Lua.lua_gettop(L) == 1)
                {
                    
                    Destiny.Game.DailyActivityGroup gen_ret = new Destiny.Game.DailyActivityGroup();
                    translator.Push(L, gen_ret);
                    return 1;
                }
                
            }
            catch(System.Exception gen_e) {
                // Any exception, including one from the constructor, is turned into a Lua error
                // with the exception's text, so it does not propagate as a C# exception into the
                // native Lua call.
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            // Reached only when the argument count did not match; luaL_error raises a Lua error
            // with this message.
            return LuaDLL.Lua.luaL_error(L, "invalid arguments to Destiny.Game.DailyActivityGroup constructor!");
            
        }
        
		
        
		
        
        
        
        /// <summary>
        /// Called from Lua as obj:Serialize(), which places the object in slot 1. The wrapper
        /// pushes the returned string and reports one result.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_Serialize(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            // FastGetCSObj reads the C# object behind the Lua value in slot 1, and the cast
            // expects it to be a DailyActivityGroup.
            Destiny.Game.DailyActivityGroup gen_to_be_invoked = (Destiny.Game.DailyActivityGroup)translator.FastGetCSObj(L, 1);
            try {
            
            
                {
                    
                        string gen_ret = gen_to_be_invoked.Serialize(  );
                        LuaDLL.Lua.lua_pushstring(L, gen_ret);
                    
                    
                    
                    return 1;
                }
                
            }
            catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        /// <summary>
        /// Reads the text argument from slot 2, applies it to the object in slot 1, and returns 0,
        /// so the Lua call yields no values.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_Deserialize(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            Destiny.Game.DailyActivityGroup gen_to_be_invoked = (Destiny.Game.DailyActivityGroup)translator.FastGetCSObj(L, 1);
            try {
            
            
                {
                    // Slot 2 is the first explicit argument after self, because the colon call
                    // puts self in slot 1.
                    string data = LuaDLL.Lua.lua_tostring(L, 2);
                    
                    gen_to_be_invoked.Deserialize( data );
                    
                    
                    
                    return 0;
                }
                
            }
            catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        /// <summary>
        /// Like Serialize, but the result is typed as object rather than string.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_ToJSON(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            Destiny.Game.DailyActivityGroup gen_to_be_invoked = (Destiny.Game.DailyActivityGroup)translator.FastGetCSObj(L, 1);
            try {
            
            
                {
                    
                        object gen_ret = gen_to_be_invoked.ToJSON(  );
                        // PushAny chooses the Lua representation from the runtime type of the
                        // value, not from a declared type.
                        translator.PushAny(L, gen_ret);
                    
                    
                    
                    return 1;
                }
                
            }
            catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        
        /// <summary>
        /// Each getter reads self from slot 1, pushes one property value and returns 1, the count
        /// of pushed values.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_Group(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
			
                Destiny.Game.DailyActivityGroup gen_to_be_invoked = (Destiny.Game.DailyActivityGroup)translator.FastGetCSObj(L, 1);
                // Group is pushed as a Lua integer; RewardID, RequireLevel and RewardExp below
                // follow the same pattern.
                LuaDLL.Lua.xlua_pushinteger(L, gen_to_be_invoked.Group);
			
			} catch(System.Exception gen_e) {
				return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            // This return follows the try, so it is reached only after the push succeeded; on
            // failure the catch has already returned through luaL_error.
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_RewardID(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
			
                Destiny.Game.DailyActivityGroup gen_to_be_invoked = (Destiny.Game.DailyActivityGroup)translator.FastGetCSObj(L, 1);
                LuaDLL.Lua.xlua_pushinteger(L, gen_to_be_invoked.RewardID);
			
			} catch(System.Exception gen_e) {
				return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_RequireLevel(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
			
                Destiny.Game.DailyActivityGroup gen_to_be_invoked = (Destiny.Game.DailyActivityGroup)translator.FastGetCSObj(L, 1);
                LuaDLL.Lua.xlua_pushinteger(L, gen_to_be_invoked.RequireLevel);
			
			} catch(System.Exception gen_e) {
				return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_RewardExp(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
			
                Destiny.Game.DailyActivityGroup gen_to_be_invoked = (Destiny.Game.DailyActivityGroup)translator.FastGetCSObj(L, 1);
                LuaDLL.Lua.xlua_pushinteger(L, gen_to_be_invoked.RewardExp);
			
			} catch(System.Exception gen_e) {
				return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        
        
        /// <summary>
        /// Each setter receives self in slot 1 and the assigned value in slot 2. It writes the
        /// property and returns 0 because nothing is pushed.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_Group(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                Destiny.Game.DailyActivityGroup gen_to_be_invoked = (Destiny.Game.DailyActivityGroup)translator.FastGetCSObj(L, 1);
                // xlua_tointeger converts the Lua value in slot 2 for the integer property;
                // RewardID, RequireLevel and RewardExp below are written the same way.
                gen_to_be_invoked.Group = LuaDLL.Lua.xlua_tointeger(L, 2);
            
			} catch(System.Exception gen_e) {
				return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_RewardID(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                Destiny.Game.DailyActivityGroup gen_to_be_invoked = (Destiny.Game.DailyActivityGroup)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.RewardID = LuaDLL.Lua.xlua_tointeger(L, 2);
            
			} catch(System.Exception gen_e) {
				return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_RequireLevel(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                Destiny.Game.DailyActivityGroup gen_to_be_invoked = (Destiny.Game.DailyActivityGroup)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.RequireLevel = LuaDLL.Lua.xlua_tointeger(L, 2);
            
			} catch(System.Exception gen_e) {
				return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_RewardExp(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                Destiny.Game.DailyActivityGroup gen_to_be_invoked = (Destiny.Game.DailyActivityGroup)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.RewardExp = LuaDLL.Lua.xlua_tointeger(L, 2);
            
			} catch(System.Exception gen_e) {
				return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
		
		
		
		
    }
}
