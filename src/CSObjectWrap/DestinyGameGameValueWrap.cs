/*
 * Exposes Destiny.Game.GameValue to Lua through xLua, with two instance methods, three readable
 * and writable properties, and a constructor that accepts three argument shapes. __Register wires
 * every callback into the state. Each callback then finds the translator for the state, takes the
 * GameValue from stack slot 1, and either pushes results or reads its arguments from slot 2
 * onward. C# exceptions inside the callbacks reach Lua as errors carrying the exception text.
 */
using System;
using XLua;
using Destiny.Game;

namespace CSObjectWrap
{
    using Utils = XLua.Utils;
    public class DestinyGameGameValueWrap
    {
        
		
		public static void __Register(IntPtr L)
		{
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			// The counts mirror the registrations below: no metamethods, 2 methods, 3 getters and
			// 3 setters. Keep them in step with the RegisterFunc calls.
			Utils.BeginObjectRegister(typeof(Destiny.Game.GameValue), L, translator, 0, 2, 3, 3);
			
			// Serialize and Deserialize go into the method table, so Lua calls them with the
			// target in slot 1, as in v:Serialize().
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "Serialize", _m_Serialize);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "Deserialize", _m_Deserialize);
			
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "Type", _g_get_Type);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "Value", _g_get_Value);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "DepositType", _g_get_DepositType);
            
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "Type", _s_set_Type);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "Value", _s_set_Value);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "DepositType", _s_set_DepositType);
            
			
			Utils.EndObjectRegister(typeof(Destiny.Game.GameValue), L, translator, null, null,
			    null, null, null);

		    // The 1 is the single class field, UnderlyingSystemType, which is registered next.
		    Utils.BeginClassRegister(typeof(Destiny.Game.GameValue), L, __CreateInstance, 1, 0, 0);
			
			
			
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "UnderlyingSystemType", typeof(Destiny.Game.GameValue));
            
			Utils.EndClassRegister(typeof(Destiny.Game.GameValue), L, translator);
		}
		
		/// <summary>
		/// Picks a constructor by stack top, where slot 1 is the class table. GameValue() gives 1,
		/// GameValue(t, 50) gives 3, and GameValue(t, 50, 2) gives 4. Each branch also checks the
		/// argument types, and anything else ends in the invalid-arguments error.
		/// </summary>
		[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
		static int __CreateInstance(IntPtr L)
		{
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try {
				if(LuaDLL.Lua.lua_gettop(L) == 1)
				{
					
					Destiny.Game.GameValue gen_ret = new Destiny.Game.GameValue();
					translator.Push(L, gen_ret);
				    
					return 1;
				}
				if(LuaDLL.Lua.lua_gettop(L) == 4 && translator.Assignable<GameValueType>(L, 2) && LuaTypes.LUA_TNUMBER == LuaDLL.Lua.lua_type(L, 3)&& LuaTypes.LUA_TNUMBER == LuaDLL.Lua.lua_type(L, 4))
				{
					GameValueType _type;translator.Get(L, 2, out _type);
					int _value = LuaDLL.Lua.xlua_tointeger(L, 3);
					// The fourth argument is read as a double and passed as the constructor's
					// third parameter.
					double _depositType = LuaDLL.Lua.lua_tonumber(L, 4);
					
					Destiny.Game.GameValue gen_ret = new Destiny.Game.GameValue(_type, _value, _depositType);
					translator.Push(L, gen_ret);
				    
					return 1;
				}
				// The branches are keyed on an exact stack top, so the order of the four- and
				// three-argument checks does not change which constructor runs.
				if(LuaDLL.Lua.lua_gettop(L) == 3 && translator.Assignable<GameValueType>(L, 2) && LuaTypes.LUA_TNUMBER == LuaDLL.Lua.lua_type(L, 3))
				{
					GameValueType _type;translator.Get(L, 2, out _type);
					int _value = LuaDLL.Lua.xlua_tointeger(L, 3);
					
					Destiny.Game.GameValue gen_ret = new Destiny.Game.GameValue(_type, _value);
					translator.Push(L, gen_ret);
				    
					return 1;
				}
				
			}
			catch(System.Exception gen_e) {
				return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
			}
            return LuaDLL.Lua.luaL_error(L, "invalid arguments to Destiny.Game.GameValue constructor!");
            
		}
		
		
        
        /// <summary>
        /// Pushes the string that Serialize returns and reports one result.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_Serialize(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            Destiny.Game.GameValue gen_to_be_invoked = (Destiny.Game.GameValue)translator.FastGetCSObj(L, 1);
            
            try {
                
                {
                    string gen_ret = gen_to_be_invoked.Serialize(  );
                    LuaDLL.Lua.lua_pushstring(L, gen_ret);
                    
                    
                    
                    return 1;
                }
                
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Reads slot 2 as a string with lua_tostring and passes it to Deserialize. Nothing is
        /// pushed, so the callback returns 0.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_Deserialize(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            Destiny.Game.GameValue gen_to_be_invoked = (Destiny.Game.GameValue)translator.FastGetCSObj(L, 1);
            
            try {
                string _value = LuaDLL.Lua.lua_tostring(L, 2);
                
                gen_to_be_invoked.Deserialize( _value );
                
                
                
                return 0;
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        
        /// <summary>
        /// Type and DepositType are pushed through the translator, while Value goes out as a Lua
        /// integer.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_Type(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                Destiny.Game.GameValue gen_to_be_invoked = (Destiny.Game.GameValue)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.Type);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_Value(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                Destiny.Game.GameValue gen_to_be_invoked = (Destiny.Game.GameValue)translator.FastGetCSObj(L, 1);
                LuaDLL.Lua.xlua_pushinteger(L, gen_to_be_invoked.Value);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_DepositType(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                Destiny.Game.GameValue gen_to_be_invoked = (Destiny.Game.GameValue)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.DepositType);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_Type(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                Destiny.Game.GameValue gen_to_be_invoked = (Destiny.Game.GameValue)translator.FastGetCSObj(L, 1);
                // Type is converted from slot 2 into GameValueType by translator.Get, the same
                // conversion the constructor uses for its first argument.
                GameValueType gen_value;translator.Get(L, 2, out gen_value);
                gen_to_be_invoked.Type = gen_value;
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_Value(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                Destiny.Game.GameValue gen_to_be_invoked = (Destiny.Game.GameValue)translator.FastGetCSObj(L, 1);
                // Value is read from slot 2 as an integer, matching the integer push in its
                // getter.
                gen_to_be_invoked.Value = LuaDLL.Lua.xlua_tointeger(L, 2);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_DepositType(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                Destiny.Game.GameValue gen_to_be_invoked = (Destiny.Game.GameValue)translator.FastGetCSObj(L, 1);
                // translator.Get converts slot 2 into DepositType before the assignment, so if
                // that conversion throws, the property keeps its previous value.
                DepositType gen_value;translator.Get(L, 2, out gen_value);
                gen_to_be_invoked.DepositType = gen_value;
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
    }
}
