/*
 * Exposes Destiny.Game.ItemSource to Lua through xLua. __Register fills the object's lookup tables
 * with one method (Initialize), 55 property getters and 50 setters, then registers a class table
 * whose constructor is __CreateInstance. Every callback follows the same path: it finds the
 * ObjectTranslator for the Lua state L and takes the ItemSource instance from stack slot 1. It
 * then pushes a property value and returns 1, assigns one from slot 2 and returns 0, or calls the
 * method. Primitive values cross with the raw Lua push and to functions, while enums, lists and
 * other objects go through the translator. The callbacks are private statics, so Lua can reach
 * them only through the tables __Register builds.
 */
using System;
using System.Collections.Generic;
using XLua;
using Destiny.Game;
using Destiny.Framework;
    using UnityEngine;

namespace CSObjectWrap
{
    using Utils = XLua.Utils;
/// <summary>
/// The alias just above makes Utils mean XLua.Utils throughout this namespace, whatever other Utils
/// the imported namespaces declare. The class keeps no fields; everything Lua uses is a static
/// callback that takes the Lua state pointer L.
/// </summary>
public class DestinyGameItemSourceWrap
{
	/// <summary>
	/// With no fields to set up, this constructor does nothing; binding happens through the static
	/// __Register, not through an instance.
	/// </summary>
	public DestinyGameItemSourceWrap()
    {
    }
	/// <summary>
	/// Installs the ItemSource binding into the Lua state L in two phases. First comes object
	/// registration, the per-instance method, getter and setter tables, between BeginObjectRegister
	/// and EndObjectRegister. Then comes class registration, the constructor and class fields,
	/// between BeginClassRegister and EndClassRegister. Each Begin is paired with its End, and the
	/// RegisterFunc and RegisterObject calls sit between them.
	/// </summary>
	public static void __Register(IntPtr L)
	{
		// The translator is looked up from L on every entry instead of being stored, so this code
		// works with whichever Lua state the pool maps L to.
		ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);

		// The counts 0, 1, 55 and 50 match what is registered below: no metamethods, one method
		// (Initialize), 55 GETTER_IDX entries and 50 SETTER_IDX entries. Keep them in step with
		// the RegisterFunc calls when a member is added or removed.
		Utils.BeginObjectRegister(typeof(Destiny.Game.ItemSource), L, translator, 0, 1, 55, 50, -1);
		// Lua calls this as obj:Initialize(). The quoted string, not the C# method name, is the
		// key Lua looks up.
		Utils.RegisterFunc(L, Utils.METHOD_IDX, "Initialize", _m_Initialize);
		// Getter block: a Lua read such as obj.ItemID looks up the key and runs the matching
		// _g_get_ callback. The keys mirror ItemSource member names, so renaming a member needs
		// both the string and the accessor in its callback changed together.
		Utils.RegisterFunc(L, Utils.GETTER_IDX, "SourceVersion", _g_get_SourceVersion);
		Utils.RegisterFunc(L, Utils.GETTER_IDX, "ItemID", _g_get_ItemID);
		Utils.RegisterFunc(L, Utils.GETTER_IDX, "Name", _g_get_Name);
		Utils.RegisterFunc(L, Utils.GETTER_IDX, "TextList", _g_get_TextList);
		Utils.RegisterFunc(L, Utils.GETTER_IDX, "Icon", _g_get_Icon);
		Utils.RegisterFunc(L, Utils.GETTER_IDX, "FromList", _g_get_FromList);
		Utils.RegisterFunc(L, Utils.GETTER_IDX, "Rarity", _g_get_Rarity);
		Utils.RegisterFunc(L, Utils.GETTER_IDX, "Price", _g_get_Price);
		Utils.RegisterFunc(L, Utils.GETTER_IDX, "IsConsumable", _g_get_IsConsumable);
		Utils.RegisterFunc(L, Utils.GETTER_IDX, "RequireLevel", _g_get_RequireLevel);
		Utils.RegisterFunc(L, Utils.GETTER_IDX, "Type", _g_get_Type);
		Utils.RegisterFunc(L, Utils.GETTER_IDX, "Effect", _g_get_Effect);
		Utils.RegisterFunc(L, Utils.GETTER_IDX, "AttributeTable", _g_get_AttributeTable);
		Utils.RegisterFunc(L, Utils.GETTER_IDX, "MaterialList", _g_get_MaterialList);
		Utils.RegisterFunc(L, Utils.GETTER_IDX, "ForgeCost", _g_get_ForgeCost);
		Utils.RegisterFunc(L, Utils.GETTER_IDX, "ThreadID", _g_get_ThreadID);
		Utils.RegisterFunc(L, Utils.GETTER_IDX, "StoneID", _g_get_StoneID);
		Utils.RegisterFunc(L, Utils.GETTER_IDX, "WikiID", _g_get_WikiID);
		Utils.RegisterFunc(L, Utils.GETTER_IDX, "BasicRoleID", _g_get_BasicRoleID);
		Utils.RegisterFunc(L, Utils.GETTER_IDX, "EquipPosition", _g_get_EquipPosition);
		Utils.RegisterFunc(L, Utils.GETTER_IDX, "DecomposeGain", _g_get_DecomposeGain);
		Utils.RegisterFunc(L, Utils.GETTER_IDX, "ReputationID", _g_get_ReputationID);
		Utils.RegisterFunc(L, Utils.GETTER_IDX, "MealID", _g_get_MealID);
		Utils.RegisterFunc(L, Utils.GETTER_IDX, "HeroID", _g_get_HeroID);
		Utils.RegisterFunc(L, Utils.GETTER_IDX, "PetID", _g_get_PetID);
		Utils.RegisterFunc(L, Utils.GETTER_IDX, "RelatedValue", _g_get_RelatedValue);
		Utils.RegisterFunc(L, Utils.GETTER_IDX, "RefineAttributeList", _g_get_RefineAttributeList);
		Utils.RegisterFunc(L, Utils.GETTER_IDX, "PotentialList", _g_get_PotentialList);
		Utils.RegisterFunc(L, Utils.GETTER_IDX, "AvatarID", _g_get_AvatarID);
		Utils.RegisterFunc(L, Utils.GETTER_IDX, "CanForgeItemList", _g_get_CanForgeItemList);
		Utils.RegisterFunc(L, Utils.GETTER_IDX, "OrderValue1", _g_get_OrderValue1);
		Utils.RegisterFunc(L, Utils.GETTER_IDX, "OrderValue2", _g_get_OrderValue2);
		Utils.RegisterFunc(L, Utils.GETTER_IDX, "MoJingID", _g_get_MoJingID);
		Utils.RegisterFunc(L, Utils.GETTER_IDX, "AbilityID", _g_get_AbilityID);
		Utils.RegisterFunc(L, Utils.GETTER_IDX, "MiJingID", _g_get_MiJingID);
		Utils.RegisterFunc(L, Utils.GETTER_IDX, "FashionID", _g_get_FashionID);
		Utils.RegisterFunc(L, Utils.GETTER_IDX, "GameValueType", _g_get_GameValueType);
		Utils.RegisterFunc(L, Utils.GETTER_IDX, "IsCopyDroped", _g_get_IsCopyDroped);
		Utils.RegisterFunc(L, Utils.GETTER_IDX, "RootID", _g_get_RootID);
		Utils.RegisterFunc(L, Utils.GETTER_IDX, "IsRareEquip", _g_get_IsRareEquip);
		Utils.RegisterFunc(L, Utils.GETTER_IDX, "BreakthroughTimes", _g_get_BreakthroughTimes);
		Utils.RegisterFunc(L, Utils.GETTER_IDX, "BreakthroughItemList", _g_get_BreakthroughItemList);
		Utils.RegisterFunc(L, Utils.GETTER_IDX, "QuestID", _g_get_QuestID);
		Utils.RegisterFunc(L, Utils.GETTER_IDX, "WantedID", _g_get_WantedID);
		Utils.RegisterFunc(L, Utils.GETTER_IDX, "ExpiredTime", _g_get_ExpiredTime);
		Utils.RegisterFunc(L, Utils.GETTER_IDX, "CollectionID", _g_get_CollectionID);
		Utils.RegisterFunc(L, Utils.GETTER_IDX, "RefineCostRatio", _g_get_RefineCostRatio);
		Utils.RegisterFunc(L, Utils.GETTER_IDX, "SourceID", _g_get_SourceID);
		// SourceName has a getter but no setter below. Together with EquipOrder, BasicRoleData,
		// WantedData and MoJingData, it makes up the five-entry gap between 55 getters and 50
		// setters. Lua can read these five, but this binding gives no way to assign them.
		Utils.RegisterFunc(L, Utils.GETTER_IDX, "SourceName", _g_get_SourceName);
		Utils.RegisterFunc(L, Utils.GETTER_IDX, "Description", _g_get_Description);
		Utils.RegisterFunc(L, Utils.GETTER_IDX, "Brief", _g_get_Brief);
		Utils.RegisterFunc(L, Utils.GETTER_IDX, "EquipOrder", _g_get_EquipOrder);
		Utils.RegisterFunc(L, Utils.GETTER_IDX, "BasicRoleData", _g_get_BasicRoleData);
		Utils.RegisterFunc(L, Utils.GETTER_IDX, "WantedData", _g_get_WantedData);
		Utils.RegisterFunc(L, Utils.GETTER_IDX, "MoJingData", _g_get_MoJingData);
		// Setter block: a Lua assignment such as obj.Price = 10 runs the matching _s_set_ callback
		// with the object in slot 1 and the new value in slot 2.
		Utils.RegisterFunc(L, Utils.SETTER_IDX, "SourceVersion", _s_set_SourceVersion);
		Utils.RegisterFunc(L, Utils.SETTER_IDX, "ItemID", _s_set_ItemID);
		Utils.RegisterFunc(L, Utils.SETTER_IDX, "Name", _s_set_Name);
		Utils.RegisterFunc(L, Utils.SETTER_IDX, "TextList", _s_set_TextList);
		Utils.RegisterFunc(L, Utils.SETTER_IDX, "Icon", _s_set_Icon);
		Utils.RegisterFunc(L, Utils.SETTER_IDX, "FromList", _s_set_FromList);
		Utils.RegisterFunc(L, Utils.SETTER_IDX, "Rarity", _s_set_Rarity);
		Utils.RegisterFunc(L, Utils.SETTER_IDX, "Price", _s_set_Price);
		Utils.RegisterFunc(L, Utils.SETTER_IDX, "IsConsumable", _s_set_IsConsumable);
		Utils.RegisterFunc(L, Utils.SETTER_IDX, "RequireLevel", _s_set_RequireLevel);
		Utils.RegisterFunc(L, Utils.SETTER_IDX, "Type", _s_set_Type);
		Utils.RegisterFunc(L, Utils.SETTER_IDX, "Effect", _s_set_Effect);
		Utils.RegisterFunc(L, Utils.SETTER_IDX, "AttributeTable", _s_set_AttributeTable);
		Utils.RegisterFunc(L, Utils.SETTER_IDX, "MaterialList", _s_set_MaterialList);
		Utils.RegisterFunc(L, Utils.SETTER_IDX, "ForgeCost", _s_set_ForgeCost);
		Utils.RegisterFunc(L, Utils.SETTER_IDX, "ThreadID", _s_set_ThreadID);
		Utils.RegisterFunc(L, Utils.SETTER_IDX, "StoneID", _s_set_StoneID);
		Utils.RegisterFunc(L, Utils.SETTER_IDX, "WikiID", _s_set_WikiID);
		Utils.RegisterFunc(L, Utils.SETTER_IDX, "BasicRoleID", _s_set_BasicRoleID);
		Utils.RegisterFunc(L, Utils.SETTER_IDX, "EquipPosition", _s_set_EquipPosition);
		Utils.RegisterFunc(L, Utils.SETTER_IDX, "DecomposeGain", _s_set_DecomposeGain);
		Utils.RegisterFunc(L, Utils.SETTER_IDX, "ReputationID", _s_set_ReputationID);
		Utils.RegisterFunc(L, Utils.SETTER_IDX, "MealID", _s_set_MealID);
		Utils.RegisterFunc(L, Utils.SETTER_IDX, "HeroID", _s_set_HeroID);
		Utils.RegisterFunc(L, Utils.SETTER_IDX, "PetID", _s_set_PetID);
		Utils.RegisterFunc(L, Utils.SETTER_IDX, "RelatedValue", _s_set_RelatedValue);
		Utils.RegisterFunc(L, Utils.SETTER_IDX, "RefineAttributeList", _s_set_RefineAttributeList);
		Utils.RegisterFunc(L, Utils.SETTER_IDX, "PotentialList", _s_set_PotentialList);
		Utils.RegisterFunc(L, Utils.SETTER_IDX, "AvatarID", _s_set_AvatarID);
		Utils.RegisterFunc(L, Utils.SETTER_IDX, "CanForgeItemList", _s_set_CanForgeItemList);
		Utils.RegisterFunc(L, Utils.SETTER_IDX, "OrderValue1", _s_set_OrderValue1);
		Utils.RegisterFunc(L, Utils.SETTER_IDX, "OrderValue2", _s_set_OrderValue2);
		Utils.RegisterFunc(L, Utils.SETTER_IDX, "MoJingID", _s_set_MoJingID);
		Utils.RegisterFunc(L, Utils.SETTER_IDX, "AbilityID", _s_set_AbilityID);
		Utils.RegisterFunc(L, Utils.SETTER_IDX, "MiJingID", _s_set_MiJingID);
		Utils.RegisterFunc(L, Utils.SETTER_IDX, "FashionID", _s_set_FashionID);
		Utils.RegisterFunc(L, Utils.SETTER_IDX, "GameValueType", _s_set_GameValueType);
		Utils.RegisterFunc(L, Utils.SETTER_IDX, "IsCopyDroped", _s_set_IsCopyDroped);
		Utils.RegisterFunc(L, Utils.SETTER_IDX, "RootID", _s_set_RootID);
		Utils.RegisterFunc(L, Utils.SETTER_IDX, "IsRareEquip", _s_set_IsRareEquip);
		Utils.RegisterFunc(L, Utils.SETTER_IDX, "BreakthroughTimes", _s_set_BreakthroughTimes);
		Utils.RegisterFunc(L, Utils.SETTER_IDX, "BreakthroughItemList", _s_set_BreakthroughItemList);
		Utils.RegisterFunc(L, Utils.SETTER_IDX, "QuestID", _s_set_QuestID);
		Utils.RegisterFunc(L, Utils.SETTER_IDX, "WantedID", _s_set_WantedID);
		Utils.RegisterFunc(L, Utils.SETTER_IDX, "ExpiredTime", _s_set_ExpiredTime);
		Utils.RegisterFunc(L, Utils.SETTER_IDX, "CollectionID", _s_set_CollectionID);
		Utils.RegisterFunc(L, Utils.SETTER_IDX, "RefineCostRatio", _s_set_RefineCostRatio);
		Utils.RegisterFunc(L, Utils.SETTER_IDX, "SourceID", _s_set_SourceID);
		Utils.RegisterFunc(L, Utils.SETTER_IDX, "Description", _s_set_Description);
		Utils.RegisterFunc(L, Utils.SETTER_IDX, "Brief", _s_set_Brief);
		// Closes object registration. The null arguments pass no extra indexer, newindexer or
		// base-type hooks to EndObjectRegister.
		Utils.EndObjectRegister(typeof(Destiny.Game.ItemSource), L, translator, null, null, null, null, null);

		// Class-level registration. __CreateInstance becomes what Lua runs when it calls the class
		// table. The counts 1, 0 and 0 match the single class field registered next and the lack
		// of static getters and setters.
		Utils.BeginClassRegister(typeof(Destiny.Game.ItemSource), L, __CreateInstance, 1, 0, 0);
		// Exposes the Type object as ItemSource.UnderlyingSystemType on the Lua class table; this
		// is the one class field counted above.
		Utils.RegisterObject(L, translator, Utils.CLS_IDX, "UnderlyingSystemType", typeof(Destiny.Game.ItemSource));
		Utils.EndClassRegister(typeof(Destiny.Game.ItemSource), L, translator);
	}

	/// <summary>
	/// Constructor callback, marked so that native Lua code can call it as a static callback on AOT
	/// platforms such as IL2CPP. When Lua calls the class table, that table is the first argument,
	/// so a stack height of exactly 1 means no constructor arguments. That case builds an
	/// ItemSource with its parameterless constructor. ItemSource(5) gives height 2, skips the
	/// branch and ends in the invalid-arguments error.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
	static int __CreateInstance(IntPtr L)
	{
		ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
		try
		{
			if (LuaDLL.Lua.lua_gettop(L) == 1)
			{
				Destiny.Game.ItemSource obj = new Destiny.Game.ItemSource();
				// Hands the new object to Lua; returning 1 tells Lua that one value was left on
				// the stack as the result.
				translator.Push(L, obj);
				return 1;
			}
			
		}
		catch(Exception e)
		{
			// An exception from the constructor or the push becomes a Lua error. Concatenating the
			// exception calls its ToString, so the message carries its type, text and stack trace
			// after the c# exception prefix.
			return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
		}
		// Reached only when the argument-count check fails, because the try either returns 1 or
		// the catch returns.
		return LuaDLL.Lua.luaL_error(L, "invalid arguments to Destiny.Game.ItemSource constructor!");
	}
	
	
	/// <summary>
	/// Backs obj:Initialize() from Lua. With colon syntax the object lands in slot 1, and only slot
	/// 1 is read, so any extra arguments are ignored. Here the translator lookup and the fetch from
	/// slot 1 come before the try, so the catch converts only exceptions raised by the Initialize
	/// call. It returns 0 because nothing is handed back to Lua.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
	static int _m_Initialize(IntPtr L)
	{
		ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
        Destiny.Game.ItemSource gen_to_be_invoked = (Destiny.Game.ItemSource)translator.FastGetCSObj(L, 1);
            
			
			
			
			try {
				
				gen_to_be_invoked.Initialize(  );
                
                
				
			} catch(Exception gen_e) {
				return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
			}
            return 0;
        
	}
	
	
	
	
	
	/// <summary>
	/// Getter pattern shared by the callbacks that follow. The object is read from slot 1, its
	/// property is pushed, and 1 is returned as the result count. FastGetCSObj and the cast are
	/// inside the try. If slot 1 holds something other than an ItemSource, the cast throws and the
	/// error reaches Lua as a Lua error. A null object makes the property access throw and is
	/// converted the same way. SourceVersion goes out as an integer through xlua_pushinteger, which
	/// takes an int.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
	static int _g_get_SourceVersion(IntPtr L)
	{
		ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
		try {
            Destiny.Game.ItemSource gen_to_be_invoked = (Destiny.Game.ItemSource)translator.FastGetCSObj(L, 1);
            LuaDLL.Lua.xlua_pushinteger(L, gen_to_be_invoked.SourceVersion);
        } catch(Exception gen_e) {
            return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
        }
        return 1;
	}
	
	
	/// <summary>
	/// ItemID is pushed with xlua_pushinteger, so Lua receives a number it can compare or use as a
	/// table key directly.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
	static int _g_get_ItemID(IntPtr L)
	{
		ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
		try {
            Destiny.Game.ItemSource gen_to_be_invoked = (Destiny.Game.ItemSource)translator.FastGetCSObj(L, 1);
            LuaDLL.Lua.xlua_pushinteger(L, gen_to_be_invoked.ItemID);
        } catch(Exception gen_e) {
            return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
        }
        return 1;
	}
	
	
	/// <summary>
	/// Name is pushed with lua_pushstring. Lua strings are immutable, so Lua code cannot change
	/// Name through the returned value; it has to assign obj.Name, which runs _s_set_Name.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
	static int _g_get_Name(IntPtr L)
	{
		ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
		try {
            Destiny.Game.ItemSource gen_to_be_invoked = (Destiny.Game.ItemSource)translator.FastGetCSObj(L, 1);
            LuaDLL.Lua.lua_pushstring(L, gen_to_be_invoked.Name);
        } catch(Exception gen_e) {
            return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
        }
        return 1;
	}
	
	
	/// <summary>
	/// TextList is a List&lt;TagText&gt;, the type its setter converts to. Being a list, it goes
	/// through translator.Push rather than a primitive push, so Lua gets whatever form the
	/// translator uses for that type.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
	static int _g_get_TextList(IntPtr L)
	{
		ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
		try {
            Destiny.Game.ItemSource gen_to_be_invoked = (Destiny.Game.ItemSource)translator.FastGetCSObj(L, 1);
            translator.Push(L, gen_to_be_invoked.TextList);
        } catch(Exception gen_e) {
            return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
        }
        return 1;
	}
	
	
	/// <summary>
	/// Icon is pushed as a string, like Name. Its setter reads slot 2 with lua_tostring, so the
	/// value round-trips as text.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
	static int _g_get_Icon(IntPtr L)
	{
		ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
		try {
            Destiny.Game.ItemSource gen_to_be_invoked = (Destiny.Game.ItemSource)translator.FastGetCSObj(L, 1);
            LuaDLL.Lua.lua_pushstring(L, gen_to_be_invoked.Icon);
        } catch(Exception gen_e) {
            return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
        }
        return 1;
	}
	
	
	/// <summary>
	/// FromList is a List&lt;Redirection&gt;, the type its setter casts to. The translator handles
	/// the push because no primitive Lua form fits a list.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
	static int _g_get_FromList(IntPtr L)
	{
		ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
		try {
            Destiny.Game.ItemSource gen_to_be_invoked = (Destiny.Game.ItemSource)translator.FastGetCSObj(L, 1);
            translator.Push(L, gen_to_be_invoked.FromList);
        } catch(Exception gen_e) {
            return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
        }
        return 1;
	}
	
	
	/// <summary>
	/// Rarity goes through the generic translator.Push. Its setter reads the value back with
	/// translator.Get into a Rarity, so what Lua stores here must be something the translator can
	/// turn back into that type.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
	static int _g_get_Rarity(IntPtr L)
	{
		ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
		try {
            Destiny.Game.ItemSource gen_to_be_invoked = (Destiny.Game.ItemSource)translator.FastGetCSObj(L, 1);
            translator.Push(L, gen_to_be_invoked.Rarity);
        } catch(Exception gen_e) {
            return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
        }
        return 1;
	}
	
	
	/// <summary>
	/// Price is pushed as an integer. Its setter reads it back with xlua_tointeger, so the same
	/// int-based conversion is used in both directions.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
	static int _g_get_Price(IntPtr L)
	{
		ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
		try {
            Destiny.Game.ItemSource gen_to_be_invoked = (Destiny.Game.ItemSource)translator.FastGetCSObj(L, 1);
            LuaDLL.Lua.xlua_pushinteger(L, gen_to_be_invoked.Price);
        } catch(Exception gen_e) {
            return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
        }
        return 1;
	}
	
	
	/// <summary>
	/// IsConsumable is pushed as a real Lua boolean, so a false value is falsy in a Lua if test. A
	/// number 0 would not be.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
	static int _g_get_IsConsumable(IntPtr L)
	{
		ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
		try {
            Destiny.Game.ItemSource gen_to_be_invoked = (Destiny.Game.ItemSource)translator.FastGetCSObj(L, 1);
            LuaDLL.Lua.lua_pushboolean(L, gen_to_be_invoked.IsConsumable);
        } catch(Exception gen_e) {
            return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
        }
        return 1;
	}
	
	
	/// <summary>
	/// RequireLevel is pushed as an integer, so a Lua comparison such as obj.RequireLevel &gt;= 10
	/// works on the result without conversion.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
	static int _g_get_RequireLevel(IntPtr L)
	{
		ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
		try {
            Destiny.Game.ItemSource gen_to_be_invoked = (Destiny.Game.ItemSource)translator.FastGetCSObj(L, 1);
            LuaDLL.Lua.xlua_pushinteger(L, gen_to_be_invoked.RequireLevel);
        } catch(Exception gen_e) {
            return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
        }
        return 1;
	}
	
	
	/// <summary>
	/// Type is a Destiny.Game.ItemType, the type its setter reads with translator.Get. Like Rarity,
	/// it is pushed through the translator rather than as a number.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
	static int _g_get_Type(IntPtr L)
	{
		ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
		try {
            Destiny.Game.ItemSource gen_to_be_invoked = (Destiny.Game.ItemSource)translator.FastGetCSObj(L, 1);
            translator.Push(L, gen_to_be_invoked.Type);
        } catch(Exception gen_e) {
            return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
        }
        return 1;
	}
	
	
	/// <summary>
	/// Effect is a Destiny.Framework.GameEffect object, which the setter casts to. translator.Push
	/// passes it to Lua as a C# object of that type.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
	static int _g_get_Effect(IntPtr L)
	{
		ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
		try {
            Destiny.Game.ItemSource gen_to_be_invoked = (Destiny.Game.ItemSource)translator.FastGetCSObj(L, 1);
            translator.Push(L, gen_to_be_invoked.Effect);
        } catch(Exception gen_e) {
            return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
        }
        return 1;
	}
	
	
	/// <summary>
	/// AttributeTable is a List&lt;AttributeValue&gt;, the same element type as
	/// RefineAttributeList. The two are separate properties with separate getters, so reading one
	/// tells nothing about the other.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
	static int _g_get_AttributeTable(IntPtr L)
	{
		ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
		try {
            Destiny.Game.ItemSource gen_to_be_invoked = (Destiny.Game.ItemSource)translator.FastGetCSObj(L, 1);
            translator.Push(L, gen_to_be_invoked.AttributeTable);
        } catch(Exception gen_e) {
            return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
        }
        return 1;
	}
	
	
	/// <summary>
	/// MaterialList is a List&lt;MaterialItem&gt;, per its setter's cast, and is pushed through the
	/// translator.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
	static int _g_get_MaterialList(IntPtr L)
	{
		ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
		try {
            Destiny.Game.ItemSource gen_to_be_invoked = (Destiny.Game.ItemSource)translator.FastGetCSObj(L, 1);
            translator.Push(L, gen_to_be_invoked.MaterialList);
        } catch(Exception gen_e) {
            return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
        }
        return 1;
	}
	
	
	/// <summary>
	/// ForgeCost is pushed as an integer, so any fractional amount cannot appear here; only
	/// RefineCostRatio in this binding crosses as a floating-point number.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
	static int _g_get_ForgeCost(IntPtr L)
	{
		ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
		try {
            Destiny.Game.ItemSource gen_to_be_invoked = (Destiny.Game.ItemSource)translator.FastGetCSObj(L, 1);
            LuaDLL.Lua.xlua_pushinteger(L, gen_to_be_invoked.ForgeCost);
        } catch(Exception gen_e) {
            return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
        }
        return 1;
	}
	
	
	/// <summary>
	/// ThreadID is an integer read from the ItemSource object and pushed with xlua_pushinteger; it
	/// is a field of the item, not taken from any runtime thread.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
	static int _g_get_ThreadID(IntPtr L)
	{
		ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
		try {
            Destiny.Game.ItemSource gen_to_be_invoked = (Destiny.Game.ItemSource)translator.FastGetCSObj(L, 1);
            LuaDLL.Lua.xlua_pushinteger(L, gen_to_be_invoked.ThreadID);
        } catch(Exception gen_e) {
            return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
        }
        return 1;
	}
	
	
	/// <summary>
	/// StoneID is pushed as an integer through the same path as the other id getters.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
	static int _g_get_StoneID(IntPtr L)
	{
		ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
		try {
            Destiny.Game.ItemSource gen_to_be_invoked = (Destiny.Game.ItemSource)translator.FastGetCSObj(L, 1);
            LuaDLL.Lua.xlua_pushinteger(L, gen_to_be_invoked.StoneID);
        } catch(Exception gen_e) {
            return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
        }
        return 1;
	}
	
	
	/// <summary>
	/// WikiID is pushed as an integer. Its setter accepts any int from slot 2 without a range check
	/// in this wrapper.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
	static int _g_get_WikiID(IntPtr L)
	{
		ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
		try {
            Destiny.Game.ItemSource gen_to_be_invoked = (Destiny.Game.ItemSource)translator.FastGetCSObj(L, 1);
            LuaDLL.Lua.xlua_pushinteger(L, gen_to_be_invoked.WikiID);
        } catch(Exception gen_e) {
            return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
        }
        return 1;
	}
	
	
	/// <summary>
	/// BasicRoleID is pushed as a plain integer. BasicRoleData has its own getter below, and this
	/// getter reads only the id.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
	static int _g_get_BasicRoleID(IntPtr L)
	{
		ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
		try {
            Destiny.Game.ItemSource gen_to_be_invoked = (Destiny.Game.ItemSource)translator.FastGetCSObj(L, 1);
            LuaDLL.Lua.xlua_pushinteger(L, gen_to_be_invoked.BasicRoleID);
        } catch(Exception gen_e) {
            return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
        }
        return 1;
	}
	
	
	/// <summary>
	/// EquipPosition is a Destiny.Game.EquipPosition value, which the setter reads with
	/// translator.Get. It is pushed through the translator, not as a raw integer.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
	static int _g_get_EquipPosition(IntPtr L)
	{
		ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
		try {
            Destiny.Game.ItemSource gen_to_be_invoked = (Destiny.Game.ItemSource)translator.FastGetCSObj(L, 1);
			translator.Push(L, gen_to_be_invoked.EquipPosition);
        } catch(Exception gen_e) {
            return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
        }
        return 1;
	}
	
	
	/// <summary>
	/// DecomposeGain is pushed as an integer with xlua_pushinteger.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
	static int _g_get_DecomposeGain(IntPtr L)
	{
		ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
		try {
            Destiny.Game.ItemSource gen_to_be_invoked = (Destiny.Game.ItemSource)translator.FastGetCSObj(L, 1);
            LuaDLL.Lua.xlua_pushinteger(L, gen_to_be_invoked.DecomposeGain);
        } catch(Exception gen_e) {
            return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
        }
        return 1;
	}
	
	
	/// <summary>
	/// ReputationID is pushed as an integer; its setter stores slot 2 unchecked.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
	static int _g_get_ReputationID(IntPtr L)
	{
		ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
		try {
            Destiny.Game.ItemSource gen_to_be_invoked = (Destiny.Game.ItemSource)translator.FastGetCSObj(L, 1);
            LuaDLL.Lua.xlua_pushinteger(L, gen_to_be_invoked.ReputationID);
        } catch(Exception gen_e) {
            return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
        }
        return 1;
	}
	
	
	/// <summary>
	/// MealID is pushed as an integer with xlua_pushinteger.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
	static int _g_get_MealID(IntPtr L)
	{
		ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
		try {
            Destiny.Game.ItemSource gen_to_be_invoked = (Destiny.Game.ItemSource)translator.FastGetCSObj(L, 1);
            LuaDLL.Lua.xlua_pushinteger(L, gen_to_be_invoked.MealID);
        } catch(Exception gen_e) {
            return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
        }
        return 1;
	}
	
	
	/// <summary>
	/// HeroID is pushed as an integer with xlua_pushinteger.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
	static int _g_get_HeroID(IntPtr L)
	{
		ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
		try {
            Destiny.Game.ItemSource gen_to_be_invoked = (Destiny.Game.ItemSource)translator.FastGetCSObj(L, 1);
            LuaDLL.Lua.xlua_pushinteger(L, gen_to_be_invoked.HeroID);
        } catch(Exception gen_e) {
            return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
        }
        return 1;
	}
	
	
	/// <summary>
	/// PetID is pushed as an integer with xlua_pushinteger.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
	static int _g_get_PetID(IntPtr L)
	{
		ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
		try {
            Destiny.Game.ItemSource gen_to_be_invoked = (Destiny.Game.ItemSource)translator.FastGetCSObj(L, 1);
            LuaDLL.Lua.xlua_pushinteger(L, gen_to_be_invoked.PetID);
        } catch(Exception gen_e) {
            return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
        }
        return 1;
	}
	
	
	/// <summary>
	/// RelatedValue is pushed as a string, so Lua code that needs a number from it must call
	/// tonumber itself.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
	static int _g_get_RelatedValue(IntPtr L)
	{
		ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
		try {
            Destiny.Game.ItemSource gen_to_be_invoked = (Destiny.Game.ItemSource)translator.FastGetCSObj(L, 1);
            LuaDLL.Lua.lua_pushstring(L, gen_to_be_invoked.RelatedValue);
        } catch(Exception gen_e) {
            return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
        }
        return 1;
	}
	
	
	/// <summary>
	/// RefineAttributeList is a List&lt;AttributeValue&gt;, the same element type as
	/// AttributeTable, and is pushed through the translator.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
	static int _g_get_RefineAttributeList(IntPtr L)
	{
		ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
		try {
            Destiny.Game.ItemSource gen_to_be_invoked = (Destiny.Game.ItemSource)translator.FastGetCSObj(L, 1);
            translator.Push(L, gen_to_be_invoked.RefineAttributeList);
        } catch(Exception gen_e) {
            return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
        }
        return 1;
	}
	
	
	/// <summary>
	/// PotentialList is a List&lt;EquipPotential&gt;, per the setter's cast, and is handed to
	/// translator.Push.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
	static int _g_get_PotentialList(IntPtr L)
	{
		ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
		try {
            Destiny.Game.ItemSource gen_to_be_invoked = (Destiny.Game.ItemSource)translator.FastGetCSObj(L, 1);
            translator.Push(L, gen_to_be_invoked.PotentialList);
        } catch(Exception gen_e) {
            return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
        }
        return 1;
	}
	
	
	/// <summary>
	/// AvatarID is pushed as an integer with xlua_pushinteger.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
	static int _g_get_AvatarID(IntPtr L)
	{
		ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
		try {
            Destiny.Game.ItemSource gen_to_be_invoked = (Destiny.Game.ItemSource)translator.FastGetCSObj(L, 1);
            LuaDLL.Lua.xlua_pushinteger(L, gen_to_be_invoked.AvatarID);
        } catch(Exception gen_e) {
            return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
        }
        return 1;
	}
	
	
	/// <summary>
	/// CanForgeItemList is a List&lt;int&gt;. Even a list of plain numbers goes through
	/// translator.Push, since only single primitives use the raw push calls.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
	static int _g_get_CanForgeItemList(IntPtr L)
	{
		ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
		try {
            Destiny.Game.ItemSource gen_to_be_invoked = (Destiny.Game.ItemSource)translator.FastGetCSObj(L, 1);
            translator.Push(L, gen_to_be_invoked.CanForgeItemList);
        } catch(Exception gen_e) {
            return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
        }
        return 1;
	}
	
	
	/// <summary>
	/// OrderValue1 is pushed as an integer. OrderValue2 has its own getter and setter, so Lua code
	/// that orders by both must read them as two separate fields.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
	static int _g_get_OrderValue1(IntPtr L)
	{
		ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
		try {
            Destiny.Game.ItemSource gen_to_be_invoked = (Destiny.Game.ItemSource)translator.FastGetCSObj(L, 1);
            LuaDLL.Lua.xlua_pushinteger(L, gen_to_be_invoked.OrderValue1);
        } catch(Exception gen_e) {
            return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
        }
        return 1;
	}
	
	
	/// <summary>
	/// OrderValue2 is pushed as an integer, independently of OrderValue1.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
	static int _g_get_OrderValue2(IntPtr L)
	{
		ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
		try {
            Destiny.Game.ItemSource gen_to_be_invoked = (Destiny.Game.ItemSource)translator.FastGetCSObj(L, 1);
            LuaDLL.Lua.xlua_pushinteger(L, gen_to_be_invoked.OrderValue2);
        } catch(Exception gen_e) {
            return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
        }
        return 1;
	}
	
	
	/// <summary>
	/// MoJingID is pushed as an integer. The related MoJingData getter near the end of this class
	/// has no setter.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
	static int _g_get_MoJingID(IntPtr L)
	{
		ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
		try {
            Destiny.Game.ItemSource gen_to_be_invoked = (Destiny.Game.ItemSource)translator.FastGetCSObj(L, 1);
            LuaDLL.Lua.xlua_pushinteger(L, gen_to_be_invoked.MoJingID);
        } catch(Exception gen_e) {
            return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
        }
        return 1;
	}
	
	
	/// <summary>
	/// AbilityID is pushed as an integer with xlua_pushinteger.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
	static int _g_get_AbilityID(IntPtr L)
	{
		ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
		try {
            Destiny.Game.ItemSource gen_to_be_invoked = (Destiny.Game.ItemSource)translator.FastGetCSObj(L, 1);
            LuaDLL.Lua.xlua_pushinteger(L, gen_to_be_invoked.AbilityID);
        } catch(Exception gen_e) {
            return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
        }
        return 1;
	}
	
	
	/// <summary>
	/// MiJingID is pushed as an integer with xlua_pushinteger.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
	static int _g_get_MiJingID(IntPtr L)
	{
		ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
		try {
            Destiny.Game.ItemSource gen_to_be_invoked = (Destiny.Game.ItemSource)translator.FastGetCSObj(L, 1);
            LuaDLL.Lua.xlua_pushinteger(L, gen_to_be_invoked.MiJingID);
        } catch(Exception gen_e) {
            return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
        }
        return 1;
	}
	
	
	/// <summary>
	/// FashionID is pushed as an integer with xlua_pushinteger.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
	static int _g_get_FashionID(IntPtr L)
	{
		ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
		try {
            Destiny.Game.ItemSource gen_to_be_invoked = (Destiny.Game.ItemSource)translator.FastGetCSObj(L, 1);
            LuaDLL.Lua.xlua_pushinteger(L, gen_to_be_invoked.FashionID);
        } catch(Exception gen_e) {
            return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
        }
        return 1;
	}
	
	
	/// <summary>
	/// GameValueType is a value of the GameValueType type from the imported namespaces, which the
	/// setter reads with translator.Get. It is pushed through the translator.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
	static int _g_get_GameValueType(IntPtr L)
	{
		ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
		try {
            Destiny.Game.ItemSource gen_to_be_invoked = (Destiny.Game.ItemSource)translator.FastGetCSObj(L, 1);
			translator.Push(L, gen_to_be_invoked.GameValueType);
        } catch(Exception gen_e) {
            return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
        }
        return 1;
	}
	
	
	/// <summary>
	/// IsCopyDroped is pushed as a Lua boolean.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
	static int _g_get_IsCopyDroped(IntPtr L)
	{
		ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
		try {
            Destiny.Game.ItemSource gen_to_be_invoked = (Destiny.Game.ItemSource)translator.FastGetCSObj(L, 1);
            LuaDLL.Lua.lua_pushboolean(L, gen_to_be_invoked.IsCopyDroped);
        } catch(Exception gen_e) {
            return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
        }
        return 1;
	}
	
	
	/// <summary>
	/// RootID is pushed as an integer with xlua_pushinteger.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
	static int _g_get_RootID(IntPtr L)
	{
		ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
		try {
            Destiny.Game.ItemSource gen_to_be_invoked = (Destiny.Game.ItemSource)translator.FastGetCSObj(L, 1);
            LuaDLL.Lua.xlua_pushinteger(L, gen_to_be_invoked.RootID);
        } catch(Exception gen_e) {
            return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
        }
        return 1;
	}
	
	
	/// <summary>
	/// IsRareEquip is pushed as a Lua boolean. Its setter uses Lua truthiness, so reading back
	/// after obj.IsRareEquip = 0 gives true.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
	static int _g_get_IsRareEquip(IntPtr L)
	{
		ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
		try {
            Destiny.Game.ItemSource gen_to_be_invoked = (Destiny.Game.ItemSource)translator.FastGetCSObj(L, 1);
            LuaDLL.Lua.lua_pushboolean(L, gen_to_be_invoked.IsRareEquip);
        } catch(Exception gen_e) {
            return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
        }
        return 1;
	}
	
	
	/// <summary>
	/// BreakthroughTimes is pushed as an integer; a count such as 3 reaches Lua as the number 3.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
	static int _g_get_BreakthroughTimes(IntPtr L)
	{
		ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
		try {
            Destiny.Game.ItemSource gen_to_be_invoked = (Destiny.Game.ItemSource)translator.FastGetCSObj(L, 1);
            LuaDLL.Lua.xlua_pushinteger(L, gen_to_be_invoked.BreakthroughTimes);
        } catch(Exception gen_e) {
            return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
        }
        return 1;
	}
	
	
	/// <summary>
	/// BreakthroughItemList is a List&lt;ItemReward&gt;, per the setter's cast, and is pushed
	/// through the translator.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
	static int _g_get_BreakthroughItemList(IntPtr L)
	{
		ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
		try {
            Destiny.Game.ItemSource gen_to_be_invoked = (Destiny.Game.ItemSource)translator.FastGetCSObj(L, 1);
            translator.Push(L, gen_to_be_invoked.BreakthroughItemList);
        } catch(Exception gen_e) {
            return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
        }
        return 1;
	}
	
	
	/// <summary>
	/// QuestID is pushed as an integer with xlua_pushinteger.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
	static int _g_get_QuestID(IntPtr L)
	{
		ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
		try {
            Destiny.Game.ItemSource gen_to_be_invoked = (Destiny.Game.ItemSource)translator.FastGetCSObj(L, 1);
            LuaDLL.Lua.xlua_pushinteger(L, gen_to_be_invoked.QuestID);
        } catch(Exception gen_e) {
            return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
        }
        return 1;
	}
	
	
	/// <summary>
	/// WantedID is pushed as an integer. The WantedData getter below is read-only from Lua.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
	static int _g_get_WantedID(IntPtr L)
	{
		ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
		try {
            Destiny.Game.ItemSource gen_to_be_invoked = (Destiny.Game.ItemSource)translator.FastGetCSObj(L, 1);
            LuaDLL.Lua.xlua_pushinteger(L, gen_to_be_invoked.WantedID);
        } catch(Exception gen_e) {
            return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
        }
        return 1;
	}
	
	
	/// <summary>
	/// ExpiredTime goes through xlua_pushinteger, which takes an int, and its setter reads with
	/// xlua_tointeger, so values stay within the int range in both directions.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
	static int _g_get_ExpiredTime(IntPtr L)
	{
		ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
		try {
            Destiny.Game.ItemSource gen_to_be_invoked = (Destiny.Game.ItemSource)translator.FastGetCSObj(L, 1);
            LuaDLL.Lua.xlua_pushinteger(L, gen_to_be_invoked.ExpiredTime);
        } catch(Exception gen_e) {
            return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
        }
        return 1;
	}
	
	
	/// <summary>
	/// CollectionID is pushed as an integer with xlua_pushinteger.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
	static int _g_get_CollectionID(IntPtr L)
	{
		ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
		try {
            Destiny.Game.ItemSource gen_to_be_invoked = (Destiny.Game.ItemSource)translator.FastGetCSObj(L, 1);
            LuaDLL.Lua.xlua_pushinteger(L, gen_to_be_invoked.CollectionID);
        } catch(Exception gen_e) {
            return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
        }
        return 1;
	}
	
	
	/// <summary>
	/// RefineCostRatio is pushed with lua_pushnumber as a floating-point Lua number, unlike the
	/// integer properties. A ratio of 1.5 reaches Lua as 1.5, fraction intact.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
	static int _g_get_RefineCostRatio(IntPtr L)
	{
		ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
		try {
            Destiny.Game.ItemSource gen_to_be_invoked = (Destiny.Game.ItemSource)translator.FastGetCSObj(L, 1);
            LuaDLL.Lua.lua_pushnumber(L, gen_to_be_invoked.RefineCostRatio);
        } catch(Exception gen_e) {
            return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
        }
        return 1;
	}
	
	
	/// <summary>
	/// SourceID is pushed as an integer with xlua_pushinteger.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
	static int _g_get_SourceID(IntPtr L)
	{
		ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
		try {
            Destiny.Game.ItemSource gen_to_be_invoked = (Destiny.Game.ItemSource)translator.FastGetCSObj(L, 1);
            LuaDLL.Lua.xlua_pushinteger(L, gen_to_be_invoked.SourceID);
        } catch(Exception gen_e) {
            return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
        }
        return 1;
	}
	
	
	/// <summary>
	/// SourceName is pushed as a string. With no setter registered, Lua can only read it.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
	static int _g_get_SourceName(IntPtr L)
	{
		ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
		try {
            Destiny.Game.ItemSource gen_to_be_invoked = (Destiny.Game.ItemSource)translator.FastGetCSObj(L, 1);
            LuaDLL.Lua.lua_pushstring(L, gen_to_be_invoked.SourceName);
        } catch(Exception gen_e) {
            return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
        }
        return 1;
	}
	
	
	/// <summary>
	/// Description is pushed as a string with lua_pushstring.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
	static int _g_get_Description(IntPtr L)
	{
		ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
		try {
            Destiny.Game.ItemSource gen_to_be_invoked = (Destiny.Game.ItemSource)translator.FastGetCSObj(L, 1);
            LuaDLL.Lua.lua_pushstring(L, gen_to_be_invoked.Description);
        } catch(Exception gen_e) {
            return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
        }
        return 1;
	}
	
	
	/// <summary>
	/// Brief is pushed as a string with lua_pushstring; its setter reads slot 2 with lua_tostring.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
	static int _g_get_Brief(IntPtr L)
	{
		ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
		try {
            Destiny.Game.ItemSource gen_to_be_invoked = (Destiny.Game.ItemSource)translator.FastGetCSObj(L, 1);
            LuaDLL.Lua.lua_pushstring(L, gen_to_be_invoked.Brief);
        } catch(Exception gen_e) {
            return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
        }
        return 1;
	}
	
	
	/// <summary>
	/// EquipOrder is pushed as an integer. It has no setter, so Lua code that sorts by it cannot
	/// change it through this binding.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
	static int _g_get_EquipOrder(IntPtr L)
	{
		ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
		try {
            Destiny.Game.ItemSource gen_to_be_invoked = (Destiny.Game.ItemSource)translator.FastGetCSObj(L, 1);
            LuaDLL.Lua.xlua_pushinteger(L, gen_to_be_invoked.EquipOrder);
        } catch(Exception gen_e) {
            return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
        }
        return 1;
	}
	
	
	/// <summary>
	/// BasicRoleData is an object pushed through the translator. With no setter registered, Lua
	/// reads it but cannot assign it here; BasicRoleID stays the writable member.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
	static int _g_get_BasicRoleData(IntPtr L)
	{
		ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
		try {
            Destiny.Game.ItemSource gen_to_be_invoked = (Destiny.Game.ItemSource)translator.FastGetCSObj(L, 1);
            translator.Push(L, gen_to_be_invoked.BasicRoleData);
        } catch(Exception gen_e) {
            return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
        }
        return 1;
	}
	
	
	/// <summary>
	/// WantedData is pushed through the translator and is read-only from Lua, like BasicRoleData.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
	static int _g_get_WantedData(IntPtr L)
	{
		ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
		try {
            Destiny.Game.ItemSource gen_to_be_invoked = (Destiny.Game.ItemSource)translator.FastGetCSObj(L, 1);
            translator.Push(L, gen_to_be_invoked.WantedData);
        } catch(Exception gen_e) {
            return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
        }
        return 1;
	}
	
	
	/// <summary>
	/// MoJingData is pushed through the translator. It is the last getter and the last of the five
	/// read-only members.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
	static int _g_get_MoJingData(IntPtr L)
	{
		ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
		try {
            Destiny.Game.ItemSource gen_to_be_invoked = (Destiny.Game.ItemSource)translator.FastGetCSObj(L, 1);
            translator.Push(L, gen_to_be_invoked.MoJingData);
        } catch(Exception gen_e) {
            return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
        }
        return 1;
	}
	
    
    /// <summary>
    /// Setter pattern shared by the callbacks that follow. The target object comes from slot 1 and
    /// the new value from slot 2. The callback returns 0 because an assignment leaves no Lua
    /// results. Integer properties such as SourceVersion read slot 2 with xlua_tointeger, which
    /// yields an int.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
    static int _s_set_SourceVersion(IntPtr L)
	{
        ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
		try {
            Destiny.Game.ItemSource gen_to_be_invoked = (Destiny.Game.ItemSource)translator.FastGetCSObj(L, 1);
            gen_to_be_invoked.SourceVersion = LuaDLL.Lua.xlua_tointeger(L, 2);
        } catch(Exception gen_e) {
            return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
        }
        return 0;
    }
    
    /// <summary>
    /// Assigning obj.ItemID from Lua stores the int from slot 2 directly; this wrapper does no
    /// lookup or validation.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
    static int _s_set_ItemID(IntPtr L)
	{
        ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
		try {
            Destiny.Game.ItemSource gen_to_be_invoked = (Destiny.Game.ItemSource)translator.FastGetCSObj(L, 1);
            gen_to_be_invoked.ItemID = LuaDLL.Lua.xlua_tointeger(L, 2);
        } catch(Exception gen_e) {
            return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
        }
        return 0;
    }
    
    /// <summary>
    /// Reads slot 2 with lua_tostring. Lua converts a number there to its string form, so obj.Name
    /// = 12 stores the text 12.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
    static int _s_set_Name(IntPtr L)
	{
        ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
		try {
            Destiny.Game.ItemSource gen_to_be_invoked = (Destiny.Game.ItemSource)translator.FastGetCSObj(L, 1);
            gen_to_be_invoked.Name = LuaDLL.Lua.lua_tostring(L, 2);
        } catch(Exception gen_e) {
            return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
        }
        return 0;
    }
    
    /// <summary>
    /// Converts slot 2 with translator.GetObject, asking for List&lt;TagText&gt;. If the result is
    /// some other non-null type, the cast throws, and the catch turns that into a Lua error.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
    static int _s_set_TextList(IntPtr L)
	{
        ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
		try {
            Destiny.Game.ItemSource gen_to_be_invoked = (Destiny.Game.ItemSource)translator.FastGetCSObj(L, 1);
            gen_to_be_invoked.TextList = (System.Collections.Generic.List<Destiny.Framework.TagText>)translator.GetObject(L, 2, typeof(System.Collections.Generic.List<Destiny.Framework.TagText>));
        } catch(Exception gen_e) {
            return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
        }
        return 0;
    }
    
    /// <summary>
    /// Icon takes slot 2 as a string through lua_tostring, the same conversion as Name.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
    static int _s_set_Icon(IntPtr L)
	{
        ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
		try {
            Destiny.Game.ItemSource gen_to_be_invoked = (Destiny.Game.ItemSource)translator.FastGetCSObj(L, 1);
            gen_to_be_invoked.Icon = LuaDLL.Lua.lua_tostring(L, 2);
        } catch(Exception gen_e) {
            return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
        }
        return 0;
    }
    
    /// <summary>
    /// Converts slot 2 to List&lt;Redirection&gt; through translator.GetObject and a cast. Failures
    /// in either step are reported to Lua as errors.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
    static int _s_set_FromList(IntPtr L)
	{
        ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
		try {
            Destiny.Game.ItemSource gen_to_be_invoked = (Destiny.Game.ItemSource)translator.FastGetCSObj(L, 1);
            gen_to_be_invoked.FromList = (System.Collections.Generic.List<Destiny.Game.Redirection>)translator.GetObject(L, 2, typeof(System.Collections.Generic.List<Destiny.Game.Redirection>));
        } catch(Exception gen_e) {
            return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
        }
        return 0;
    }
    
    /// <summary>
    /// Uses the typed translator.Get overload with an out variable instead of GetObject and a cast.
    /// The property is assigned only after Get returns, so a conversion exception leaves Rarity
    /// unchanged.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
    static int _s_set_Rarity(IntPtr L)
	{
        ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
		try {
            Destiny.Game.ItemSource gen_to_be_invoked = (Destiny.Game.ItemSource)translator.FastGetCSObj(L, 1);
			Rarity gen_value;translator.Get(L, 2, out gen_value);
            gen_to_be_invoked.Rarity = gen_value;
        } catch(Exception gen_e) {
            return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
        }
        return 0;
    }
    
    /// <summary>
    /// Price takes slot 2 through xlua_tointeger as an int.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
    static int _s_set_Price(IntPtr L)
	{
        ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
		try {
            Destiny.Game.ItemSource gen_to_be_invoked = (Destiny.Game.ItemSource)translator.FastGetCSObj(L, 1);
            gen_to_be_invoked.Price = LuaDLL.Lua.xlua_tointeger(L, 2);
        } catch(Exception gen_e) {
            return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
        }
        return 0;
    }
    
    /// <summary>
    /// lua_toboolean follows Lua truthiness: only nil and false give false. So obj.IsConsumable = 0
    /// stores true, while nil stores false.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
    static int _s_set_IsConsumable(IntPtr L)
	{
        ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
		try {
            Destiny.Game.ItemSource gen_to_be_invoked = (Destiny.Game.ItemSource)translator.FastGetCSObj(L, 1);
            gen_to_be_invoked.IsConsumable = LuaDLL.Lua.lua_toboolean(L, 2);
        } catch(Exception gen_e) {
            return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
        }
        return 0;
    }
    
    /// <summary>
    /// RequireLevel takes slot 2 as an int; this wrapper applies no minimum or maximum.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
    static int _s_set_RequireLevel(IntPtr L)
	{
        ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
		try {
            Destiny.Game.ItemSource gen_to_be_invoked = (Destiny.Game.ItemSource)translator.FastGetCSObj(L, 1);
            gen_to_be_invoked.RequireLevel = LuaDLL.Lua.xlua_tointeger(L, 2);
        } catch(Exception gen_e) {
            return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
        }
        return 0;
    }
    
    /// <summary>
    /// Reads slot 2 into a Destiny.Game.ItemType with translator.Get before assigning, the same
    /// two-step order as Rarity.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
    static int _s_set_Type(IntPtr L)
	{
        ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
		try {
            Destiny.Game.ItemSource gen_to_be_invoked = (Destiny.Game.ItemSource)translator.FastGetCSObj(L, 1);
			Destiny.Game.ItemType gen_value;translator.Get(L, 2, out gen_value);
            gen_to_be_invoked.Type = gen_value;
        } catch(Exception gen_e) {
            return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
        }
        return 0;
    }
    
    /// <summary>
    /// Converts slot 2 to a GameEffect through translator.GetObject and a cast. A value of another
    /// type fails the cast and becomes a Lua error.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
    static int _s_set_Effect(IntPtr L)
	{
        ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
		try {
            Destiny.Game.ItemSource gen_to_be_invoked = (Destiny.Game.ItemSource)translator.FastGetCSObj(L, 1);
            gen_to_be_invoked.Effect = (Destiny.Framework.GameEffect)translator.GetObject(L, 2, typeof(Destiny.Framework.GameEffect));
        } catch(Exception gen_e) {
            return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
        }
        return 0;
    }
    
    /// <summary>
    /// Converts slot 2 to List&lt;AttributeValue&gt;. This replaces the AttributeTable reference as
    /// a whole; it does not change items inside an existing list.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
    static int _s_set_AttributeTable(IntPtr L)
	{
        ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
		try {
            Destiny.Game.ItemSource gen_to_be_invoked = (Destiny.Game.ItemSource)translator.FastGetCSObj(L, 1);
            gen_to_be_invoked.AttributeTable = (System.Collections.Generic.List<Destiny.Game.AttributeValue>)translator.GetObject(L, 2, typeof(System.Collections.Generic.List<Destiny.Game.AttributeValue>));
        } catch(Exception gen_e) {
            return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
        }
        return 0;
    }
    
    /// <summary>
    /// Converts slot 2 to List&lt;MaterialItem&gt; and assigns it as MaterialList.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
    static int _s_set_MaterialList(IntPtr L)
	{
        ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
		try {
            Destiny.Game.ItemSource gen_to_be_invoked = (Destiny.Game.ItemSource)translator.FastGetCSObj(L, 1);
            gen_to_be_invoked.MaterialList = (System.Collections.Generic.List<Destiny.Game.MaterialItem>)translator.GetObject(L, 2, typeof(System.Collections.Generic.List<Destiny.Game.MaterialItem>));
        } catch(Exception gen_e) {
            return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
        }
        return 0;
    }
    
    /// <summary>
    /// ForgeCost takes slot 2 as an int through xlua_tointeger.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
    static int _s_set_ForgeCost(IntPtr L)
	{
        ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
		try {
            Destiny.Game.ItemSource gen_to_be_invoked = (Destiny.Game.ItemSource)translator.FastGetCSObj(L, 1);
            gen_to_be_invoked.ForgeCost = LuaDLL.Lua.xlua_tointeger(L, 2);
        } catch(Exception gen_e) {
            return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
        }
        return 0;
    }
    
    /// <summary>
    /// ThreadID takes slot 2 as an int through xlua_tointeger.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
    static int _s_set_ThreadID(IntPtr L)
	{
        ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
		try {
            Destiny.Game.ItemSource gen_to_be_invoked = (Destiny.Game.ItemSource)translator.FastGetCSObj(L, 1);
            gen_to_be_invoked.ThreadID = LuaDLL.Lua.xlua_tointeger(L, 2);
        } catch(Exception gen_e) {
            return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
        }
        return 0;
    }
    
    /// <summary>
    /// StoneID takes slot 2 as an int through xlua_tointeger.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
    static int _s_set_StoneID(IntPtr L)
	{
        ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
		try {
            Destiny.Game.ItemSource gen_to_be_invoked = (Destiny.Game.ItemSource)translator.FastGetCSObj(L, 1);
            gen_to_be_invoked.StoneID = LuaDLL.Lua.xlua_tointeger(L, 2);
        } catch(Exception gen_e) {
            return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
        }
        return 0;
    }
    
    /// <summary>
    /// WikiID takes slot 2 as an int through xlua_tointeger.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
    static int _s_set_WikiID(IntPtr L)
	{
        ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
		try {
            Destiny.Game.ItemSource gen_to_be_invoked = (Destiny.Game.ItemSource)translator.FastGetCSObj(L, 1);
            gen_to_be_invoked.WikiID = LuaDLL.Lua.xlua_tointeger(L, 2);
        } catch(Exception gen_e) {
            return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
        }
        return 0;
    }
    
    /// <summary>
    /// This stores only the integer. Whether BasicRoleData reflects the new id depends on
    /// ItemSource, which this setter does not touch further.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
    static int _s_set_BasicRoleID(IntPtr L)
	{
        ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
		try {
            Destiny.Game.ItemSource gen_to_be_invoked = (Destiny.Game.ItemSource)translator.FastGetCSObj(L, 1);
            gen_to_be_invoked.BasicRoleID = LuaDLL.Lua.xlua_tointeger(L, 2);
        } catch(Exception gen_e) {
            return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
        }
        return 0;
    }
    
    /// <summary>
    /// Reads slot 2 into a Destiny.Game.EquipPosition with translator.Get, then assigns. A failed
    /// conversion leaves the old value.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
    static int _s_set_EquipPosition(IntPtr L)
	{
        ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
		try {
            Destiny.Game.ItemSource gen_to_be_invoked = (Destiny.Game.ItemSource)translator.FastGetCSObj(L, 1);
			Destiny.Game.EquipPosition gen_value;translator.Get(L, 2, out gen_value);
            gen_to_be_invoked.EquipPosition = gen_value;
        } catch(Exception gen_e) {
            return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
        }
        return 0;
    }
    
    /// <summary>
    /// DecomposeGain takes slot 2 as an int through xlua_tointeger.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
    static int _s_set_DecomposeGain(IntPtr L)
	{
        ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
		try {
            Destiny.Game.ItemSource gen_to_be_invoked = (Destiny.Game.ItemSource)translator.FastGetCSObj(L, 1);
            gen_to_be_invoked.DecomposeGain = LuaDLL.Lua.xlua_tointeger(L, 2);
        } catch(Exception gen_e) {
            return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
        }
        return 0;
    }
    
    /// <summary>
    /// ReputationID takes slot 2 as an int through xlua_tointeger.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
    static int _s_set_ReputationID(IntPtr L)
	{
        ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
		try {
            Destiny.Game.ItemSource gen_to_be_invoked = (Destiny.Game.ItemSource)translator.FastGetCSObj(L, 1);
            gen_to_be_invoked.ReputationID = LuaDLL.Lua.xlua_tointeger(L, 2);
        } catch(Exception gen_e) {
            return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
        }
        return 0;
    }
    
    /// <summary>
    /// MealID takes slot 2 as an int through xlua_tointeger.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
    static int _s_set_MealID(IntPtr L)
	{
        ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
		try {
            Destiny.Game.ItemSource gen_to_be_invoked = (Destiny.Game.ItemSource)translator.FastGetCSObj(L, 1);
            gen_to_be_invoked.MealID = LuaDLL.Lua.xlua_tointeger(L, 2);
        } catch(Exception gen_e) {
            return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
        }
        return 0;
    }
    
    /// <summary>
    /// HeroID takes slot 2 as an int through xlua_tointeger.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
    static int _s_set_HeroID(IntPtr L)
	{
        ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
		try {
            Destiny.Game.ItemSource gen_to_be_invoked = (Destiny.Game.ItemSource)translator.FastGetCSObj(L, 1);
            gen_to_be_invoked.HeroID = LuaDLL.Lua.xlua_tointeger(L, 2);
        } catch(Exception gen_e) {
            return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
        }
        return 0;
    }
    
    /// <summary>
    /// PetID takes slot 2 as an int through xlua_tointeger.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
    static int _s_set_PetID(IntPtr L)
	{
        ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
		try {
            Destiny.Game.ItemSource gen_to_be_invoked = (Destiny.Game.ItemSource)translator.FastGetCSObj(L, 1);
            gen_to_be_invoked.PetID = LuaDLL.Lua.xlua_tointeger(L, 2);
        } catch(Exception gen_e) {
            return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
        }
        return 0;
    }
    
    /// <summary>
    /// RelatedValue is stored as text through lua_tostring. A Lua number assigned here is kept in
    /// its string form, not as a number.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
    static int _s_set_RelatedValue(IntPtr L)
	{
        ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
		try {
            Destiny.Game.ItemSource gen_to_be_invoked = (Destiny.Game.ItemSource)translator.FastGetCSObj(L, 1);
            gen_to_be_invoked.RelatedValue = LuaDLL.Lua.lua_tostring(L, 2);
        } catch(Exception gen_e) {
            return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
        }
        return 0;
    }
    
    /// <summary>
    /// Converts slot 2 to List&lt;AttributeValue&gt; for RefineAttributeList; AttributeTable is set
    /// separately by its own setter.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
    static int _s_set_RefineAttributeList(IntPtr L)
	{
        ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
		try {
            Destiny.Game.ItemSource gen_to_be_invoked = (Destiny.Game.ItemSource)translator.FastGetCSObj(L, 1);
            gen_to_be_invoked.RefineAttributeList = (System.Collections.Generic.List<Destiny.Game.AttributeValue>)translator.GetObject(L, 2, typeof(System.Collections.Generic.List<Destiny.Game.AttributeValue>));
        } catch(Exception gen_e) {
            return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
        }
        return 0;
    }
    
    /// <summary>
    /// Converts slot 2 to List&lt;EquipPotential&gt; and assigns it as PotentialList.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
    static int _s_set_PotentialList(IntPtr L)
	{
        ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
		try {
            Destiny.Game.ItemSource gen_to_be_invoked = (Destiny.Game.ItemSource)translator.FastGetCSObj(L, 1);
            gen_to_be_invoked.PotentialList = (System.Collections.Generic.List<Destiny.Game.EquipPotential>)translator.GetObject(L, 2, typeof(System.Collections.Generic.List<Destiny.Game.EquipPotential>));
        } catch(Exception gen_e) {
            return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
        }
        return 0;
    }
    
    /// <summary>
    /// AvatarID takes slot 2 as an int through xlua_tointeger.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
    static int _s_set_AvatarID(IntPtr L)
	{
        ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
		try {
            Destiny.Game.ItemSource gen_to_be_invoked = (Destiny.Game.ItemSource)translator.FastGetCSObj(L, 1);
            gen_to_be_invoked.AvatarID = LuaDLL.Lua.xlua_tointeger(L, 2);
        } catch(Exception gen_e) {
            return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
        }
        return 0;
    }
    
    /// <summary>
    /// Converts slot 2 to List&lt;int&gt; through the translator rather than reading numbers one by
    /// one, so the whole list arrives in one conversion.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
    static int _s_set_CanForgeItemList(IntPtr L)
	{
        ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
		try {
            Destiny.Game.ItemSource gen_to_be_invoked = (Destiny.Game.ItemSource)translator.FastGetCSObj(L, 1);
            gen_to_be_invoked.CanForgeItemList = (System.Collections.Generic.List<int>)translator.GetObject(L, 2, typeof(System.Collections.Generic.List<int>));
        } catch(Exception gen_e) {
            return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
        }
        return 0;
    }
    
    /// <summary>
    /// OrderValue1 takes slot 2 as an int; OrderValue2 is not changed by this setter.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
    static int _s_set_OrderValue1(IntPtr L)
	{
        ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
		try {
            Destiny.Game.ItemSource gen_to_be_invoked = (Destiny.Game.ItemSource)translator.FastGetCSObj(L, 1);
            gen_to_be_invoked.OrderValue1 = LuaDLL.Lua.xlua_tointeger(L, 2);
        } catch(Exception gen_e) {
            return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
        }
        return 0;
    }
    
    /// <summary>
    /// OrderValue2 takes slot 2 as an int, independently of OrderValue1.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
    static int _s_set_OrderValue2(IntPtr L)
	{
        ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
		try {
            Destiny.Game.ItemSource gen_to_be_invoked = (Destiny.Game.ItemSource)translator.FastGetCSObj(L, 1);
            gen_to_be_invoked.OrderValue2 = LuaDLL.Lua.xlua_tointeger(L, 2);
        } catch(Exception gen_e) {
            return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
        }
        return 0;
    }
    
    /// <summary>
    /// Only the id is writable here; MoJingData has no setter registered.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
    static int _s_set_MoJingID(IntPtr L)
	{
        ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
		try {
            Destiny.Game.ItemSource gen_to_be_invoked = (Destiny.Game.ItemSource)translator.FastGetCSObj(L, 1);
            gen_to_be_invoked.MoJingID = LuaDLL.Lua.xlua_tointeger(L, 2);
        } catch(Exception gen_e) {
            return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
        }
        return 0;
    }
    
    /// <summary>
    /// AbilityID takes slot 2 as an int through xlua_tointeger.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
    static int _s_set_AbilityID(IntPtr L)
	{
        ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
		try {
            Destiny.Game.ItemSource gen_to_be_invoked = (Destiny.Game.ItemSource)translator.FastGetCSObj(L, 1);
            gen_to_be_invoked.AbilityID = LuaDLL.Lua.xlua_tointeger(L, 2);
        } catch(Exception gen_e) {
            return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
        }
        return 0;
    }
    
    /// <summary>
    /// MiJingID takes slot 2 as an int through xlua_tointeger.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
    static int _s_set_MiJingID(IntPtr L)
	{
        ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
		try {
            Destiny.Game.ItemSource gen_to_be_invoked = (Destiny.Game.ItemSource)translator.FastGetCSObj(L, 1);
            gen_to_be_invoked.MiJingID = LuaDLL.Lua.xlua_tointeger(L, 2);
        } catch(Exception gen_e) {
            return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
        }
        return 0;
    }
    
    /// <summary>
    /// FashionID takes slot 2 as an int through xlua_tointeger.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
    static int _s_set_FashionID(IntPtr L)
	{
        ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
		try {
            Destiny.Game.ItemSource gen_to_be_invoked = (Destiny.Game.ItemSource)translator.FastGetCSObj(L, 1);
            gen_to_be_invoked.FashionID = LuaDLL.Lua.xlua_tointeger(L, 2);
        } catch(Exception gen_e) {
            return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
        }
        return 0;
    }
    
    /// <summary>
    /// Reads slot 2 into a GameValueType with translator.Get before assigning, the same order as
    /// the other typed setters.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
    static int _s_set_GameValueType(IntPtr L)
	{
        ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
		try {
            Destiny.Game.ItemSource gen_to_be_invoked = (Destiny.Game.ItemSource)translator.FastGetCSObj(L, 1);
			GameValueType gen_value;translator.Get(L, 2, out gen_value);
            gen_to_be_invoked.GameValueType = gen_value;
        } catch(Exception gen_e) {
            return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
        }
        return 0;
    }
    
    /// <summary>
    /// IsCopyDroped follows Lua truthiness through lua_toboolean. Any value other than nil or
    /// false, such as 0 or an empty string, stores true.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
    static int _s_set_IsCopyDroped(IntPtr L)
	{
        ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
		try {
            Destiny.Game.ItemSource gen_to_be_invoked = (Destiny.Game.ItemSource)translator.FastGetCSObj(L, 1);
            gen_to_be_invoked.IsCopyDroped = LuaDLL.Lua.lua_toboolean(L, 2);
        } catch(Exception gen_e) {
            return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
        }
        return 0;
    }
    
    /// <summary>
    /// RootID takes slot 2 as an int through xlua_tointeger.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
    static int _s_set_RootID(IntPtr L)
	{
        ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
		try {
            Destiny.Game.ItemSource gen_to_be_invoked = (Destiny.Game.ItemSource)translator.FastGetCSObj(L, 1);
            gen_to_be_invoked.RootID = LuaDLL.Lua.xlua_tointeger(L, 2);
        } catch(Exception gen_e) {
            return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
        }
        return 0;
    }
    
    /// <summary>
    /// IsRareEquip follows the same truthiness rule as IsConsumable.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
    static int _s_set_IsRareEquip(IntPtr L)
	{
        ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
		try {
            Destiny.Game.ItemSource gen_to_be_invoked = (Destiny.Game.ItemSource)translator.FastGetCSObj(L, 1);
            gen_to_be_invoked.IsRareEquip = LuaDLL.Lua.lua_toboolean(L, 2);
        } catch(Exception gen_e) {
            return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
        }
        return 0;
    }
    
    /// <summary>
    /// BreakthroughTimes takes slot 2 as an int; this wrapper does not check it against
    /// BreakthroughItemList.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
    static int _s_set_BreakthroughTimes(IntPtr L)
	{
        ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
		try {
            Destiny.Game.ItemSource gen_to_be_invoked = (Destiny.Game.ItemSource)translator.FastGetCSObj(L, 1);
            gen_to_be_invoked.BreakthroughTimes = LuaDLL.Lua.xlua_tointeger(L, 2);
        } catch(Exception gen_e) {
            return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
        }
        return 0;
    }
    
    /// <summary>
    /// Converts slot 2 to List&lt;ItemReward&gt; and assigns it as BreakthroughItemList.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
    static int _s_set_BreakthroughItemList(IntPtr L)
	{
        ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
		try {
            Destiny.Game.ItemSource gen_to_be_invoked = (Destiny.Game.ItemSource)translator.FastGetCSObj(L, 1);
            gen_to_be_invoked.BreakthroughItemList = (System.Collections.Generic.List<Destiny.Game.ItemReward>)translator.GetObject(L, 2, typeof(System.Collections.Generic.List<Destiny.Game.ItemReward>));
        } catch(Exception gen_e) {
            return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
        }
        return 0;
    }
    
    /// <summary>
    /// QuestID takes slot 2 as an int through xlua_tointeger.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
    static int _s_set_QuestID(IntPtr L)
	{
        ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
		try {
            Destiny.Game.ItemSource gen_to_be_invoked = (Destiny.Game.ItemSource)translator.FastGetCSObj(L, 1);
            gen_to_be_invoked.QuestID = LuaDLL.Lua.xlua_tointeger(L, 2);
        } catch(Exception gen_e) {
            return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
        }
        return 0;
    }
    
    /// <summary>
    /// WantedID is writable, while WantedData, read through its own getter, is not.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
    static int _s_set_WantedID(IntPtr L)
	{
        ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
		try {
            Destiny.Game.ItemSource gen_to_be_invoked = (Destiny.Game.ItemSource)translator.FastGetCSObj(L, 1);
            gen_to_be_invoked.WantedID = LuaDLL.Lua.xlua_tointeger(L, 2);
        } catch(Exception gen_e) {
            return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
        }
        return 0;
    }
    
    /// <summary>
    /// ExpiredTime takes slot 2 as an int, which matches its integer getter.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
    static int _s_set_ExpiredTime(IntPtr L)
	{
        ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
		try {
            Destiny.Game.ItemSource gen_to_be_invoked = (Destiny.Game.ItemSource)translator.FastGetCSObj(L, 1);
            gen_to_be_invoked.ExpiredTime = LuaDLL.Lua.xlua_tointeger(L, 2);
        } catch(Exception gen_e) {
            return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
        }
        return 0;
    }
    
    /// <summary>
    /// CollectionID takes slot 2 as an int through xlua_tointeger.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
    static int _s_set_CollectionID(IntPtr L)
	{
        ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
		try {
            Destiny.Game.ItemSource gen_to_be_invoked = (Destiny.Game.ItemSource)translator.FastGetCSObj(L, 1);
            gen_to_be_invoked.CollectionID = LuaDLL.Lua.xlua_tointeger(L, 2);
        } catch(Exception gen_e) {
            return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
        }
        return 0;
    }
    
    /// <summary>
    /// Reads slot 2 with lua_tonumber as a floating-point value. obj.RefineCostRatio = 0.75 stores
    /// 0.75, unlike the int setters.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
    static int _s_set_RefineCostRatio(IntPtr L)
	{
        ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
		try {
            Destiny.Game.ItemSource gen_to_be_invoked = (Destiny.Game.ItemSource)translator.FastGetCSObj(L, 1);
            gen_to_be_invoked.RefineCostRatio = LuaDLL.Lua.lua_tonumber(L, 2);
        } catch(Exception gen_e) {
            return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
        }
        return 0;
    }
    
    /// <summary>
    /// SourceID is writable, but SourceName has no setter, so Lua can change the id but not set the
    /// name through this binding.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
    static int _s_set_SourceID(IntPtr L)
	{
        ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
		try {
            Destiny.Game.ItemSource gen_to_be_invoked = (Destiny.Game.ItemSource)translator.FastGetCSObj(L, 1);
            gen_to_be_invoked.SourceID = LuaDLL.Lua.xlua_tointeger(L, 2);
        } catch(Exception gen_e) {
            return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
        }
        return 0;
    }
    
    /// <summary>
    /// Description takes slot 2 as text through lua_tostring.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
    static int _s_set_Description(IntPtr L)
	{
        ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
		try {
            Destiny.Game.ItemSource gen_to_be_invoked = (Destiny.Game.ItemSource)translator.FastGetCSObj(L, 1);
            gen_to_be_invoked.Description = LuaDLL.Lua.lua_tostring(L, 2);
        } catch(Exception gen_e) {
            return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
        }
        return 0;
    }
    
    /// <summary>
    /// Brief takes slot 2 as text through lua_tostring. It is the last of the 50 setters counted in
    /// __Register.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
    static int _s_set_Brief(IntPtr L)
	{
        ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
		try {
            Destiny.Game.ItemSource gen_to_be_invoked = (Destiny.Game.ItemSource)translator.FastGetCSObj(L, 1);
            gen_to_be_invoked.Brief = LuaDLL.Lua.lua_tostring(L, 2);
        } catch(Exception gen_e) {
            return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
        }
        return 0;
    }
    
}
}
