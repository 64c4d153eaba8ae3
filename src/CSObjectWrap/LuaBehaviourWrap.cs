/*
 * Exposes LuaBehaviour to Lua. __Register builds the instance side, with two methods and three
 * fields that can be read and written, and the class side, with a constructor and
 * UnderlyingSystemType. Each instance callback finds the ObjectTranslator for the Lua state and
 * takes the target object from stack slot 1. The two methods pass a request type or numeric id,
 * plus any trailing Lua arguments packed into an object array, on to ClientHelper. Exceptions
 * thrown inside the try blocks become Lua errors carrying the exception text.
 */
namespace CSObjectWrap                                   
{
    using System;
    using XLua;
    using LuaAPI = XLua.LuaDLL.Lua;
    public class LuaBehaviourWrap
    {
		/// <summary>
		/// Registers every callback below against one Lua state. Until this runs, Lua code cannot
		/// reach any of them.
		/// </summary>
		public static void __Register(System.IntPtr L)
        {
			XLua.ObjectTranslator translator = XLua.ObjectTranslatorPool.Instance.Find(L);
            System.Type type = typeof(LuaBehaviour);
            // The last four arguments size the tables: 0 metamethods, 2 methods, 3 getters and 3
            // setters, matching the RegisterFunc calls below. Adding a member means updating these
            // counts too.
            Utils.BeginObjectRegister(type, L, translator, 0, 2, 3, 3);
			
            
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "SendRequest", _m_SendRequest);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "SendPassportRequest", _m_SendPassportRequest);
			
			// Getters and setters use the same three names but go into separate index tables, so
			// reading and writing a field reach different callbacks.
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "luaScript", _g_get_luaScript);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "luaText", _g_get_luaText);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "injections", _g_get_injections);
            
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "luaScript", _s_set_luaScript);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "luaText", _s_set_luaText);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "injections", _s_set_injections);
            
			Utils.EndObjectRegister(type, L, translator, null, null,
			    null, null, null);

		    // This registers one class field, UnderlyingSystemType, and no static getters or
		    // setters; __CreateInstance runs when Lua calls the class table.
		    Utils.BeginClassRegister(type, L, __CreateInstance, 1, 0, 0);
			
			
            Utils.RegisterObject(L, translator, Utils.CLS_IDX, "UnderlyingSystemType", type);
			
			
			Utils.EndClassRegister(type, L, translator);
        }
		
		[XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int __CreateInstance(System.IntPtr L)
        {
            
			XLua.ObjectTranslator translator = XLua.ObjectTranslatorPool.Instance.Find(L);
            try {
                // When Lua calls LuaBehaviour() with no arguments, only the class table sits on
                // the stack. Any extra argument raises the count above 1 and falls through to the
                // invalid-arguments error.
                if(LuaAPI.lua_gettop(L) == 1)
                {
                    LuaBehaviour gen_ret = new LuaBehaviour();
                    // Push wraps the new object for Lua; the return value of 1 tells Lua that one
                    // result is on the stack.
                    translator.Push(L, gen_ret);
                    return 1;
                }
                
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
            return LuaAPI.luaL_error(L, "invalid arguments to LuaBehaviour constructor!");
            
        }
		
		
        
		[XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_SendRequest(System.IntPtr L)
        {
            XLua.ObjectTranslator translator = XLua.ObjectTranslatorPool.Instance.Find(L);
            LuaBehaviour gen_to_be_invoked = (LuaBehaviour)translator.FastGetCSObj(L, 1);
            
            int gen_param_count = LuaAPI.lua_gettop(L);
            
            try {
            
                // Overloads are tried in order. A plain Lua number in slot 2 takes the int branch
                // first, so only non-number values reach the GameRequestType check. Only slot 3 is
                // type-checked; later slots are not.
                if(gen_param_count >= 2&& LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TNUMBER&& (LuaAPI.lua_type(L, 3) == LuaTypes.LUA_TNONE || translator.Assignable<object>(L, 3))) 
                {
                    int _protocolId = LuaAPI.xlua_tointeger(L, 2);
                    // GetParams collects slots 3 through the top of the stack. For example,
                    // obj:SendRequest(1001, "a", 5) gives protocol id 1001 and the parameters "a"
                    // and 5.
                    object[] _requestParams = translator.GetParams<object>(L, 3);
                    
                    ClientHelper.SendRequest( gen_to_be_invoked, _protocolId, _requestParams );
                    
                    
                    
                    return 0;
                }
                // Reached when slot 2 is not a number but can be assigned to GameRequestType.
                if(gen_param_count >= 2&& translator.Assignable<GameRequestType>(L, 2)&& (LuaAPI.lua_type(L, 3) == LuaTypes.LUA_TNONE || translator.Assignable<object>(L, 3))) 
                {
                    GameRequestType _protocolId;translator.Get(L, 2, out _protocolId);
                    object[] _requestParams = translator.GetParams<object>(L, 3);
                    
                    ClientHelper.SendRequest( gen_to_be_invoked, _protocolId, _requestParams );
                    
                    
                    
                    return 0;
                }
                
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
            // Neither overload matched the argument types, so Lua gets a descriptive error instead
            // of a silent no-op.
            return LuaAPI.luaL_error(L, "invalid arguments to LuaBehaviour.SendRequest!");
        }
        
		[XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_SendPassportRequest(System.IntPtr L)
        {
            XLua.ObjectTranslator translator = XLua.ObjectTranslatorPool.Instance.Find(L);
            // The receiver is read outside the try, so an exception from this cast is not reported
            // by the handler below.
            LuaBehaviour gen_to_be_invoked = (LuaBehaviour)translator.FastGetCSObj(L, 1);
            
            try {
            
			    
                {
                    // Unlike SendRequest, no count or type check comes first. Every call reaches
                    // ClientHelper, or throws while converting, and the catch reports that as a
                    // Lua error.
                    GameRequestType _requestType;translator.Get(L, 2, out _requestType);
                    object[] _params = translator.GetParams<object>(L, 3);
                    
                    ClientHelper.SendPassportRequest( gen_to_be_invoked, _requestType, _params );
                    
                    
                    
                    return 0;
                }
                
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        
        [XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_luaScript(System.IntPtr L)
        {
            try {
			    XLua.ObjectTranslator translator = XLua.ObjectTranslatorPool.Instance.Find(L);
			    LuaBehaviour gen_to_be_invoked = (LuaBehaviour)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.luaScript);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_luaText(System.IntPtr L)
        {
            try {
			    XLua.ObjectTranslator translator = XLua.ObjectTranslatorPool.Instance.Find(L);
			    LuaBehaviour gen_to_be_invoked = (LuaBehaviour)translator.FastGetCSObj(L, 1);
                // luaText is a string, so it is pushed as a Lua string; the other two getters push
                // through the translator.
                LuaAPI.lua_pushstring(L, gen_to_be_invoked.luaText);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        [XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_injections(System.IntPtr L)
        {
            try {
			    XLua.ObjectTranslator translator = XLua.ObjectTranslatorPool.Instance.Find(L);
			    LuaBehaviour gen_to_be_invoked = (LuaBehaviour)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.injections);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        
        [XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_luaScript(System.IntPtr L)
        {
            try {
			    XLua.ObjectTranslator translator = XLua.ObjectTranslatorPool.Instance.Find(L);
			    LuaBehaviour gen_to_be_invoked = (LuaBehaviour)translator.FastGetCSObj(L, 1);
                // The value must convert to a UnityEngine.TextAsset; any other object fails the
                // cast and comes back as a Lua error.
                gen_to_be_invoked.luaScript = (UnityEngine.TextAsset)translator.GetObject(L, 2, typeof(UnityEngine.TextAsset));
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_luaText(System.IntPtr L)
        {
            try {
			    XLua.ObjectTranslator translator = XLua.ObjectTranslatorPool.Instance.Find(L);
			    LuaBehaviour gen_to_be_invoked = (LuaBehaviour)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.luaText = LuaAPI.lua_tostring(L, 2);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        [XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_injections(System.IntPtr L)
        {
            try {
			    XLua.ObjectTranslator translator = XLua.ObjectTranslatorPool.Instance.Find(L);
			    LuaBehaviour gen_to_be_invoked = (LuaBehaviour)translator.FastGetCSObj(L, 1);
                // The value must convert to an Injection array as a whole; a Lua nil yields null.
                gen_to_be_invoked.injections = (Injection[])translator.GetObject(L, 2, typeof(Injection[]));
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
    }
}
