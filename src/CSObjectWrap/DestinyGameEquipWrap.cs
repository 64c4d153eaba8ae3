/*
 * Exposes Destiny.Game.Equip to Lua through xLua. __Register fills in the instance member tables
 * and the class table for a Lua state, and every other method is a static callback that native Lua
 * invokes with that state pointer. Each instance callback follows one path: find the
 * ObjectTranslator for the state and take the Equip from stack slot 1. A getter then pushes one
 * property value and returns 1, and a setter reads slot 2 into a property and returns 0. Any C#
 * exception inside a callback is caught and raised as a Lua error whose message is "c# exception:"
 * followed by the exception text.
 */
using System;
using System.Collections.Generic;
using XLua;
using Destiny.Game;

namespace CSObjectWrap
{
    using Utils = XLua.Utils;
    public class DestinyGameEquipWrap
    {
        
		
		/// <summary>
		/// Registers the instance getters and setters first, then the class table with its
		/// constructor callback; both Begin/End pairs run in sequence and are not nested.
		/// </summary>
		public static void __Register(IntPtr L)
		{
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			// The four trailing counts mirror the registrations that follow: no metamethods, no
			// methods, 14 getters and 10 setters. Adding or removing a RegisterFunc call below
			// means changing these numbers with it.
			Utils.BeginObjectRegister(typeof(Destiny.Game.Equip), L, translator, 0, 0, 14, 10);
			
			// IsEnchant, IsRefineMax, Data and Name are registered only as getters, so Lua can
			// read them but has no callback for assigning them.
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "ItemID", _g_get_ItemID);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "Position", _g_get_Position);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "RefineLevel", _g_get_RefineLevel);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "RefineAttributeTable", _g_get_RefineAttributeTable);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "PotentialList", _g_get_PotentialList);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "ResetRefineTimes", _g_get_ResetRefineTimes);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "TempAbilityList", _g_get_TempAbilityList);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "Ability", _g_get_Ability);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "EnchantTimes", _g_get_EnchantTimes);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "BreakthroughTimes", _g_get_BreakthroughTimes);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "IsEnchant", _g_get_IsEnchant);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "IsRefineMax", _g_get_IsRefineMax);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "Data", _g_get_Data);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "Name", _g_get_Name);
            
			// Setters are registered under the same names as their getters, so an assignment such
			// as equip.RefineLevel = 3 reaches _s_set_RefineLevel.
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "ItemID", _s_set_ItemID);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "Position", _s_set_Position);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "RefineLevel", _s_set_RefineLevel);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "RefineAttributeTable", _s_set_RefineAttributeTable);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "PotentialList", _s_set_PotentialList);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "ResetRefineTimes", _s_set_ResetRefineTimes);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "TempAbilityList", _s_set_TempAbilityList);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "Ability", _s_set_Ability);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "EnchantTimes", _s_set_EnchantTimes);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "BreakthroughTimes", _s_set_BreakthroughTimes);
            
			
			// Ends the instance-side registration with no extra handlers passed; the class-side
			// registration starts only after it.
			Utils.EndObjectRegister(typeof(Destiny.Game.Equip), L, translator, null, null,
			    null, null, null);

		    // Opens the class table with __CreateInstance as the constructor callback. The 1
		    // matches the single class field registered next, and the two zeros mean no static
		    // getters or setters.
		    Utils.BeginClassRegister(typeof(Destiny.Game.Equip), L, __CreateInstance, 1, 0, 0);
			
			
			
			// Lets Lua code read Equip.UnderlyingSystemType to obtain the System.Type for Equip.
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "UnderlyingSystemType", typeof(Destiny.Game.Equip));
            
			Utils.EndClassRegister(typeof(Destiny.Game.Equip), L, translator);
		}
		
		/// <summary>
		/// Handles a Lua call of the class table. Slot 1 holds the class itself, so the stack top
		/// counts that slot plus the arguments. Equip() gives a top of 1 and takes the
		/// parameterless constructor, while Equip(1001, pos) gives 3 and takes the item-ID and
		/// position constructor. Any other count or argument type falls through to the
		/// invalid-arguments error.
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
		static int __CreateInstance(IntPtr L)
		{
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try {
				if(LuaDLL.Lua.lua_gettop(L) == 1)
				{
					
					Destiny.Game.Equip gen_ret = new Destiny.Game.Equip();
					translator.Push(L, gen_ret);
				    
					return 1;
				}
				// Both argument types are tested before anything is read. A string in slot 2 fails
				// the LUA_TNUMBER test and drops to the invalid-arguments error instead of being
				// converted.
				if(LuaDLL.Lua.lua_gettop(L) == 3 && LuaTypes.LUA_TNUMBER == LuaDLL.Lua.lua_type(L, 2)&& translator.Assignable<Destiny.Game.EquipPosition>(L, 3))
				{
					// The number in slot 2 becomes the item ID, and translator.Get then fills _pos
					// from slot 3, the value Assignable has just accepted.
					int _itemId = LuaDLL.Lua.xlua_tointeger(L, 2);
					Destiny.Game.EquipPosition _pos;translator.Get(L, 3, out _pos);
					
					Destiny.Game.Equip gen_ret = new Destiny.Game.Equip(_itemId, _pos);
					translator.Push(L, gen_ret);
				    
					return 1;
				}
				
			}
			catch(System.Exception gen_e) {
				// Exceptions thrown by either constructor end up here and reach Lua as an error
				// carrying the exception text.
				return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
			}
            // Reached only when no branch matched, for example Equip(1001), which gives a stack
            // top of 2.
            return LuaDLL.Lua.luaL_error(L, "invalid arguments to Destiny.Game.Equip constructor!");
            
		}
		
		
        
        
        /// <summary>
        /// Shared getter pattern: slot 1 is the Equip being read, one value is pushed and 1 tells
        /// Lua how many results there are. If slot 1 holds some other type the cast throws, and if
        /// it yields null the property access throws; the catch turns both into Lua errors.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_ItemID(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                Destiny.Game.Equip gen_to_be_invoked = (Destiny.Game.Equip)translator.FastGetCSObj(L, 1);
                // Integer properties go out directly as Lua integers through xlua_pushinteger.
                LuaDLL.Lua.xlua_pushinteger(L, gen_to_be_invoked.ItemID);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_Position(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                Destiny.Game.Equip gen_to_be_invoked = (Destiny.Game.Equip)translator.FastGetCSObj(L, 1);
                // Non-primitive values such as the position go through translator.Push, which
                // picks the Lua representation from the value's type.
                translator.Push(L, gen_to_be_invoked.Position);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_RefineLevel(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                Destiny.Game.Equip gen_to_be_invoked = (Destiny.Game.Equip)translator.FastGetCSObj(L, 1);
                LuaDLL.Lua.xlua_pushinteger(L, gen_to_be_invoked.RefineLevel);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_RefineAttributeTable(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                Destiny.Game.Equip gen_to_be_invoked = (Destiny.Game.Equip)translator.FastGetCSObj(L, 1);
                // Pushes the list object itself through the translator; no Lua table is built
                // here.
                translator.Push(L, gen_to_be_invoked.RefineAttributeTable);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_PotentialList(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                Destiny.Game.Equip gen_to_be_invoked = (Destiny.Game.Equip)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.PotentialList);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_ResetRefineTimes(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                Destiny.Game.Equip gen_to_be_invoked = (Destiny.Game.Equip)translator.FastGetCSObj(L, 1);
                LuaDLL.Lua.xlua_pushinteger(L, gen_to_be_invoked.ResetRefineTimes);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_TempAbilityList(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                Destiny.Game.Equip gen_to_be_invoked = (Destiny.Game.Equip)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.TempAbilityList);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_Ability(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                Destiny.Game.Equip gen_to_be_invoked = (Destiny.Game.Equip)translator.FastGetCSObj(L, 1);
                // Ability is a single object and is pushed through the translator in the same way
                // as the lists.
                translator.Push(L, gen_to_be_invoked.Ability);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_EnchantTimes(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                Destiny.Game.Equip gen_to_be_invoked = (Destiny.Game.Equip)translator.FastGetCSObj(L, 1);
                LuaDLL.Lua.xlua_pushinteger(L, gen_to_be_invoked.EnchantTimes);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_BreakthroughTimes(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                Destiny.Game.Equip gen_to_be_invoked = (Destiny.Game.Equip)translator.FastGetCSObj(L, 1);
                LuaDLL.Lua.xlua_pushinteger(L, gen_to_be_invoked.BreakthroughTimes);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_IsEnchant(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                Destiny.Game.Equip gen_to_be_invoked = (Destiny.Game.Equip)translator.FastGetCSObj(L, 1);
                // Boolean properties become Lua booleans through lua_pushboolean.
                LuaDLL.Lua.lua_pushboolean(L, gen_to_be_invoked.IsEnchant);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_IsRefineMax(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                Destiny.Game.Equip gen_to_be_invoked = (Destiny.Game.Equip)translator.FastGetCSObj(L, 1);
                // IsRefineMax is read-only from Lua because no setter is registered for it.
                LuaDLL.Lua.lua_pushboolean(L, gen_to_be_invoked.IsRefineMax);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_Data(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                Destiny.Game.Equip gen_to_be_invoked = (Destiny.Game.Equip)translator.FastGetCSObj(L, 1);
                // Data is pushed through the translator, and Lua cannot assign it because no Data
                // setter is registered.
                translator.Push(L, gen_to_be_invoked.Data);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_Name(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                Destiny.Game.Equip gen_to_be_invoked = (Destiny.Game.Equip)translator.FastGetCSObj(L, 1);
                // Name reaches Lua as a string through lua_pushstring.
                LuaDLL.Lua.lua_pushstring(L, gen_to_be_invoked.Name);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        
        
        /// <summary>
        /// Shared setter pattern: slot 1 is the Equip and slot 2 the assigned value, and 0 is
        /// returned because an assignment yields no Lua results. The Lua statement equip.ItemID =
        /// 1001 arrives here with 1001 in slot 2.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_ItemID(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                Destiny.Game.Equip gen_to_be_invoked = (Destiny.Game.Equip)translator.FastGetCSObj(L, 1);
                // No LUA_TNUMBER test is made here; whatever xlua_tointeger yields for slot 2
                // becomes the ItemID.
                gen_to_be_invoked.ItemID = LuaDLL.Lua.xlua_tointeger(L, 2);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_Position(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                Destiny.Game.Equip gen_to_be_invoked = (Destiny.Game.Equip)translator.FastGetCSObj(L, 1);
                // translator.Get converts slot 2 before the assignment runs, so if that conversion
                // throws, Position keeps its old value.
                Destiny.Game.EquipPosition gen_value;translator.Get(L, 2, out gen_value);
                gen_to_be_invoked.Position = gen_value;
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_RefineLevel(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                Destiny.Game.Equip gen_to_be_invoked = (Destiny.Game.Equip)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.RefineLevel = LuaDLL.Lua.xlua_tointeger(L, 2);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_RefineAttributeTable(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                Destiny.Game.Equip gen_to_be_invoked = (Destiny.Game.Equip)translator.FastGetCSObj(L, 1);
                // GetObject converts slot 2 toward the list type and the result is cast. The
                // property then holds whatever object that produces, in place of its previous list
                // reference.
                gen_to_be_invoked.RefineAttributeTable = (System.Collections.Generic.List<Destiny.Game.RefineAttributeValue>)translator.GetObject(L, 2, typeof(System.Collections.Generic.List<Destiny.Game.RefineAttributeValue>));
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_PotentialList(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                Destiny.Game.Equip gen_to_be_invoked = (Destiny.Game.Equip)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.PotentialList = (System.Collections.Generic.List<Destiny.Game.EquipPotential>)translator.GetObject(L, 2, typeof(System.Collections.Generic.List<Destiny.Game.EquipPotential>));
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_ResetRefineTimes(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                Destiny.Game.Equip gen_to_be_invoked = (Destiny.Game.Equip)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.ResetRefineTimes = LuaDLL.Lua.xlua_tointeger(L, 2);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_TempAbilityList(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                Destiny.Game.Equip gen_to_be_invoked = (Destiny.Game.Equip)translator.FastGetCSObj(L, 1);
                // TempAbilityList is replaced the same way, with List<Ability> as the conversion
                // target.
                gen_to_be_invoked.TempAbilityList = (System.Collections.Generic.List<Destiny.Game.Ability>)translator.GetObject(L, 2, typeof(System.Collections.Generic.List<Destiny.Game.Ability>));
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_Ability(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                Destiny.Game.Equip gen_to_be_invoked = (Destiny.Game.Equip)translator.FastGetCSObj(L, 1);
                // A single Ability goes through the same GetObject call, with Ability as the
                // target type.
                gen_to_be_invoked.Ability = (Destiny.Game.Ability)translator.GetObject(L, 2, typeof(Destiny.Game.Ability));
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_EnchantTimes(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                Destiny.Game.Equip gen_to_be_invoked = (Destiny.Game.Equip)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.EnchantTimes = LuaDLL.Lua.xlua_tointeger(L, 2);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_BreakthroughTimes(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                Destiny.Game.Equip gen_to_be_invoked = (Destiny.Game.Equip)translator.FastGetCSObj(L, 1);
                // BreakthroughTimes is written on the same integer path as the other counters, and
                // nothing is pushed back to Lua.
                gen_to_be_invoked.BreakthroughTimes = LuaDLL.Lua.xlua_tointeger(L, 2);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
    }
}
