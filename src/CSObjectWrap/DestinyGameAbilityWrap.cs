/*
 * Exposes Destiny.Game.Ability to Lua scripts through xLua. __Register builds the type's Lua-side
 * tables. It maps the read-only Data property, the read-write AbilityID, Level, Order and
 * LearnType properties, and a constructor onto the static callbacks below. Each callback resolves
 * the ObjectTranslator for the calling Lua state and reads the target Ability from stack slot 1. A
 * getter pushes one result, and a setter reads its value from slot 2. Any C# exception is
 * re-raised as a Lua error so it does not cross the native boundary.
 */
using LuaDLL = XLua.LuaDLL.Lua;

namespace CSObjectWrap
{
    /// <summary>
    /// Holds only static callbacks; the instance constructor does nothing.
    /// </summary>
    public class DestinyGameAbilityWrap
    {
        public DestinyGameAbilityWrap()
        {

        }

        /// <summary>
        /// Must run against a Lua state before scripts touch Ability; registration is split into an
        /// object phase for per-instance members and a class phase for the static table.
        /// </summary>
        public static void __Register(System.IntPtr L)
        {
			XLua.ObjectTranslator translator = XLua.ObjectTranslatorPool.Instance.Find(L);
            // The 5 and 4 equal the counts of getter and setter registrations that follow, so keep
            // them in step when adding or removing a property.
            XLua.Utils.BeginObjectRegister(typeof(Destiny.Game.Ability), L, translator, 0, 0, 5, 4, -1);
            
			// Data is registered as a getter only, so from Lua it can be read but not assigned.
			XLua.Utils.RegisterFunc(L, XLua.Utils.GETTER_IDX, "Data", _g_get_Data);
			XLua.Utils.RegisterFunc(L, XLua.Utils.GETTER_IDX, "AbilityID", _g_get_AbilityID);
			XLua.Utils.RegisterFunc(L, XLua.Utils.GETTER_IDX, "Level", _g_get_Level);
			XLua.Utils.RegisterFunc(L, XLua.Utils.GETTER_IDX, "Order", _g_get_Order);
			XLua.Utils.RegisterFunc(L, XLua.Utils.GETTER_IDX, "LearnType", _g_get_LearnType);
            // No setter exists for Data; assigning it from Lua is not routed to any callback here.
            XLua.Utils.RegisterFunc(L, XLua.Utils.SETTER_IDX, "AbilityID", _s_set_AbilityID);
            XLua.Utils.RegisterFunc(L, XLua.Utils.SETTER_IDX, "Level", _s_set_Level);
            XLua.Utils.RegisterFunc(L, XLua.Utils.SETTER_IDX, "Order", _s_set_Order);
            XLua.Utils.RegisterFunc(L, XLua.Utils.SETTER_IDX, "LearnType", _s_set_LearnType);
            XLua.Utils.EndObjectRegister(typeof(Destiny.Game.Ability), L, translator, null, null, null, null, null);

            // __CreateInstance becomes the handler when Lua calls the class table as a function.
            XLua.Utils.BeginClassRegister(typeof(Destiny.Game.Ability), L, __CreateInstance, 1, 0, 0);
            
			// Publishes the System.Type itself on the class table so Lua code can reach the
			// reflected type.
			XLua.Utils.RegisterObject(L, translator, XLua.Utils.CLS_IDX, "UnderlyingSystemType", typeof(Destiny.Game.Ability));
            
            XLua.Utils.EndClassRegister(typeof(Destiny.Game.Ability), L, translator);
        }

        /// <summary>
        /// Marks each callback as a native-invocable Lua C function, which AOT platforms need to
        /// call it from unmanaged code.
        /// </summary>
        [XLua.MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int __CreateInstance(System.IntPtr L)
        {
			XLua.ObjectTranslator translator = XLua.ObjectTranslatorPool.Instance.Find(L);
            
            try {
                // Only a stack of exactly one value, the callee with no constructor arguments,
                // builds an instance; for example Ability(5) leaves two values and falls through
                // to the invalid-arguments error.
                if(LuaDLL.lua_gettop(L) == 1)
                {
                    
					Destiny.Game.Ability __cl_gen_ret = new Destiny.Game.Ability();
					translator.Push(L, __cl_gen_ret);
                    
                    // Tells Lua that one value, the new Ability, is returned.
                    return 1;
                }
                
			} catch(System.Exception __gen_e) {
				// The full exception text, including its stack trace, becomes the Lua error
				// message.
				return LuaDLL.luaL_error(L, "c# exception:" + __gen_e);
			}
            
            return LuaDLL.luaL_error(L, "invalid arguments to Destiny.Game.Ability constructor!");
            
        }

        [XLua.MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_Data(System.IntPtr L)
        {
            XLua.ObjectTranslator translator = XLua.ObjectTranslatorPool.Instance.Find(L);
            try {
                // Slot 1 is the Ability the property was accessed on; the cast throws if it holds
                // something else, which the catch turns into a Lua error.
                Destiny.Game.Ability gen_to_be_invoked = (Destiny.Game.Ability)translator.FastGetCSObj(L, 1);
                // Data goes through the generic translator push, so its Lua form depends on how
                // the translator maps its type.
                translator.Push(L, gen_to_be_invoked.Data);
            } catch(System.Exception gen_e) {
                return LuaDLL.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [XLua.MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_AbilityID(System.IntPtr L)
        {
            XLua.ObjectTranslator translator = XLua.ObjectTranslatorPool.Instance.Find(L);
            try {
                Destiny.Game.Ability gen_to_be_invoked = (Destiny.Game.Ability)translator.FastGetCSObj(L, 1);
                // Integer properties are pushed directly as Lua integers, skipping the
                // translator's object handling.
                LuaDLL.xlua_pushinteger(L, gen_to_be_invoked.AbilityID);
            } catch(System.Exception gen_e) {
                return LuaDLL.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [XLua.MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_Level(System.IntPtr L)
        {
            XLua.ObjectTranslator translator = XLua.ObjectTranslatorPool.Instance.Find(L);
            try {
                Destiny.Game.Ability gen_to_be_invoked = (Destiny.Game.Ability)translator.FastGetCSObj(L, 1);
                LuaDLL.xlua_pushinteger(L, gen_to_be_invoked.Level);
            } catch(System.Exception gen_e) {
                return LuaDLL.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [XLua.MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_Order(System.IntPtr L)
        {
            XLua.ObjectTranslator translator = XLua.ObjectTranslatorPool.Instance.Find(L);
            try {
                Destiny.Game.Ability gen_to_be_invoked = (Destiny.Game.Ability)translator.FastGetCSObj(L, 1);
                LuaDLL.xlua_pushinteger(L, gen_to_be_invoked.Order);
            } catch(System.Exception gen_e) {
                return LuaDLL.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [XLua.MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_LearnType(System.IntPtr L)
        {
            XLua.ObjectTranslator translator = XLua.ObjectTranslatorPool.Instance.Find(L);
            try {
                Destiny.Game.Ability gen_to_be_invoked = (Destiny.Game.Ability)translator.FastGetCSObj(L, 1);
                // LearnType is an enum-like value, so it goes through the translator rather than
                // the integer push used for the numeric properties.
                translator.Push(L, gen_to_be_invoked.LearnType);
            } catch(System.Exception gen_e) {
                return LuaDLL.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [XLua.MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_AbilityID(System.IntPtr L)
        {
            XLua.ObjectTranslator translator = XLua.ObjectTranslatorPool.Instance.Find(L);
            try {
                Destiny.Game.Ability gen_to_be_invoked = (Destiny.Game.Ability)translator.FastGetCSObj(L, 1);
                // Slot 2 holds the value assigned in Lua, read as an integer.
                gen_to_be_invoked.AbilityID = LuaDLL.xlua_tointeger(L, 2);
            } catch(System.Exception gen_e) {
                return LuaDLL.luaL_error(L, "c# exception:" + gen_e);
            }
            // Setters return zero values to Lua.
            return 0;
        }
        
        [XLua.MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_Level(System.IntPtr L)
        {
            XLua.ObjectTranslator translator = XLua.ObjectTranslatorPool.Instance.Find(L);
            try {
                Destiny.Game.Ability gen_to_be_invoked = (Destiny.Game.Ability)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.Level = LuaDLL.xlua_tointeger(L, 2);
            } catch(System.Exception gen_e) {
                return LuaDLL.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [XLua.MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_Order(System.IntPtr L)
        {
            XLua.ObjectTranslator translator = XLua.ObjectTranslatorPool.Instance.Find(L);
            try {
                Destiny.Game.Ability gen_to_be_invoked = (Destiny.Game.Ability)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.Order = LuaDLL.xlua_tointeger(L, 2);
            } catch(System.Exception gen_e) {
                return LuaDLL.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [XLua.MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_LearnType(System.IntPtr L)
        {
            XLua.ObjectTranslator translator = XLua.ObjectTranslatorPool.Instance.Find(L);
            try {
                Destiny.Game.Ability gen_to_be_invoked = (Destiny.Game.Ability)translator.FastGetCSObj(L, 1);
                // The translator converts slot 2 into an AbilityLearnType before the assignment.
                Destiny.Game.AbilityLearnType gen_value;translator.Get(L, 2, out gen_value);
				gen_to_be_invoked.LearnType = gen_value;
            } catch(System.Exception gen_e) {
                return LuaDLL.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
    }
}
