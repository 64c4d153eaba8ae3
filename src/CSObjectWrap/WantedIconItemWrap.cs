/*
 * Exposes WantedIconItem to Lua: __Register binds three instance methods, eleven field getters and
 * eleven setters by name, then a no-argument constructor and an UnderlyingSystemType entry on the
 * class. Each instance callback looks up the ObjectTranslator for the calling state, reads the
 * item from stack slot 1 and any argument from slot 2 onward, and returns the number of values it
 * pushed. SetData forwards to the item, while SendRequest and SendPassportRequest forward to
 * ClientHelper with the item passed in. Exceptions inside each try block become Lua errors.
 */
using System;
using UnityEngine;
using XLua;
using LuaAPI = XLua.LuaDLL.Lua;
using LuaCSFunction = XLua.LuaDLL.lua_CSFunction;

namespace CSObjectWrap
{
    using Utils = XLua.Utils;
    public class WantedIconItemWrap
    {
        public static void __Register(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            // The numbers after the translator match the registrations that follow: 3 methods, 11
            // getters and 11 setters; keep them in step with the RegisterFunc lines when members
            // are added or removed.
            Utils.BeginObjectRegister(typeof(WantedIconItem), L, translator, 0, 3, 11, 11);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "SetData", _m_SetData);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "SendRequest", _m_SendRequest);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "SendPassportRequest", _m_SendPassportRequest);
            // Data is registered only as a getter, so Lua can read it but has no setter in this
            // table to assign it.
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "Data", _g_get_Data);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "spData", _g_get_spData);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "itemSpecial", _g_get_itemSpecial);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "btnCancel", _g_get_btnCancel);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "iconMonster", _g_get_iconMonster);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "txtName", _g_get_txtName);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "spChecked", _g_get_spChecked);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "spEmpty", _g_get_spEmpty);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "txtPosition", _g_get_txtPosition);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "OnItemClickAction", _g_get_OnItemClickAction);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "OnIngoreClickAction", _g_get_OnIngoreClickAction);
            // IsChoosed is registered only as a setter, with no matching getter, so Lua can assign
            // it but not read it back through this table.
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "IsChoosed", _s_set_IsChoosed);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "spData", _s_set_spData);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "itemSpecial", _s_set_itemSpecial);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "btnCancel", _s_set_btnCancel);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "iconMonster", _s_set_iconMonster);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "txtName", _s_set_txtName);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "spChecked", _s_set_spChecked);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "spEmpty", _s_set_spEmpty);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "txtPosition", _s_set_txtPosition);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "OnItemClickAction", _s_set_OnItemClickAction);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "OnIngoreClickAction", _s_set_OnIngoreClickAction);
			
			Utils.EndObjectRegister(typeof(WantedIconItem), L, translator, null, null, 
			    null, null, null);
			
			// The class side gets __CreateInstance as its constructor plus one class field,
			// UnderlyingSystemType, holding the Type object.
			Utils.BeginClassRegister(typeof(WantedIconItem), L, __CreateInstance, 1, 0, 0);
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "UnderlyingSystemType", typeof(WantedIconItem));
			
            Utils.EndClassRegister(typeof(WantedIconItem), L, translator);
        }
		
		
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int __CreateInstance(System.IntPtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try {
				// Only the slot-1 value may be present, so the constructor takes no arguments;
				// passing any argument skips this branch and reaches the invalid-arguments error.
				if(LuaAPI.lua_gettop(L) == 1)
				{
					
			    		WantedIconItem gen_ret = new WantedIconItem();
					translator.Push(L, gen_ret);
			    		return 1;
			    }
			    
			} catch(System.Exception gen_e) {
				return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
			}
			return LuaAPI.luaL_error(L, "invalid arguments to WantedIconItem constructor!");
            
        }
		
		
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_SetData(System.IntPtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            // The self object is fetched and cast before the try, so a failure here is not handled
            // by the catch below.
            WantedIconItem gen_to_be_invoked = (WantedIconItem)translator.FastGetCSObj(L, 1);
            try {
            
                
                {
                    // No count or type check is made; the slot-2 value is handed to SetData as a
                    // plain object.
                    object _data = translator.GetObject(L, 2, typeof(object));
                    
                    gen_to_be_invoked.SetData( _data );
                    
                    
                    
                    // Returning 0 tells Lua the call produced no results.
                    return 0;
                }
                
            } catch(System.Exception gen_e) {
                // luaL_error raises a Lua error with the exception's ToString text appended, so
                // the Lua caller sees the C# message and stack trace.
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_SendRequest(System.IntPtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            WantedIconItem gen_to_be_invoked = (WantedIconItem)translator.FastGetCSObj(L, 1);
            // The stack height, self included, decides which overload fits; for
            // item:SendRequest(5) it is 2.
            int gen_param_count = LuaAPI.lua_gettop(L);
            
			
            try {
            
            
                // First overload: slot 2 must be a Lua number, and slot 3 must be absent or pass
                // the object check. Example: item:SendRequest(5, 9, 7) has height 4 with a number
                // in slot 2, so provided slot 3 passes, it takes this branch with id 5 and args
                // built from slots 3 and 4.
                if(gen_param_count >= 2&& LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TNUMBER&& (LuaAPI.lua_type(L, 3) == LuaTypes.LUA_TNONE || translator.Assignable<object>(L, 3)))
                {
                    int _id = LuaAPI.xlua_tointeger(L, 2);
                    // GetParams gathers the values from slot 3 up to the top of the stack into the
                    // object array passed on as the request arguments.
                    object[] _args = translator.GetParams<object>(L, 3);
                    ClientHelper.SendRequest( (MonoBehaviour)gen_to_be_invoked, _id, _args );
                    
                    
                    
                    return 0;
                }
                // Second overload, tried only when the first test fails: slot 2 must convert to
                // GameRequestType. Because the number test runs first, a numeric slot 2 that also
                // passes the slot-3 check is sent as an int id and never reaches this enum branch.
                if(gen_param_count >= 2&& translator.Assignable<GameRequestType>(L, 2)&& (LuaAPI.lua_type(L, 3) == LuaTypes.LUA_TNONE || translator.Assignable<object>(L, 3)))
                {
                    GameRequestType _gameReqType;translator.Get(L, 2, out _gameReqType);
                    object[] _args = translator.GetParams<object>(L, 3);
                    // The work is done by the static ClientHelper.SendRequest, which receives the
                    // item cast to MonoBehaviour.
                    ClientHelper.SendRequest( (MonoBehaviour)gen_to_be_invoked, _gameReqType, _args );
                    
                    
                    
                    return 0;
                }
                
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
            // Reached when neither overload matches, for example item:SendRequest() with only the
            // self slot, or a slot 2 that is neither a number nor a GameRequestType.
            return LuaAPI.luaL_error(L, "invalid arguments to WantedIconItem.SendRequest!");
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_SendPassportRequest(System.IntPtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            WantedIconItem gen_to_be_invoked = (WantedIconItem)translator.FastGetCSObj(L, 1);
            try {
            
                
                {
                    // Unlike SendRequest there is no count or type test here; whatever Get
                    // produces from slot 2 is used as the request type.
                    GameRequestType _gameReqType;translator.Get(L, 2, out _gameReqType);
                    object[] _args = translator.GetParams<object>(L, 3);
                    
                    // The item is passed to ClientHelper.SendPassportRequest as itself, without
                    // the MonoBehaviour cast used by SendRequest.
                    ClientHelper.SendPassportRequest( gen_to_be_invoked, _gameReqType, _args );
                    
                    
                    
                    return 0;
                }
                
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_Data(System.IntPtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                // Getter pattern repeated below: the item comes from slot 1 inside the try, its
                // field is pushed with translator.Push, and 1 is returned as the result count. A
                // null self throws when its field is read, and a wrong-typed self fails the cast;
                // the catch turns either into a Lua error.
                WantedIconItem gen_to_be_invoked = (WantedIconItem)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.Data);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            // The push sits inside the try, so reaching this line means exactly one value was
            // pushed.
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_spData(System.IntPtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                WantedIconItem gen_to_be_invoked = (WantedIconItem)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.spData);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_itemSpecial(System.IntPtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                WantedIconItem gen_to_be_invoked = (WantedIconItem)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.itemSpecial);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_btnCancel(System.IntPtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                WantedIconItem gen_to_be_invoked = (WantedIconItem)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.btnCancel);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_iconMonster(System.IntPtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                WantedIconItem gen_to_be_invoked = (WantedIconItem)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.iconMonster);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_txtName(System.IntPtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                WantedIconItem gen_to_be_invoked = (WantedIconItem)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.txtName);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_spChecked(System.IntPtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                WantedIconItem gen_to_be_invoked = (WantedIconItem)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.spChecked);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_spEmpty(System.IntPtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                WantedIconItem gen_to_be_invoked = (WantedIconItem)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.spEmpty);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_txtPosition(System.IntPtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                WantedIconItem gen_to_be_invoked = (WantedIconItem)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.txtPosition);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_OnItemClickAction(System.IntPtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                WantedIconItem gen_to_be_invoked = (WantedIconItem)translator.FastGetCSObj(L, 1);
                // The handler delegate itself is pushed, so Lua receives whatever is currently
                // assigned to the field.
                translator.Push(L, gen_to_be_invoked.OnItemClickAction);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_OnIngoreClickAction(System.IntPtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                WantedIconItem gen_to_be_invoked = (WantedIconItem)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.OnIngoreClickAction);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_IsChoosed(System.IntPtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                WantedIconItem gen_to_be_invoked = (WantedIconItem)translator.FastGetCSObj(L, 1);
                // lua_toboolean follows Lua truthiness: nil and false give false, and every other
                // value, including the number 0, gives true, so item.IsChoosed = 0 sets it to
                // true.
                gen_to_be_invoked.IsChoosed = LuaAPI.lua_toboolean(L, 2);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            // Setters return 0 because the assigned value is not pushed back.
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_spData(System.IntPtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                WantedIconItem gen_to_be_invoked = (WantedIconItem)translator.FastGetCSObj(L, 1);
                // Setter pattern for the object fields below: slot 2 is fetched with GetObject as
                // the field's type and cast. If the result is an object of another type, the cast
                // throws and the catch reports it as a Lua error; on success 0 results are
                // returned.
                gen_to_be_invoked.spData = (UISprite)translator.GetObject(L, 2, typeof(UISprite));
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_itemSpecial(System.IntPtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                WantedIconItem gen_to_be_invoked = (WantedIconItem)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.itemSpecial = (ItemIcon)translator.GetObject(L, 2, typeof(ItemIcon));
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_btnCancel(System.IntPtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                WantedIconItem gen_to_be_invoked = (WantedIconItem)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.btnCancel = (ButtonBase)translator.GetObject(L, 2, typeof(ButtonBase));
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_iconMonster(System.IntPtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                WantedIconItem gen_to_be_invoked = (WantedIconItem)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.iconMonster = (UISprite)translator.GetObject(L, 2, typeof(UISprite));
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_txtName(System.IntPtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                WantedIconItem gen_to_be_invoked = (WantedIconItem)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.txtName = (UILabel)translator.GetObject(L, 2, typeof(UILabel));
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_spChecked(System.IntPtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                WantedIconItem gen_to_be_invoked = (WantedIconItem)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.spChecked = (UISprite)translator.GetObject(L, 2, typeof(UISprite));
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_spEmpty(System.IntPtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                WantedIconItem gen_to_be_invoked = (WantedIconItem)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.spEmpty = (UISprite)translator.GetObject(L, 2, typeof(UISprite));
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_txtPosition(System.IntPtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                WantedIconItem gen_to_be_invoked = (WantedIconItem)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.txtPosition = (UILabel)translator.GetObject(L, 2, typeof(UILabel));
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_OnItemClickAction(System.IntPtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                WantedIconItem gen_to_be_invoked = (WantedIconItem)translator.FastGetCSObj(L, 1);
                // GetDelegate turns the slot-2 value into an Action<WantedIconItem>; plain
                // assignment replaces any handler already stored rather than adding to it.
                gen_to_be_invoked.OnItemClickAction = translator.GetDelegate<System.Action<WantedIconItem>>(L, 2);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_OnIngoreClickAction(System.IntPtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                WantedIconItem gen_to_be_invoked = (WantedIconItem)translator.FastGetCSObj(L, 1);
                // Same replacement rule as OnItemClickAction: assigning here drops the handler
                // previously held in OnIngoreClickAction.
                gen_to_be_invoked.OnIngoreClickAction = translator.GetDelegate<System.Action<WantedIconItem>>(L, 2);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
    }
}
