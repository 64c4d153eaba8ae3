#if USE_UNI_LUA
using LuaAPI = UniLua.Lua;
using RealStatePtr = UniLua.ILuaState;
using LuaCSFunction = UniLua.CSharpFunctionDelegate;
#else
using LuaAPI = XLua.LuaDLL.Lua;
using RealStatePtr = System.IntPtr;
using LuaCSFunction = XLua.LuaDLL.lua_CSFunction;
#endif

using System;
using System.Collections.Generic;
using XLua;

namespace CSObjectWrap
{
    using Utils = XLua.Utils;
    public class DestinyGameHeroWrap 
    {
        public static void __Register(RealStatePtr L)
        {
        	ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            System.Type type = typeof(Destiny.Game.Hero);
            Utils.BeginObjectRegister(type, L, translator, 0, 3, 33, 27);
			
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "ToUIData", _m_ToUIData);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "GetMaxLevel", _m_GetMaxLevel);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "NewClone", _m_NewClone);
			
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "HeroID", _g_get_HeroID);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "Level", _g_get_Level);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "Exp", _g_get_Exp);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "AddExp", _g_get_AddExp);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "Data", _g_get_Data);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "Mob", _g_get_Mob);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "BasicRole", _g_get_BasicRole);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "Role", _g_get_Role);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "MaxLevel", _g_get_MaxLevel);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "MaxExp", _g_get_MaxExp);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "MoJingList_PvE", _g_get_MoJingList_PvE);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "MoJingList_PvP", _g_get_MoJingList_PvP);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "MoJingSuitList_PvE", _g_get_MoJingSuitList_PvE);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "MoJingSuitList_PvP", _g_get_MoJingSuitList_PvP);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "IsAwaken", _g_get_IsAwaken);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "EquipList", _g_get_EquipList);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "Rank", _g_get_Rank);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "StarLevel", _g_get_StarLevel);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "Fighting", _g_get_Fighting);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "AbilityList", _g_get_AbilityList);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "LifeChartLevel", _g_get_LifeChartLevel);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "FeatureList", _g_get_FeatureList);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "RoleID", _g_get_RoleID);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "RoleLevel", _g_get_RoleLevel);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "PositionList", _g_get_PositionList);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "MoJingList_Old", _g_get_MoJingList_Old);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "IsShadow", _g_get_IsShadow);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "FashionID", _g_get_FashionID);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "IgnoreNotice", _g_get_IgnoreNotice);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "MoJingConfigList", _g_get_MoJingConfigList);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "AwakenEndTime", _g_get_AwakenEndTime);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "AwakenLevel", _g_get_AwakenLevel);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "AttributeTable", _g_get_AttributeTable);
            
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "HeroID", _s_set_HeroID);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "Level", _s_set_Level);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "Exp", _s_set_Exp);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "AddExp", _s_set_AddExp);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "MaxLevel", _s_set_MaxLevel);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "MoJingList_PvE", _s_set_MoJingList_PvE);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "MoJingList_PvP", _s_set_MoJingList_PvP);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "MoJingSuitList_PvE", _s_set_MoJingSuitList_PvE);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "MoJingSuitList_PvP", _s_set_MoJingSuitList_PvP);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "EquipList", _s_set_EquipList);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "Rank", _s_set_Rank);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "StarLevel", _s_set_StarLevel);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "Fighting", _s_set_Fighting);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "AbilityList", _s_set_AbilityList);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "LifeChartLevel", _s_set_LifeChartLevel);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "FeatureList", _s_set_FeatureList);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "RoleID", _s_set_RoleID);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "RoleLevel", _s_set_RoleLevel);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "PositionList", _s_set_PositionList);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "MoJingList_Old", _s_set_MoJingList_Old);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "IsShadow", _s_set_IsShadow);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "FashionID", _s_set_FashionID);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "IgnoreNotice", _s_set_IgnoreNotice);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "MoJingConfigList", _s_set_MoJingConfigList);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "AwakenEndTime", _s_set_AwakenEndTime);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "AwakenLevel", _s_set_AwakenLevel);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "AttributeTable", _s_set_AttributeTable);
            
            
			Utils.EndObjectRegister(type, L, translator, null, null,
			    null, null, null);

		    Utils.BeginClassRegister(type, L, __CreateInstance, 1, 0, 0);
			
			
            
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "UnderlyingSystemType", type);
			
			
			Utils.EndClassRegister(type, L, translator);
        }

        
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int __CreateInstance(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            try {
                if(LuaAPI.lua_gettop(L) == 1)
                {
                    Destiny.Game.Hero gen_ret = new Destiny.Game.Hero();
                    translator.Push(L, gen_ret);
                    return 1;
                }
                
            }
            catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to Destiny.Game.Hero constructor!");
        }
        
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_ToUIData(RealStatePtr L)
        {
		    try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                Destiny.Game.Hero gen_to_be_invoked = (Destiny.Game.Hero)translator.FastGetCSObj(L, 1);
            
                
                {
                    
                        object gen_ret = gen_to_be_invoked.ToUIData(  );
                        translator.PushAny(L, gen_ret);
                    
                    
                    
                    return 1;
                }
                
            }
            catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_GetMaxLevel(RealStatePtr L)
        {
		    try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                Destiny.Game.Hero gen_to_be_invoked = (Destiny.Game.Hero)translator.FastGetCSObj(L, 1);
            
            
            
                {
                    int skillLevel = LuaAPI.xlua_tointeger(L, 2);
                    
                        int gen_ret = gen_to_be_invoked.GetMaxLevel( skillLevel );
                        LuaAPI.xlua_pushinteger(L, gen_ret);
                    
                    
                    
                    return 1;
                }
                
            }
            catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_NewClone(RealStatePtr L)
        {
		    try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                Destiny.Game.Hero gen_to_be_invoked = (Destiny.Game.Hero)translator.FastGetCSObj(L, 1);
            
                
                {
                    
                        Destiny.Game.Hero gen_ret = gen_to_be_invoked.NewClone(  );
                        translator.Push(L, gen_ret);
                    
                    
                    
                    return 1;
                }
                
            }
            catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        
		
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_HeroID(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                Destiny.Game.Hero gen_to_be_invoked = (Destiny.Game.Hero)translator.FastGetCSObj(L, 1);
                LuaAPI.xlua_pushinteger(L, gen_to_be_invoked.HeroID);
            
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_Level(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                Destiny.Game.Hero gen_to_be_invoked = (Destiny.Game.Hero)translator.FastGetCSObj(L, 1);
                LuaAPI.xlua_pushinteger(L, gen_to_be_invoked.Level);
            
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_Exp(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                Destiny.Game.Hero gen_to_be_invoked = (Destiny.Game.Hero)translator.FastGetCSObj(L, 1);
                LuaAPI.xlua_pushinteger(L, gen_to_be_invoked.Exp);
            
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_AddExp(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                Destiny.Game.Hero gen_to_be_invoked = (Destiny.Game.Hero)translator.FastGetCSObj(L, 1);
                LuaAPI.xlua_pushinteger(L, gen_to_be_invoked.AddExp);
            
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_Data(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                Destiny.Game.Hero gen_to_be_invoked = (Destiny.Game.Hero)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.Data);
            
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_Mob(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                Destiny.Game.Hero gen_to_be_invoked = (Destiny.Game.Hero)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.Mob);
            
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_BasicRole(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                Destiny.Game.Hero gen_to_be_invoked = (Destiny.Game.Hero)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.BasicRole);
            
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_Role(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                Destiny.Game.Hero gen_to_be_invoked = (Destiny.Game.Hero)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.Role);
            
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_MaxLevel(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                Destiny.Game.Hero gen_to_be_invoked = (Destiny.Game.Hero)translator.FastGetCSObj(L, 1);
                LuaAPI.xlua_pushinteger(L, gen_to_be_invoked.MaxLevel);
            
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_MaxExp(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                Destiny.Game.Hero gen_to_be_invoked = (Destiny.Game.Hero)translator.FastGetCSObj(L, 1);
                LuaAPI.xlua_pushinteger(L, gen_to_be_invoked.MaxExp);
            
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_MoJingList_PvE(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                Destiny.Game.Hero gen_to_be_invoked = (Destiny.Game.Hero)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.MoJingList_PvE);
            
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_MoJingList_PvP(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                Destiny.Game.Hero gen_to_be_invoked = (Destiny.Game.Hero)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.MoJingList_PvP);
            
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_MoJingSuitList_PvE(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                Destiny.Game.Hero gen_to_be_invoked = (Destiny.Game.Hero)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.MoJingSuitList_PvE);
            
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_MoJingSuitList_PvP(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                Destiny.Game.Hero gen_to_be_invoked = (Destiny.Game.Hero)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.MoJingSuitList_PvP);
            
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_IsAwaken(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                Destiny.Game.Hero gen_to_be_invoked = (Destiny.Game.Hero)translator.FastGetCSObj(L, 1);
                LuaAPI.lua_pushboolean(L, gen_to_be_invoked.IsAwaken);
            
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_EquipList(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                Destiny.Game.Hero gen_to_be_invoked = (Destiny.Game.Hero)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.EquipList);
            
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_Rank(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                Destiny.Game.Hero gen_to_be_invoked = (Destiny.Game.Hero)translator.FastGetCSObj(L, 1);
                LuaAPI.xlua_pushinteger(L, gen_to_be_invoked.Rank);
            
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_StarLevel(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                Destiny.Game.Hero gen_to_be_invoked = (Destiny.Game.Hero)translator.FastGetCSObj(L, 1);
                LuaAPI.xlua_pushinteger(L, gen_to_be_invoked.StarLevel);
            
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_Fighting(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                Destiny.Game.Hero gen_to_be_invoked = (Destiny.Game.Hero)translator.FastGetCSObj(L, 1);
                LuaAPI.xlua_pushinteger(L, gen_to_be_invoked.Fighting);
            
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_AbilityList(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                Destiny.Game.Hero gen_to_be_invoked = (Destiny.Game.Hero)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.AbilityList);
            
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_LifeChartLevel(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                Destiny.Game.Hero gen_to_be_invoked = (Destiny.Game.Hero)translator.FastGetCSObj(L, 1);
                LuaAPI.xlua_pushinteger(L, gen_to_be_invoked.LifeChartLevel);
            
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_FeatureList(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                Destiny.Game.Hero gen_to_be_invoked = (Destiny.Game.Hero)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.FeatureList);
            
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_RoleID(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                Destiny.Game.Hero gen_to_be_invoked = (Destiny.Game.Hero)translator.FastGetCSObj(L, 1);
                LuaAPI.xlua_pushinteger(L, gen_to_be_invoked.RoleID);
            
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_RoleLevel(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                Destiny.Game.Hero gen_to_be_invoked = (Destiny.Game.Hero)translator.FastGetCSObj(L, 1);
                LuaAPI.xlua_pushinteger(L, gen_to_be_invoked.RoleLevel);
            
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_PositionList(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                Destiny.Game.Hero gen_to_be_invoked = (Destiny.Game.Hero)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.PositionList);
            
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_MoJingList_Old(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                Destiny.Game.Hero gen_to_be_invoked = (Destiny.Game.Hero)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.MoJingList_Old);
            
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_IsShadow(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                Destiny.Game.Hero gen_to_be_invoked = (Destiny.Game.Hero)translator.FastGetCSObj(L, 1);
                LuaAPI.lua_pushboolean(L, gen_to_be_invoked.IsShadow);
            
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_FashionID(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                Destiny.Game.Hero gen_to_be_invoked = (Destiny.Game.Hero)translator.FastGetCSObj(L, 1);
                LuaAPI.xlua_pushinteger(L, gen_to_be_invoked.FashionID);
            
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_IgnoreNotice(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                Destiny.Game.Hero gen_to_be_invoked = (Destiny.Game.Hero)translator.FastGetCSObj(L, 1);
                LuaAPI.lua_pushboolean(L, gen_to_be_invoked.IgnoreNotice);
            
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_MoJingConfigList(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                Destiny.Game.Hero gen_to_be_invoked = (Destiny.Game.Hero)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.MoJingConfigList);
            
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_AwakenEndTime(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                Destiny.Game.Hero gen_to_be_invoked = (Destiny.Game.Hero)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.AwakenEndTime);
            
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_AwakenLevel(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                Destiny.Game.Hero gen_to_be_invoked = (Destiny.Game.Hero)translator.FastGetCSObj(L, 1);
                LuaAPI.xlua_pushinteger(L, gen_to_be_invoked.AwakenLevel);
            
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_AttributeTable(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                Destiny.Game.Hero gen_to_be_invoked = (Destiny.Game.Hero)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.AttributeTable);
            
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_HeroID(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                Destiny.Game.Hero gen_to_be_invoked = (Destiny.Game.Hero)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.HeroID = LuaAPI.xlua_tointeger(L, 2);
            
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_Level(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                Destiny.Game.Hero gen_to_be_invoked = (Destiny.Game.Hero)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.Level = LuaAPI.xlua_tointeger(L, 2);
            
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_Exp(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                Destiny.Game.Hero gen_to_be_invoked = (Destiny.Game.Hero)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.Exp = LuaAPI.xlua_tointeger(L, 2);
            
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_AddExp(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                Destiny.Game.Hero gen_to_be_invoked = (Destiny.Game.Hero)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.AddExp = LuaAPI.xlua_tointeger(L, 2);
            
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_MaxLevel(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                Destiny.Game.Hero gen_to_be_invoked = (Destiny.Game.Hero)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.MaxLevel = LuaAPI.xlua_tointeger(L, 2);
            
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_MoJingList_PvE(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                Destiny.Game.Hero gen_to_be_invoked = (Destiny.Game.Hero)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.MoJingList_PvE = (System.Collections.Generic.List<Destiny.Game.MoJing>)translator.GetObject(L, 2, typeof(System.Collections.Generic.List<Destiny.Game.MoJing>));
            
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_MoJingList_PvP(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                Destiny.Game.Hero gen_to_be_invoked = (Destiny.Game.Hero)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.MoJingList_PvP = (System.Collections.Generic.List<Destiny.Game.MoJing>)translator.GetObject(L, 2, typeof(System.Collections.Generic.List<Destiny.Game.MoJing>));
            
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_MoJingSuitList_PvE(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                Destiny.Game.Hero gen_to_be_invoked = (Destiny.Game.Hero)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.MoJingSuitList_PvE = (System.Collections.Generic.List<Destiny.Game.MoJingSuit>)translator.GetObject(L, 2, typeof(System.Collections.Generic.List<Destiny.Game.MoJingSuit>));
            
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_MoJingSuitList_PvP(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                Destiny.Game.Hero gen_to_be_invoked = (Destiny.Game.Hero)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.MoJingSuitList_PvP = (System.Collections.Generic.List<Destiny.Game.MoJingSuit>)translator.GetObject(L, 2, typeof(System.Collections.Generic.List<Destiny.Game.MoJingSuit>));
            
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_EquipList(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                Destiny.Game.Hero gen_to_be_invoked = (Destiny.Game.Hero)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.EquipList = (System.Collections.Generic.List<Destiny.Game.Equip>)translator.GetObject(L, 2, typeof(System.Collections.Generic.List<Destiny.Game.Equip>));
            
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_Rank(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                Destiny.Game.Hero gen_to_be_invoked = (Destiny.Game.Hero)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.Rank = LuaAPI.xlua_tointeger(L, 2);
            
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_StarLevel(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                Destiny.Game.Hero gen_to_be_invoked = (Destiny.Game.Hero)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.StarLevel = LuaAPI.xlua_tointeger(L, 2);
            
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_Fighting(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                Destiny.Game.Hero gen_to_be_invoked = (Destiny.Game.Hero)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.Fighting = LuaAPI.xlua_tointeger(L, 2);
            
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_AbilityList(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                Destiny.Game.Hero gen_to_be_invoked = (Destiny.Game.Hero)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.AbilityList = (System.Collections.Generic.List<Destiny.Game.Ability>)translator.GetObject(L, 2, typeof(System.Collections.Generic.List<Destiny.Game.Ability>));
            
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_LifeChartLevel(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                Destiny.Game.Hero gen_to_be_invoked = (Destiny.Game.Hero)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.LifeChartLevel = LuaAPI.xlua_tointeger(L, 2);
            
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_FeatureList(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                Destiny.Game.Hero gen_to_be_invoked = (Destiny.Game.Hero)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.FeatureList = (System.Collections.Generic.List<int>)translator.GetObject(L, 2, typeof(System.Collections.Generic.List<int>));
            
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_RoleID(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                Destiny.Game.Hero gen_to_be_invoked = (Destiny.Game.Hero)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.RoleID = LuaAPI.xlua_tointeger(L, 2);
            
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_RoleLevel(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                Destiny.Game.Hero gen_to_be_invoked = (Destiny.Game.Hero)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.RoleLevel = LuaAPI.xlua_tointeger(L, 2);
            
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_PositionList(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                Destiny.Game.Hero gen_to_be_invoked = (Destiny.Game.Hero)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.PositionList = (System.Collections.Generic.List<Destiny.Game.HeroEquipPosition>)translator.GetObject(L, 2, typeof(System.Collections.Generic.List<Destiny.Game.HeroEquipPosition>));
            
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_MoJingList_Old(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                Destiny.Game.Hero gen_to_be_invoked = (Destiny.Game.Hero)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.MoJingList_Old = (System.Collections.Generic.List<Destiny.Game.MoJing>)translator.GetObject(L, 2, typeof(System.Collections.Generic.List<Destiny.Game.MoJing>));
            
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_IsShadow(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                Destiny.Game.Hero gen_to_be_invoked = (Destiny.Game.Hero)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.IsShadow = LuaAPI.lua_toboolean(L, 2);
            
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_FashionID(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                Destiny.Game.Hero gen_to_be_invoked = (Destiny.Game.Hero)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.FashionID = LuaAPI.xlua_tointeger(L, 2);
            
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_IgnoreNotice(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                Destiny.Game.Hero gen_to_be_invoked = (Destiny.Game.Hero)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.IgnoreNotice = LuaAPI.lua_toboolean(L, 2);
            
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_MoJingConfigList(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                Destiny.Game.Hero gen_to_be_invoked = (Destiny.Game.Hero)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.MoJingConfigList = (System.Collections.Generic.List<Destiny.Game.MoJingConfig>)translator.GetObject(L, 2, typeof(System.Collections.Generic.List<Destiny.Game.MoJingConfig>));
            
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_AwakenEndTime(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                Destiny.Game.Hero gen_to_be_invoked = (Destiny.Game.Hero)translator.FastGetCSObj(L, 1);
                System.DateTime gen_value;
                translator.Get(L, 2, out gen_value);
				gen_to_be_invoked.AwakenEndTime = gen_value;
            
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_AwakenLevel(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                Destiny.Game.Hero gen_to_be_invoked = (Destiny.Game.Hero)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.AwakenLevel = LuaAPI.xlua_tointeger(L, 2);
            
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_AttributeTable(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                Destiny.Game.Hero gen_to_be_invoked = (Destiny.Game.Hero)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.AttributeTable = (System.Collections.Generic.List<Destiny.Game.AttributeValue>)translator.GetObject(L, 2, typeof(System.Collections.Generic.List<Destiny.Game.AttributeValue>));
            
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
	}
}
