/*
 * Turns a requested delegate type into a new delegate of exactly that type, bound to a method of
 * this bridge chosen for that type. GetDelegateByType overrides the DelegateBridgeBase member and
 * walks a fixed chain of 419 exact Type comparisons. Sixteen named delegate types such as
 * System.Action and UnityAction come first, then __Gen_Hotfix_Delegate0 through
 * __Gen_Hotfix_Delegate402 in numeric order. The first match returns at once, and a type that
 * matches nothing ends in an InvalidCastException. Nothing is cached between calls, so every call
 * repeats the scan and allocates a new delegate.
 */
namespace XLua
{
    public partial class DelegateBridge : DelegateBridgeBase
    {

        /// <summary>
        /// The result is typed as System.Delegate, but its runtime type is always exactly type, so
        /// a cast such as (Action&lt;bool&gt;)GetDelegateByType(typeof(Action&lt;bool&gt;))
        /// succeeds. Every path either returns from a matching branch or reaches the throw at the
        /// end, and there is no null return. Callers therefore need not test the result, only
        /// handle the exception. A caller that looks up the same type often can keep the returned
        /// delegate, since a second call only repeats the same scan and allocation.
        /// </summary>
        public override System.Delegate GetDelegateByType(System.Type type)
        {
            // Type equality compares the exact runtime type, not assignability or shape. A custom
            // delegate declared with no parameters and no return value looks like System.Action
            // but fails this test. Delegate types are sealed, so no subtype can match either.
            if (type == typeof(System.Action))
            {
                // new creates a fresh delegate on each call, so two lookups of typeof(Action)
                // return two distinct objects. Delegate.Equals still treats them as equal when
                // type, target and method agree, which lets a caller subscribe with one and
                // unsubscribe with the other.
                return new System.Action(SystemVoid);
            }

            // For Type equality, Action<bool> is a closed generic type of its own, unrelated to
            // Action or to any other Action<T>. typeof(Action<int>) fails here and at every later
            // test, since no branch names it, and so reaches the throw.
            if (type == typeof(System.Action<bool>))
            {
                // The conversion selects whichever SystemVoid overload takes one bool. bool is a
                // value type, so variance cannot substitute another parameter type: an overload
                // taking object would not fit this delegate, because bool to object is a boxing
                // conversion, not a reference conversion.
                return new System.Action<bool>(SystemVoid);
            }

            // UnityAction has the same parameterless, void shape as System.Action but is a
            // different type. An Action instance cannot be cast to UnityAction, so this type needs
            // its own branch and its own new delegate.
            if (type == typeof(UnityEngine.Events.UnityAction))
            {
                // This line and the Action branch both convert the name SystemVoid with no
                // parameters. C# forbids two non-generic overloads that differ only in return
                // type, so both bind the same parameterless method, and changing that method
                // changes both delegates.
                return new UnityEngine.Events.UnityAction(SystemVoid);
            }

            // A lookup for Func<double, double, double> is the fourth test, after the three
            // earlier comparisons fail. Each branch adds one comparison to every lookup of a type
            // listed after it, and the last entry is reached only after 418 failures.
            if (type == typeof(System.Func<double, double, double>))
            {
                // With double in all three positions, variance gives no slack. The chosen
                // SystemDouble overload must take exactly two double parameters and return double,
                // so an overload returning float or taking int cannot bind.
                return new System.Func<double, double, double>(SystemDouble);
            }

            // For a string parameter, method group conversion also accepts a method whose
            // parameter is a base reference type. A SystemVoid overload declared with object could
            // therefore serve here, unlike in the bool and double branches.
            if (type == typeof(System.Action<string>))
            {
                // If several SystemVoid overloads could accept a string, ordinary overload
                // resolution chooses the most specific one, so an overload declared with string
                // wins over one declared with object.
                return new System.Action<string>(SystemVoid);
            }

            // The double branch also resolves SystemVoid by signature. If no overload of that name
            // accepted a double, this line would not compile. A mismatch between the delegate
            // types and the bridge methods therefore shows up at build time, not during a lookup.
            if (type == typeof(System.Action<double>))
            {
                return new System.Action<double>(SystemVoid);
            }

            // typeof resolves the qualified name InvokeLua.CalcNew when the code is built.
            // Renaming or moving that delegate type breaks compilation here instead of making
            // lookups for it quietly miss.
            if (type == typeof(InvokeLua.CalcNew))
            {
                // InvokeLuaICalc is the target of this branch alone in this method, so its
                // signature can change along with CalcNew without disturbing any other delegate
                // type listed here.
                return new InvokeLua.CalcNew(InvokeLuaICalc);
            }

            if (type == typeof(CSCallLua.FDelegate))
            {
                // SystemInt32 is also the target name for XLuaTest.IntParam, TestOutDelegate and
                // many numbered delegates. Each branch picks an overload by its own delegate
                // signature, so editing one SystemInt32 overload affects only the delegate types
                // whose signatures resolve to it.
                return new CSCallLua.FDelegate(SystemInt32);
            }

            // GetE is named through CSCallLua, like FDelegate above. typeof yields the same Type
            // object on every evaluation, so the test is an identity check with no string or name
            // comparison involved.
            if (type == typeof(CSCallLua.GetE))
            {
                // SystemAction appears as a target only in this branch.
                // SystemAction_1TowerRoomType near the end of the method is a different name, not
                // an overload of it.
                return new CSCallLua.GetE(SystemAction);
            }

            // Six XLuaTest delegate types follow, from IntParam to ArrayAccess, tested tenth
            // through fifteenth. A lookup for IntParam passes the nine tests above before
            // matching.
            if (type == typeof(XLuaTest.IntParam))
            {
                // IntParam binds the same method name as FDelegate. Even if both resolve to one
                // overload, the results differ in type: an FDelegate instance cannot be passed
                // where an IntParam is expected. For that reason each type is tested and built
                // separately.
                return new XLuaTest.IntParam(SystemInt32);
            }

            if (type == typeof(XLuaTest.Vector3Param))
            {
                // UnityEngineVector3 is also bound for __Gen_Hotfix_Delegate2 and
                // __Gen_Hotfix_Delegate195. Each of those three branches resolves the name against
                // its own delegate signature.
                return new XLuaTest.Vector3Param(UnityEngineVector3);
            }

            if (type == typeof(XLuaTest.CustomValueTypeParam))
            {
                // XLuaTestMyStruct is bound only here, so among the types this method knows, a
                // change to its signature affects only CustomValueTypeParam.
                return new XLuaTest.CustomValueTypeParam(XLuaTestMyStruct);
            }

            if (type == typeof(XLuaTest.EnumParam))
            {
                // XLuaTestMyEnum here and SystemDecimal on the next branch each serve a single
                // delegate type in this method: EnumParam and DecimalParam respectively.
                return new XLuaTest.EnumParam(XLuaTestMyEnum);
            }

            if (type == typeof(XLuaTest.DecimalParam))
            {
                return new XLuaTest.DecimalParam(SystemDecimal);
            }

            if (type == typeof(XLuaTest.ArrayAccess))
            {
                // ArrayAccess binds SystemVoid like the Action family above. Which overload it
                // gets depends only on the parameter list of ArrayAccess, not on where this branch
                // sits in the chain.
                return new XLuaTest.ArrayAccess(SystemVoid);
            }

            // TestOutDelegate is the sixteenth and last test before the numbered series, so every
            // lookup of a numbered delegate has already made these sixteen failed comparisons.
            if (type == typeof(TestOutDelegate))
            {
                // If this delegate declares ref or out parameters, the SystemInt32 overload must
                // declare the same modifiers at the same positions, because method group
                // conversion requires them to match exactly.
                return new TestOutDelegate(SystemInt32);
            }

            // From here each branch tests one __Gen_Hotfix_Delegate type in numeric order, written
            // DelegateN in the comments below. DelegateN is comparison N + 17: Delegate0 is the
            // 17th, Delegate100 the 117th and Delegate402 the 419th and last. Every tested type is
            // different, so order changes only lookup cost, never which delegate is returned. A
            // new type is supported by adding a branch of the same form before the final throw,
            // naming a method group with an overload that fits its signature.
            if (type == typeof(__Gen_Hotfix_Delegate0))
            {
                // Delegate0 shares the SystemVoid name with the Action branches at the top. The
                // compiler picks the overload that fits the parameters of Delegate0, which may or
                // may not be the parameterless one used for Action.
                return new __Gen_Hotfix_Delegate0(SystemVoid);
            }

            if (type == typeof(__Gen_Hotfix_Delegate1))
            {
                return new __Gen_Hotfix_Delegate1(SystemInt32);
            }

            if (type == typeof(__Gen_Hotfix_Delegate2))
            {
                return new __Gen_Hotfix_Delegate2(UnityEngineVector3);
            }

            if (type == typeof(__Gen_Hotfix_Delegate3))
            {
                return new __Gen_Hotfix_Delegate3(SystemInt32);
            }

            if (type == typeof(__Gen_Hotfix_Delegate4))
            {
                return new __Gen_Hotfix_Delegate4(SystemInt32);
            }

            if (type == typeof(__Gen_Hotfix_Delegate5))
            {
                // UnityEngineGameObject also serves Delegate59, Delegate120 and Delegate166.
                // Sharing a name ties those types together only through whichever overload each
                // one resolves to.
                return new __Gen_Hotfix_Delegate5(UnityEngineGameObject);
            }

            if (type == typeof(__Gen_Hotfix_Delegate6))
            {
                return new __Gen_Hotfix_Delegate6(SystemVoid);
            }

            if (type == typeof(__Gen_Hotfix_Delegate7))
            {
                return new __Gen_Hotfix_Delegate7(SystemVoid);
            }

            if (type == typeof(__Gen_Hotfix_Delegate8))
            {
                return new __Gen_Hotfix_Delegate8(SystemInt32);
            }

            if (type == typeof(__Gen_Hotfix_Delegate9))
            {
                return new __Gen_Hotfix_Delegate9(SystemVoid);
            }

            if (type == typeof(__Gen_Hotfix_Delegate10))
            {
                return new __Gen_Hotfix_Delegate10(SystemInt32);
            }

            if (type == typeof(__Gen_Hotfix_Delegate11))
            {
                return new __Gen_Hotfix_Delegate11(SystemVoid);
            }

            if (type == typeof(__Gen_Hotfix_Delegate12))
            {
                return new __Gen_Hotfix_Delegate12(SystemVoid);
            }

            if (type == typeof(__Gen_Hotfix_Delegate13))
            {
                return new __Gen_Hotfix_Delegate13(SystemVoid);
            }

            if (type == typeof(__Gen_Hotfix_Delegate14))
            {
                return new __Gen_Hotfix_Delegate14(SystemVoid);
            }

            if (type == typeof(__Gen_Hotfix_Delegate15))
            {
                // Delegates 15 and 16 both bind XLuaLuaTable in consecutive branches. If their
                // signatures match, they call one overload, yet they still need separate branches
                // because Type equality treats them as unrelated types.
                return new __Gen_Hotfix_Delegate15(XLuaLuaTable);
            }

            if (type == typeof(__Gen_Hotfix_Delegate16))
            {
                return new __Gen_Hotfix_Delegate16(XLuaLuaTable);
            }

            if (type == typeof(__Gen_Hotfix_Delegate17))
            {
                // SystemCollectionsIEnumerator is bound for Delegates 17, 122, 123, 130, 139, 140
                // and 363. A change to the signature of the overload these resolve to must still
                // fit every one of these delegate types, or the file stops compiling.
                return new __Gen_Hotfix_Delegate17(SystemCollectionsIEnumerator);
            }

            if (type == typeof(__Gen_Hotfix_Delegate18))
            {
                return new __Gen_Hotfix_Delegate18(SystemVoid);
            }

            if (type == typeof(__Gen_Hotfix_Delegate19))
            {
                return new __Gen_Hotfix_Delegate19(SystemVoid);
            }

            if (type == typeof(__Gen_Hotfix_Delegate20))
            {
                return new __Gen_Hotfix_Delegate20(SystemInt32);
            }

            if (type == typeof(__Gen_Hotfix_Delegate21))
            {
                // The explicit this marks WantedIconItem as an instance method, since C# rejects
                // this.Member for a static member. The Target of the returned delegate is
                // therefore this bridge, which stays reachable for as long as the caller keeps the
                // delegate.
                return new __Gen_Hotfix_Delegate21(this.WantedIconItem);
            }

            if (type == typeof(__Gen_Hotfix_Delegate22))
            {
                // Like the other this-qualified targets that follow, WantedIgnorePanel yields a
                // delegate whose calls run against this particular bridge. Delegate.Equals treats
                // delegates built by two different bridges as unequal because their targets
                // differ.
                return new __Gen_Hotfix_Delegate22(this.WantedIgnorePanel);
            }

            if (type == typeof(__Gen_Hotfix_Delegate23))
            {
                return new __Gen_Hotfix_Delegate23(this.WantedRewardListContent);
            }

            if (type == typeof(__Gen_Hotfix_Delegate24))
            {
                return new __Gen_Hotfix_Delegate24(this.WantedEnemyListContent);
            }

            if (type == typeof(__Gen_Hotfix_Delegate25))
            {
                // Delegate25 binds SystemBoolean, a name that also serves Delegates 36, 39, 60 and
                // others. Following the N + 17 rule, this lookup matches at comparison 42.
                return new __Gen_Hotfix_Delegate25(SystemBoolean);
            }

            if (type == typeof(__Gen_Hotfix_Delegate26))
            {
                return new __Gen_Hotfix_Delegate26(SystemVoid);
            }

            if (type == typeof(__Gen_Hotfix_Delegate27))
            {
                // DestinyGameWantedNpc is targeted here for Delegate27 and again for Delegate29
                // two branches later. Each of the two conversions is resolved independently
                // against its own delegate signature.
                return new __Gen_Hotfix_Delegate27(DestinyGameWantedNpc);
            }

            if (type == typeof(__Gen_Hotfix_Delegate28))
            {
                return new __Gen_Hotfix_Delegate28(SystemVoid);
            }

            if (type == typeof(__Gen_Hotfix_Delegate29))
            {
                return new __Gen_Hotfix_Delegate29(DestinyGameWantedNpc);
            }

            if (type == typeof(__Gen_Hotfix_Delegate30))
            {
                return new __Gen_Hotfix_Delegate30(SystemInt32);
            }

            if (type == typeof(__Gen_Hotfix_Delegate31))
            {
                return new __Gen_Hotfix_Delegate31(SystemString);
            }

            if (type == typeof(__Gen_Hotfix_Delegate32))
            {
                return new __Gen_Hotfix_Delegate32(SystemCollectionsGenericList_1DestinyGameWantedHistoryNPC_UI);
            }

            if (type == typeof(__Gen_Hotfix_Delegate33))
            {
                return new __Gen_Hotfix_Delegate33(SystemCollectionsGenericList_1DestinyGameWantedNpc);
            }

            if (type == typeof(__Gen_Hotfix_Delegate34))
            {
                return new __Gen_Hotfix_Delegate34(SystemInt32);
            }

            if (type == typeof(__Gen_Hotfix_Delegate35))
            {
                return new __Gen_Hotfix_Delegate35(this.HeroContentItem);
            }

            if (type == typeof(__Gen_Hotfix_Delegate36))
            {
                return new __Gen_Hotfix_Delegate36(SystemBoolean);
            }

            if (type == typeof(__Gen_Hotfix_Delegate37))
            {
                return new __Gen_Hotfix_Delegate37(SystemString);
            }

            if (type == typeof(__Gen_Hotfix_Delegate38))
            {
                return new __Gen_Hotfix_Delegate38(SystemInt32);
            }

            if (type == typeof(__Gen_Hotfix_Delegate39))
            {
                return new __Gen_Hotfix_Delegate39(SystemBoolean);
            }

            if (type == typeof(__Gen_Hotfix_Delegate40))
            {
                // DestinyGameDailyActivityQuest_UI is the target only for Delegate40 in this
                // method.
                return new __Gen_Hotfix_Delegate40(DestinyGameDailyActivityQuest_UI);
            }

            if (type == typeof(__Gen_Hotfix_Delegate41))
            {
                // UnityEngineColor serves Delegates 41, 80, 261, 274 and 276. Any overload of that
                // name must keep fitting each of those delegate signatures.
                return new __Gen_Hotfix_Delegate41(UnityEngineColor);
            }

            if (type == typeof(__Gen_Hotfix_Delegate42))
            {
                return new __Gen_Hotfix_Delegate42(SystemVoid);
            }

            if (type == typeof(__Gen_Hotfix_Delegate43))
            {
                return new __Gen_Hotfix_Delegate43(SystemVoid);
            }

            if (type == typeof(__Gen_Hotfix_Delegate44))
            {
                return new __Gen_Hotfix_Delegate44(SystemCollectionsGenericList_1SystemString);
            }

            if (type == typeof(__Gen_Hotfix_Delegate45))
            {
                return new __Gen_Hotfix_Delegate45(SystemVoid);
            }

            if (type == typeof(__Gen_Hotfix_Delegate46))
            {
                return new __Gen_Hotfix_Delegate46(SystemVoid);
            }

            if (type == typeof(__Gen_Hotfix_Delegate47))
            {
                return new __Gen_Hotfix_Delegate47(SystemInt32);
            }

            if (type == typeof(__Gen_Hotfix_Delegate48))
            {
                return new __Gen_Hotfix_Delegate48(SystemVoid);
            }

            if (type == typeof(__Gen_Hotfix_Delegate49))
            {
                return new __Gen_Hotfix_Delegate49(this.RankingGameShopItem);
            }

            if (type == typeof(__Gen_Hotfix_Delegate50))
            {
                return new __Gen_Hotfix_Delegate50(this.ConfirmBuyPanel);
            }

            if (type == typeof(__Gen_Hotfix_Delegate51))
            {
                return new __Gen_Hotfix_Delegate51(this.ShopItemBuyContent);
            }

            if (type == typeof(__Gen_Hotfix_Delegate52))
            {
                return new __Gen_Hotfix_Delegate52(SystemVoid);
            }

            if (type == typeof(__Gen_Hotfix_Delegate53))
            {
                return new __Gen_Hotfix_Delegate53(SystemVoid);
            }

            if (type == typeof(__Gen_Hotfix_Delegate54))
            {
                return new __Gen_Hotfix_Delegate54(this.FormationGodContent);
            }

            if (type == typeof(__Gen_Hotfix_Delegate55))
            {
                return new __Gen_Hotfix_Delegate55(this.RankingGameInfoContent);
            }

            if (type == typeof(__Gen_Hotfix_Delegate56))
            {
                return new __Gen_Hotfix_Delegate56(this.RankingGameShopContent);
            }

            if (type == typeof(__Gen_Hotfix_Delegate57))
            {
                return new __Gen_Hotfix_Delegate57(this.RankingGameReward);
            }

            if (type == typeof(__Gen_Hotfix_Delegate58))
            {
                return new __Gen_Hotfix_Delegate58(this.RankingGameHeroWeak);
            }

            if (type == typeof(__Gen_Hotfix_Delegate59))
            {
                return new __Gen_Hotfix_Delegate59(UnityEngineGameObject);
            }

            if (type == typeof(__Gen_Hotfix_Delegate60))
            {
                return new __Gen_Hotfix_Delegate60(SystemBoolean);
            }

            if (type == typeof(__Gen_Hotfix_Delegate61))
            {
                return new __Gen_Hotfix_Delegate61(SystemInt32);
            }

            if (type == typeof(__Gen_Hotfix_Delegate62))
            {
                // Delegates 61 to 64 bind SystemInt32 in four consecutive branches. A lookup for
                // Delegate64 is comparison 81 and passes the three same-target branches before it
                // without matching, because the test is on delegate type, not on target.
                return new __Gen_Hotfix_Delegate62(SystemInt32);
            }

            if (type == typeof(__Gen_Hotfix_Delegate63))
            {
                return new __Gen_Hotfix_Delegate63(SystemInt32);
            }

            if (type == typeof(__Gen_Hotfix_Delegate64))
            {
                return new __Gen_Hotfix_Delegate64(SystemInt32);
            }

            if (type == typeof(__Gen_Hotfix_Delegate65))
            {
                return new __Gen_Hotfix_Delegate65(SystemCollectionsGenericList_1DestinyGameTimeDurationSpan);
            }

            if (type == typeof(__Gen_Hotfix_Delegate66))
            {
                return new __Gen_Hotfix_Delegate66(SystemCollectionsGenericList_1DestinyGameHero);
            }

            if (type == typeof(__Gen_Hotfix_Delegate67))
            {
                return new __Gen_Hotfix_Delegate67(SystemCollectionsGenericList_1DestinyGameHeroSource);
            }

            if (type == typeof(__Gen_Hotfix_Delegate68))
            {
                return new __Gen_Hotfix_Delegate68(SystemCollectionsGenericList_1DestinyGameHeroSource);
            }

            if (type == typeof(__Gen_Hotfix_Delegate69))
            {
                return new __Gen_Hotfix_Delegate69(DestinyGameEquip);
            }

            if (type == typeof(__Gen_Hotfix_Delegate70))
            {
                return new __Gen_Hotfix_Delegate70(SystemInt32);
            }

            if (type == typeof(__Gen_Hotfix_Delegate71))
            {
                return new __Gen_Hotfix_Delegate71(SystemCollectionsGenericList_1DestinyGameHero);
            }

            if (type == typeof(__Gen_Hotfix_Delegate72))
            {
                return new __Gen_Hotfix_Delegate72(SystemCollectionsGenericList_1DestinyGameHero_UI);
            }

            if (type == typeof(__Gen_Hotfix_Delegate73))
            {
                // Delegates 72 and 73 share SystemCollectionsGenericList_1DestinyGameHero_UI.
                // Delegate74 binds SystemCollectionsGenericList_1DestinyGameAttributeValue, a
                // target name reused by Delegates 92, 93, 99, 291, 296 and 335 to 337.
                return new __Gen_Hotfix_Delegate73(SystemCollectionsGenericList_1DestinyGameHero_UI);
            }

            if (type == typeof(__Gen_Hotfix_Delegate74))
            {
                return new __Gen_Hotfix_Delegate74(SystemCollectionsGenericList_1DestinyGameAttributeValue);
            }

            if (type == typeof(__Gen_Hotfix_Delegate75))
            {
                return new __Gen_Hotfix_Delegate75(SystemCollectionsGenericList_1DestinyGameFoodItem_UI);
            }

            if (type == typeof(__Gen_Hotfix_Delegate76))
            {
                return new __Gen_Hotfix_Delegate76(SystemCollectionsGenericList_1DestinyGameFormationHero_UI);
            }

            if (type == typeof(__Gen_Hotfix_Delegate77))
            {
                return new __Gen_Hotfix_Delegate77(SystemString);
            }

            if (type == typeof(__Gen_Hotfix_Delegate78))
            {
                return new __Gen_Hotfix_Delegate78(SystemString);
            }

            if (type == typeof(__Gen_Hotfix_Delegate79))
            {
                return new __Gen_Hotfix_Delegate79(SystemBoolean);
            }

            if (type == typeof(__Gen_Hotfix_Delegate80))
            {
                return new __Gen_Hotfix_Delegate80(UnityEngineColor);
            }

            if (type == typeof(__Gen_Hotfix_Delegate81))
            {
                return new __Gen_Hotfix_Delegate81(DestinyGameHero);
            }

            if (type == typeof(__Gen_Hotfix_Delegate82))
            {
                return new __Gen_Hotfix_Delegate82(DestinyGameAttributeLabelData);
            }

            if (type == typeof(__Gen_Hotfix_Delegate83))
            {
                return new __Gen_Hotfix_Delegate83(DestinyGameAttributeData);
            }

            if (type == typeof(__Gen_Hotfix_Delegate84))
            {
                return new __Gen_Hotfix_Delegate84(DestinyGameAttributeType);
            }

            if (type == typeof(__Gen_Hotfix_Delegate85))
            {
                return new __Gen_Hotfix_Delegate85(SystemCollectionsGenericList_1DestinyGameAbility_UI);
            }

            if (type == typeof(__Gen_Hotfix_Delegate86))
            {
                return new __Gen_Hotfix_Delegate86(SystemCollectionsGenericList_1SystemInt32);
            }

            if (type == typeof(__Gen_Hotfix_Delegate87))
            {
                // Delegates 87 and 88 bind SystemDouble, the name the Func<double, double, double>
                // branch uses, as do Delegates 101, 328, 329 and 333. The doubles-only rule there
                // applies only to that Func, and these delegates resolve against their own
                // signatures.
                return new __Gen_Hotfix_Delegate87(SystemDouble);
            }

            if (type == typeof(__Gen_Hotfix_Delegate88))
            {
                return new __Gen_Hotfix_Delegate88(SystemDouble);
            }

            if (type == typeof(__Gen_Hotfix_Delegate89))
            {
                return new __Gen_Hotfix_Delegate89(SystemCollectionsGenericList_1DestinyGameAttributeData);
            }

            if (type == typeof(__Gen_Hotfix_Delegate90))
            {
                return new __Gen_Hotfix_Delegate90(DestinyGameItemSource);
            }

            if (type == typeof(__Gen_Hotfix_Delegate91))
            {
                return new __Gen_Hotfix_Delegate91(SystemCollectionsGenericList_1DestinyGameRefineAttributeValue);
            }

            if (type == typeof(__Gen_Hotfix_Delegate92))
            {
                return new __Gen_Hotfix_Delegate92(SystemCollectionsGenericList_1DestinyGameAttributeValue);
            }

            if (type == typeof(__Gen_Hotfix_Delegate93))
            {
                return new __Gen_Hotfix_Delegate93(SystemCollectionsGenericList_1DestinyGameAttributeValue);
            }

            if (type == typeof(__Gen_Hotfix_Delegate94))
            {
                return new __Gen_Hotfix_Delegate94(SystemCollectionsGenericList_1DestinyGameBagEquip_UI);
            }

            if (type == typeof(__Gen_Hotfix_Delegate95))
            {
                return new __Gen_Hotfix_Delegate95(SystemBoolean);
            }

            if (type == typeof(__Gen_Hotfix_Delegate96))
            {
                return new __Gen_Hotfix_Delegate96(DestinyGameMoJingSuitSource);
            }

            if (type == typeof(__Gen_Hotfix_Delegate97))
            {
                return new __Gen_Hotfix_Delegate97(SystemCollectionsGenericList_1DestinyGameMoJingSuit_UI);
            }

            if (type == typeof(__Gen_Hotfix_Delegate98))
            {
                return new __Gen_Hotfix_Delegate98(SystemCollectionsGenericList_1DestinyGameMoJingSuit);
            }

            if (type == typeof(__Gen_Hotfix_Delegate99))
            {
                return new __Gen_Hotfix_Delegate99(SystemCollectionsGenericList_1DestinyGameAttributeValue);
            }

            if (type == typeof(__Gen_Hotfix_Delegate100))
            {
                return new __Gen_Hotfix_Delegate100(SystemCollectionsGenericList_1DestinyGameAttributeLabelData);
            }

            if (type == typeof(__Gen_Hotfix_Delegate101))
            {
                return new __Gen_Hotfix_Delegate101(SystemDouble);
            }

            if (type == typeof(__Gen_Hotfix_Delegate102))
            {
                return new __Gen_Hotfix_Delegate102(SystemCollectionsGenericList_1DestinyGameMoJing_UI);
            }

            if (type == typeof(__Gen_Hotfix_Delegate103))
            {
                return new __Gen_Hotfix_Delegate103(SystemCollectionsGenericList_1DestinyGameMoJing_UI);
            }

            if (type == typeof(__Gen_Hotfix_Delegate104))
            {
                return new __Gen_Hotfix_Delegate104(SystemVoid);
            }

            if (type == typeof(__Gen_Hotfix_Delegate105))
            {
                return new __Gen_Hotfix_Delegate105(SystemCollectionsGenericList_1DestinyGameMoJingSuitData_UI);
            }

            if (type == typeof(__Gen_Hotfix_Delegate106))
            {
                // SystemCollectionsGenericList_1SystemCollectionsGenericList_1SystemInt32 is used
                // only here. SystemCollectionsGenericList_1SystemInt32 on the next branch also
                // serves Delegates 86 and 376. These are two separate names, not overloads of one
                // another.
                return new __Gen_Hotfix_Delegate106(SystemCollectionsGenericList_1SystemCollectionsGenericList_1SystemInt32);
            }

            if (type == typeof(__Gen_Hotfix_Delegate107))
            {
                return new __Gen_Hotfix_Delegate107(SystemCollectionsGenericList_1SystemInt32);
            }

            if (type == typeof(__Gen_Hotfix_Delegate108))
            {
                // This target name, used only for Delegate108, must be spelled exactly as
                // declared. A typo is a compile error, not a failed lookup.
                return new __Gen_Hotfix_Delegate108(SystemCollectionsGenericDictionary_2SystemInt32SystemCollectionsGenericList_1DestinyGameMoJing_UI);
            }

            if (type == typeof(__Gen_Hotfix_Delegate109))
            {
                return new __Gen_Hotfix_Delegate109(SystemCollectionsGenericList_1DestinyGameAbilityBook_UI);
            }

            if (type == typeof(__Gen_Hotfix_Delegate110))
            {
                return new __Gen_Hotfix_Delegate110(SystemBoolean);
            }

            if (type == typeof(__Gen_Hotfix_Delegate111))
            {
                return new __Gen_Hotfix_Delegate111(DestinyGameFashion);
            }

            if (type == typeof(__Gen_Hotfix_Delegate112))
            {
                return new __Gen_Hotfix_Delegate112(SystemBoolean);
            }

            if (type == typeof(__Gen_Hotfix_Delegate113))
            {
                return new __Gen_Hotfix_Delegate113(DestinyGameFashionSource);
            }

            if (type == typeof(__Gen_Hotfix_Delegate114))
            {
                return new __Gen_Hotfix_Delegate114(DestinyGameFormationHero_UI);
            }

            if (type == typeof(__Gen_Hotfix_Delegate115))
            {
                // this.Rarity is bound here for Delegate115 and again for Delegate292, so both
                // delegate types call into Rarity overloads of this bridge. Altering one Rarity
                // overload can affect either branch that resolves to it.
                return new __Gen_Hotfix_Delegate115(this.Rarity);
            }

            if (type == typeof(__Gen_Hotfix_Delegate116))
            {
                return new __Gen_Hotfix_Delegate116(DestinyGameMoJing_UI);
            }

            if (type == typeof(__Gen_Hotfix_Delegate117))
            {
                return new __Gen_Hotfix_Delegate117(DestinyGameMoJingType);
            }

            if (type == typeof(__Gen_Hotfix_Delegate118))
            {
                return new __Gen_Hotfix_Delegate118(DestinyGameChatMessage);
            }

            if (type == typeof(__Gen_Hotfix_Delegate119))
            {
                return new __Gen_Hotfix_Delegate119(SystemString);
            }

            if (type == typeof(__Gen_Hotfix_Delegate120))
            {
                return new __Gen_Hotfix_Delegate120(UnityEngineGameObject);
            }

            if (type == typeof(__Gen_Hotfix_Delegate121))
            {
                return new __Gen_Hotfix_Delegate121(SystemVoid);
            }

            if (type == typeof(__Gen_Hotfix_Delegate122))
            {
                return new __Gen_Hotfix_Delegate122(SystemCollectionsIEnumerator);
            }

            if (type == typeof(__Gen_Hotfix_Delegate123))
            {
                return new __Gen_Hotfix_Delegate123(SystemCollectionsIEnumerator);
            }

            if (type == typeof(__Gen_Hotfix_Delegate124))
            {
                // MapUnit, MapMark and GuildPointItem follow as this-qualified targets. MapMark
                // and GuildPointItem recur for Delegates 145 and 146, twenty branches later.
                return new __Gen_Hotfix_Delegate124(this.MapUnit);
            }

            if (type == typeof(__Gen_Hotfix_Delegate125))
            {
                return new __Gen_Hotfix_Delegate125(this.MapMark);
            }

            if (type == typeof(__Gen_Hotfix_Delegate126))
            {
                return new __Gen_Hotfix_Delegate126(this.GuildPointItem);
            }

            if (type == typeof(__Gen_Hotfix_Delegate127))
            {
                return new __Gen_Hotfix_Delegate127(SystemVoid);
            }

            if (type == typeof(__Gen_Hotfix_Delegate128))
            {
                return new __Gen_Hotfix_Delegate128(SystemVoid);
            }

            if (type == typeof(__Gen_Hotfix_Delegate129))
            {
                // SystemCollectionsGenericDictionary_2SystemInt32SystemInt32 is bound here for
                // Delegate129 and again for Delegate342.
                return new __Gen_Hotfix_Delegate129(SystemCollectionsGenericDictionary_2SystemInt32SystemInt32);
            }

            if (type == typeof(__Gen_Hotfix_Delegate130))
            {
                return new __Gen_Hotfix_Delegate130(SystemCollectionsIEnumerator);
            }

            if (type == typeof(__Gen_Hotfix_Delegate131))
            {
                return new __Gen_Hotfix_Delegate131(UnityEngineTransform);
            }

            if (type == typeof(__Gen_Hotfix_Delegate132))
            {
                return new __Gen_Hotfix_Delegate132(SystemCollectionsGenericList_1MapNPC);
            }

            if (type == typeof(__Gen_Hotfix_Delegate133))
            {
                return new __Gen_Hotfix_Delegate133(SystemVoid);
            }

            if (type == typeof(__Gen_Hotfix_Delegate134))
            {
                // Delegates 133 to 136 bind SystemVoid back to back, and Delegates 151 to 155 do
                // the same further down. Each branch still builds a delegate of its own type, and
                // that type is the only thing separating them.
                return new __Gen_Hotfix_Delegate134(SystemVoid);
            }

            if (type == typeof(__Gen_Hotfix_Delegate135))
            {
                return new __Gen_Hotfix_Delegate135(SystemVoid);
            }

            if (type == typeof(__Gen_Hotfix_Delegate136))
            {
                return new __Gen_Hotfix_Delegate136(SystemVoid);
            }

            if (type == typeof(__Gen_Hotfix_Delegate137))
            {
                return new __Gen_Hotfix_Delegate137(SystemCollectionsGenericList_1DestinyGameAreaNPCDrama);
            }

            if (type == typeof(__Gen_Hotfix_Delegate138))
            {
                return new __Gen_Hotfix_Delegate138(this.MapBubble);
            }

            if (type == typeof(__Gen_Hotfix_Delegate139))
            {
                return new __Gen_Hotfix_Delegate139(SystemCollectionsIEnumerator);
            }

            if (type == typeof(__Gen_Hotfix_Delegate140))
            {
                return new __Gen_Hotfix_Delegate140(SystemCollectionsIEnumerator);
            }

            if (type == typeof(__Gen_Hotfix_Delegate141))
            {
                return new __Gen_Hotfix_Delegate141(SystemCollectionsGenericList_1MapPositionTag);
            }

            if (type == typeof(__Gen_Hotfix_Delegate142))
            {
                return new __Gen_Hotfix_Delegate142(this.MapInputPosition);
            }

            if (type == typeof(__Gen_Hotfix_Delegate143))
            {
                // SystemString_1_ is a name distinct from SystemString, which Delegate144 on the
                // next branch binds. Overloads of one never satisfy a branch that names the other.
                return new __Gen_Hotfix_Delegate143(SystemString_1_);
            }

            if (type == typeof(__Gen_Hotfix_Delegate144))
            {
                return new __Gen_Hotfix_Delegate144(SystemString);
            }

            if (type == typeof(__Gen_Hotfix_Delegate145))
            {
                // Delegate145 is comparison 162 and reuses the MapMark method group first bound
                // for Delegate125 at comparison 142.
                return new __Gen_Hotfix_Delegate145(this.MapMark);
            }

            if (type == typeof(__Gen_Hotfix_Delegate146))
            {
                return new __Gen_Hotfix_Delegate146(this.GuildPointItem);
            }

            if (type == typeof(__Gen_Hotfix_Delegate147))
            {
                return new __Gen_Hotfix_Delegate147(DestinyGameNPCSource);
            }

            if (type == typeof(__Gen_Hotfix_Delegate148))
            {
                // Delegates 148 and 149 bind SystemCollectionsGenericList_1WindowBase and
                // SystemCollectionsGenericDictionary_2WindowTypeWindowBase. Both names differ from
                // this.WindowBase, which Delegates 156 and 157 share.
                return new __Gen_Hotfix_Delegate148(SystemCollectionsGenericList_1WindowBase);
            }

            if (type == typeof(__Gen_Hotfix_Delegate149))
            {
                return new __Gen_Hotfix_Delegate149(SystemCollectionsGenericDictionary_2WindowTypeWindowBase);
            }

            if (type == typeof(__Gen_Hotfix_Delegate150))
            {
                return new __Gen_Hotfix_Delegate150(SystemBoolean);
            }

            if (type == typeof(__Gen_Hotfix_Delegate151))
            {
                return new __Gen_Hotfix_Delegate151(SystemVoid);
            }

            if (type == typeof(__Gen_Hotfix_Delegate152))
            {
                return new __Gen_Hotfix_Delegate152(SystemVoid);
            }

            if (type == typeof(__Gen_Hotfix_Delegate153))
            {
                return new __Gen_Hotfix_Delegate153(SystemVoid);
            }

            if (type == typeof(__Gen_Hotfix_Delegate154))
            {
                return new __Gen_Hotfix_Delegate154(SystemVoid);
            }

            if (type == typeof(__Gen_Hotfix_Delegate155))
            {
                return new __Gen_Hotfix_Delegate155(SystemVoid);
            }

            if (type == typeof(__Gen_Hotfix_Delegate156))
            {
                // Delegates 156 and 157 sit next to each other and both bind this.WindowBase. A
                // lookup for Delegate157 still makes the failed comparison against Delegate156
                // first, 174 comparisons in all.
                return new __Gen_Hotfix_Delegate156(this.WindowBase);
            }

            if (type == typeof(__Gen_Hotfix_Delegate157))
            {
                return new __Gen_Hotfix_Delegate157(this.WindowBase);
            }

            if (type == typeof(__Gen_Hotfix_Delegate158))
            {
                return new __Gen_Hotfix_Delegate158(SystemBoolean);
            }

            if (type == typeof(__Gen_Hotfix_Delegate159))
            {
                return new __Gen_Hotfix_Delegate159(SystemVoid);
            }

            if (type == typeof(__Gen_Hotfix_Delegate160))
            {
                return new __Gen_Hotfix_Delegate160(SystemString);
            }

            if (type == typeof(__Gen_Hotfix_Delegate161))
            {
                // NGUIRoot starts a run of this-qualified targets through Delegate170. The run is
                // broken only by Delegates 165 and 166, which bind UnityEngineTransform and
                // UnityEngineGameObject.
                return new __Gen_Hotfix_Delegate161(this.NGUIRoot);
            }

            if (type == typeof(__Gen_Hotfix_Delegate162))
            {
                return new __Gen_Hotfix_Delegate162(this.GamerInfoContent);
            }

            if (type == typeof(__Gen_Hotfix_Delegate163))
            {
                return new __Gen_Hotfix_Delegate163(this.SystemButtonContent);
            }

            if (type == typeof(__Gen_Hotfix_Delegate164))
            {
                return new __Gen_Hotfix_Delegate164(this.GamerChatContent);
            }

            if (type == typeof(__Gen_Hotfix_Delegate165))
            {
                return new __Gen_Hotfix_Delegate165(UnityEngineTransform);
            }

            if (type == typeof(__Gen_Hotfix_Delegate166))
            {
                return new __Gen_Hotfix_Delegate166(UnityEngineGameObject);
            }

            if (type == typeof(__Gen_Hotfix_Delegate167))
            {
                return new __Gen_Hotfix_Delegate167(this.WindowRoot);
            }

            if (type == typeof(__Gen_Hotfix_Delegate168))
            {
                return new __Gen_Hotfix_Delegate168(this.FightBeginPrompt);
            }

            if (type == typeof(__Gen_Hotfix_Delegate169))
            {
                return new __Gen_Hotfix_Delegate169(this.LoadingPanel);
            }

            if (type == typeof(__Gen_Hotfix_Delegate170))
            {
                return new __Gen_Hotfix_Delegate170(this.FixedMessage);
            }

            if (type == typeof(__Gen_Hotfix_Delegate171))
            {
                return new __Gen_Hotfix_Delegate171(SystemBoolean);
            }

            if (type == typeof(__Gen_Hotfix_Delegate172))
            {
                return new __Gen_Hotfix_Delegate172(SystemBoolean);
            }

            if (type == typeof(__Gen_Hotfix_Delegate173))
            {
                // SystemCollectionsGenericList_1FixedMessage is not an overload of
                // this.FixedMessage, bound three branches earlier. The differing names keep the
                // two bindings apart.
                return new __Gen_Hotfix_Delegate173(SystemCollectionsGenericList_1FixedMessage);
            }

            if (type == typeof(__Gen_Hotfix_Delegate174))
            {
                return new __Gen_Hotfix_Delegate174(this.ScrollMessage);
            }

            if (type == typeof(__Gen_Hotfix_Delegate175))
            {
                return new __Gen_Hotfix_Delegate175(SystemVoid);
            }

            if (type == typeof(__Gen_Hotfix_Delegate176))
            {
                return new __Gen_Hotfix_Delegate176(SystemVoid);
            }

            if (type == typeof(__Gen_Hotfix_Delegate177))
            {
                // From Delegate177 to Delegate192, every branch binds a this-qualified method
                // except Delegate191, which binds SystemAction_1TowerRoomType, the only use of
                // that name here.
                return new __Gen_Hotfix_Delegate177(this.BuyGoldContent);
            }

            if (type == typeof(__Gen_Hotfix_Delegate178))
            {
                return new __Gen_Hotfix_Delegate178(this.BuyEnergyContent);
            }

            if (type == typeof(__Gen_Hotfix_Delegate179))
            {
                return new __Gen_Hotfix_Delegate179(this.DescContent);
            }

            if (type == typeof(__Gen_Hotfix_Delegate180))
            {
                return new __Gen_Hotfix_Delegate180(this.GuildDonateContent);
            }

            if (type == typeof(__Gen_Hotfix_Delegate181))
            {
                return new __Gen_Hotfix_Delegate181(this.SocialGamerDetailContent);
            }

            if (type == typeof(__Gen_Hotfix_Delegate182))
            {
                return new __Gen_Hotfix_Delegate182(this.OtherHeroEquipDetailContent);
            }

            if (type == typeof(__Gen_Hotfix_Delegate183))
            {
                return new __Gen_Hotfix_Delegate183(this.OtherPlayerContent);
            }

            if (type == typeof(__Gen_Hotfix_Delegate184))
            {
                return new __Gen_Hotfix_Delegate184(this.MaterialFromListContent);
            }

            if (type == typeof(__Gen_Hotfix_Delegate185))
            {
                return new __Gen_Hotfix_Delegate185(this.EquipFromListContent);
            }

            if (type == typeof(__Gen_Hotfix_Delegate186))
            {
                return new __Gen_Hotfix_Delegate186(this.SystemOpenContent);
            }

            if (type == typeof(__Gen_Hotfix_Delegate187))
            {
                return new __Gen_Hotfix_Delegate187(this.CopyDetailContent);
            }

            if (type == typeof(__Gen_Hotfix_Delegate188))
            {
                return new __Gen_Hotfix_Delegate188(this.RechargeContent);
            }

            if (type == typeof(__Gen_Hotfix_Delegate189))
            {
                return new __Gen_Hotfix_Delegate189(this.Chat);
            }

            if (type == typeof(__Gen_Hotfix_Delegate190))
            {
                return new __Gen_Hotfix_Delegate190(this.TowerController);
            }

            if (type == typeof(__Gen_Hotfix_Delegate191))
            {
                return new __Gen_Hotfix_Delegate191(SystemAction_1TowerRoomType);
            }

            if (type == typeof(__Gen_Hotfix_Delegate192))
            {
                return new __Gen_Hotfix_Delegate192(this.BuildUIBase);
            }

            if (type == typeof(__Gen_Hotfix_Delegate193))
            {
                return new __Gen_Hotfix_Delegate193(SystemVoid);
            }

            if (type == typeof(__Gen_Hotfix_Delegate194))
            {
                return new __Gen_Hotfix_Delegate194(SystemBoolean);
            }

            if (type == typeof(__Gen_Hotfix_Delegate195))
            {
                return new __Gen_Hotfix_Delegate195(UnityEngineVector3);
            }

            if (type == typeof(__Gen_Hotfix_Delegate196))
            {
                // Delegates 196 through 237 all bind this-qualified methods. Each of these
                // forty-two lookups returns a delegate whose Target is this bridge.
                return new __Gen_Hotfix_Delegate196(this.MijingPickCardOutContent);
            }

            if (type == typeof(__Gen_Hotfix_Delegate197))
            {
                return new __Gen_Hotfix_Delegate197(this.GainNewWikiColletionContent);
            }

            if (type == typeof(__Gen_Hotfix_Delegate198))
            {
                return new __Gen_Hotfix_Delegate198(this.GuildPointAccountContent);
            }

            if (type == typeof(__Gen_Hotfix_Delegate199))
            {
                return new __Gen_Hotfix_Delegate199(this.GamerUpContent);
            }

            if (type == typeof(__Gen_Hotfix_Delegate200))
            {
                // Delegate200 matches at comparison 217, after the sixteen named types and
                // Delegates 0 to 199 have all failed.
                return new __Gen_Hotfix_Delegate200(this.GainReward);
            }

            if (type == typeof(__Gen_Hotfix_Delegate201))
            {
                return new __Gen_Hotfix_Delegate201(this.FightingUp);
            }

            if (type == typeof(__Gen_Hotfix_Delegate202))
            {
                return new __Gen_Hotfix_Delegate202(this.GainHeroContent);
            }

            if (type == typeof(__Gen_Hotfix_Delegate203))
            {
                return new __Gen_Hotfix_Delegate203(this.GainFashionContent);
            }

            if (type == typeof(__Gen_Hotfix_Delegate204))
            {
                return new __Gen_Hotfix_Delegate204(this.GainMealContent);
            }

            if (type == typeof(__Gen_Hotfix_Delegate205))
            {
                return new __Gen_Hotfix_Delegate205(this.GainNewGodContent);
            }

            if (type == typeof(__Gen_Hotfix_Delegate206))
            {
                return new __Gen_Hotfix_Delegate206(this.GainNewGodSkillContent);
            }

            if (type == typeof(__Gen_Hotfix_Delegate207))
            {
                return new __Gen_Hotfix_Delegate207(this.DungeonOpenContent);
            }

            if (type == typeof(__Gen_Hotfix_Delegate208))
            {
                return new __Gen_Hotfix_Delegate208(this.PrestigeUpgrade);
            }

            if (type == typeof(__Gen_Hotfix_Delegate209))
            {
                return new __Gen_Hotfix_Delegate209(this.QuestCompleteContent);
            }

            if (type == typeof(__Gen_Hotfix_Delegate210))
            {
                return new __Gen_Hotfix_Delegate210(this.HeroStarUpContent);
            }

            if (type == typeof(__Gen_Hotfix_Delegate211))
            {
                return new __Gen_Hotfix_Delegate211(this.HeroAttStrengthUpContent);
            }

            if (type == typeof(__Gen_Hotfix_Delegate212))
            {
                return new __Gen_Hotfix_Delegate212(this.HeroRoleUpContent);
            }

            if (type == typeof(__Gen_Hotfix_Delegate213))
            {
                return new __Gen_Hotfix_Delegate213(this.HeroAdvancedContent);
            }

            if (type == typeof(__Gen_Hotfix_Delegate214))
            {
                return new __Gen_Hotfix_Delegate214(this.SmithyRufundPanel);
            }

            if (type == typeof(__Gen_Hotfix_Delegate215))
            {
                return new __Gen_Hotfix_Delegate215(this.GainGrooveContent);
            }

            if (type == typeof(__Gen_Hotfix_Delegate216))
            {
                return new __Gen_Hotfix_Delegate216(this.ArenaHistoryRankContent);
            }

            if (type == typeof(__Gen_Hotfix_Delegate217))
            {
                return new __Gen_Hotfix_Delegate217(this.DigGainRewardContent);
            }

            if (type == typeof(__Gen_Hotfix_Delegate218))
            {
                // this.GainRewardList and this.GainReward, bound for Delegate200 above, are
                // separate names, so their overloads resolve independently.
                return new __Gen_Hotfix_Delegate218(this.GainRewardList);
            }

            if (type == typeof(__Gen_Hotfix_Delegate219))
            {
                return new __Gen_Hotfix_Delegate219(this.GainNewFetterContent);
            }

            if (type == typeof(__Gen_Hotfix_Delegate220))
            {
                return new __Gen_Hotfix_Delegate220(this.QuestClearContent);
            }

            if (type == typeof(__Gen_Hotfix_Delegate221))
            {
                return new __Gen_Hotfix_Delegate221(this.HeroUpgradePrompt);
            }

            if (type == typeof(__Gen_Hotfix_Delegate222))
            {
                return new __Gen_Hotfix_Delegate222(this.LearnNewTechnologyContent);
            }

            if (type == typeof(__Gen_Hotfix_Delegate223))
            {
                return new __Gen_Hotfix_Delegate223(this.BindMobileOKContent);
            }

            if (type == typeof(__Gen_Hotfix_Delegate224))
            {
                return new __Gen_Hotfix_Delegate224(this.GainExtraHeroContent);
            }

            if (type == typeof(__Gen_Hotfix_Delegate225))
            {
                return new __Gen_Hotfix_Delegate225(this.LevelInvestmentOKContent);
            }

            if (type == typeof(__Gen_Hotfix_Delegate226))
            {
                return new __Gen_Hotfix_Delegate226(this.SpecialShopBuyOkContent);
            }

            if (type == typeof(__Gen_Hotfix_Delegate227))
            {
                return new __Gen_Hotfix_Delegate227(this.WorldQuestCompleteContent);
            }

            if (type == typeof(__Gen_Hotfix_Delegate228))
            {
                return new __Gen_Hotfix_Delegate228(this.GainNewBuffContent);
            }

            if (type == typeof(__Gen_Hotfix_Delegate229))
            {
                return new __Gen_Hotfix_Delegate229(this.GetOnlineRewardContent);
            }

            if (type == typeof(__Gen_Hotfix_Delegate230))
            {
                return new __Gen_Hotfix_Delegate230(this.VoidTestFailedContent);
            }

            if (type == typeof(__Gen_Hotfix_Delegate231))
            {
                return new __Gen_Hotfix_Delegate231(this.VoidTestExcellentContent);
            }

            if (type == typeof(__Gen_Hotfix_Delegate232))
            {
                return new __Gen_Hotfix_Delegate232(this.EffectMessageContent);
            }

            if (type == typeof(__Gen_Hotfix_Delegate233))
            {
                return new __Gen_Hotfix_Delegate233(this.WantedRewardContent);
            }

            if (type == typeof(__Gen_Hotfix_Delegate234))
            {
                return new __Gen_Hotfix_Delegate234(this.VoidTestFirstRewardContent);
            }

            if (type == typeof(__Gen_Hotfix_Delegate235))
            {
                return new __Gen_Hotfix_Delegate235(this.DepositGainContent);
            }

            if (type == typeof(__Gen_Hotfix_Delegate236))
            {
                return new __Gen_Hotfix_Delegate236(this.EquipPaybackPanel);
            }

            if (type == typeof(__Gen_Hotfix_Delegate237))
            {
                return new __Gen_Hotfix_Delegate237(this.SweepConfirm);
            }

            if (type == typeof(__Gen_Hotfix_Delegate238))
            {
                // Delegate238 returns to a target without the this prefix, DestinyGameHero, which
                // Delegates 81, 284, 286 and 303 also bind.
                return new __Gen_Hotfix_Delegate238(DestinyGameHero);
            }

            if (type == typeof(__Gen_Hotfix_Delegate239))
            {
                // this.EffectAnimatorType binds an instance method, like the run above, even
                // though the branches on either side of it do not.
                return new __Gen_Hotfix_Delegate239(this.EffectAnimatorType);
            }

            if (type == typeof(__Gen_Hotfix_Delegate240))
            {
                return new __Gen_Hotfix_Delegate240(SystemVoid);
            }

            if (type == typeof(__Gen_Hotfix_Delegate241))
            {
                return new __Gen_Hotfix_Delegate241(SystemVoid);
            }

            if (type == typeof(__Gen_Hotfix_Delegate242))
            {
                return new __Gen_Hotfix_Delegate242(SystemVoid);
            }

            if (type == typeof(__Gen_Hotfix_Delegate243))
            {
                return new __Gen_Hotfix_Delegate243(SystemBoolean);
            }

            if (type == typeof(__Gen_Hotfix_Delegate244))
            {
                return new __Gen_Hotfix_Delegate244(SystemVoid);
            }

            if (type == typeof(__Gen_Hotfix_Delegate245))
            {
                return new __Gen_Hotfix_Delegate245(SystemVoid);
            }

            if (type == typeof(__Gen_Hotfix_Delegate246))
            {
                return new __Gen_Hotfix_Delegate246(DestinyGameLoadingTipSource);
            }

            if (type == typeof(__Gen_Hotfix_Delegate247))
            {
                return new __Gen_Hotfix_Delegate247(DestinyGameLoadingTipSource);
            }

            if (type == typeof(__Gen_Hotfix_Delegate248))
            {
                return new __Gen_Hotfix_Delegate248(this.LoadingRoot);
            }

            if (type == typeof(__Gen_Hotfix_Delegate249))
            {
                return new __Gen_Hotfix_Delegate249(this.BubbleManager);
            }

            if (type == typeof(__Gen_Hotfix_Delegate250))
            {
                return new __Gen_Hotfix_Delegate250(SystemVoid);
            }

            if (type == typeof(__Gen_Hotfix_Delegate251))
            {
                return new __Gen_Hotfix_Delegate251(SystemBoolean);
            }

            if (type == typeof(__Gen_Hotfix_Delegate252))
            {
                return new __Gen_Hotfix_Delegate252(SystemVoid);
            }

            if (type == typeof(__Gen_Hotfix_Delegate253))
            {
                // TowerBubbleItem and RoomBubbleItem on the next branch are the last
                // this-qualified targets until Rarity at Delegate292.
                return new __Gen_Hotfix_Delegate253(this.TowerBubbleItem);
            }

            if (type == typeof(__Gen_Hotfix_Delegate254))
            {
                return new __Gen_Hotfix_Delegate254(this.RoomBubbleItem);
            }

            if (type == typeof(__Gen_Hotfix_Delegate255))
            {
                return new __Gen_Hotfix_Delegate255(SystemString);
            }

            if (type == typeof(__Gen_Hotfix_Delegate256))
            {
                return new __Gen_Hotfix_Delegate256(SystemVoid);
            }

            if (type == typeof(__Gen_Hotfix_Delegate257))
            {
                return new __Gen_Hotfix_Delegate257(SystemBoolean);
            }

            if (type == typeof(__Gen_Hotfix_Delegate258))
            {
                return new __Gen_Hotfix_Delegate258(SystemInt32);
            }

            if (type == typeof(__Gen_Hotfix_Delegate259))
            {
                // From Delegate259 to Delegate280, SystemString is the target of most branches.
                // The rest bind SystemVoid, UnityEngineColor and UnityEngineVector2, and each
                // resolves by its own signature.
                return new __Gen_Hotfix_Delegate259(SystemString);
            }

            if (type == typeof(__Gen_Hotfix_Delegate260))
            {
                return new __Gen_Hotfix_Delegate260(SystemString);
            }

            if (type == typeof(__Gen_Hotfix_Delegate261))
            {
                return new __Gen_Hotfix_Delegate261(UnityEngineColor);
            }

            if (type == typeof(__Gen_Hotfix_Delegate262))
            {
                return new __Gen_Hotfix_Delegate262(SystemString);
            }

            if (type == typeof(__Gen_Hotfix_Delegate263))
            {
                return new __Gen_Hotfix_Delegate263(SystemString);
            }

            if (type == typeof(__Gen_Hotfix_Delegate264))
            {
                return new __Gen_Hotfix_Delegate264(SystemString);
            }

            if (type == typeof(__Gen_Hotfix_Delegate265))
            {
                return new __Gen_Hotfix_Delegate265(SystemVoid);
            }

            if (type == typeof(__Gen_Hotfix_Delegate266))
            {
                return new __Gen_Hotfix_Delegate266(SystemString);
            }

            if (type == typeof(__Gen_Hotfix_Delegate267))
            {
                return new __Gen_Hotfix_Delegate267(SystemString);
            }

            if (type == typeof(__Gen_Hotfix_Delegate268))
            {
                return new __Gen_Hotfix_Delegate268(SystemString);
            }

            if (type == typeof(__Gen_Hotfix_Delegate269))
            {
                return new __Gen_Hotfix_Delegate269(SystemString);
            }

            if (type == typeof(__Gen_Hotfix_Delegate270))
            {
                return new __Gen_Hotfix_Delegate270(SystemString);
            }

            if (type == typeof(__Gen_Hotfix_Delegate271))
            {
                return new __Gen_Hotfix_Delegate271(SystemString);
            }

            if (type == typeof(__Gen_Hotfix_Delegate272))
            {
                // UnityEngineVector2 is bound only here, for Delegate272.
                return new __Gen_Hotfix_Delegate272(UnityEngineVector2);
            }

            if (type == typeof(__Gen_Hotfix_Delegate273))
            {
                return new __Gen_Hotfix_Delegate273(SystemVoid);
            }

            if (type == typeof(__Gen_Hotfix_Delegate274))
            {
                return new __Gen_Hotfix_Delegate274(UnityEngineColor);
            }

            if (type == typeof(__Gen_Hotfix_Delegate275))
            {
                return new __Gen_Hotfix_Delegate275(SystemString);
            }

            if (type == typeof(__Gen_Hotfix_Delegate276))
            {
                return new __Gen_Hotfix_Delegate276(UnityEngineColor);
            }

            if (type == typeof(__Gen_Hotfix_Delegate277))
            {
                return new __Gen_Hotfix_Delegate277(SystemVoid);
            }

            if (type == typeof(__Gen_Hotfix_Delegate278))
            {
                return new __Gen_Hotfix_Delegate278(SystemString);
            }

            if (type == typeof(__Gen_Hotfix_Delegate279))
            {
                return new __Gen_Hotfix_Delegate279(SystemString);
            }

            if (type == typeof(__Gen_Hotfix_Delegate280))
            {
                return new __Gen_Hotfix_Delegate280(SystemString);
            }

            if (type == typeof(__Gen_Hotfix_Delegate281))
            {
                // SystemChar is the target of Delegate281 alone, and no other branch here names
                // it.
                return new __Gen_Hotfix_Delegate281(SystemChar);
            }

            if (type == typeof(__Gen_Hotfix_Delegate282))
            {
                return new __Gen_Hotfix_Delegate282(SystemBoolean);
            }

            if (type == typeof(__Gen_Hotfix_Delegate283))
            {
                return new __Gen_Hotfix_Delegate283(SystemVoid);
            }

            if (type == typeof(__Gen_Hotfix_Delegate284))
            {
                return new __Gen_Hotfix_Delegate284(DestinyGameHero);
            }

            if (type == typeof(__Gen_Hotfix_Delegate285))
            {
                return new __Gen_Hotfix_Delegate285(SystemCollectionsGenericList_1DestinyGameHero);
            }

            if (type == typeof(__Gen_Hotfix_Delegate286))
            {
                return new __Gen_Hotfix_Delegate286(DestinyGameHero);
            }

            if (type == typeof(__Gen_Hotfix_Delegate287))
            {
                return new __Gen_Hotfix_Delegate287(DestinyGameAbility);
            }

            if (type == typeof(__Gen_Hotfix_Delegate288))
            {
                return new __Gen_Hotfix_Delegate288(DestinyGameRoleAbility);
            }

            if (type == typeof(__Gen_Hotfix_Delegate289))
            {
                return new __Gen_Hotfix_Delegate289(SystemInt32);
            }

            if (type == typeof(__Gen_Hotfix_Delegate290))
            {
                return new __Gen_Hotfix_Delegate290(SystemInt32);
            }

            if (type == typeof(__Gen_Hotfix_Delegate291))
            {
                return new __Gen_Hotfix_Delegate291(SystemCollectionsGenericList_1DestinyGameAttributeValue);
            }

            if (type == typeof(__Gen_Hotfix_Delegate292))
            {
                // This is the second binding of this.Rarity, after Delegate115. The explicit this
                // means both delegates carry this bridge as their Target.
                return new __Gen_Hotfix_Delegate292(this.Rarity);
            }

            if (type == typeof(__Gen_Hotfix_Delegate293))
            {
                return new __Gen_Hotfix_Delegate293(SystemCollectionsGenericList_1SystemString);
            }

            if (type == typeof(__Gen_Hotfix_Delegate294))
            {
                return new __Gen_Hotfix_Delegate294(SystemCollectionsGenericList_1DestinyGameMaterialItem);
            }

            if (type == typeof(__Gen_Hotfix_Delegate295))
            {
                return new __Gen_Hotfix_Delegate295(SystemCollectionsGenericList_1DestinyGameRolePlusLabel_UI);
            }

            if (type == typeof(__Gen_Hotfix_Delegate296))
            {
                return new __Gen_Hotfix_Delegate296(SystemCollectionsGenericList_1DestinyGameAttributeValue);
            }

            if (type == typeof(__Gen_Hotfix_Delegate297))
            {
                return new __Gen_Hotfix_Delegate297(DestinyGameAttributeType);
            }

            if (type == typeof(__Gen_Hotfix_Delegate298))
            {
                // SystemCollectionsGenericList_1DestinyGameGameValue serves Delegates 298, 322,
                // 327, 331 and 375. DestinyGameGameValue without the list prefix serves Delegates
                // 321, 326 and 332. They are different names and never stand in for each other.
                return new __Gen_Hotfix_Delegate298(SystemCollectionsGenericList_1DestinyGameGameValue);
            }

            if (type == typeof(__Gen_Hotfix_Delegate299))
            {
                return new __Gen_Hotfix_Delegate299(SystemCollectionsGenericList_1DestinyGameItem);
            }

            if (type == typeof(__Gen_Hotfix_Delegate300))
            {
                return new __Gen_Hotfix_Delegate300(SystemInt32);
            }

            if (type == typeof(__Gen_Hotfix_Delegate301))
            {
                return new __Gen_Hotfix_Delegate301(DestinyGameHeroEquipPosition);
            }

            if (type == typeof(__Gen_Hotfix_Delegate302))
            {
                return new __Gen_Hotfix_Delegate302(DestinyGamePositionUpgradeData);
            }

            if (type == typeof(__Gen_Hotfix_Delegate303))
            {
                return new __Gen_Hotfix_Delegate303(DestinyGameHero);
            }

            if (type == typeof(__Gen_Hotfix_Delegate304))
            {
                return new __Gen_Hotfix_Delegate304(DestinyGameRoleUpgradeData);
            }

            if (type == typeof(__Gen_Hotfix_Delegate305))
            {
                return new __Gen_Hotfix_Delegate305(SystemCollectionsGenericList_1DestinyGameItem);
            }

            if (type == typeof(__Gen_Hotfix_Delegate306))
            {
                // Delegates 306 to 310 bind DestinyGameMoJing in five consecutive branches. A
                // lookup for Delegate310 still makes four failed comparisons against Delegates 306
                // to 309 first, 327 comparisons in total.
                return new __Gen_Hotfix_Delegate306(DestinyGameMoJing);
            }

            if (type == typeof(__Gen_Hotfix_Delegate307))
            {
                return new __Gen_Hotfix_Delegate307(DestinyGameMoJing);
            }

            if (type == typeof(__Gen_Hotfix_Delegate308))
            {
                return new __Gen_Hotfix_Delegate308(DestinyGameMoJing);
            }

            if (type == typeof(__Gen_Hotfix_Delegate309))
            {
                return new __Gen_Hotfix_Delegate309(DestinyGameMoJing);
            }

            if (type == typeof(__Gen_Hotfix_Delegate310))
            {
                return new __Gen_Hotfix_Delegate310(DestinyGameMoJing);
            }

            if (type == typeof(__Gen_Hotfix_Delegate311))
            {
                return new __Gen_Hotfix_Delegate311(SystemCollectionsGenericList_1DestinyGameMoJing);
            }

            if (type == typeof(__Gen_Hotfix_Delegate312))
            {
                return new __Gen_Hotfix_Delegate312(SystemCollectionsGenericList_1DestinyGameMoJingSuit);
            }

            if (type == typeof(__Gen_Hotfix_Delegate313))
            {
                return new __Gen_Hotfix_Delegate313(DestinyGameMoJingConfigType);
            }

            if (type == typeof(__Gen_Hotfix_Delegate314))
            {
                return new __Gen_Hotfix_Delegate314(SystemCollectionsGenericList_1DestinyGameMoJing_UI);
            }

            if (type == typeof(__Gen_Hotfix_Delegate315))
            {
                return new __Gen_Hotfix_Delegate315(SystemCollectionsGenericList_1DestinyGameHero);
            }

            if (type == typeof(__Gen_Hotfix_Delegate316))
            {
                return new __Gen_Hotfix_Delegate316(DestinyGameAttributeValue);
            }

            if (type == typeof(__Gen_Hotfix_Delegate317))
            {
                return new __Gen_Hotfix_Delegate317(DestinyGameItem);
            }

            if (type == typeof(__Gen_Hotfix_Delegate318))
            {
                return new __Gen_Hotfix_Delegate318(DestinyGameGamerSimpleDisplay);
            }

            if (type == typeof(__Gen_Hotfix_Delegate319))
            {
                return new __Gen_Hotfix_Delegate319(SystemString);
            }

            if (type == typeof(__Gen_Hotfix_Delegate320))
            {
                // SystemDateTime is bound here for Delegate320 and again by the final branch for
                // Delegate402.
                return new __Gen_Hotfix_Delegate320(SystemDateTime);
            }

            if (type == typeof(__Gen_Hotfix_Delegate321))
            {
                return new __Gen_Hotfix_Delegate321(DestinyGameGameValue);
            }

            if (type == typeof(__Gen_Hotfix_Delegate322))
            {
                return new __Gen_Hotfix_Delegate322(SystemCollectionsGenericList_1DestinyGameGameValue);
            }

            if (type == typeof(__Gen_Hotfix_Delegate323))
            {
                return new __Gen_Hotfix_Delegate323(SystemCollectionsGenericList_1DestinyGameMaterialItem);
            }

            if (type == typeof(__Gen_Hotfix_Delegate324))
            {
                return new __Gen_Hotfix_Delegate324(SystemCollectionsGenericList_1DestinyGameItem);
            }

            if (type == typeof(__Gen_Hotfix_Delegate325))
            {
                // SystemCollectionsGenericList_1DestinyFrameworkKeyValueInt is bound only for
                // Delegate325.
                return new __Gen_Hotfix_Delegate325(SystemCollectionsGenericList_1DestinyFrameworkKeyValueInt);
            }

            if (type == typeof(__Gen_Hotfix_Delegate326))
            {
                return new __Gen_Hotfix_Delegate326(DestinyGameGameValue);
            }

            if (type == typeof(__Gen_Hotfix_Delegate327))
            {
                return new __Gen_Hotfix_Delegate327(SystemCollectionsGenericList_1DestinyGameGameValue);
            }

            if (type == typeof(__Gen_Hotfix_Delegate328))
            {
                return new __Gen_Hotfix_Delegate328(SystemDouble);
            }

            if (type == typeof(__Gen_Hotfix_Delegate329))
            {
                return new __Gen_Hotfix_Delegate329(SystemDouble);
            }

            if (type == typeof(__Gen_Hotfix_Delegate330))
            {
                return new __Gen_Hotfix_Delegate330(SystemInt32);
            }

            if (type == typeof(__Gen_Hotfix_Delegate331))
            {
                return new __Gen_Hotfix_Delegate331(SystemCollectionsGenericList_1DestinyGameGameValue);
            }

            if (type == typeof(__Gen_Hotfix_Delegate332))
            {
                return new __Gen_Hotfix_Delegate332(DestinyGameGameValue);
            }

            if (type == typeof(__Gen_Hotfix_Delegate333))
            {
                return new __Gen_Hotfix_Delegate333(SystemDouble);
            }

            if (type == typeof(__Gen_Hotfix_Delegate334))
            {
                // DestinyGameCalculation appears only for Delegate334.
                return new __Gen_Hotfix_Delegate334(DestinyGameCalculation);
            }

            if (type == typeof(__Gen_Hotfix_Delegate335))
            {
                return new __Gen_Hotfix_Delegate335(SystemCollectionsGenericList_1DestinyGameAttributeValue);
            }

            if (type == typeof(__Gen_Hotfix_Delegate336))
            {
                return new __Gen_Hotfix_Delegate336(SystemCollectionsGenericList_1DestinyGameAttributeValue);
            }

            if (type == typeof(__Gen_Hotfix_Delegate337))
            {
                return new __Gen_Hotfix_Delegate337(SystemCollectionsGenericList_1DestinyGameAttributeValue);
            }

            if (type == typeof(__Gen_Hotfix_Delegate338))
            {
                return new __Gen_Hotfix_Delegate338(SystemInt32);
            }

            if (type == typeof(__Gen_Hotfix_Delegate339))
            {
                return new __Gen_Hotfix_Delegate339(SystemVoid);
            }

            if (type == typeof(__Gen_Hotfix_Delegate340))
            {
                return new __Gen_Hotfix_Delegate340(SystemCollectionsGenericList_1DestinyGameRelatedAttributeValue);
            }

            if (type == typeof(__Gen_Hotfix_Delegate341))
            {
                return new __Gen_Hotfix_Delegate341(SystemInt32);
            }

            if (type == typeof(__Gen_Hotfix_Delegate342))
            {
                return new __Gen_Hotfix_Delegate342(SystemCollectionsGenericDictionary_2SystemInt32SystemInt32);
            }

            if (type == typeof(__Gen_Hotfix_Delegate343))
            {
                return new __Gen_Hotfix_Delegate343(SystemVoid);
            }

            if (type == typeof(__Gen_Hotfix_Delegate344))
            {
                return new __Gen_Hotfix_Delegate344(SystemInt32);
            }

            if (type == typeof(__Gen_Hotfix_Delegate345))
            {
                return new __Gen_Hotfix_Delegate345(SystemVoid);
            }

            if (type == typeof(__Gen_Hotfix_Delegate346))
            {
                // DestinyGameMobController here and DestinyGameMobSource on the next branch are
                // each bound for a single delegate type.
                return new __Gen_Hotfix_Delegate346(DestinyGameMobController);
            }

            if (type == typeof(__Gen_Hotfix_Delegate347))
            {
                return new __Gen_Hotfix_Delegate347(DestinyGameMobSource);
            }

            if (type == typeof(__Gen_Hotfix_Delegate348))
            {
                return new __Gen_Hotfix_Delegate348(SystemBoolean);
            }

            if (type == typeof(__Gen_Hotfix_Delegate349))
            {
                // DestinyGameBattleDamage is bound for Delegates 349, 350 and 352, with
                // Delegate351 between them taking SystemInt32. A lookup for Delegate352 matches at
                // comparison 369.
                return new __Gen_Hotfix_Delegate349(DestinyGameBattleDamage);
            }

            if (type == typeof(__Gen_Hotfix_Delegate350))
            {
                return new __Gen_Hotfix_Delegate350(DestinyGameBattleDamage);
            }

            if (type == typeof(__Gen_Hotfix_Delegate351))
            {
                return new __Gen_Hotfix_Delegate351(SystemInt32);
            }

            if (type == typeof(__Gen_Hotfix_Delegate352))
            {
                return new __Gen_Hotfix_Delegate352(DestinyGameBattleDamage);
            }

            if (type == typeof(__Gen_Hotfix_Delegate353))
            {
                return new __Gen_Hotfix_Delegate353(SystemVoid);
            }

            if (type == typeof(__Gen_Hotfix_Delegate354))
            {
                return new __Gen_Hotfix_Delegate354(SystemVoid);
            }

            if (type == typeof(__Gen_Hotfix_Delegate355))
            {
                return new __Gen_Hotfix_Delegate355(SystemVoid);
            }

            if (type == typeof(__Gen_Hotfix_Delegate356))
            {
                return new __Gen_Hotfix_Delegate356(SystemBoolean);
            }

            if (type == typeof(__Gen_Hotfix_Delegate357))
            {
                return new __Gen_Hotfix_Delegate357(SystemVoid);
            }

            if (type == typeof(__Gen_Hotfix_Delegate358))
            {
                return new __Gen_Hotfix_Delegate358(DestinyGameDestinyData);
            }

            if (type == typeof(__Gen_Hotfix_Delegate359))
            {
                return new __Gen_Hotfix_Delegate359(SystemVoid);
            }

            if (type == typeof(__Gen_Hotfix_Delegate360))
            {
                return new __Gen_Hotfix_Delegate360(SystemVoid);
            }

            if (type == typeof(__Gen_Hotfix_Delegate361))
            {
                return new __Gen_Hotfix_Delegate361(SystemVoid);
            }

            if (type == typeof(__Gen_Hotfix_Delegate362))
            {
                // SystemByte_1_ is its own name, bound only for Delegate362, just as
                // SystemString_1_ is bound only for Delegate143.
                return new __Gen_Hotfix_Delegate362(SystemByte_1_);
            }

            if (type == typeof(__Gen_Hotfix_Delegate363))
            {
                return new __Gen_Hotfix_Delegate363(SystemCollectionsIEnumerator);
            }

            if (type == typeof(__Gen_Hotfix_Delegate364))
            {
                // ItemIcon is the last this-qualified target in the chain. Every later branch
                // binds a name without the this prefix.
                return new __Gen_Hotfix_Delegate364(this.ItemIcon);
            }

            if (type == typeof(__Gen_Hotfix_Delegate365))
            {
                return new __Gen_Hotfix_Delegate365(SystemString);
            }

            if (type == typeof(__Gen_Hotfix_Delegate366))
            {
                return new __Gen_Hotfix_Delegate366(SystemInt32);
            }

            if (type == typeof(__Gen_Hotfix_Delegate367))
            {
                return new __Gen_Hotfix_Delegate367(DestinyGameItemType);
            }

            if (type == typeof(__Gen_Hotfix_Delegate368))
            {
                return new __Gen_Hotfix_Delegate368(DestinyGameSmithy);
            }

            if (type == typeof(__Gen_Hotfix_Delegate369))
            {
                // SystemSingle is bound only here, for Delegate369.
                return new __Gen_Hotfix_Delegate369(SystemSingle);
            }

            if (type == typeof(__Gen_Hotfix_Delegate370))
            {
                return new __Gen_Hotfix_Delegate370(SystemCollectionsGenericList_1DestinyGameRefineAttributeValue_UI);
            }

            if (type == typeof(__Gen_Hotfix_Delegate371))
            {
                return new __Gen_Hotfix_Delegate371(SystemVoid);
            }

            if (type == typeof(__Gen_Hotfix_Delegate372))
            {
                return new __Gen_Hotfix_Delegate372(SystemInt32);
            }

            if (type == typeof(__Gen_Hotfix_Delegate373))
            {
                return new __Gen_Hotfix_Delegate373(DestinyGameReserveItem);
            }

            if (type == typeof(__Gen_Hotfix_Delegate374))
            {
                return new __Gen_Hotfix_Delegate374(SystemCollectionsGenericList_1DestinyGameReserveItem);
            }

            if (type == typeof(__Gen_Hotfix_Delegate375))
            {
                return new __Gen_Hotfix_Delegate375(SystemCollectionsGenericList_1DestinyGameGameValue);
            }

            if (type == typeof(__Gen_Hotfix_Delegate376))
            {
                return new __Gen_Hotfix_Delegate376(SystemCollectionsGenericList_1SystemInt32);
            }

            if (type == typeof(__Gen_Hotfix_Delegate377))
            {
                return new __Gen_Hotfix_Delegate377(SystemBoolean);
            }

            if (type == typeof(__Gen_Hotfix_Delegate378))
            {
                return new __Gen_Hotfix_Delegate378(DestinyGameSpecialActivity);
            }

            if (type == typeof(__Gen_Hotfix_Delegate379))
            {
                return new __Gen_Hotfix_Delegate379(SystemCollectionsGenericList_1DestinyGameSpecialActivityGroup_UI);
            }

            if (type == typeof(__Gen_Hotfix_Delegate380))
            {
                return new __Gen_Hotfix_Delegate380(SystemCollectionsGenericList_1DestinyGameSpecialActivityGroup_UI);
            }

            if (type == typeof(__Gen_Hotfix_Delegate381))
            {
                return new __Gen_Hotfix_Delegate381(SystemCollectionsGenericList_1DestinyGameActivity_UI);
            }

            if (type == typeof(__Gen_Hotfix_Delegate382))
            {
                return new __Gen_Hotfix_Delegate382(DestinyGameSignReward);
            }

            if (type == typeof(__Gen_Hotfix_Delegate383))
            {
                return new __Gen_Hotfix_Delegate383(DestinyGameRewardSource);
            }

            if (type == typeof(__Gen_Hotfix_Delegate384))
            {
                return new __Gen_Hotfix_Delegate384(SystemCollectionsGenericList_1DestinyGameSpecialActivityGroup_UI);
            }

            if (type == typeof(__Gen_Hotfix_Delegate385))
            {
                // SystemGuid is bound only for Delegate385, which matches at comparison 402.
                return new __Gen_Hotfix_Delegate385(SystemGuid);
            }

            if (type == typeof(__Gen_Hotfix_Delegate386))
            {
                // Delegates 386 and 387 both bind DestinyGameSpecialActivity, which Delegate378
                // uses too.
                return new __Gen_Hotfix_Delegate386(DestinyGameSpecialActivity);
            }

            if (type == typeof(__Gen_Hotfix_Delegate387))
            {
                return new __Gen_Hotfix_Delegate387(DestinyGameSpecialActivity);
            }

            if (type == typeof(__Gen_Hotfix_Delegate388))
            {
                return new __Gen_Hotfix_Delegate388(DestinyGameSpecialActivityProgress);
            }

            if (type == typeof(__Gen_Hotfix_Delegate389))
            {
                return new __Gen_Hotfix_Delegate389(SystemCollectionsGenericList_1DestinyGameVIPRewardSource);
            }

            if (type == typeof(__Gen_Hotfix_Delegate390))
            {
                return new __Gen_Hotfix_Delegate390(DestinyGameMonthCardData);
            }

            if (type == typeof(__Gen_Hotfix_Delegate391))
            {
                return new __Gen_Hotfix_Delegate391(SystemVoid);
            }

            if (type == typeof(__Gen_Hotfix_Delegate392))
            {
                return new __Gen_Hotfix_Delegate392(DestinyGameOnlineRewardSource);
            }

            if (type == typeof(__Gen_Hotfix_Delegate393))
            {
                return new __Gen_Hotfix_Delegate393(DestinyGameSpecialShopHistory);
            }

            if (type == typeof(__Gen_Hotfix_Delegate394))
            {
                return new __Gen_Hotfix_Delegate394(SystemCollectionsGenericList_1DestinyGameSpecialShopGrid_UI);
            }

            if (type == typeof(__Gen_Hotfix_Delegate395))
            {
                return new __Gen_Hotfix_Delegate395(SystemCollectionsGenericList_1DestinyGameCopyDropActivity);
            }

            if (type == typeof(__Gen_Hotfix_Delegate396))
            {
                return new __Gen_Hotfix_Delegate396(DestinyGameOnlyShowItem_UI);
            }

            if (type == typeof(__Gen_Hotfix_Delegate397))
            {
                return new __Gen_Hotfix_Delegate397(DestinyGameRedPacketDisplay);
            }

            if (type == typeof(__Gen_Hotfix_Delegate398))
            {
                // Delegate398 is comparison 415, with four more tests after it before the throw.
                return new __Gen_Hotfix_Delegate398(SystemBoolean);
            }

            if (type == typeof(__Gen_Hotfix_Delegate399))
            {
                return new __Gen_Hotfix_Delegate399(DestinyGameRMBBuyRMBStep);
            }

            if (type == typeof(__Gen_Hotfix_Delegate400))
            {
                return new __Gen_Hotfix_Delegate400(DestinyGameRMBBuyRMBHistory);
            }

            if (type == typeof(__Gen_Hotfix_Delegate401))
            {
                return new __Gen_Hotfix_Delegate401(DestinyGameVIPRewardSource);
            }

            // Delegate402 is the final test, comparison 419. A lookup for it, or for any type not
            // listed at all, walks every earlier branch, making these the slowest cases of the
            // method.
            if (type == typeof(__Gen_Hotfix_Delegate402))
            {
                return new __Gen_Hotfix_Delegate402(SystemDateTime);
            }

            // Reached only when no test matched, including when type is null. Type's == operator
            // returns false against null in every branch, and string concatenation turns null into
            // empty text, so the message then ends right after the colon. Otherwise the message
            // ends with the ToString of the type, for example System.Action`1[System.Int32] for
            // Action<int>. Callers that want to handle an unsupported delegate type must catch
            // InvalidCastException.
            throw new System.InvalidCastException("This delegate must add to CSharpCallLua: " + type);
        }
    }
}
