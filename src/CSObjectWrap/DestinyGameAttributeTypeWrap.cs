/*
 * Exposes the Destiny.Game.AttributeType enum to Lua through xLua as a class table: every named
 * value is a field, and a __CastFrom function turns numbers or strings back into the enum.
 * __Register builds that table once per Lua state. It fetches the ObjectTranslator bound to the
 * state, sets up an empty instance side, then fills the class side with 85 enum fields, the
 * System.Type and __CastFrom before closing it. __CastFrom reads its first Lua argument, pushes
 * the matching AttributeType and returns one result, or reports a Lua error. The field names and
 * the strings __CastFrom accepts are the same 85 names in the same order, so a new member needs a
 * line in both lists.
 */
using System;
using XLua;
using LuaAPI = XLua.LuaDLL.Lua;
using RealStatePtr = System.IntPtr;
using LuaCSFunction = XLua.LuaDLL.lua_CSFunction;
namespace CSObjectWrap
{
    using Utils = XLua.Utils;
    /// <summary>
    /// Holds no fields; all its work is in the two static methods, and each receives the raw Lua
    /// state pointer rather than keeping one.
    /// </summary>
    public class DestinyGameAttributeTypeWrap
    {
        /// <summary>
        /// Nothing is set up here; both members below are static and never touch an instance.
        /// </summary>
        public DestinyGameAttributeTypeWrap()
        {
        }

		/// <summary>
		/// Runs against a live Lua state and must finish its Begin/End pairs in order. The object
		/// half opens and closes with nothing in between. The class half then opens at
		/// BeginClassRegister, is filled by every RegisterObject and RegisterFunc call that targets
		/// Utils.CLS_IDX, and is sealed by EndClassRegister. Moving a Register call outside that
		/// span would write to a table that is not open for registration.
		/// </summary>
		public static void __Register(RealStatePtr L)
		{
			// The translator is found from the state pointer, and that one instance is passed to
			// every registration call below, so every enum value placed in the table goes through
			// the same translator.
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			// Every count passed here is zero, matching the empty stretch before
			// EndObjectRegister: AttributeType values get no extra metamethods, methods, getters
			// or setters from this wrapper. If instance members were ever added, these counts
			// would have to grow with them.
			Utils.BeginObjectRegister(typeof(Destiny.Game.AttributeType), L, translator, 0, 0, 0, 0, 
			    -1);
			
			// Every optional handler passed here is null, so the instance side gets no custom
			// field lookup, no assignment handler and no array access beyond what the registration
			// itself creates.
			Utils.EndObjectRegister(typeof(Destiny.Game.AttributeType), L, translator, null, null,
			    null, null, null);

		    // No creator function is passed, so the class table is not set up as a constructor.
		    // The 87 equals the number of class fields written before EndClassRegister. There are
		    // 39 entries from Unknown to ReduceRageCost, 3 stat entries, 3 damage entries, 27
		    // element entries, 7 percent entries and 6 VoidTest entries: 39 + 3 + 3 + 27 + 7 + 6 =
		    // 85. UnderlyingSystemType and __CastFrom add one each, giving 87. The two zeros
		    // declare no static getters or setters. Keep the field count equal to the number of
		    // written fields when entries change.
		    Utils.BeginClassRegister(typeof(Destiny.Game.AttributeType), L, null, 87, 0, 0);
			
			// Each RegisterObject stores one enum value in the class table under its member name,
			// so Lua reads AttributeType.Unknown and gets that value. Unknown is written first,
			// and this order is the same order the string tests in __CastFrom follow.
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "Unknown", Destiny.Game.AttributeType.Unknown);
              
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "HitPoint", Destiny.Game.AttributeType.HitPoint);
              
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "MaxHitPoint", Destiny.Game.AttributeType.MaxHitPoint);
              
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "Rage", Destiny.Game.AttributeType.Rage);
              
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "MaxRage", Destiny.Game.AttributeType.MaxRage);
              
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "MaxWarnDistance", Destiny.Game.AttributeType.MaxWarnDistance);
              
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "MinWarnDistance", Destiny.Game.AttributeType.MinWarnDistance);
              
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "AttackRange", Destiny.Game.AttributeType.AttackRange);
              
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "AttackSpeed", Destiny.Game.AttributeType.AttackSpeed);
              
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "MoveSpeed", Destiny.Game.AttributeType.MoveSpeed);
              
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "PhysicalAttack", Destiny.Game.AttributeType.PhysicalAttack);
              
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "SpellAttack", Destiny.Game.AttributeType.SpellAttack);
              
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "PhysicalDefense", Destiny.Game.AttributeType.PhysicalDefense);
              
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "SpellDefense", Destiny.Game.AttributeType.SpellDefense);
              
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "PhysicalPenetration", Destiny.Game.AttributeType.PhysicalPenetration);
              
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "IgnoreDefendPercent", Destiny.Game.AttributeType.IgnoreDefendPercent);
              
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "HitRating", Destiny.Game.AttributeType.HitRating);
              
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "HitChance", Destiny.Game.AttributeType.HitChance);
              
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "DodgeRating", Destiny.Game.AttributeType.DodgeRating);
              
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "DodgeChance", Destiny.Game.AttributeType.DodgeChance);
              
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "CriticalRating", Destiny.Game.AttributeType.CriticalRating);
              
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "CriticalChance", Destiny.Game.AttributeType.CriticalChance);
              
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "CriticalDamage_Percent", Destiny.Game.AttributeType.CriticalDamage_Percent);
              
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "IncreaseHealing", Destiny.Game.AttributeType.IncreaseHealing);
              
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "HPRestore", Destiny.Game.AttributeType.HPRestore);
              
			// The key is RageRestor, spelled exactly like the member it carries. Lua must use
			// AttributeType.RageRestor; a field read with the spelling RageRestore does not reach
			// this entry.
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "RageRestor", Destiny.Game.AttributeType.RageRestor);
              
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "HealingIncreaseTaken", Destiny.Game.AttributeType.HealingIncreaseTaken);
              
			// As with RageRestor, the key copies the member's spelling SpellRsistance exactly. A
			// read using SpellResistance targets a different key from this one.
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "SpellRsistance", Destiny.Game.AttributeType.SpellRsistance);
              
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "PhysicalResistance", Destiny.Game.AttributeType.PhysicalResistance);
              
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "ReduceTakenCriticalDamage", Destiny.Game.AttributeType.ReduceTakenCriticalDamage);
              
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "ReduceTakenCriticalChance", Destiny.Game.AttributeType.ReduceTakenCriticalChance);
              
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "AbsorbDamage", Destiny.Game.AttributeType.AbsorbDamage);
              
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "Storage", Destiny.Game.AttributeType.Storage);
              
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "RageRecoverBefore", Destiny.Game.AttributeType.RageRecoverBefore);
              
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "RageRecoverAfter", Destiny.Game.AttributeType.RageRecoverAfter);
              
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "RageStart", Destiny.Game.AttributeType.RageStart);
              
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "VampireRating", Destiny.Game.AttributeType.VampireRating);
              
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "VampireRatio", Destiny.Game.AttributeType.VampireRatio);
              
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "ReduceRageCost", Destiny.Game.AttributeType.ReduceRageCost);
              
			// Strength, Agility and Intelligence are three independent keys. Their place in the
			// list only changes fill order, not lookup, because each field is reached by its own
			// name.
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "Strength", Destiny.Game.AttributeType.Strength);
              
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "Agility", Destiny.Game.AttributeType.Agility);
              
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "Intelligence", Destiny.Game.AttributeType.Intelligence);
              
			// The underscore belongs to the key: Lua must read
			// AttributeType.IncreaseDamage_Monster with the member's exact spelling, and it cannot
			// drop or replace the underscore.
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "IncreaseDamage_Monster", Destiny.Game.AttributeType.IncreaseDamage_Monster);
              
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "IncreaseDamage_Hero", Destiny.Game.AttributeType.IncreaseDamage_Hero);
              
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "IncreasePhysicalDamage", Destiny.Game.AttributeType.IncreasePhysicalDamage);
              
			// Nine element suffixes start here: Fire, Ice, Lightning, Storm, Earth, Light,
			// Darkness, Toxic and Mystique. They repeat in three runs of nine, under
			// IncreaseSpellDamage_, ReduceSpellDamage_ and IncreaseSpellDamagePercent_, for 27
			// fields. A tenth element would mean three new lines here, three new branches in
			// __CastFrom, and a field count of 90 instead of 87.
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "IncreaseSpellDamage_Fire", Destiny.Game.AttributeType.IncreaseSpellDamage_Fire);
              
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "IncreaseSpellDamage_Ice", Destiny.Game.AttributeType.IncreaseSpellDamage_Ice);
              
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "IncreaseSpellDamage_Lightning", Destiny.Game.AttributeType.IncreaseSpellDamage_Lightning);
              
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "IncreaseSpellDamage_Storm", Destiny.Game.AttributeType.IncreaseSpellDamage_Storm);
              
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "IncreaseSpellDamage_Earth", Destiny.Game.AttributeType.IncreaseSpellDamage_Earth);
              
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "IncreaseSpellDamage_Light", Destiny.Game.AttributeType.IncreaseSpellDamage_Light);
              
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "IncreaseSpellDamage_Darkness", Destiny.Game.AttributeType.IncreaseSpellDamage_Darkness);
              
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "IncreaseSpellDamage_Toxic", Destiny.Game.AttributeType.IncreaseSpellDamage_Toxic);
              
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "IncreaseSpellDamage_Mystique", Destiny.Game.AttributeType.IncreaseSpellDamage_Mystique);
              
			// This second run uses the Reduce prefix with the same nine suffixes in the same
			// order. Each key differs from its counterpart above only in the first word.
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "ReduceSpellDamage_Fire", Destiny.Game.AttributeType.ReduceSpellDamage_Fire);
              
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "ReduceSpellDamage_Ice", Destiny.Game.AttributeType.ReduceSpellDamage_Ice);
              
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "ReduceSpellDamage_Lightning", Destiny.Game.AttributeType.ReduceSpellDamage_Lightning);
              
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "ReduceSpellDamage_Storm", Destiny.Game.AttributeType.ReduceSpellDamage_Storm);
              
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "ReduceSpellDamage_Earth", Destiny.Game.AttributeType.ReduceSpellDamage_Earth);
              
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "ReduceSpellDamage_Light", Destiny.Game.AttributeType.ReduceSpellDamage_Light);
              
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "ReduceSpellDamage_Darkness", Destiny.Game.AttributeType.ReduceSpellDamage_Darkness);
              
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "ReduceSpellDamage_Toxic", Destiny.Game.AttributeType.ReduceSpellDamage_Toxic);
              
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "ReduceSpellDamage_Mystique", Destiny.Game.AttributeType.ReduceSpellDamage_Mystique);
              
			// The third run adds Percent to the prefix. Its keys differ from the first run only by
			// that word, so a spelling slip between the two picks a different field without any
			// error at registration.
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "IncreaseSpellDamagePercent_Fire", Destiny.Game.AttributeType.IncreaseSpellDamagePercent_Fire);
              
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "IncreaseSpellDamagePercent_Ice", Destiny.Game.AttributeType.IncreaseSpellDamagePercent_Ice);
              
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "IncreaseSpellDamagePercent_Lightning", Destiny.Game.AttributeType.IncreaseSpellDamagePercent_Lightning);
              
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "IncreaseSpellDamagePercent_Storm", Destiny.Game.AttributeType.IncreaseSpellDamagePercent_Storm);
              
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "IncreaseSpellDamagePercent_Earth", Destiny.Game.AttributeType.IncreaseSpellDamagePercent_Earth);
              
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "IncreaseSpellDamagePercent_Light", Destiny.Game.AttributeType.IncreaseSpellDamagePercent_Light);
              
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "IncreaseSpellDamagePercent_Darkness", Destiny.Game.AttributeType.IncreaseSpellDamagePercent_Darkness);
              
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "IncreaseSpellDamagePercent_Toxic", Destiny.Game.AttributeType.IncreaseSpellDamagePercent_Toxic);
              
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "IncreaseSpellDamagePercent_Mystique", Destiny.Game.AttributeType.IncreaseSpellDamagePercent_Mystique);
              
			// IncreaseDamage_Percent through IncreaseRangeDamage_Percent are seven single entries
			// with no element suffix. ReduceSpellDamage_Percent here is its own key, separate from
			// the nine ReduceSpellDamage_ element keys above.
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "IncreaseDamage_Percent", Destiny.Game.AttributeType.IncreaseDamage_Percent);
              
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "ReducePhysicalDamage_Percent", Destiny.Game.AttributeType.ReducePhysicalDamage_Percent);
              
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "ReduceSpellDamage_Percent", Destiny.Game.AttributeType.ReduceSpellDamage_Percent);
              
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "ReduceHeal_Percent", Destiny.Game.AttributeType.ReduceHeal_Percent);
              
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "ReduceRangeDamage_Percent", Destiny.Game.AttributeType.ReduceRangeDamage_Percent);
              
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "ReduceDebuffDuration_Percent", Destiny.Game.AttributeType.ReduceDebuffDuration_Percent);
              
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "IncreaseRangeDamage_Percent", Destiny.Game.AttributeType.IncreaseRangeDamage_Percent);
              
			// The six VoidTest_ entries close the list, so VoidTest_Penetration below is the 85th
			// and last enum field written.
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "VoidTest_Revive", Destiny.Game.AttributeType.VoidTest_Revive);
              
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "VoidTest_RestoreHP", Destiny.Game.AttributeType.VoidTest_RestoreHP);
              
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "VoidTest_RestoreRage", Destiny.Game.AttributeType.VoidTest_RestoreRage);
              
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "VoidTest_Attack", Destiny.Game.AttributeType.VoidTest_Attack);
              
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "VoidTest_Defence", Destiny.Game.AttributeType.VoidTest_Defence);
              
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "VoidTest_Penetration", Destiny.Game.AttributeType.VoidTest_Penetration);
              
			
			// As well as the enum values, the class table gets the enum's System.Type under
			// UnderlyingSystemType, so Lua code can reach the CLR type from the same table. This
			// is the 86th of the 87 fields counted at BeginClassRegister.
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "UnderlyingSystemType", typeof(Destiny.Game.AttributeType));
			// Puts the converter beside the enum fields as the 87th entry, so Lua calls it as
			// AttributeType.__CastFrom(value) on the same table that holds the named values.
			Utils.RegisterFunc(L, Utils.CLS_IDX, "__CastFrom", __CastFrom);
			// Must come after every write above, since those writes go into the class table that
			// BeginClassRegister opened and this call finishes.
			Utils.EndClassRegister(typeof(Destiny.Game.AttributeType), L, translator);
		}
		
        /// <summary>
        /// Converts the first Lua argument into an AttributeType and leaves it as the single return
        /// value. An integer is cast directly, and a string is compared with each member name in
        /// turn. Any other type, including a missing argument, reports a Lua error. The attribute
        /// marks the static method as a callback that native code can invoke, which xLua needs for
        /// functions it hands to Lua under ahead-of-time compilation.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int __CastFrom(RealStatePtr L)
        {
            // The translator is looked up from L on each call rather than stored, so the callback
            // serves whichever Lua state invokes it.
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            // Only argument 1 is examined, and any extra arguments are ignored. With no argument
            // at all the type is LUA_TNONE, which matches neither test below and falls to the
            // final error.
            LuaTypes lua_type = LuaAPI.lua_type(L, 1);
            // The decision goes by Lua type, not by content. A numeric string such as "3" has type
            // LUA_TSTRING, so it skips this branch, matches no member name, and ends at the
            // invalid-string error.
            if (lua_type == LuaTypes.LUA_TNUMBER)
            {
                // The integer is cast with no range check, because a C# enum cast keeps values
                // that match no named member. A number outside the defined values still yields an
                // AttributeType holding that number, and it is pushed like any other.
                translator.PushDestinyGameAttributeType(L, (Destiny.Game.AttributeType)LuaAPI.xlua_tointeger(L, 1));
            }
            else if(lua_type == LuaTypes.LUA_TSTRING)
            {
                // Names are tested one at a time in registration order, so a lookup takes up to 85
                // comparisons. "Rage", for example, fails against Unknown, HitPoint and
                // MaxHitPoint and matches on the fourth test. All 85 names are distinct, so
                // reordering the branches changes only how many tests a name costs, never which
                // member it yields.
                if(LuaAPI.xlua_is_eq_str(L, 1, "Unknown"))
                {
                    translator.PushDestinyGameAttributeType(L, Destiny.Game.AttributeType.Unknown);
                }
                else if(LuaAPI.xlua_is_eq_str(L, 1, "HitPoint"))
                {
                    translator.PushDestinyGameAttributeType(L, Destiny.Game.AttributeType.HitPoint);
                }
                else if(LuaAPI.xlua_is_eq_str(L, 1, "MaxHitPoint"))
                {
                    translator.PushDestinyGameAttributeType(L, Destiny.Game.AttributeType.MaxHitPoint);
                }
                else if(LuaAPI.xlua_is_eq_str(L, 1, "Rage"))
                {
                    translator.PushDestinyGameAttributeType(L, Destiny.Game.AttributeType.Rage);
                }
                else if(LuaAPI.xlua_is_eq_str(L, 1, "MaxRage"))
                {
                    translator.PushDestinyGameAttributeType(L, Destiny.Game.AttributeType.MaxRage);
                }
                else if(LuaAPI.xlua_is_eq_str(L, 1, "MaxWarnDistance"))
                {
                    translator.PushDestinyGameAttributeType(L, Destiny.Game.AttributeType.MaxWarnDistance);
                }
                else if(LuaAPI.xlua_is_eq_str(L, 1, "MinWarnDistance"))
                {
                    translator.PushDestinyGameAttributeType(L, Destiny.Game.AttributeType.MinWarnDistance);
                }
                else if(LuaAPI.xlua_is_eq_str(L, 1, "AttackRange"))
                {
                    translator.PushDestinyGameAttributeType(L, Destiny.Game.AttributeType.AttackRange);
                }
                else if(LuaAPI.xlua_is_eq_str(L, 1, "AttackSpeed"))
                {
                    translator.PushDestinyGameAttributeType(L, Destiny.Game.AttributeType.AttackSpeed);
                }
                else if(LuaAPI.xlua_is_eq_str(L, 1, "MoveSpeed"))
                {
                    translator.PushDestinyGameAttributeType(L, Destiny.Game.AttributeType.MoveSpeed);
                }
                else if(LuaAPI.xlua_is_eq_str(L, 1, "PhysicalAttack"))
                {
                    translator.PushDestinyGameAttributeType(L, Destiny.Game.AttributeType.PhysicalAttack);
                }
                else if(LuaAPI.xlua_is_eq_str(L, 1, "SpellAttack"))
                {
                    translator.PushDestinyGameAttributeType(L, Destiny.Game.AttributeType.SpellAttack);
                }
                else if(LuaAPI.xlua_is_eq_str(L, 1, "PhysicalDefense"))
                {
                    translator.PushDestinyGameAttributeType(L, Destiny.Game.AttributeType.PhysicalDefense);
                }
                else if(LuaAPI.xlua_is_eq_str(L, 1, "SpellDefense"))
                {
                    translator.PushDestinyGameAttributeType(L, Destiny.Game.AttributeType.SpellDefense);
                }
                else if(LuaAPI.xlua_is_eq_str(L, 1, "PhysicalPenetration"))
                {
                    translator.PushDestinyGameAttributeType(L, Destiny.Game.AttributeType.PhysicalPenetration);
                }
                else if(LuaAPI.xlua_is_eq_str(L, 1, "IgnoreDefendPercent"))
                {
                    translator.PushDestinyGameAttributeType(L, Destiny.Game.AttributeType.IgnoreDefendPercent);
                }
                else if(LuaAPI.xlua_is_eq_str(L, 1, "HitRating"))
                {
                    translator.PushDestinyGameAttributeType(L, Destiny.Game.AttributeType.HitRating);
                }
                else if(LuaAPI.xlua_is_eq_str(L, 1, "HitChance"))
                {
                    translator.PushDestinyGameAttributeType(L, Destiny.Game.AttributeType.HitChance);
                }
                else if(LuaAPI.xlua_is_eq_str(L, 1, "DodgeRating"))
                {
                    translator.PushDestinyGameAttributeType(L, Destiny.Game.AttributeType.DodgeRating);
                }
                else if(LuaAPI.xlua_is_eq_str(L, 1, "DodgeChance"))
                {
                    translator.PushDestinyGameAttributeType(L, Destiny.Game.AttributeType.DodgeChance);
                }
                else if(LuaAPI.xlua_is_eq_str(L, 1, "CriticalRating"))
                {
                    translator.PushDestinyGameAttributeType(L, Destiny.Game.AttributeType.CriticalRating);
                }
                else if(LuaAPI.xlua_is_eq_str(L, 1, "CriticalChance"))
                {
                    translator.PushDestinyGameAttributeType(L, Destiny.Game.AttributeType.CriticalChance);
                }
                else if(LuaAPI.xlua_is_eq_str(L, 1, "CriticalDamage_Percent"))
                {
                    translator.PushDestinyGameAttributeType(L, Destiny.Game.AttributeType.CriticalDamage_Percent);
                }
                else if(LuaAPI.xlua_is_eq_str(L, 1, "IncreaseHealing"))
                {
                    translator.PushDestinyGameAttributeType(L, Destiny.Game.AttributeType.IncreaseHealing);
                }
                else if(LuaAPI.xlua_is_eq_str(L, 1, "HPRestore"))
                {
                    translator.PushDestinyGameAttributeType(L, Destiny.Game.AttributeType.HPRestore);
                }
                else if(LuaAPI.xlua_is_eq_str(L, 1, "RageRestor"))
                {
                    // The accepted string is RageRestor, spelled like the member. "RageRestore"
                    // fails every test and reaches the invalid-string error.
                    translator.PushDestinyGameAttributeType(L, Destiny.Game.AttributeType.RageRestor);
                }
                else if(LuaAPI.xlua_is_eq_str(L, 1, "HealingIncreaseTaken"))
                {
                    translator.PushDestinyGameAttributeType(L, Destiny.Game.AttributeType.HealingIncreaseTaken);
                }
                else if(LuaAPI.xlua_is_eq_str(L, 1, "SpellRsistance"))
                {
                    // Only the member's own spelling SpellRsistance matches here;
                    // "SpellResistance" passes through all 85 tests unmatched and ends in the
                    // invalid-string error.
                    translator.PushDestinyGameAttributeType(L, Destiny.Game.AttributeType.SpellRsistance);
                }
                else if(LuaAPI.xlua_is_eq_str(L, 1, "PhysicalResistance"))
                {
                    translator.PushDestinyGameAttributeType(L, Destiny.Game.AttributeType.PhysicalResistance);
                }
                else if(LuaAPI.xlua_is_eq_str(L, 1, "ReduceTakenCriticalDamage"))
                {
                    translator.PushDestinyGameAttributeType(L, Destiny.Game.AttributeType.ReduceTakenCriticalDamage);
                }
                else if(LuaAPI.xlua_is_eq_str(L, 1, "ReduceTakenCriticalChance"))
                {
                    translator.PushDestinyGameAttributeType(L, Destiny.Game.AttributeType.ReduceTakenCriticalChance);
                }
                else if(LuaAPI.xlua_is_eq_str(L, 1, "AbsorbDamage"))
                {
                    translator.PushDestinyGameAttributeType(L, Destiny.Game.AttributeType.AbsorbDamage);
                }
                else if(LuaAPI.xlua_is_eq_str(L, 1, "Storage"))
                {
                    translator.PushDestinyGameAttributeType(L, Destiny.Game.AttributeType.Storage);
                }
                else if(LuaAPI.xlua_is_eq_str(L, 1, "RageRecoverBefore"))
                {
                    translator.PushDestinyGameAttributeType(L, Destiny.Game.AttributeType.RageRecoverBefore);
                }
                else if(LuaAPI.xlua_is_eq_str(L, 1, "RageRecoverAfter"))
                {
                    translator.PushDestinyGameAttributeType(L, Destiny.Game.AttributeType.RageRecoverAfter);
                }
                else if(LuaAPI.xlua_is_eq_str(L, 1, "RageStart"))
                {
                    translator.PushDestinyGameAttributeType(L, Destiny.Game.AttributeType.RageStart);
                }
                else if(LuaAPI.xlua_is_eq_str(L, 1, "VampireRating"))
                {
                    translator.PushDestinyGameAttributeType(L, Destiny.Game.AttributeType.VampireRating);
                }
                else if(LuaAPI.xlua_is_eq_str(L, 1, "VampireRatio"))
                {
                    translator.PushDestinyGameAttributeType(L, Destiny.Game.AttributeType.VampireRatio);
                }
                else if(LuaAPI.xlua_is_eq_str(L, 1, "ReduceRageCost"))
                {
                    translator.PushDestinyGameAttributeType(L, Destiny.Game.AttributeType.ReduceRageCost);
                }
                else if(LuaAPI.xlua_is_eq_str(L, 1, "Strength"))
                {
                    translator.PushDestinyGameAttributeType(L, Destiny.Game.AttributeType.Strength);
                }
                else if(LuaAPI.xlua_is_eq_str(L, 1, "Agility"))
                {
                    translator.PushDestinyGameAttributeType(L, Destiny.Game.AttributeType.Agility);
                }
                else if(LuaAPI.xlua_is_eq_str(L, 1, "Intelligence"))
                {
                    translator.PushDestinyGameAttributeType(L, Destiny.Game.AttributeType.Intelligence);
                }
                else if(LuaAPI.xlua_is_eq_str(L, 1, "IncreaseDamage_Monster"))
                {
                    translator.PushDestinyGameAttributeType(L, Destiny.Game.AttributeType.IncreaseDamage_Monster);
                }
                else if(LuaAPI.xlua_is_eq_str(L, 1, "IncreaseDamage_Hero"))
                {
                    translator.PushDestinyGameAttributeType(L, Destiny.Game.AttributeType.IncreaseDamage_Hero);
                }
                else if(LuaAPI.xlua_is_eq_str(L, 1, "IncreasePhysicalDamage"))
                {
                    translator.PushDestinyGameAttributeType(L, Destiny.Game.AttributeType.IncreasePhysicalDamage);
                }
                else if(LuaAPI.xlua_is_eq_str(L, 1, "IncreaseSpellDamage_Fire"))
                {
                    // The three runs of nine element branches start here, in step with the three
                    // runs of fields in __Register. A name registered as a field but left out here
                    // could be read from Lua, yet casting it from a string would end in the
                    // invalid-string error.
                    translator.PushDestinyGameAttributeType(L, Destiny.Game.AttributeType.IncreaseSpellDamage_Fire);
                }
                else if(LuaAPI.xlua_is_eq_str(L, 1, "IncreaseSpellDamage_Ice"))
                {
                    translator.PushDestinyGameAttributeType(L, Destiny.Game.AttributeType.IncreaseSpellDamage_Ice);
                }
                else if(LuaAPI.xlua_is_eq_str(L, 1, "IncreaseSpellDamage_Lightning"))
                {
                    translator.PushDestinyGameAttributeType(L, Destiny.Game.AttributeType.IncreaseSpellDamage_Lightning);
                }
                else if(LuaAPI.xlua_is_eq_str(L, 1, "IncreaseSpellDamage_Storm"))
                {
                    translator.PushDestinyGameAttributeType(L, Destiny.Game.AttributeType.IncreaseSpellDamage_Storm);
                }
                else if(LuaAPI.xlua_is_eq_str(L, 1, "IncreaseSpellDamage_Earth"))
                {
                    translator.PushDestinyGameAttributeType(L, Destiny.Game.AttributeType.IncreaseSpellDamage_Earth);
                }
                else if(LuaAPI.xlua_is_eq_str(L, 1, "IncreaseSpellDamage_Light"))
                {
                    translator.PushDestinyGameAttributeType(L, Destiny.Game.AttributeType.IncreaseSpellDamage_Light);
                }
                else if(LuaAPI.xlua_is_eq_str(L, 1, "IncreaseSpellDamage_Darkness"))
                {
                    translator.PushDestinyGameAttributeType(L, Destiny.Game.AttributeType.IncreaseSpellDamage_Darkness);
                }
                else if(LuaAPI.xlua_is_eq_str(L, 1, "IncreaseSpellDamage_Toxic"))
                {
                    translator.PushDestinyGameAttributeType(L, Destiny.Game.AttributeType.IncreaseSpellDamage_Toxic);
                }
                else if(LuaAPI.xlua_is_eq_str(L, 1, "IncreaseSpellDamage_Mystique"))
                {
                    translator.PushDestinyGameAttributeType(L, Destiny.Game.AttributeType.IncreaseSpellDamage_Mystique);
                }
                else if(LuaAPI.xlua_is_eq_str(L, 1, "ReduceSpellDamage_Fire"))
                {
                    // The Reduce run repeats the nine suffixes in the field order. Keeping the
                    // order identical to __Register makes it easy to check that both lists hold
                    // the same names.
                    translator.PushDestinyGameAttributeType(L, Destiny.Game.AttributeType.ReduceSpellDamage_Fire);
                }
                else if(LuaAPI.xlua_is_eq_str(L, 1, "ReduceSpellDamage_Ice"))
                {
                    translator.PushDestinyGameAttributeType(L, Destiny.Game.AttributeType.ReduceSpellDamage_Ice);
                }
                else if(LuaAPI.xlua_is_eq_str(L, 1, "ReduceSpellDamage_Lightning"))
                {
                    translator.PushDestinyGameAttributeType(L, Destiny.Game.AttributeType.ReduceSpellDamage_Lightning);
                }
                else if(LuaAPI.xlua_is_eq_str(L, 1, "ReduceSpellDamage_Storm"))
                {
                    translator.PushDestinyGameAttributeType(L, Destiny.Game.AttributeType.ReduceSpellDamage_Storm);
                }
                else if(LuaAPI.xlua_is_eq_str(L, 1, "ReduceSpellDamage_Earth"))
                {
                    translator.PushDestinyGameAttributeType(L, Destiny.Game.AttributeType.ReduceSpellDamage_Earth);
                }
                else if(LuaAPI.xlua_is_eq_str(L, 1, "ReduceSpellDamage_Light"))
                {
                    translator.PushDestinyGameAttributeType(L, Destiny.Game.AttributeType.ReduceSpellDamage_Light);
                }
                else if(LuaAPI.xlua_is_eq_str(L, 1, "ReduceSpellDamage_Darkness"))
                {
                    translator.PushDestinyGameAttributeType(L, Destiny.Game.AttributeType.ReduceSpellDamage_Darkness);
                }
                else if(LuaAPI.xlua_is_eq_str(L, 1, "ReduceSpellDamage_Toxic"))
                {
                    translator.PushDestinyGameAttributeType(L, Destiny.Game.AttributeType.ReduceSpellDamage_Toxic);
                }
                else if(LuaAPI.xlua_is_eq_str(L, 1, "ReduceSpellDamage_Mystique"))
                {
                    translator.PushDestinyGameAttributeType(L, Destiny.Game.AttributeType.ReduceSpellDamage_Mystique);
                }
                else if(LuaAPI.xlua_is_eq_str(L, 1, "IncreaseSpellDamagePercent_Fire"))
                {
                    // The Percent run is the third group of nine. Each string here differs from
                    // its first-run twin only by the word Percent, so the exact string decides
                    // which of the two members is pushed.
                    translator.PushDestinyGameAttributeType(L, Destiny.Game.AttributeType.IncreaseSpellDamagePercent_Fire);
                }
                else if(LuaAPI.xlua_is_eq_str(L, 1, "IncreaseSpellDamagePercent_Ice"))
                {
                    translator.PushDestinyGameAttributeType(L, Destiny.Game.AttributeType.IncreaseSpellDamagePercent_Ice);
                }
                else if(LuaAPI.xlua_is_eq_str(L, 1, "IncreaseSpellDamagePercent_Lightning"))
                {
                    translator.PushDestinyGameAttributeType(L, Destiny.Game.AttributeType.IncreaseSpellDamagePercent_Lightning);
                }
                else if(LuaAPI.xlua_is_eq_str(L, 1, "IncreaseSpellDamagePercent_Storm"))
                {
                    translator.PushDestinyGameAttributeType(L, Destiny.Game.AttributeType.IncreaseSpellDamagePercent_Storm);
                }
                else if(LuaAPI.xlua_is_eq_str(L, 1, "IncreaseSpellDamagePercent_Earth"))
                {
                    translator.PushDestinyGameAttributeType(L, Destiny.Game.AttributeType.IncreaseSpellDamagePercent_Earth);
                }
                else if(LuaAPI.xlua_is_eq_str(L, 1, "IncreaseSpellDamagePercent_Light"))
                {
                    translator.PushDestinyGameAttributeType(L, Destiny.Game.AttributeType.IncreaseSpellDamagePercent_Light);
                }
                else if(LuaAPI.xlua_is_eq_str(L, 1, "IncreaseSpellDamagePercent_Darkness"))
                {
                    translator.PushDestinyGameAttributeType(L, Destiny.Game.AttributeType.IncreaseSpellDamagePercent_Darkness);
                }
                else if(LuaAPI.xlua_is_eq_str(L, 1, "IncreaseSpellDamagePercent_Toxic"))
                {
                    translator.PushDestinyGameAttributeType(L, Destiny.Game.AttributeType.IncreaseSpellDamagePercent_Toxic);
                }
                else if(LuaAPI.xlua_is_eq_str(L, 1, "IncreaseSpellDamagePercent_Mystique"))
                {
                    translator.PushDestinyGameAttributeType(L, Destiny.Game.AttributeType.IncreaseSpellDamagePercent_Mystique);
                }
                else if(LuaAPI.xlua_is_eq_str(L, 1, "IncreaseDamage_Percent"))
                {
                    // These seven branches match the seven single percent fields.
                    // "ReduceSpellDamage_Percent" is tested here, well after the nine
                    // ReduceSpellDamage_ element names, and none of those can match it because
                    // each comparison is against the whole string.
                    translator.PushDestinyGameAttributeType(L, Destiny.Game.AttributeType.IncreaseDamage_Percent);
                }
                else if(LuaAPI.xlua_is_eq_str(L, 1, "ReducePhysicalDamage_Percent"))
                {
                    translator.PushDestinyGameAttributeType(L, Destiny.Game.AttributeType.ReducePhysicalDamage_Percent);
                }
                else if(LuaAPI.xlua_is_eq_str(L, 1, "ReduceSpellDamage_Percent"))
                {
                    translator.PushDestinyGameAttributeType(L, Destiny.Game.AttributeType.ReduceSpellDamage_Percent);
                }
                else if(LuaAPI.xlua_is_eq_str(L, 1, "ReduceHeal_Percent"))
                {
                    translator.PushDestinyGameAttributeType(L, Destiny.Game.AttributeType.ReduceHeal_Percent);
                }
                else if(LuaAPI.xlua_is_eq_str(L, 1, "ReduceRangeDamage_Percent"))
                {
                    translator.PushDestinyGameAttributeType(L, Destiny.Game.AttributeType.ReduceRangeDamage_Percent);
                }
                else if(LuaAPI.xlua_is_eq_str(L, 1, "ReduceDebuffDuration_Percent"))
                {
                    translator.PushDestinyGameAttributeType(L, Destiny.Game.AttributeType.ReduceDebuffDuration_Percent);
                }
                else if(LuaAPI.xlua_is_eq_str(L, 1, "IncreaseRangeDamage_Percent"))
                {
                    translator.PushDestinyGameAttributeType(L, Destiny.Game.AttributeType.IncreaseRangeDamage_Percent);
                }
                else if(LuaAPI.xlua_is_eq_str(L, 1, "VoidTest_Revive"))
                {
                    translator.PushDestinyGameAttributeType(L, Destiny.Game.AttributeType.VoidTest_Revive);
                }
                else if(LuaAPI.xlua_is_eq_str(L, 1, "VoidTest_RestoreHP"))
                {
                    translator.PushDestinyGameAttributeType(L, Destiny.Game.AttributeType.VoidTest_RestoreHP);
                }
                else if(LuaAPI.xlua_is_eq_str(L, 1, "VoidTest_RestoreRage"))
                {
                    translator.PushDestinyGameAttributeType(L, Destiny.Game.AttributeType.VoidTest_RestoreRage);
                }
                else if(LuaAPI.xlua_is_eq_str(L, 1, "VoidTest_Attack"))
                {
                    translator.PushDestinyGameAttributeType(L, Destiny.Game.AttributeType.VoidTest_Attack);
                }
                else if(LuaAPI.xlua_is_eq_str(L, 1, "VoidTest_Defence"))
                {
                    translator.PushDestinyGameAttributeType(L, Destiny.Game.AttributeType.VoidTest_Defence);
                }
                else if(LuaAPI.xlua_is_eq_str(L, 1, "VoidTest_Penetration"))
                {
                    // VoidTest_Penetration is the 85th and last name tested. A string that matches
                    // nothing costs all 85 comparisons before the invalid-string error on the else
                    // that follows.
                    translator.PushDestinyGameAttributeType(L, Destiny.Game.AttributeType.VoidTest_Penetration);
                }
                else 
                    return LuaAPI.luaL_error(L, "invalid string for Destiny.Game.AttributeType!");
            }
            else
            {
                // Reached for nil, booleans, tables, functions, userdata, threads and a missing
                // argument. The LuaTypes value is appended by its enum name; a table argument, for
                // example, ends the message with LUA_TTABLE. The error is reported in place of any
                // pushed result.
                return LuaAPI.luaL_error(L, "invalid lua type for Destiny.Game.AttributeType! Expect number or string, got + " + lua_type);
            }

            // Reached only after one of the push branches, since both error paths return early.
            // One value, the converted AttributeType, is on the stack as the function's result.
            return 1;
        }
    }
}
