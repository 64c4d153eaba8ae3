/*
 * Exposes Destiny.Game.MoJingSource to Lua through xLua. __Register builds an instance table with
 * one method, nineteen property getters and eighteen setters, then a class table whose call
 * creates a new object through __CreateInstance. Each callback receives the Lua state, finds the
 * ObjectTranslator bound to it, takes the target object from stack slot 1 and, in setters, the
 * assigned value from slot 2. Getters push one value and return 1, while setters and Initialize
 * return 0, which is the number of results Lua receives. A C# exception caught inside these
 * callbacks becomes a Lua error whose message starts with "c# exception:".
 */
using System;
using XLua;
using LuaAPI = XLua.LuaDLL.Lua;
using Destiny.Framework;
namespace CSObjectWrap
{
    /// <summary>
    /// Holds only static callbacks and the registration routine. Nothing in this class keeps state
    /// between calls, so every callback works only from the Lua stack it is given.
    /// </summary>
    public class DestinyGameMoJingSourceWrap
    {
        /// <summary>
        /// Does nothing. The wrapper is used only through its static members, so creating an
        /// instance has no effect on registration.
        /// </summary>
        public DestinyGameMoJingSourceWrap()
        {
        }

        /// <summary>
        /// The order of steps matters here. BeginObjectRegister and EndObjectRegister bracket the
        /// per-instance members, and only after that do BeginClassRegister and EndClassRegister
        /// bracket the static side. L is the Lua state the type is being registered into.
        /// </summary>
        public static void __Register(IntPtr L)
        {
			// The translator converts between Lua stack values and C# objects for this particular
			// state. The begin and end helpers and RegisterObject below all need it.
			ObjectTranslator translator = XLua.ObjectTranslatorPool.Instance.Find(L);
            System.Type type = typeof(Destiny.Game.MoJingSource);
			// The numbers are the counts of entries registered next: 0 metamethods, 1 method, 19
			// getters and 18 setters. Adding or removing a RegisterFunc line below means changing
			// the matching count here.
			XLua.Utils.BeginObjectRegister(type, L, translator, 0, 1, 19, 18, -1);
			
			// Initialize is the only method exposed on instances. Lua calls it with colon syntax,
			// so the object arrives in slot 1.
			XLua.Utils.RegisterFunc(L, XLua.Utils.METHOD_IDX, "Initialize", _m_Initialize);
			
			
			// Getters are keyed by the property name Lua reads, so indexing obj.Rank in a script
			// runs _g_get_Rank.
			XLua.Utils.RegisterFunc(L, XLua.Utils.GETTER_IDX, "SourceVersion", _g_get_SourceVersion);
            XLua.Utils.RegisterFunc(L, XLua.Utils.GETTER_IDX, "MoJingID", _g_get_MoJingID);
            XLua.Utils.RegisterFunc(L, XLua.Utils.GETTER_IDX, "Name", _g_get_Name);
            XLua.Utils.RegisterFunc(L, XLua.Utils.GETTER_IDX, "Icon", _g_get_Icon);
            XLua.Utils.RegisterFunc(L, XLua.Utils.GETTER_IDX, "Type", _g_get_Type);
            XLua.Utils.RegisterFunc(L, XLua.Utils.GETTER_IDX, "TextList", _g_get_TextList);
            XLua.Utils.RegisterFunc(L, XLua.Utils.GETTER_IDX, "MaxLevel", _g_get_MaxLevel);
            XLua.Utils.RegisterFunc(L, XLua.Utils.GETTER_IDX, "Rarity", _g_get_Rarity);
            XLua.Utils.RegisterFunc(L, XLua.Utils.GETTER_IDX, "RequireLevel", _g_get_RequireLevel);
            XLua.Utils.RegisterFunc(L, XLua.Utils.GETTER_IDX, "ExpTableID", _g_get_ExpTableID);
            XLua.Utils.RegisterFunc(L, XLua.Utils.GETTER_IDX, "RootID", _g_get_RootID);
            XLua.Utils.RegisterFunc(L, XLua.Utils.GETTER_IDX, "MoJingPrefixGroupIDList", _g_get_MoJingPrefixGroupIDList);
            XLua.Utils.RegisterFunc(L, XLua.Utils.GETTER_IDX, "Rank", _g_get_Rank);
            XLua.Utils.RegisterFunc(L, XLua.Utils.GETTER_IDX, "MaxMaterialTimes", _g_get_MaxMaterialTimes);
            XLua.Utils.RegisterFunc(L, XLua.Utils.GETTER_IDX, "IsPvP", _g_get_IsPvP);
            XLua.Utils.RegisterFunc(L, XLua.Utils.GETTER_IDX, "SourceID", _g_get_SourceID);
            // SourceName appears only among the getters and no setter is registered for it. That
            // is why there are 19 getters against 18 setters.
            XLua.Utils.RegisterFunc(L, XLua.Utils.GETTER_IDX, "SourceName", _g_get_SourceName);
            XLua.Utils.RegisterFunc(L, XLua.Utils.GETTER_IDX, "Description", _g_get_Description);
            XLua.Utils.RegisterFunc(L, XLua.Utils.GETTER_IDX, "Brief", _g_get_Brief);
            // Setters follow the same order as the getters, minus SourceName. For example,
            // obj.Rank = 3 in Lua reaches _s_set_Rank with 3 in slot 2.
            XLua.Utils.RegisterFunc(L, XLua.Utils.SETTER_IDX, "SourceVersion", _s_set_SourceVersion);
            XLua.Utils.RegisterFunc(L, XLua.Utils.SETTER_IDX, "MoJingID", _s_set_MoJingID);
            XLua.Utils.RegisterFunc(L, XLua.Utils.SETTER_IDX, "Name", _s_set_Name);
            XLua.Utils.RegisterFunc(L, XLua.Utils.SETTER_IDX, "Icon", _s_set_Icon);
            XLua.Utils.RegisterFunc(L, XLua.Utils.SETTER_IDX, "Type", _s_set_Type);
            XLua.Utils.RegisterFunc(L, XLua.Utils.SETTER_IDX, "TextList", _s_set_TextList);
            XLua.Utils.RegisterFunc(L, XLua.Utils.SETTER_IDX, "MaxLevel", _s_set_MaxLevel);
            XLua.Utils.RegisterFunc(L, XLua.Utils.SETTER_IDX, "Rarity", _s_set_Rarity);
            XLua.Utils.RegisterFunc(L, XLua.Utils.SETTER_IDX, "RequireLevel", _s_set_RequireLevel);
            XLua.Utils.RegisterFunc(L, XLua.Utils.SETTER_IDX, "ExpTableID", _s_set_ExpTableID);
            XLua.Utils.RegisterFunc(L, XLua.Utils.SETTER_IDX, "RootID", _s_set_RootID);
            XLua.Utils.RegisterFunc(L, XLua.Utils.SETTER_IDX, "MoJingPrefixGroupIDList", _s_set_MoJingPrefixGroupIDList);
            XLua.Utils.RegisterFunc(L, XLua.Utils.SETTER_IDX, "Rank", _s_set_Rank);
            XLua.Utils.RegisterFunc(L, XLua.Utils.SETTER_IDX, "MaxMaterialTimes", _s_set_MaxMaterialTimes);
            XLua.Utils.RegisterFunc(L, XLua.Utils.SETTER_IDX, "IsPvP", _s_set_IsPvP);
            XLua.Utils.RegisterFunc(L, XLua.Utils.SETTER_IDX, "SourceID", _s_set_SourceID);
            XLua.Utils.RegisterFunc(L, XLua.Utils.SETTER_IDX, "Description", _s_set_Description);
            XLua.Utils.RegisterFunc(L, XLua.Utils.SETTER_IDX, "Brief", _s_set_Brief);
            
            // The nulls supply no indexer, base-type or array access handlers, so member lookup on
            // instances depends only on the method, getter and setter entries filled in above.
            XLua.Utils.EndObjectRegister(type, L, translator, null, null,
                null, null, null);

            // Opens the class table with __CreateInstance as its constructor. It makes room for
            // one class field and for no static getters or setters, which matches the single
            // RegisterObject call below.
            XLua.Utils.BeginClassRegister(type, L, __CreateInstance, 1, 0, 0);
            
            
			
			// This is the one class field. Lua code can read UnderlyingSystemType on the class to
			// get the System.Type object for MoJingSource.
			XLua.Utils.RegisterObject(L, translator, XLua.Utils.CLS_IDX, "UnderlyingSystemType", type);
            
            
            
            // Closes the class table, ending registration. The instance and class tables are both
            // complete only after this call.
            XLua.Utils.EndClassRegister(type, L, translator);
        }

        /// <summary>
        /// Constructor callback. When Lua calls the class like a function, the class table itself
        /// is the first entry on the stack.
        /// </summary>
        [XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int __CreateInstance(IntPtr L)
        {
		    ObjectTranslator translator = XLua.ObjectTranslatorPool.Instance.Find(L); 
            try {
				// A stack height of exactly 1 means no arguments were passed besides the class
				// table. For example, MoJingSource() has height 1 and builds an object, while
				// MoJingSource(7) has height 2, skips this block and ends in the invalid-arguments
				// error.
				if(LuaAPI.lua_gettop(L) == 1)
				{
					Destiny.Game.MoJingSource gen_ret = new Destiny.Game.MoJingSource();
					// Leaves the new object on the stack; returning 1 tells Lua one result is
					// waiting.
					translator.Push(L, gen_ret);
					return 1;
				}
				
			} catch(Exception gen_e) {
				// An exception from the MoJingSource constructor or from Push is reported as a Lua
				// error that carries the exception's full text.
				return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
			}
			// Reached for any argument count other than zero, because no constructor taking
			// arguments is offered to Lua.
			return LuaAPI.luaL_error(L, "invalid arguments to Destiny.Game.MoJingSource constructor!");
            
        }
        
		/// <summary>
		/// Runs Initialize on the object in slot 1 and gives Lua no results.
		/// </summary>
		[XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_Initialize(IntPtr L)
        {
		    ObjectTranslator translator = XLua.ObjectTranslatorPool.Instance.Find(L);
                
            // This lookup and cast sit before the try block, unlike in the getters and setters.
            // Only exceptions from Initialize itself pass through the handler below.
            Destiny.Game.MoJingSource gen_to_be_invoked = (Destiny.Game.MoJingSource)translator.FastGetCSObj(L, 1);
            
            try {
                
                {
                    
                    // Takes no parameters. Any extra Lua arguments after the object are never
                    // read.
                    gen_to_be_invoked.Initialize(  );
                    
                    
                    
                    // Zero results, so the Lua call returns nothing.
                    return 0;
                }
                
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        
        
        
        /// <summary>
        /// Getter for SourceVersion. It reads the property from the object in slot 1 and pushes it
        /// as a Lua integer.
        /// </summary>
        [XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_SourceVersion(IntPtr L)
        {
		    ObjectTranslator translator = XLua.ObjectTranslatorPool.Instance.Find(L);
            try {
                // The lookup is inside the try block, so a failed cast of slot 1 is reported to
                // Lua as an error instead of leaving the callback as an exception.
                Destiny.Game.MoJingSource gen_to_be_invoked = (Destiny.Game.MoJingSource)translator.FastGetCSObj(L, 1);
            
			
                LuaAPI.xlua_pushinteger(L, gen_to_be_invoked.SourceVersion);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            // Exactly one value was pushed above, so the getter reports one result.
            return 1;
        }
        /// <summary>
        /// MoJingID takes the same integer path as SourceVersion: one property read, one integer
        /// pushed, one result.
        /// </summary>
        [XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_MoJingID(IntPtr L)
        {
		    ObjectTranslator translator = XLua.ObjectTranslatorPool.Instance.Find(L);
            try {
                Destiny.Game.MoJingSource gen_to_be_invoked = (Destiny.Game.MoJingSource)translator.FastGetCSObj(L, 1);
            
			
                LuaAPI.xlua_pushinteger(L, gen_to_be_invoked.MoJingID);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        /// <summary>
        /// Name is returned to Lua as a string through lua_pushstring.
        /// </summary>
        [XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_Name(IntPtr L)
        {
		    ObjectTranslator translator = XLua.ObjectTranslatorPool.Instance.Find(L);
            try {
                Destiny.Game.MoJingSource gen_to_be_invoked = (Destiny.Game.MoJingSource)translator.FastGetCSObj(L, 1);
            
			
                LuaAPI.lua_pushstring(L, gen_to_be_invoked.Name);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        /// <summary>
        /// Icon is returned as a string in the same way as Name.
        /// </summary>
        [XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_Icon(IntPtr L)
        {
		    ObjectTranslator translator = XLua.ObjectTranslatorPool.Instance.Find(L);
            try {
                Destiny.Game.MoJingSource gen_to_be_invoked = (Destiny.Game.MoJingSource)translator.FastGetCSObj(L, 1);
            
			
                LuaAPI.lua_pushstring(L, gen_to_be_invoked.Icon);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        /// <summary>
        /// The setter reads Type back as a MoJingType, so here it is pushed through the translator
        /// instead of as a plain number.
        /// </summary>
        [XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_Type(IntPtr L)
        {
		    ObjectTranslator translator = XLua.ObjectTranslatorPool.Instance.Find(L);
            try {
                Destiny.Game.MoJingSource gen_to_be_invoked = (Destiny.Game.MoJingSource)translator.FastGetCSObj(L, 1);
            
			
                translator.Push(L, gen_to_be_invoked.Type);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        /// <summary>
        /// TextList is a List of TagText, as the setter's cast shows. It is handed to Lua as one
        /// object through translator.Push, not as separate entries.
        /// </summary>
        [XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_TextList(IntPtr L)
        {
		    ObjectTranslator translator = XLua.ObjectTranslatorPool.Instance.Find(L);
            try {
                Destiny.Game.MoJingSource gen_to_be_invoked = (Destiny.Game.MoJingSource)translator.FastGetCSObj(L, 1);
            
			
                translator.Push(L, gen_to_be_invoked.TextList);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        /// <summary>
        /// MaxLevel is pushed as a Lua integer.
        /// </summary>
        [XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_MaxLevel(IntPtr L)
        {
		    ObjectTranslator translator = XLua.ObjectTranslatorPool.Instance.Find(L);
            try {
                Destiny.Game.MoJingSource gen_to_be_invoked = (Destiny.Game.MoJingSource)translator.FastGetCSObj(L, 1);
            
			
                LuaAPI.xlua_pushinteger(L, gen_to_be_invoked.MaxLevel);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        /// <summary>
        /// Rarity goes through translator.Push like Type, which matches the translator.Get call
        /// that reads it in _s_set_Rarity.
        /// </summary>
        [XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_Rarity(IntPtr L)
        {
		    ObjectTranslator translator = XLua.ObjectTranslatorPool.Instance.Find(L);
            try {
                Destiny.Game.MoJingSource gen_to_be_invoked = (Destiny.Game.MoJingSource)translator.FastGetCSObj(L, 1);
            
			
                translator.Push(L, gen_to_be_invoked.Rarity);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        /// <summary>
        /// RequireLevel is pushed as a Lua integer.
        /// </summary>
        [XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_RequireLevel(IntPtr L)
        {
		    ObjectTranslator translator = XLua.ObjectTranslatorPool.Instance.Find(L);
            try {
                Destiny.Game.MoJingSource gen_to_be_invoked = (Destiny.Game.MoJingSource)translator.FastGetCSObj(L, 1);
            
			
                LuaAPI.xlua_pushinteger(L, gen_to_be_invoked.RequireLevel);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        /// <summary>
        /// ExpTableID is pushed as a Lua integer.
        /// </summary>
        [XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_ExpTableID(IntPtr L)
        {
		    ObjectTranslator translator = XLua.ObjectTranslatorPool.Instance.Find(L);
            try {
                Destiny.Game.MoJingSource gen_to_be_invoked = (Destiny.Game.MoJingSource)translator.FastGetCSObj(L, 1);
            
			
                LuaAPI.xlua_pushinteger(L, gen_to_be_invoked.ExpTableID);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        /// <summary>
        /// RootID is pushed as a Lua integer.
        /// </summary>
        [XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_RootID(IntPtr L)
        {
		    ObjectTranslator translator = XLua.ObjectTranslatorPool.Instance.Find(L);
            try {
                Destiny.Game.MoJingSource gen_to_be_invoked = (Destiny.Game.MoJingSource)translator.FastGetCSObj(L, 1);
            
			
                LuaAPI.xlua_pushinteger(L, gen_to_be_invoked.RootID);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        /// <summary>
        /// MoJingPrefixGroupIDList is a List of int. It is pushed as a single object, so Lua
        /// receives the list, not its numbers one by one.
        /// </summary>
        [XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_MoJingPrefixGroupIDList(IntPtr L)
        {
		    ObjectTranslator translator = XLua.ObjectTranslatorPool.Instance.Find(L);
            try {
                Destiny.Game.MoJingSource gen_to_be_invoked = (Destiny.Game.MoJingSource)translator.FastGetCSObj(L, 1);
            
			
                translator.Push(L, gen_to_be_invoked.MoJingPrefixGroupIDList);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        /// <summary>
        /// Rank is pushed as a Lua integer.
        /// </summary>
        [XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_Rank(IntPtr L)
        {
		    ObjectTranslator translator = XLua.ObjectTranslatorPool.Instance.Find(L);
            try {
                Destiny.Game.MoJingSource gen_to_be_invoked = (Destiny.Game.MoJingSource)translator.FastGetCSObj(L, 1);
            
			
                LuaAPI.xlua_pushinteger(L, gen_to_be_invoked.Rank);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        /// <summary>
        /// MaxMaterialTimes is pushed as a Lua integer.
        /// </summary>
        [XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_MaxMaterialTimes(IntPtr L)
        {
		    ObjectTranslator translator = XLua.ObjectTranslatorPool.Instance.Find(L);
            try {
                Destiny.Game.MoJingSource gen_to_be_invoked = (Destiny.Game.MoJingSource)translator.FastGetCSObj(L, 1);
            
			
                LuaAPI.xlua_pushinteger(L, gen_to_be_invoked.MaxMaterialTimes);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        /// <summary>
        /// IsPvP is pushed as a Lua boolean, so scripts see true or false, not a number.
        /// </summary>
        [XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_IsPvP(IntPtr L)
        {
		    ObjectTranslator translator = XLua.ObjectTranslatorPool.Instance.Find(L);
            try {
                Destiny.Game.MoJingSource gen_to_be_invoked = (Destiny.Game.MoJingSource)translator.FastGetCSObj(L, 1);
            
			
                LuaAPI.lua_pushboolean(L, gen_to_be_invoked.IsPvP);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        /// <summary>
        /// SourceID is pushed as a Lua integer. Unlike SourceName, it also has a registered setter.
        /// </summary>
        [XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_SourceID(IntPtr L)
        {
		    ObjectTranslator translator = XLua.ObjectTranslatorPool.Instance.Find(L);
            try {
                Destiny.Game.MoJingSource gen_to_be_invoked = (Destiny.Game.MoJingSource)translator.FastGetCSObj(L, 1);
            
			
                LuaAPI.xlua_pushinteger(L, gen_to_be_invoked.SourceID);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        /// <summary>
        /// Getter for SourceName, the one property with no setter registered. Lua scripts can read
        /// it, but this wrapper gives them no way to assign it.
        /// </summary>
        [XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_SourceName(IntPtr L)
        {
		    ObjectTranslator translator = XLua.ObjectTranslatorPool.Instance.Find(L);
            try {
                Destiny.Game.MoJingSource gen_to_be_invoked = (Destiny.Game.MoJingSource)translator.FastGetCSObj(L, 1);
            
			
                LuaAPI.lua_pushstring(L, gen_to_be_invoked.SourceName);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        /// <summary>
        /// Description is pushed as a Lua string.
        /// </summary>
        [XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_Description(IntPtr L)
        {
		    ObjectTranslator translator = XLua.ObjectTranslatorPool.Instance.Find(L);
            try {
                Destiny.Game.MoJingSource gen_to_be_invoked = (Destiny.Game.MoJingSource)translator.FastGetCSObj(L, 1);
            
			
                LuaAPI.lua_pushstring(L, gen_to_be_invoked.Description);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        /// <summary>
        /// Brief is pushed as a Lua string and is the last getter registered.
        /// </summary>
        [XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_Brief(IntPtr L)
        {
		    ObjectTranslator translator = XLua.ObjectTranslatorPool.Instance.Find(L);
            try {
                Destiny.Game.MoJingSource gen_to_be_invoked = (Destiny.Game.MoJingSource)translator.FastGetCSObj(L, 1);
            
			
                LuaAPI.lua_pushstring(L, gen_to_be_invoked.Brief);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Setter for SourceVersion. It takes the object from slot 1 and the assigned value from
        /// slot 2, then returns 0 because an assignment yields no Lua result.
        /// </summary>
        [XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_SourceVersion(IntPtr L)
        {
		    ObjectTranslator translator = XLua.ObjectTranslatorPool.Instance.Find(L);
            try {
                Destiny.Game.MoJingSource gen_to_be_invoked = (Destiny.Game.MoJingSource)translator.FastGetCSObj(L, 1);
            
				
                    int gen_value;
                    
					// No type test comes before this conversion, so whatever value sits in slot 2
					// is converted as it is. For example, obj.SourceVersion = 5 stores 5.
					gen_value = LuaAPI.xlua_tointeger(L, 2);
					
					gen_to_be_invoked.SourceVersion = gen_value;
				
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        /// <summary>
        /// MoJingID is set from slot 2 through the same integer conversion as SourceVersion.
        /// </summary>
        [XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_MoJingID(IntPtr L)
        {
		    ObjectTranslator translator = XLua.ObjectTranslatorPool.Instance.Find(L);
            try {
                Destiny.Game.MoJingSource gen_to_be_invoked = (Destiny.Game.MoJingSource)translator.FastGetCSObj(L, 1);
            
				
                    int gen_value;
                    
					gen_value = LuaAPI.xlua_tointeger(L, 2);
					
					gen_to_be_invoked.MoJingID = gen_value;
				
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        /// <summary>
        /// Name is set from the string in slot 2.
        /// </summary>
        [XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_Name(IntPtr L)
        {
		    ObjectTranslator translator = XLua.ObjectTranslatorPool.Instance.Find(L);
            try {
                Destiny.Game.MoJingSource gen_to_be_invoked = (Destiny.Game.MoJingSource)translator.FastGetCSObj(L, 1);
            
				
                    string gen_value;
                    
					// lua_tostring also accepts a number and yields its text, so obj.Name = 12
					// stores "12".
					gen_value = LuaAPI.lua_tostring(L, 2);
					
					gen_to_be_invoked.Name = gen_value;
				
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        /// <summary>
        /// Icon is set from slot 2 with the same string conversion as Name.
        /// </summary>
        [XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_Icon(IntPtr L)
        {
		    ObjectTranslator translator = XLua.ObjectTranslatorPool.Instance.Find(L);
            try {
                Destiny.Game.MoJingSource gen_to_be_invoked = (Destiny.Game.MoJingSource)translator.FastGetCSObj(L, 1);
            
				
                    string gen_value;
                    
					gen_value = LuaAPI.lua_tostring(L, 2);
					
					gen_to_be_invoked.Icon = gen_value;
				
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        /// <summary>
        /// Setter for Type. It converts slot 2 into a MoJingType through the translator instead of
        /// reading a raw integer.
        /// </summary>
        [XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_Type(IntPtr L)
        {
		    ObjectTranslator translator = XLua.ObjectTranslatorPool.Instance.Find(L);
            try {
                Destiny.Game.MoJingSource gen_to_be_invoked = (Destiny.Game.MoJingSource)translator.FastGetCSObj(L, 1);
            
				
                    Destiny.Game.MoJingType gen_value;
                    
					// The generic Get overload chooses its conversion from the type of the out
					// parameter, which here is MoJingType.
					translator.Get( L, 2, out gen_value);
					
					gen_to_be_invoked.Type = gen_value;
				
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        /// <summary>
        /// Setter for TextList. It expects slot 2 to hold a List of TagText.
        /// </summary>
        [XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_TextList(IntPtr L)
        {
		    ObjectTranslator translator = XLua.ObjectTranslatorPool.Instance.Find(L);
            try {
                Destiny.Game.MoJingSource gen_to_be_invoked = (Destiny.Game.MoJingSource)translator.FastGetCSObj(L, 1);
            
				
                    System.Collections.Generic.List<Destiny.Framework.TagText> gen_value;
                    
					// GetObject is asked for a List of TagText and its result is cast directly. A
					// returned object of another type throws InvalidCastException, which the catch
					// below reports to Lua.
					gen_value = (System.Collections.Generic.List<Destiny.Framework.TagText>)translator.GetObject(L, 2, typeof(System.Collections.Generic.List<Destiny.Framework.TagText>));
					
					gen_to_be_invoked.TextList = gen_value;
				
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        /// <summary>
        /// MaxLevel is set from slot 2 through the integer conversion.
        /// </summary>
        [XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_MaxLevel(IntPtr L)
        {
		    ObjectTranslator translator = XLua.ObjectTranslatorPool.Instance.Find(L);
            try {
                Destiny.Game.MoJingSource gen_to_be_invoked = (Destiny.Game.MoJingSource)translator.FastGetCSObj(L, 1);
            
				
                    int gen_value;
                    
					gen_value = LuaAPI.xlua_tointeger(L, 2);
					
					gen_to_be_invoked.MaxLevel = gen_value;
				
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        /// <summary>
        /// Setter for Rarity. Like Type, it is converted through the translator's generic Get, here
        /// with a Rarity out parameter.
        /// </summary>
        [XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_Rarity(IntPtr L)
        {
		    ObjectTranslator translator = XLua.ObjectTranslatorPool.Instance.Find(L);
            try {
                Destiny.Game.MoJingSource gen_to_be_invoked = (Destiny.Game.MoJingSource)translator.FastGetCSObj(L, 1);
            
				
                    Rarity gen_value;
                    
					translator.Get( L, 2, out gen_value);
					
					gen_to_be_invoked.Rarity = gen_value;
				
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        /// <summary>
        /// RequireLevel is set from slot 2 through the integer conversion.
        /// </summary>
        [XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_RequireLevel(IntPtr L)
        {
		    ObjectTranslator translator = XLua.ObjectTranslatorPool.Instance.Find(L);
            try {
                Destiny.Game.MoJingSource gen_to_be_invoked = (Destiny.Game.MoJingSource)translator.FastGetCSObj(L, 1);
            
				
                    int gen_value;
                    
					gen_value = LuaAPI.xlua_tointeger(L, 2);
					
					gen_to_be_invoked.RequireLevel = gen_value;
				
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        /// <summary>
        /// ExpTableID is set from slot 2 through the integer conversion.
        /// </summary>
        [XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_ExpTableID(IntPtr L)
        {
		    ObjectTranslator translator = XLua.ObjectTranslatorPool.Instance.Find(L);
            try {
                Destiny.Game.MoJingSource gen_to_be_invoked = (Destiny.Game.MoJingSource)translator.FastGetCSObj(L, 1);
            
				
                    int gen_value;
                    
					gen_value = LuaAPI.xlua_tointeger(L, 2);
					
					gen_to_be_invoked.ExpTableID = gen_value;
				
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        /// <summary>
        /// RootID is set from slot 2 through the integer conversion.
        /// </summary>
        [XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_RootID(IntPtr L)
        {
		    ObjectTranslator translator = XLua.ObjectTranslatorPool.Instance.Find(L);
            try {
                Destiny.Game.MoJingSource gen_to_be_invoked = (Destiny.Game.MoJingSource)translator.FastGetCSObj(L, 1);
            
				
                    int gen_value;
                    
					gen_value = LuaAPI.xlua_tointeger(L, 2);
					
					gen_to_be_invoked.RootID = gen_value;
				
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        /// <summary>
        /// Setter for MoJingPrefixGroupIDList. It expects slot 2 to hold a List of int.
        /// </summary>
        [XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_MoJingPrefixGroupIDList(IntPtr L)
        {
		    ObjectTranslator translator = XLua.ObjectTranslatorPool.Instance.Find(L);
            try {
                Destiny.Game.MoJingSource gen_to_be_invoked = (Destiny.Game.MoJingSource)translator.FastGetCSObj(L, 1);
            
				
                    System.Collections.Generic.List<int> gen_value;
                    
					// Same pattern as TextList: the value from GetObject is cast directly to List
					// of int, so an object of another type fails here and becomes a Lua error.
					gen_value = (System.Collections.Generic.List<int>)translator.GetObject(L, 2, typeof(System.Collections.Generic.List<int>));
					
					gen_to_be_invoked.MoJingPrefixGroupIDList = gen_value;
				
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        /// <summary>
        /// Rank is set from slot 2 through the integer conversion.
        /// </summary>
        [XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_Rank(IntPtr L)
        {
		    ObjectTranslator translator = XLua.ObjectTranslatorPool.Instance.Find(L);
            try {
                Destiny.Game.MoJingSource gen_to_be_invoked = (Destiny.Game.MoJingSource)translator.FastGetCSObj(L, 1);
            
				
                    int gen_value;
                    
					gen_value = LuaAPI.xlua_tointeger(L, 2);
					
					gen_to_be_invoked.Rank = gen_value;
				
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        /// <summary>
        /// MaxMaterialTimes is set from slot 2 through the integer conversion.
        /// </summary>
        [XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_MaxMaterialTimes(IntPtr L)
        {
		    ObjectTranslator translator = XLua.ObjectTranslatorPool.Instance.Find(L);
            try {
                Destiny.Game.MoJingSource gen_to_be_invoked = (Destiny.Game.MoJingSource)translator.FastGetCSObj(L, 1);
            
				
                    int gen_value;
                    
					gen_value = LuaAPI.xlua_tointeger(L, 2);
					
					gen_to_be_invoked.MaxMaterialTimes = gen_value;
				
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        /// <summary>
        /// Setter for IsPvP, converting slot 2 with Lua truth rules instead of expecting a real
        /// boolean.
        /// </summary>
        [XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_IsPvP(IntPtr L)
        {
		    ObjectTranslator translator = XLua.ObjectTranslatorPool.Instance.Find(L);
            try {
                Destiny.Game.MoJingSource gen_to_be_invoked = (Destiny.Game.MoJingSource)translator.FastGetCSObj(L, 1);
            
				
                    bool gen_value;
                    
					// Under Lua truth rules only nil and false give false. For example, obj.IsPvP
					// = 0 stores true, and obj.IsPvP = nil stores false.
					gen_value = LuaAPI.lua_toboolean(L, 2);
					
					gen_to_be_invoked.IsPvP = gen_value;
				
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        /// <summary>
        /// SourceID is set from slot 2 through the integer conversion. Its name partner SourceName
        /// has no setter.
        /// </summary>
        [XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_SourceID(IntPtr L)
        {
		    ObjectTranslator translator = XLua.ObjectTranslatorPool.Instance.Find(L);
            try {
                Destiny.Game.MoJingSource gen_to_be_invoked = (Destiny.Game.MoJingSource)translator.FastGetCSObj(L, 1);
            
				
                    int gen_value;
                    
					gen_value = LuaAPI.xlua_tointeger(L, 2);
					
					gen_to_be_invoked.SourceID = gen_value;
				
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        /// <summary>
        /// Description is set from the string in slot 2, and numbers are turned into their text as
        /// for Name.
        /// </summary>
        [XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_Description(IntPtr L)
        {
		    ObjectTranslator translator = XLua.ObjectTranslatorPool.Instance.Find(L);
            try {
                Destiny.Game.MoJingSource gen_to_be_invoked = (Destiny.Game.MoJingSource)translator.FastGetCSObj(L, 1);
            
				
                    string gen_value;
                    
					gen_value = LuaAPI.lua_tostring(L, 2);
					
					gen_to_be_invoked.Description = gen_value;
				
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        /// <summary>
        /// Brief is set from the string in slot 2. It is the last setter, and with it all 18
        /// counted in BeginObjectRegister are defined.
        /// </summary>
        [XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_Brief(IntPtr L)
        {
		    ObjectTranslator translator = XLua.ObjectTranslatorPool.Instance.Find(L);
            try {
                Destiny.Game.MoJingSource gen_to_be_invoked = (Destiny.Game.MoJingSource)translator.FastGetCSObj(L, 1);
            
				
                    string gen_value;
                    
					gen_value = LuaAPI.lua_tostring(L, 2);
					
					gen_to_be_invoked.Brief = gen_value;
				
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            // Zero results, as for every setter in this class.
            return 0;
        }
        
		
		
		
		
    }
}
