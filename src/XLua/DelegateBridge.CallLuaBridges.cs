/*
 * Lets Lua functions stand in for C# delegates. Each public bridge packs its arguments and hands
 * them to CallLua, or does the stack work itself for the out/ref shape, then returns the Lua
 * function's result converted to its return type. Every call locks luaEnv.luaEnvLock and uses the
 * shared Lua state, the function held by luaReference and the handler held by errorFuncRef. Each
 * call leaves the stack as it found it. Names carry the return type while overloads differ by
 * parameters, so the same parameters with another return type need another name.
 */
using System;
using LuaAPI = XLua.LuaDLL.Lua;

namespace XLua
{
    /// <summary>
    /// The bridge methods GetDelegateByType binds that the other pieces lack: each calls the Lua function
    /// with its arguments and returns the function's result.
    /// </summary>
    public partial class DelegateBridge : DelegateBridgeBase
    {
        // Pushes the arguments, calls the Lua function and reads back its first result (nothing for a void method).
        T CallLua<T>(object[] args)
        {
            // A Lua state is single-threaded, so this lock covers the whole push, call and read
            // sequence and calls from other threads cannot interleave on the stack.
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.L;
                var translator = luaEnv.translator;
                // errFunc is the handler's stack index, and every offset below is counted from it.
                // For example, with 5 values already on the stack and two arguments, the handler
                // sits at 6, the function at 7 and the arguments at 8 and 9.
                int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                LuaAPI.lua_getref(L, luaReference);
                // Arguments are pushed in array order, so args[0] becomes the Lua function's first
                // parameter. Because the array holds only boxed objects, PushAny chooses the push
                // from each value's runtime type.
                foreach (var arg in args)
                    translator.PushAny(L, arg);
                // Exactly one result is requested. Lua drops any extras and pads a missing one
                // with nil, so the result always lands at errFunc + 1, the slot the function
                // occupied: index 7 in the example.
                int __gen_error = LuaAPI.lua_pcall(L, args.Length, 1, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                T __gen_ret;
                // translator.Get converts the Lua value to T. For the void bridges T is object,
                // and the caller discards the value.
                translator.Get(L, errFunc + 1, out __gen_ret);
                // Resetting the top to errFunc - 1 pops both the result and the handler, bringing
                // the stack back to 5 in the example. Without this, every call would leave two
                // values behind.
                LuaAPI.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }

        // TestOutDelegate and the hot-fix delegates of its shape: the out double and the ref string come back
        // as the second and third results.
        public int SystemInt32(object p0, int p1, out double p2, ref string p3)
        {
            // Forwards null as the fifth argument, so Lua still receives four parameters, the last
            // one pushed from null.
            return SystemInt32(p0, p1, out p2, ref p3, null);
        }

        public int SystemInt32(object p0, int p1, out double p2, ref string p3, object p4)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.L;
                var translator = luaEnv.translator;
                // Typed pushes replace PushAny for the int and the string, because the signature
                // fixes their types.
                int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                LuaAPI.xlua_pushinteger(L, p1);
                // Only values going in are pushed: p0, p1, p3 and p4. The out p2 has nothing to
                // give, so the Lua function's third parameter is p4, not p2.
                LuaAPI.lua_pushstring(L, p3);
                translator.PushAny(L, p4);
                // Four arguments go in and three results come back: the int return, then p2, then
                // p3. With the handler at 6, the results land at 7, 8 and 9.
                int __gen_error = LuaAPI.lua_pcall(L, 4, 3, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                // Results are read at fixed offsets. If the Lua function returns fewer than three
                // values, the missing slots hold nil, and these reads convert that nil.
                int __gen_ret = LuaAPI.xlua_tointeger(L, errFunc + 1);
                p2 = LuaAPI.lua_tonumber(L, errFunc + 2);
                // p3 is overwritten by the third result, so the string passed in reaches the
                // caller again only if the Lua function returns it.
                p3 = LuaAPI.lua_tostring(L, errFunc + 3);
                // Pops the three results and the handler, leaving the stack as it was before the
                // call.
                LuaAPI.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }

        /// <summary>
        /// Void bridges call CallLua&lt;object&gt; and ignore the value. One result is still
        /// requested and then popped, so anything the Lua function returns has no effect on the
        /// caller.
        /// </summary>
        public void SystemVoid()
        {
            // An empty array gives nargs 0, and a fresh array is built on every call even when
            // there are no arguments.
            CallLua<object>(new object[0]);
        }

        public void SystemVoid(bool p0)
        {
            // The bool is boxed into the argument array and pushed by PushAny, not by the typed
            // pushes the out/ref bridge uses.
            CallLua<object>(new object[] { p0 });
        }

        public void SystemVoid(string p0)
        {
            CallLua<object>(new object[] { p0 });
        }

        /// <summary>
        /// A double argument is boxed as well. The four one-argument SystemVoid overloads differ
        /// only by parameter type, and that type picks the overload at compile time.
        /// </summary>
        public void SystemVoid(double p0)
        {
            CallLua<object>(new object[] { p0 });
        }

        public InvokeLua.ICalc InvokeLuaICalc(int p0)
        {
            // The single result is converted to the interface InvokeLua.ICalc by translator.Get;
            // this bridge only names the target type.
            return CallLua<InvokeLua.ICalc>(new object[] { p0 });
        }

        /// <summary>
        /// This shares its name with the out/ref bridge, but the parameter lists differ, and that
        /// is all C# needs to tell them apart.
        /// </summary>
        public int SystemInt32(int p0)
        {
            return CallLua<int>(new object[] { p0 });
        }

        public System.Action SystemAction()
        {
            // Here Lua hands back a function value and the target type is a delegate, so the
            // result can itself be called from C#.
            return CallLua<System.Action>(new object[0]);
        }

        public UnityEngine.Vector3 UnityEngineVector3(UnityEngine.Vector3 p0)
        {
            // Struct in, struct out: the argument is boxed into the object array, and the result
            // comes back through the same generic conversion a class would use.
            return CallLua<UnityEngine.Vector3>(new object[] { p0 });
        }

        public XLuaTest.MyStruct XLuaTestMyStruct(XLuaTest.MyStruct p0)
        {
            return CallLua<XLuaTest.MyStruct>(new object[] { p0 });
        }

        public XLuaTest.MyEnum XLuaTestMyEnum(XLuaTest.MyEnum p0)
        {
            return CallLua<XLuaTest.MyEnum>(new object[] { p0 });
        }

        public decimal SystemDecimal(decimal p0)
        {
            // decimal takes the same boxed route, because these bridges have no typed push for it.
            return CallLua<decimal>(new object[] { p0 });
        }

        public void SystemVoid(System.Array p0)
        {
            // The array is one element of args, so Lua receives it as a single argument: an array
            // of 10 items still means nargs 1.
            CallLua<object>(new object[] { p0 });
        }

        public UnityEngine.Vector3 UnityEngineVector3(object p0)
        {
            // This has the same return type as the Vector3 overload above but takes an object
            // parameter, so the caller's static argument type decides which one binds.
            return CallLua<UnityEngine.Vector3>(new object[] { p0 });
        }

        public UnityEngine.GameObject UnityEngineGameObject(StructTest p0, int p1, object p2)
        {
            // Three mixed arguments keep their order: StructTest first, the int second and the
            // object third, matching Lua's parameters one to three.
            return CallLua<UnityEngine.GameObject>(new object[] { p0, p1, p2 });
        }

        public void SystemVoid(StructTest p0, object p1)
        {
            CallLua<object>(new object[] { p0, p1 });
        }

        public void SystemVoid(LuaTable p0, object p1)
        {
            // A LuaTable handed back to Lua goes through PushAny like any other object.
            CallLua<object>(new object[] { p0, p1 });
        }

        public XLua.LuaTable XLuaLuaTable(object p0)
        {
            return CallLua<XLua.LuaTable>(new object[] { p0 });
        }

        public void SystemVoid(object p0)
        {
            CallLua<object>(new object[] { p0 });
        }

        public Destiny.Game.Hero DestinyGameHero(object p0)
        {
            // An object parameter accepts any argument; only the result is converted to a specific
            // type, here Hero.
            return CallLua<Destiny.Game.Hero>(new object[] { p0 });
        }

        public Destiny.Game.AttributeLabelData DestinyGameAttributeLabelData(object p0, Destiny.Game.AttributeType p1)
        {
            return CallLua<Destiny.Game.AttributeLabelData>(new object[] { p0, p1 });
        }

        public Destiny.Game.AttributeData DestinyGameAttributeData(object p0, Destiny.Game.AttributeType p1)
        {
            return CallLua<Destiny.Game.AttributeData>(new object[] { p0, p1 });
        }

        public Destiny.Game.AttributeType DestinyGameAttributeType(int p0)
        {
            // An int goes in and an enum comes out, and the enum comes back through translator.Get
            // like any other type.
            return CallLua<Destiny.Game.AttributeType>(new object[] { p0 });
        }

        public System.Collections.Generic.List<Destiny.Game.Ability_UI> SystemCollectionsGenericList_1DestinyGameAbility_UI(object p0)
        {
            // List results are built whole by the conversion, and the generic type argument is the
            // only difference from the scalar bridges.
            return CallLua<System.Collections.Generic.List<Destiny.Game.Ability_UI>>(new object[] { p0 });
        }

        public System.Collections.Generic.List<int> SystemCollectionsGenericList_1SystemInt32()
        {
            // With no arguments and a list result, nargs is 0 and the one result sits at errFunc +
            // 1.
            return CallLua<System.Collections.Generic.List<int>>(new object[0]);
        }

        public double SystemDouble(object p0, Destiny.Game.AttributeType p1)
        {
            // An enum argument such as AttributeType is boxed, and only p1's type separates this
            // from other two-argument double bridges.
            return CallLua<double>(new object[] { p0, p1 });
        }

        public double SystemDouble(object p0, object p1, Destiny.Game.AttributeType p2)
        {
            // Three arguments make nargs 3. With the handler at 6, they sit at 8, 9 and 10, and
            // the double comes back at 7.
            return CallLua<double>(new object[] { p0, p1, p2 });
        }

        public System.Collections.Generic.List<Destiny.Game.AttributeData> SystemCollectionsGenericList_1DestinyGameAttributeData(object p0)
        {
            return CallLua<System.Collections.Generic.List<Destiny.Game.AttributeData>>(new object[] { p0 });
        }

        public Destiny.Game.ItemSource DestinyGameItemSource(object p0)
        {
            return CallLua<Destiny.Game.ItemSource>(new object[] { p0 });
        }

        public System.Collections.Generic.List<Destiny.Game.RefineAttributeValue> SystemCollectionsGenericList_1DestinyGameRefineAttributeValue(object p0, int p1)
        {
            return CallLua<System.Collections.Generic.List<Destiny.Game.RefineAttributeValue>>(new object[] { p0, p1 });
        }

        public System.Collections.Generic.List<Destiny.Game.AttributeValue> SystemCollectionsGenericList_1DestinyGameAttributeValue(int p0, int p1, int p2)
        {
            // Three ints each take their own array slot. The object overload below returns the
            // same list type, so the two differ by parameter types alone.
            return CallLua<System.Collections.Generic.List<Destiny.Game.AttributeValue>>(new object[] { p0, p1, p2 });
        }

        public System.Collections.Generic.List<Destiny.Game.AttributeValue> SystemCollectionsGenericList_1DestinyGameAttributeValue(object p0, object p1)
        {
            return CallLua<System.Collections.Generic.List<Destiny.Game.AttributeValue>>(new object[] { p0, p1 });
        }

        public System.Collections.Generic.List<Destiny.Game.BagEquip_UI> SystemCollectionsGenericList_1DestinyGameBagEquip_UI(object p0, object p1)
        {
            return CallLua<System.Collections.Generic.List<Destiny.Game.BagEquip_UI>>(new object[] { p0, p1 });
        }

        public bool SystemBoolean(object p0, int p1)
        {
            // A bool result comes from translator.Get, so a Lua value that is not a boolean is
            // left to that conversion.
            return CallLua<bool>(new object[] { p0, p1 });
        }

        public Destiny.Game.MoJingSuitSource DestinyGameMoJingSuitSource(object p0)
        {
            return CallLua<Destiny.Game.MoJingSuitSource>(new object[] { p0 });
        }

        public System.Collections.Generic.List<Destiny.Game.MoJingSuit_UI> SystemCollectionsGenericList_1DestinyGameMoJingSuit_UI(object p0)
        {
            return CallLua<System.Collections.Generic.List<Destiny.Game.MoJingSuit_UI>>(new object[] { p0 });
        }

        public System.Collections.Generic.List<Destiny.Game.MoJingSuit> SystemCollectionsGenericList_1DestinyGameMoJingSuit(object p0)
        {
            return CallLua<System.Collections.Generic.List<Destiny.Game.MoJingSuit>>(new object[] { p0 });
        }

        public System.Collections.Generic.List<Destiny.Game.AttributeValue> SystemCollectionsGenericList_1DestinyGameAttributeValue(object p0, bool p1)
        {
            return CallLua<System.Collections.Generic.List<Destiny.Game.AttributeValue>>(new object[] { p0, p1 });
        }

        public System.Collections.Generic.List<Destiny.Game.AttributeLabelData> SystemCollectionsGenericList_1DestinyGameAttributeLabelData(object p0)
        {
            return CallLua<System.Collections.Generic.List<Destiny.Game.AttributeLabelData>>(new object[] { p0 });
        }

        public double SystemDouble(object p0)
        {
            return CallLua<double>(new object[] { p0 });
        }

        public System.Collections.Generic.List<Destiny.Game.MoJing_UI> SystemCollectionsGenericList_1DestinyGameMoJing_UI(int p0, int p1, int p2, object p3, int p4, int p5, Destiny.Game.MoJingConfigType p6)
        {
            // Seven arguments is the most any bridge here passes. p0 to p6 give nargs 7, so with
            // the handler at 6 the function sits at 7 and the arguments fill 8 to 14.
            return CallLua<System.Collections.Generic.List<Destiny.Game.MoJing_UI>>(new object[] { p0, p1, p2, p3, p4, p5, p6 });
        }

        /// <summary>
        /// Rarity here is a type, and the method named Rarity further down does not hide it,
        /// because a parameter type is looked up only among types.
        /// </summary>
        public System.Collections.Generic.List<Destiny.Game.MoJing_UI> SystemCollectionsGenericList_1DestinyGameMoJing_UI(Rarity p0, int p1, int p2)
        {
            return CallLua<System.Collections.Generic.List<Destiny.Game.MoJing_UI>>(new object[] { p0, p1, p2 });
        }

        public void SystemVoid(System.Guid p0)
        {
            // Guid is a struct and is boxed like the other value types.
            CallLua<object>(new object[] { p0 });
        }

        public System.Collections.Generic.List<Destiny.Game.MoJingSuitData_UI> SystemCollectionsGenericList_1DestinyGameMoJingSuitData_UI(object p0)
        {
            return CallLua<System.Collections.Generic.List<Destiny.Game.MoJingSuitData_UI>>(new object[] { p0 });
        }

        public System.Collections.Generic.List<System.Collections.Generic.List<int>> SystemCollectionsGenericList_1SystemCollectionsGenericList_1SystemInt32(object p0, object p1)
        {
            // A nested result, a list of int lists, is still one Lua value converted in one step.
            return CallLua<System.Collections.Generic.List<System.Collections.Generic.List<int>>>(new object[] { p0, p1 });
        }

        public System.Collections.Generic.List<int> SystemCollectionsGenericList_1SystemInt32(int p0, int p1)
        {
            return CallLua<System.Collections.Generic.List<int>>(new object[] { p0, p1 });
        }

        public System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<Destiny.Game.MoJing_UI>> SystemCollectionsGenericDictionary_2SystemInt32SystemCollectionsGenericList_1DestinyGameMoJing_UI()
        {
            // A dictionary result with no arguments; its key and value types come only from the
            // type argument.
            return CallLua<System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<Destiny.Game.MoJing_UI>>>(new object[0]);
        }

        public System.Collections.Generic.List<Destiny.Game.AbilityBook_UI> SystemCollectionsGenericList_1DestinyGameAbilityBook_UI(object p0, object p1)
        {
            return CallLua<System.Collections.Generic.List<Destiny.Game.AbilityBook_UI>>(new object[] { p0, p1 });
        }

        public bool SystemBoolean(object p0, object p1, int p2)
        {
            return CallLua<bool>(new object[] { p0, p1, p2 });
        }

        public Destiny.Game.Fashion DestinyGameFashion(int p0, int p1)
        {
            // Two ints go in order, so the Lua function gets p0 first and p1 second.
            return CallLua<Destiny.Game.Fashion>(new object[] { p0, p1 });
        }

        public bool SystemBoolean(int p0, int p1)
        {
            return CallLua<bool>(new object[] { p0, p1 });
        }

        public Destiny.Game.FashionSource DestinyGameFashionSource(int p0)
        {
            return CallLua<Destiny.Game.FashionSource>(new object[] { p0 });
        }

        public Destiny.Game.FormationHero_UI DestinyGameFormationHero_UI()
        {
            return CallLua<Destiny.Game.FormationHero_UI>(new object[0]);
        }

        public Rarity Rarity()
        {
            // The method and its return type share the name Rarity, yet CallLua<Rarity> still
            // means the type, since a type argument is looked up only among types.
            return CallLua<Rarity>(new object[0]);
        }

        public Destiny.Game.MoJing_UI DestinyGameMoJing_UI()
        {
            return CallLua<Destiny.Game.MoJing_UI>(new object[0]);
        }

        public Destiny.Game.MoJingType DestinyGameMoJingType()
        {
            return CallLua<Destiny.Game.MoJingType>(new object[0]);
        }

        public Destiny.Game.ChatMessage DestinyGameChatMessage()
        {
            return CallLua<Destiny.Game.ChatMessage>(new object[0]);
        }

        public System.Collections.IEnumerator SystemCollectionsIEnumerator(object p0)
        {
            // A value returned from Lua becomes an IEnumerator through the conversion.
            return CallLua<System.Collections.IEnumerator>(new object[] { p0 });
        }

        public MapUnit MapUnit()
        {
            // Like Rarity, MapUnit names both the method and its return type without conflict.
            return CallLua<MapUnit>(new object[0]);
        }

        public System.Collections.Generic.Dictionary<int, int> SystemCollectionsGenericDictionary_2SystemInt32SystemInt32(object p0)
        {
            return CallLua<System.Collections.Generic.Dictionary<int, int>>(new object[] { p0 });
        }

        public System.Collections.Generic.List<MapNPC> SystemCollectionsGenericList_1MapNPC(object p0)
        {
            return CallLua<System.Collections.Generic.List<MapNPC>>(new object[] { p0 });
        }

        public System.Collections.Generic.List<Destiny.Game.AreaNPCDrama> SystemCollectionsGenericList_1DestinyGameAreaNPCDrama(object p0)
        {
            return CallLua<System.Collections.Generic.List<Destiny.Game.AreaNPCDrama>>(new object[] { p0 });
        }

        public UnityEngine.Transform UnityEngineTransform(object p0)
        {
            return CallLua<UnityEngine.Transform>(new object[] { p0 });
        }

        public System.Collections.Generic.List<FixedMessage> SystemCollectionsGenericList_1FixedMessage(object p0)
        {
            return CallLua<System.Collections.Generic.List<FixedMessage>>(new object[] { p0 });
        }

        public ScrollMessage ScrollMessage()
        {
            return CallLua<ScrollMessage>(new object[0]);
        }

        public BuyGoldContent BuyGoldContent()
        {
            // From here on, a run of no-argument bridges each returns one UI component type, and
            // they differ only in CallLua's type argument.
            return CallLua<BuyGoldContent>(new object[0]);
        }

        public BuyEnergyContent BuyEnergyContent()
        {
            return CallLua<BuyEnergyContent>(new object[0]);
        }

        public DescContent DescContent()
        {
            return CallLua<DescContent>(new object[0]);
        }

        public GuildDonateContent GuildDonateContent()
        {
            return CallLua<GuildDonateContent>(new object[0]);
        }

        public SocialGamerDetailContent SocialGamerDetailContent()
        {
            return CallLua<SocialGamerDetailContent>(new object[0]);
        }

        public OtherHeroEquipDetailContent OtherHeroEquipDetailContent()
        {
            return CallLua<OtherHeroEquipDetailContent>(new object[0]);
        }

        public OtherPlayerContent OtherPlayerContent()
        {
            return CallLua<OtherPlayerContent>(new object[0]);
        }

        public MaterialFromListContent MaterialFromListContent()
        {
            return CallLua<MaterialFromListContent>(new object[0]);
        }

        public EquipFromListContent EquipFromListContent()
        {
            return CallLua<EquipFromListContent>(new object[0]);
        }

        public SystemOpenContent SystemOpenContent(object p0)
        {
            // This is the one bridge in the run that takes an argument, and p0 becomes the Lua
            // function's only parameter.
            return CallLua<SystemOpenContent>(new object[] { p0 });
        }

        public CopyDetailContent CopyDetailContent()
        {
            return CallLua<CopyDetailContent>(new object[0]);
        }

        public RechargeContent RechargeContent()
        {
            return CallLua<RechargeContent>(new object[0]);
        }

        public Chat Chat()
        {
            return CallLua<Chat>(new object[0]);
        }

        public TowerController TowerController()
        {
            // Whatever Lua gives back is converted to the TowerController type.
            return CallLua<TowerController>(new object[0]);
        }

        public System.Action<TowerRoomType> SystemAction_1TowerRoomType(object p0)
        {
            // The result is a delegate taking a TowerRoomType, the same shape as
            // TowerController.SwitchNPC.
            return CallLua<System.Action<TowerRoomType>>(new object[] { p0 });
        }

        public BuildUIBase BuildUIBase()
        {
            // BuildUIBase is the type TowerController keeps in OpenedUI.
            return CallLua<BuildUIBase>(new object[0]);
        }

        public MijingPickCardOutContent MijingPickCardOutContent()
        {
            return CallLua<MijingPickCardOutContent>(new object[0]);
        }

        public GainNewWikiColletionContent GainNewWikiColletionContent()
        {
            return CallLua<GainNewWikiColletionContent>(new object[0]);
        }

        public GuildPointAccountContent GuildPointAccountContent()
        {
            return CallLua<GuildPointAccountContent>(new object[0]);
        }

        public GamerUpContent GamerUpContent()
        {
            return CallLua<GamerUpContent>(new object[0]);
        }

        public GainReward GainReward()
        {
            return CallLua<GainReward>(new object[0]);
        }

        public FightingUp FightingUp()
        {
            return CallLua<FightingUp>(new object[0]);
        }

        public GainHeroContent GainHeroContent()
        {
            return CallLua<GainHeroContent>(new object[0]);
        }

        public GainFashionContent GainFashionContent()
        {
            return CallLua<GainFashionContent>(new object[0]);
        }

        public GainMealContent GainMealContent()
        {
            return CallLua<GainMealContent>(new object[0]);
        }

        public GainNewGodContent GainNewGodContent()
        {
            return CallLua<GainNewGodContent>(new object[0]);
        }

        public GainNewGodSkillContent GainNewGodSkillContent()
        {
            return CallLua<GainNewGodSkillContent>(new object[0]);
        }

        public DungeonOpenContent DungeonOpenContent()
        {
            return CallLua<DungeonOpenContent>(new object[0]);
        }

        public PrestigeUpgrade PrestigeUpgrade()
        {
            return CallLua<PrestigeUpgrade>(new object[0]);
        }

        public QuestCompleteContent QuestCompleteContent()
        {
            return CallLua<QuestCompleteContent>(new object[0]);
        }

        public HeroStarUpContent HeroStarUpContent()
        {
            return CallLua<HeroStarUpContent>(new object[0]);
        }

        public HeroAttStrengthUpContent HeroAttStrengthUpContent()
        {
            return CallLua<HeroAttStrengthUpContent>(new object[0]);
        }

        public HeroRoleUpContent HeroRoleUpContent()
        {
            return CallLua<HeroRoleUpContent>(new object[0]);
        }

        public HeroAdvancedContent HeroAdvancedContent()
        {
            return CallLua<HeroAdvancedContent>(new object[0]);
        }

        public SmithyRufundPanel SmithyRufundPanel()
        {
            return CallLua<SmithyRufundPanel>(new object[0]);
        }

        public GainGrooveContent GainGrooveContent()
        {
            return CallLua<GainGrooveContent>(new object[0]);
        }

        public ArenaHistoryRankContent ArenaHistoryRankContent()
        {
            return CallLua<ArenaHistoryRankContent>(new object[0]);
        }

        public DigGainRewardContent DigGainRewardContent()
        {
            return CallLua<DigGainRewardContent>(new object[0]);
        }

        public GainRewardList GainRewardList()
        {
            return CallLua<GainRewardList>(new object[0]);
        }

        public GainNewFetterContent GainNewFetterContent()
        {
            return CallLua<GainNewFetterContent>(new object[0]);
        }

        public QuestClearContent QuestClearContent()
        {
            return CallLua<QuestClearContent>(new object[0]);
        }

        public HeroUpgradePrompt HeroUpgradePrompt()
        {
            return CallLua<HeroUpgradePrompt>(new object[0]);
        }

        public LearnNewTechnologyContent LearnNewTechnologyContent()
        {
            return CallLua<LearnNewTechnologyContent>(new object[0]);
        }

        public BindMobileOKContent BindMobileOKContent()
        {
            return CallLua<BindMobileOKContent>(new object[0]);
        }

        public GainExtraHeroContent GainExtraHeroContent()
        {
            return CallLua<GainExtraHeroContent>(new object[0]);
        }

        public LevelInvestmentOKContent LevelInvestmentOKContent()
        {
            return CallLua<LevelInvestmentOKContent>(new object[0]);
        }

        public SpecialShopBuyOkContent SpecialShopBuyOkContent()
        {
            return CallLua<SpecialShopBuyOkContent>(new object[0]);
        }

        public WorldQuestCompleteContent WorldQuestCompleteContent()
        {
            return CallLua<WorldQuestCompleteContent>(new object[0]);
        }

        public GainNewBuffContent GainNewBuffContent()
        {
            return CallLua<GainNewBuffContent>(new object[0]);
        }

        public GetOnlineRewardContent GetOnlineRewardContent()
        {
            return CallLua<GetOnlineRewardContent>(new object[0]);
        }

        public VoidTestFailedContent VoidTestFailedContent()
        {
            return CallLua<VoidTestFailedContent>(new object[0]);
        }

        public VoidTestExcellentContent VoidTestExcellentContent()
        {
            return CallLua<VoidTestExcellentContent>(new object[0]);
        }

        public EffectMessageContent EffectMessageContent()
        {
            return CallLua<EffectMessageContent>(new object[0]);
        }

        public WantedRewardContent WantedRewardContent()
        {
            return CallLua<WantedRewardContent>(new object[0]);
        }

        public VoidTestFirstRewardContent VoidTestFirstRewardContent()
        {
            return CallLua<VoidTestFirstRewardContent>(new object[0]);
        }

        public DepositGainContent DepositGainContent()
        {
            return CallLua<DepositGainContent>(new object[0]);
        }

        public EquipPaybackPanel EquipPaybackPanel()
        {
            return CallLua<EquipPaybackPanel>(new object[0]);
        }

        public SweepConfirm SweepConfirm()
        {
            return CallLua<SweepConfirm>(new object[0]);
        }

        public Destiny.Game.Hero DestinyGameHero()
        {
            // This returns the same type as the object overload near the top, and its empty
            // parameter list is what separates the two.
            return CallLua<Destiny.Game.Hero>(new object[0]);
        }

        public EffectAnimatorType EffectAnimatorType()
        {
            // EffectAnimatorType is both the method name and the return type, and it is still read
            // as the type inside CallLua<EffectAnimatorType>.
            return CallLua<EffectAnimatorType>(new object[0]);
        }

        public void SystemVoid(int p0, bool p1)
        {
            // An int and then a bool are pushed, in that order.
            CallLua<object>(new object[] { p0, p1 });
        }

        public void SystemVoid(Destiny.Game.SystemType p0)
        {
            CallLua<object>(new object[] { p0 });
        }

        public Destiny.Game.LoadingTipSource DestinyGameLoadingTipSource()
        {
            return CallLua<Destiny.Game.LoadingTipSource>(new object[0]);
        }

        public Destiny.Game.LoadingTipSource DestinyGameLoadingTipSource(object p0, int p1)
        {
            // The overloads with and without arguments return the same LoadingTipSource type.
            return CallLua<Destiny.Game.LoadingTipSource>(new object[] { p0, p1 });
        }

        public LoadingRoot LoadingRoot()
        {
            return CallLua<LoadingRoot>(new object[0]);
        }

        public BubbleManager BubbleManager()
        {
            return CallLua<BubbleManager>(new object[0]);
        }

        public void SystemVoid(object p0, NotifyType p1, object p2)
        {
            // NotifyType is boxed between two objects, so Lua sees three parameters.
            CallLua<object>(new object[] { p0, p1, p2 });
        }

        public bool SystemBoolean(object p0, NotifyType p1)
        {
            // This takes the same two parameters as the void bridge below, and the bool return is
            // what the SystemBoolean name marks.
            return CallLua<bool>(new object[] { p0, p1 });
        }

        public void SystemVoid(object p0, NotifyType p1)
        {
            CallLua<object>(new object[] { p0, p1 });
        }

        public TowerBubbleItem TowerBubbleItem(object p0, object p1)
        {
            return CallLua<TowerBubbleItem>(new object[] { p0, p1 });
        }

        public RoomBubbleItem RoomBubbleItem(object p0, object p1)
        {
            return CallLua<RoomBubbleItem>(new object[] { p0, p1 });
        }

        public string SystemString(GameValueType p0)
        {
            // String results come back through translator.Get, and the enum parameter selects this
            // overload over the other SystemString ones.
            return CallLua<string>(new object[] { p0 });
        }

        public void SystemVoid(object p0, object p1, object p2, int p3, int p4)
        {
            // Three objects and two ints give nargs 5.
            CallLua<object>(new object[] { p0, p1, p2, p3, p4 });
        }

        public bool SystemBoolean(Destiny.Game.AttributeType p0)
        {
            return CallLua<bool>(new object[] { p0 });
        }

        public int SystemInt32(Destiny.Game.AttributeType p0)
        {
            return CallLua<int>(new object[] { p0 });
        }

        public string SystemString(Destiny.Framework.Gender p0)
        {
            return CallLua<string>(new object[] { p0 });
        }

        public string SystemString(Destiny.Game.BasicRoleType p0)
        {
            return CallLua<string>(new object[] { p0 });
        }

        public UnityEngine.Color UnityEngineColor(Rarity p0)
        {
            return CallLua<UnityEngine.Color>(new object[] { p0 });
        }

        public string SystemString(int p0, object p1, int p2, Destiny.Game.MiJingMode p3)
        {
            // Four arguments mixing int, object and an enum are pushed in declaration order.
            return CallLua<string>(new object[] { p0, p1, p2, p3 });
        }

        public string SystemString(Destiny.Game.BattleStatusType p0)
        {
            return CallLua<string>(new object[] { p0 });
        }

        public string SystemString(int p0, FacadeCategoryEnum p1)
        {
            return CallLua<string>(new object[] { p0, p1 });
        }

        public void SystemVoid(object p0, object p1, object p2, object p3, object p4)
        {
            // Five object arguments accept any values, and all of them go through PushAny.
            CallLua<object>(new object[] { p0, p1, p2, p3, p4 });
        }

        public string SystemString(Destiny.Game.StoneEffectType p0)
        {
            return CallLua<string>(new object[] { p0 });
        }

        public string SystemString(int p0, int p1)
        {
            return CallLua<string>(new object[] { p0, p1 });
        }

        public string SystemString(int p0, int p1, int p2, int p3)
        {
            return CallLua<string>(new object[] { p0, p1, p2, p3 });
        }

        public string SystemString(bool p0)
        {
            return CallLua<string>(new object[] { p0 });
        }

        public string SystemString(object p0, int p1, bool p2)
        {
            return CallLua<string>(new object[] { p0, p1, p2 });
        }

        public string SystemString(object p0, int p1, int p2, object p3, object p4)
        {
            return CallLua<string>(new object[] { p0, p1, p2, p3, p4 });
        }

        public UnityEngine.Vector2 UnityEngineVector2()
        {
            // Returns a Vector2 and passes no arguments.
            return CallLua<UnityEngine.Vector2>(new object[0]);
        }

        public void SystemVoid(object p0, bool p1, bool p2)
        {
            CallLua<object>(new object[] { p0, p1, p2 });
        }

        public UnityEngine.Color UnityEngineColor()
        {
            // Returns a Color with no arguments; other Color overloads take a Rarity or five
            // arguments.
            return CallLua<UnityEngine.Color>(new object[0]);
        }

        public string SystemString(Destiny.Game.QuestRarity p0)
        {
            return CallLua<string>(new object[] { p0 });
        }

        public UnityEngine.Color UnityEngineColor(object p0, int p1, int p2, int p3, int p4)
        {
            return CallLua<UnityEngine.Color>(new object[] { p0, p1, p2, p3, p4 });
        }

        public void SystemVoid(object p0, int p1, bool p2)
        {
            CallLua<object>(new object[] { p0, p1, p2 });
        }

        public string SystemString(Destiny.Game.AttributeType p0, double p1)
        {
            return CallLua<string>(new object[] { p0, p1 });
        }

        public string SystemString(double p0, bool p1, bool p2)
        {
            return CallLua<string>(new object[] { p0, p1, p2 });
        }

        public string SystemString(object p0, int p1, object p2)
        {
            return CallLua<string>(new object[] { p0, p1, p2 });
        }

        public char SystemChar(object p0, int p1, char p2)
        {
            // A char argument and a char result are boxed and converted like the other value
            // types.
            return CallLua<char>(new object[] { p0, p1, p2 });
        }

        public bool SystemBoolean(char p0)
        {
            return CallLua<bool>(new object[] { p0 });
        }

        public void SystemVoid(object p0, object p1, object[] p2)
        {
            // p2 is an object array but fills only one slot of args, so Lua receives three
            // arguments: a p2 of four elements does not become six.
            CallLua<object>(new object[] { p0, p1, p2 });
        }

        public Destiny.Game.Hero DestinyGameHero(object p0, int p1, bool p2)
        {
            return CallLua<Destiny.Game.Hero>(new object[] { p0, p1, p2 });
        }

        public System.Collections.Generic.List<Destiny.Game.Hero> SystemCollectionsGenericList_1DestinyGameHero(object p0, object p1, bool p2, bool p3)
        {
            return CallLua<System.Collections.Generic.List<Destiny.Game.Hero>>(new object[] { p0, p1, p2, p3 });
        }

        public Destiny.Game.Hero DestinyGameHero(object p0, Destiny.Game.ShadowHireType p1, int p2)
        {
            return CallLua<Destiny.Game.Hero>(new object[] { p0, p1, p2 });
        }

        public Destiny.Game.Ability DestinyGameAbility(object p0, int p1)
        {
            return CallLua<Destiny.Game.Ability>(new object[] { p0, p1 });
        }

        public Destiny.Game.RoleAbility DestinyGameRoleAbility(object p0, int p1)
        {
            return CallLua<Destiny.Game.RoleAbility>(new object[] { p0, p1 });
        }

        public int SystemInt32(object p0, int p1, Destiny.Game.AbilityLearnType p2)
        {
            return CallLua<int>(new object[] { p0, p1, p2 });
        }

        public int SystemInt32()
        {
            // A no-argument int bridge: nargs is 0, and the one result is converted to int.
            return CallLua<int>(new object[0]);
        }

        public System.Collections.Generic.List<Destiny.Game.AttributeValue> SystemCollectionsGenericList_1DestinyGameAttributeValue(int p0, int p1)
        {
            return CallLua<System.Collections.Generic.List<Destiny.Game.AttributeValue>>(new object[] { p0, p1 });
        }

        public Rarity Rarity(int p0)
        {
            // This has the same name as the no-argument Rarity above, and the int parameter
            // separates the two.
            return CallLua<Rarity>(new object[] { p0 });
        }

        public System.Collections.Generic.List<string> SystemCollectionsGenericList_1SystemString(int p0)
        {
            return CallLua<System.Collections.Generic.List<string>>(new object[] { p0 });
        }

        public System.Collections.Generic.List<Destiny.Game.MaterialItem> SystemCollectionsGenericList_1DestinyGameMaterialItem(int p0, int p1, bool p2)
        {
            return CallLua<System.Collections.Generic.List<Destiny.Game.MaterialItem>>(new object[] { p0, p1, p2 });
        }

        public System.Collections.Generic.List<Destiny.Game.RolePlusLabel_UI> SystemCollectionsGenericList_1DestinyGameRolePlusLabel_UI(int p0, int p1)
        {
            return CallLua<System.Collections.Generic.List<Destiny.Game.RolePlusLabel_UI>>(new object[] { p0, p1 });
        }

        public System.Collections.Generic.List<Destiny.Game.AttributeValue> SystemCollectionsGenericList_1DestinyGameAttributeValue(int p0, Destiny.Game.EquipPosition p1, int p2)
        {
            return CallLua<System.Collections.Generic.List<Destiny.Game.AttributeValue>>(new object[] { p0, p1, p2 });
        }

        public Destiny.Game.AttributeType DestinyGameAttributeType(int p0, Destiny.Game.EquipPosition p1)
        {
            return CallLua<Destiny.Game.AttributeType>(new object[] { p0, p1 });
        }

        public System.Collections.Generic.List<Destiny.Game.GameValue> SystemCollectionsGenericList_1DestinyGameGameValue(int p0, Destiny.Game.EquipPosition p1, int p2)
        {
            return CallLua<System.Collections.Generic.List<Destiny.Game.GameValue>>(new object[] { p0, p1, p2 });
        }

        public System.Collections.Generic.List<Destiny.Game.Item> SystemCollectionsGenericList_1DestinyGameItem(object p0, Destiny.Game.EquipPosition p1, object p2)
        {
            // Item lists appear with one, two and three arguments, and here EquipPosition is boxed
            // as the middle one.
            return CallLua<System.Collections.Generic.List<Destiny.Game.Item>>(new object[] { p0, p1, p2 });
        }

        public int SystemInt32(object p0, int p1)
        {
            return CallLua<int>(new object[] { p0, p1 });
        }

        public Destiny.Game.HeroEquipPosition DestinyGameHeroEquipPosition(object p0, Destiny.Game.EquipPosition p1)
        {
            return CallLua<Destiny.Game.HeroEquipPosition>(new object[] { p0, p1 });
        }

        public Destiny.Game.PositionUpgradeData DestinyGamePositionUpgradeData(object p0, Destiny.Game.EquipPosition p1, int p2)
        {
            return CallLua<Destiny.Game.PositionUpgradeData>(new object[] { p0, p1, p2 });
        }

        public Destiny.Game.Hero DestinyGameHero(object p0, int p1)
        {
            return CallLua<Destiny.Game.Hero>(new object[] { p0, p1 });
        }

        public Destiny.Game.RoleUpgradeData DestinyGameRoleUpgradeData(int p0, int p1, int p2)
        {
            return CallLua<Destiny.Game.RoleUpgradeData>(new object[] { p0, p1, p2 });
        }

        public System.Collections.Generic.List<Destiny.Game.Item> SystemCollectionsGenericList_1DestinyGameItem(object p0)
        {
            return CallLua<System.Collections.Generic.List<Destiny.Game.Item>>(new object[] { p0 });
        }

        public Destiny.Game.MoJing DestinyGameMoJing(object p0, System.Guid p1)
        {
            // The MoJing bridges differ by their later parameter types, Guid, int or
            // MoJingConfigType, and each is boxed the same way.
            return CallLua<Destiny.Game.MoJing>(new object[] { p0, p1 });
        }

        public Destiny.Game.MoJing DestinyGameMoJing(object p0, Destiny.Game.MoJingConfigType p1, Destiny.Game.MoJingType p2)
        {
            return CallLua<Destiny.Game.MoJing>(new object[] { p0, p1, p2 });
        }

        public Destiny.Game.MoJing DestinyGameMoJing(object p0, Destiny.Game.MoJingConfigType p1, System.Guid p2)
        {
            return CallLua<Destiny.Game.MoJing>(new object[] { p0, p1, p2 });
        }

        public Destiny.Game.MoJing DestinyGameMoJing(object p0, int p1)
        {
            return CallLua<Destiny.Game.MoJing>(new object[] { p0, p1 });
        }

        public Destiny.Game.MoJing DestinyGameMoJing(object p0, Destiny.Game.MoJingConfigType p1, int p2)
        {
            return CallLua<Destiny.Game.MoJing>(new object[] { p0, p1, p2 });
        }

        public System.Collections.Generic.List<Destiny.Game.MoJing> SystemCollectionsGenericList_1DestinyGameMoJing(object p0, Destiny.Game.MoJingConfigType p1)
        {
            return CallLua<System.Collections.Generic.List<Destiny.Game.MoJing>>(new object[] { p0, p1 });
        }

        public System.Collections.Generic.List<Destiny.Game.MoJingSuit> SystemCollectionsGenericList_1DestinyGameMoJingSuit(object p0, Destiny.Game.MoJingConfigType p1)
        {
            return CallLua<System.Collections.Generic.List<Destiny.Game.MoJingSuit>>(new object[] { p0, p1 });
        }

        public Destiny.Game.MoJingConfigType DestinyGameMoJingConfigType(object p0, object p1)
        {
            // Two objects go in and an enum comes out.
            return CallLua<Destiny.Game.MoJingConfigType>(new object[] { p0, p1 });
        }

        public System.Collections.Generic.List<Destiny.Game.MoJing_UI> SystemCollectionsGenericList_1DestinyGameMoJing_UI(object p0, int p1, int p2)
        {
            return CallLua<System.Collections.Generic.List<Destiny.Game.MoJing_UI>>(new object[] { p0, p1, p2 });
        }

        public System.Collections.Generic.List<Destiny.Game.Hero> SystemCollectionsGenericList_1DestinyGameHero(object p0, object p1, object p2)
        {
            return CallLua<System.Collections.Generic.List<Destiny.Game.Hero>>(new object[] { p0, p1, p2 });
        }

        public Destiny.Game.AttributeValue DestinyGameAttributeValue(object p0)
        {
            return CallLua<Destiny.Game.AttributeValue>(new object[] { p0 });
        }

        public Destiny.Game.Item DestinyGameItem(object p0)
        {
            return CallLua<Destiny.Game.Item>(new object[] { p0 });
        }

        public Destiny.Game.GamerSimpleDisplay DestinyGameGamerSimpleDisplay(object p0)
        {
            return CallLua<Destiny.Game.GamerSimpleDisplay>(new object[] { p0 });
        }

        public string SystemString(DepositType p0)
        {
            return CallLua<string>(new object[] { p0 });
        }

        public System.DateTime SystemDateTime()
        {
            // A DateTime is a struct result that translator.Get converts from the Lua value.
            return CallLua<System.DateTime>(new object[0]);
        }

        public Destiny.Game.GameValue DestinyGameGameValue(object p0)
        {
            return CallLua<Destiny.Game.GameValue>(new object[] { p0 });
        }

        public System.Collections.Generic.List<Destiny.Game.GameValue> SystemCollectionsGenericList_1DestinyGameGameValue(Rarity p0, int p1)
        {
            return CallLua<System.Collections.Generic.List<Destiny.Game.GameValue>>(new object[] { p0, p1 });
        }

        public System.Collections.Generic.List<Destiny.Game.MaterialItem> SystemCollectionsGenericList_1DestinyGameMaterialItem(object p0, object p1)
        {
            return CallLua<System.Collections.Generic.List<Destiny.Game.MaterialItem>>(new object[] { p0, p1 });
        }

        public System.Collections.Generic.List<Destiny.Game.Item> SystemCollectionsGenericList_1DestinyGameItem(object p0, object p1)
        {
            return CallLua<System.Collections.Generic.List<Destiny.Game.Item>>(new object[] { p0, p1 });
        }

        public System.Collections.Generic.List<Destiny.Framework.KeyValueInt> SystemCollectionsGenericList_1DestinyFrameworkKeyValueInt(object p0)
        {
            return CallLua<System.Collections.Generic.List<Destiny.Framework.KeyValueInt>>(new object[] { p0 });
        }

        public Destiny.Game.GameValue DestinyGameGameValue(object p0, int p1, int p2, int p3, double p4)
        {
            // An object, three ints and a double give nargs 5.
            return CallLua<Destiny.Game.GameValue>(new object[] { p0, p1, p2, p3, p4 });
        }

        public System.Collections.Generic.List<Destiny.Game.GameValue> SystemCollectionsGenericList_1DestinyGameGameValue(object p0)
        {
            return CallLua<System.Collections.Generic.List<Destiny.Game.GameValue>>(new object[] { p0 });
        }

        public double SystemDouble(int p0)
        {
            return CallLua<double>(new object[] { p0 });
        }

        public double SystemDouble(Destiny.Game.MiJingMode p0, int p1)
        {
            return CallLua<double>(new object[] { p0, p1 });
        }

        public int SystemInt32(Destiny.Game.TechnologyProductLineType p0, int p1)
        {
            return CallLua<int>(new object[] { p0, p1 });
        }

        public System.Collections.Generic.List<Destiny.Game.GameValue> SystemCollectionsGenericList_1DestinyGameGameValue(Destiny.Game.TechnologyProductLineType p0, int p1)
        {
            return CallLua<System.Collections.Generic.List<Destiny.Game.GameValue>>(new object[] { p0, p1 });
        }

        public Destiny.Game.GameValue DestinyGameGameValue(int p0)
        {
            return CallLua<Destiny.Game.GameValue>(new object[] { p0 });
        }

        public double SystemDouble(double p0)
        {
            // A double goes in and a double comes out, and both are boxed.
            return CallLua<double>(new object[] { p0 });
        }

        public Destiny.Game.Calculation DestinyGameCalculation()
        {
            return CallLua<Destiny.Game.Calculation>(new object[0]);
        }

        public System.Collections.Generic.List<Destiny.Game.AttributeValue> SystemCollectionsGenericList_1DestinyGameAttributeValue(object p0, int p1, int p2)
        {
            return CallLua<System.Collections.Generic.List<Destiny.Game.AttributeValue>>(new object[] { p0, p1, p2 });
        }

        public System.Collections.Generic.List<Destiny.Game.AttributeValue> SystemCollectionsGenericList_1DestinyGameAttributeValue(object p0, int p1, int p2, int p3)
        {
            return CallLua<System.Collections.Generic.List<Destiny.Game.AttributeValue>>(new object[] { p0, p1, p2, p3 });
        }

        public System.Collections.Generic.List<Destiny.Game.AttributeValue> SystemCollectionsGenericList_1DestinyGameAttributeValue(object p0, int p1, object p2)
        {
            return CallLua<System.Collections.Generic.List<Destiny.Game.AttributeValue>>(new object[] { p0, p1, p2 });
        }

        public int SystemInt32(object p0, int p1, Destiny.Game.AttributeType p2)
        {
            return CallLua<int>(new object[] { p0, p1, p2 });
        }

        public void SystemVoid(object p0, int p1, Destiny.Game.AttributeType p2, Destiny.Game.AttributeType p3, double p4)
        {
            // Two AttributeType arguments keep their order within one call, p2 before p3.
            CallLua<object>(new object[] { p0, p1, p2, p3, p4 });
        }

        public System.Collections.Generic.List<Destiny.Game.RelatedAttributeValue> SystemCollectionsGenericList_1DestinyGameRelatedAttributeValue(object p0, int p1, Destiny.Game.AttributeType p2)
        {
            return CallLua<System.Collections.Generic.List<Destiny.Game.RelatedAttributeValue>>(new object[] { p0, p1, p2 });
        }

        public int SystemInt32(object p0, int p1, Destiny.Game.ExpType p2, int p3)
        {
            return CallLua<int>(new object[] { p0, p1, p2, p3 });
        }

        public System.Collections.Generic.Dictionary<int, int> SystemCollectionsGenericDictionary_2SystemInt32SystemInt32(object p0, Destiny.Game.ExpType p1)
        {
            return CallLua<System.Collections.Generic.Dictionary<int, int>>(new object[] { p0, p1 });
        }

        public void SystemVoid(object p0, Destiny.Game.AttributeType p1, int p2)
        {
            CallLua<object>(new object[] { p0, p1, p2 });
        }

        public int SystemInt32(object p0, Destiny.Game.AttributeType p1)
        {
            return CallLua<int>(new object[] { p0, p1 });
        }

        public void SystemVoid(object p0, float p1, bool p2)
        {
            // A float argument is boxed as a float, between an object and a bool.
            CallLua<object>(new object[] { p0, p1, p2 });
        }

        public Destiny.Game.MobController DestinyGameMobController(object p0)
        {
            return CallLua<Destiny.Game.MobController>(new object[] { p0 });
        }

        public Destiny.Game.MobSource DestinyGameMobSource(object p0)
        {
            return CallLua<Destiny.Game.MobSource>(new object[] { p0 });
        }

        public bool SystemBoolean(object p0, int p1, object p2)
        {
            return CallLua<bool>(new object[] { p0, p1, p2 });
        }

        public Destiny.Game.BattleDamage DestinyGameBattleDamage(object p0, Destiny.Game.DamageType p1)
        {
            return CallLua<Destiny.Game.BattleDamage>(new object[] { p0, p1 });
        }

        public Destiny.Game.BattleDamage DestinyGameBattleDamage(object p0)
        {
            // This is the one-argument BattleDamage overload; the others add a DamageType, or an
            // int and a bool.
            return CallLua<Destiny.Game.BattleDamage>(new object[] { p0 });
        }

        public int SystemInt32(object p0, Destiny.Game.DamageType p1, int p2)
        {
            return CallLua<int>(new object[] { p0, p1, p2 });
        }

        public Destiny.Game.BattleDamage DestinyGameBattleDamage(object p0, int p1, bool p2)
        {
            return CallLua<Destiny.Game.BattleDamage>(new object[] { p0, p1, p2 });
        }

        public void SystemVoid(object p0, object p1, bool p2, bool p3)
        {
            CallLua<object>(new object[] { p0, p1, p2, p3 });
        }

        public void SystemVoid(int p0, Destiny.Game.BattleItemType p1)
        {
            CallLua<object>(new object[] { p0, p1 });
        }

        public void SystemVoid(int p0, object p1, bool p2)
        {
            CallLua<object>(new object[] { p0, p1, p2 });
        }

        public bool SystemBoolean(object p0, Destiny.Game.BattleItemType p1)
        {
            return CallLua<bool>(new object[] { p0, p1 });
        }

        public void SystemVoid(int p0, bool p1, bool p2, bool p3)
        {
            CallLua<object>(new object[] { p0, p1, p2, p3 });
        }

        public Destiny.Game.DestinyData DestinyGameDestinyData(int p0)
        {
            return CallLua<Destiny.Game.DestinyData>(new object[] { p0 });
        }

        public void SystemVoid(int p0, int p1, Destiny.Game.StoneEffectType p2)
        {
            CallLua<object>(new object[] { p0, p1, p2 });
        }

        public void SystemVoid(int p0, Destiny.Game.StoneEffectType p1, object p2, int p3, object p4)
        {
            CallLua<object>(new object[] { p0, p1, p2, p3, p4 });
        }

        public void SystemVoid(object p0, object p1, object p2, object p3, bool p4)
        {
            CallLua<object>(new object[] { p0, p1, p2, p3, p4 });
        }

        public byte[] SystemByte_1_(object p0)
        {
            // The result is a byte array converted in one step from the Lua value.
            return CallLua<byte[]>(new object[] { p0 });
        }

        public System.Collections.IEnumerator SystemCollectionsIEnumerator(object p0, object p1, object p2)
        {
            return CallLua<System.Collections.IEnumerator>(new object[] { p0, p1, p2 });
        }

        public ItemIcon ItemIcon(object p0, int p1)
        {
            return CallLua<ItemIcon>(new object[] { p0, p1 });
        }

        public string SystemString(object p0, Destiny.Game.MiJingCardType p1)
        {
            return CallLua<string>(new object[] { p0, p1 });
        }

        public int SystemInt32(object p0, Destiny.Game.MiJingCardType p1, int p2)
        {
            return CallLua<int>(new object[] { p0, p1, p2 });
        }

        public Destiny.Game.ItemType DestinyGameItemType(object p0)
        {
            return CallLua<Destiny.Game.ItemType>(new object[] { p0 });
        }

        public Destiny.Game.Smithy DestinyGameSmithy()
        {
            return CallLua<Destiny.Game.Smithy>(new object[0]);
        }

        public float SystemSingle(int p0)
        {
            // An int argument gives a float result.
            return CallLua<float>(new object[] { p0 });
        }

        public System.Collections.Generic.List<Destiny.Game.RefineAttributeValue_UI> SystemCollectionsGenericList_1DestinyGameRefineAttributeValue_UI(object p0, int p1)
        {
            return CallLua<System.Collections.Generic.List<Destiny.Game.RefineAttributeValue_UI>>(new object[] { p0, p1 });
        }

        public void SystemVoid(object p0, object p1, Destiny.Game.EquipPosition p2, int p3, object p4, object p5, object p6)
        {
            // This has the same seven parameters as the next bridge. C# cannot overload on return
            // type alone, so the void and int versions carry different names.
            CallLua<object>(new object[] { p0, p1, p2, p3, p4, p5, p6 });
        }

        public int SystemInt32(object p0, object p1, Destiny.Game.EquipPosition p2, int p3, object p4, object p5, object p6)
        {
            // Returns an int for the same seven arguments: with the handler at 6, the result is
            // read from 7 and converted.
            return CallLua<int>(new object[] { p0, p1, p2, p3, p4, p5, p6 });
        }

        public Destiny.Game.ReserveItem DestinyGameReserveItem(int p0)
        {
            return CallLua<Destiny.Game.ReserveItem>(new object[] { p0 });
        }

        public System.Collections.Generic.List<Destiny.Game.ReserveItem> SystemCollectionsGenericList_1DestinyGameReserveItem(bool p0)
        {
            // A single bool argument gives a list of ReserveItem.
            return CallLua<System.Collections.Generic.List<Destiny.Game.ReserveItem>>(new object[] { p0 });
        }

        public System.Collections.Generic.List<Destiny.Game.GameValue> SystemCollectionsGenericList_1DestinyGameGameValue(object p0, int p1)
        {
            return CallLua<System.Collections.Generic.List<Destiny.Game.GameValue>>(new object[] { p0, p1 });
        }

        public System.Collections.Generic.List<int> SystemCollectionsGenericList_1SystemInt32(object p0)
        {
            return CallLua<System.Collections.Generic.List<int>>(new object[] { p0 });
        }

        public bool SystemBoolean(Destiny.Game.SpecialActivityType p0)
        {
            return CallLua<bool>(new object[] { p0 });
        }

        public Destiny.Game.SpecialActivity DestinyGameSpecialActivity(Destiny.Game.SpecialActivityType p0)
        {
            return CallLua<Destiny.Game.SpecialActivity>(new object[] { p0 });
        }

        public System.Collections.Generic.List<Destiny.Game.SpecialActivityGroup_UI> SystemCollectionsGenericList_1DestinyGameSpecialActivityGroup_UI(Destiny.Game.SpecialActivityType p0)
        {
            return CallLua<System.Collections.Generic.List<Destiny.Game.SpecialActivityGroup_UI>>(new object[] { p0 });
        }

        public System.Collections.Generic.List<Destiny.Game.SpecialActivityGroup_UI> SystemCollectionsGenericList_1DestinyGameSpecialActivityGroup_UI(int p0)
        {
            // This returns the same list type as the SpecialActivityType overload above, and the
            // int parameter separates them.
            return CallLua<System.Collections.Generic.List<Destiny.Game.SpecialActivityGroup_UI>>(new object[] { p0 });
        }

        public System.Collections.Generic.List<Destiny.Game.Activity_UI> SystemCollectionsGenericList_1DestinyGameActivity_UI(object p0, int p1)
        {
            return CallLua<System.Collections.Generic.List<Destiny.Game.Activity_UI>>(new object[] { p0, p1 });
        }

        public Destiny.Game.SignReward DestinyGameSignReward(int p0, int p1, int p2, int p3)
        {
            return CallLua<Destiny.Game.SignReward>(new object[] { p0, p1, p2, p3 });
        }

        public Destiny.Game.RewardSource DestinyGameRewardSource(int p0)
        {
            return CallLua<Destiny.Game.RewardSource>(new object[] { p0 });
        }

        public System.Collections.Generic.List<Destiny.Game.SpecialActivityGroup_UI> SystemCollectionsGenericList_1DestinyGameSpecialActivityGroup_UI(object p0, bool p1)
        {
            return CallLua<System.Collections.Generic.List<Destiny.Game.SpecialActivityGroup_UI>>(new object[] { p0, p1 });
        }

        public System.Guid SystemGuid(object p0)
        {
            // A Guid result, a struct converted from the Lua value.
            return CallLua<System.Guid>(new object[] { p0 });
        }

        public Destiny.Game.SpecialActivity DestinyGameSpecialActivity(object p0, int p1)
        {
            return CallLua<Destiny.Game.SpecialActivity>(new object[] { p0, p1 });
        }

        public Destiny.Game.SpecialActivity DestinyGameSpecialActivity(object p0, Destiny.Game.SpecialActivityType p1)
        {
            return CallLua<Destiny.Game.SpecialActivity>(new object[] { p0, p1 });
        }

        public Destiny.Game.SpecialActivityProgress DestinyGameSpecialActivityProgress(object p0, int p1, int p2)
        {
            return CallLua<Destiny.Game.SpecialActivityProgress>(new object[] { p0, p1, p2 });
        }

        public System.Collections.Generic.List<Destiny.Game.VIPRewardSource> SystemCollectionsGenericList_1DestinyGameVIPRewardSource(object p0)
        {
            return CallLua<System.Collections.Generic.List<Destiny.Game.VIPRewardSource>>(new object[] { p0 });
        }

        public Destiny.Game.MonthCardData DestinyGameMonthCardData(object p0, int p1)
        {
            return CallLua<Destiny.Game.MonthCardData>(new object[] { p0, p1 });
        }

        public void SystemVoid(object p0, Destiny.Game.VIPBuffType p1, int p2)
        {
            CallLua<object>(new object[] { p0, p1, p2 });
        }

        public Destiny.Game.OnlineRewardSource DestinyGameOnlineRewardSource()
        {
            return CallLua<Destiny.Game.OnlineRewardSource>(new object[0]);
        }

        public Destiny.Game.SpecialShopHistory DestinyGameSpecialShopHistory(object p0)
        {
            return CallLua<Destiny.Game.SpecialShopHistory>(new object[] { p0 });
        }

        public System.Collections.Generic.List<Destiny.Game.SpecialShopGrid_UI> SystemCollectionsGenericList_1DestinyGameSpecialShopGrid_UI()
        {
            return CallLua<System.Collections.Generic.List<Destiny.Game.SpecialShopGrid_UI>>(new object[0]);
        }

        public System.Collections.Generic.List<Destiny.Game.CopyDropActivity> SystemCollectionsGenericList_1DestinyGameCopyDropActivity()
        {
            return CallLua<System.Collections.Generic.List<Destiny.Game.CopyDropActivity>>(new object[0]);
        }

        public Destiny.Game.OnlyShowItem_UI DestinyGameOnlyShowItem_UI(object p0)
        {
            return CallLua<Destiny.Game.OnlyShowItem_UI>(new object[] { p0 });
        }

        public Destiny.Game.RedPacketDisplay DestinyGameRedPacketDisplay()
        {
            return CallLua<Destiny.Game.RedPacketDisplay>(new object[0]);
        }

        public bool SystemBoolean(System.Guid p0)
        {
            // A Guid goes in boxed and a bool comes out.
            return CallLua<bool>(new object[] { p0 });
        }

        public Destiny.Game.RMBBuyRMBStep DestinyGameRMBBuyRMBStep()
        {
            return CallLua<Destiny.Game.RMBBuyRMBStep>(new object[0]);
        }

        public Destiny.Game.RMBBuyRMBHistory DestinyGameRMBBuyRMBHistory(System.Guid p0)
        {
            return CallLua<Destiny.Game.RMBBuyRMBHistory>(new object[] { p0 });
        }

        public Destiny.Game.VIPRewardSource DestinyGameVIPRewardSource(int p0)
        {
            return CallLua<Destiny.Game.VIPRewardSource>(new object[] { p0 });
        }

        public System.DateTime SystemDateTime(object p0)
        {
            // This takes an object argument, next to the no-argument DateTime bridge.
            return CallLua<System.DateTime>(new object[] { p0 });
        }

        public double SystemDouble(double p0, double p1)
        {
            // Two doubles are pushed in order and a double is returned. As with every bridge, the
            // stack is back at its starting height when this returns.
            return CallLua<double>(new object[] { p0, p1 });
        }
    }
}
