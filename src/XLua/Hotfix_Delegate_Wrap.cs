/*
 * Declares the delegate signatures that xLua's hotfix support uses to route calls from patched C#
 * methods into Lua functions. Each delegate carries HotfixDelegateAttribute, which is how xLua
 * picks these types out as hotfix signatures. A patched method is paired with the delegate whose
 * return type and parameter list fit it, and its arguments are forwarded through that delegate to
 * the Lua replacement. Most reference-typed parameters are declared as object so one delegate can
 * serve many methods of the same shape, while value types, ref and out parameters keep their exact
 * types. For an instance method the leading object parameter receives the instance.
 */
using System;
using XLua;
namespace XLua
{
    /// <summary>
    /// There is no leading object parameter here, and in xLua's hotfix scheme an instance method
    /// passes its receiver first, so this shape suits a static method. The int reaches Lua as an
    /// integer and the bool as a Lua boolean.
    /// </summary>
    [HotfixDelegateAttribute]
    public delegate void __Gen_Hotfix_Delegate244(int p0, bool p1);
    /// <summary>
    /// An enum parameter keeps its own type instead of collapsing to object or int. A method taking
    /// a different enum therefore cannot use this delegate and needs one declared for its own enum
    /// type.
    /// </summary>
    [HotfixDelegateAttribute]
    public delegate void __Gen_Hotfix_Delegate245(Destiny.Game.SystemType p0);
    /// <summary>
    /// The Lua replacement takes nothing and must return a value xLua can convert to
    /// LoadingTipSource. A nil result reaches the patched caller as a null reference, so callers
    /// that dereference the result would fail.
    /// </summary>
    [HotfixDelegateAttribute]
    public delegate Destiny.Game.LoadingTipSource __Gen_Hotfix_Delegate246();
    /// <summary>
    /// This one produces the same type as the parameterless form above but receives an object and
    /// an int first. The parameter list is part of the match, so both forms are needed.
    /// </summary>
    [HotfixDelegateAttribute]
    public delegate Destiny.Game.LoadingTipSource __Gen_Hotfix_Delegate247(object p0, int p1);
    [HotfixDelegateAttribute]
    public delegate LoadingRoot __Gen_Hotfix_Delegate248();
    [HotfixDelegateAttribute]
    public delegate BubbleManager __Gen_Hotfix_Delegate249();
    [HotfixDelegateAttribute]
    public delegate bool __Gen_Hotfix_Delegate25(object p0);
    /// <summary>
    /// NotifyType keeps its enum type while the two surrounding reference arguments collapse to
    /// object. The result is void, so any values the Lua function returns are discarded.
    /// </summary>
    [HotfixDelegateAttribute]
    public delegate void __Gen_Hotfix_Delegate250(object p0, NotifyType p1, object p2);
    /// <summary>
    /// The parameter list is the same as the next delegate's, and only the bool result differs.
    /// Because the return type is part of the match, a void method and a bool method of this shape
    /// cannot share one delegate.
    /// </summary>
    [HotfixDelegateAttribute]
    public delegate bool __Gen_Hotfix_Delegate251(object p0, NotifyType p1);
    [HotfixDelegateAttribute]
    public delegate void __Gen_Hotfix_Delegate252(object p0, NotifyType p1);
    /// <summary>
    /// Both inputs are declared as object, so the delegate checks nothing about them. The Lua
    /// function sees the real C# objects and must return a TowerBubbleItem or nil.
    /// </summary>
    [HotfixDelegateAttribute]
    public delegate TowerBubbleItem __Gen_Hotfix_Delegate253(object p0, object p1);
    [HotfixDelegateAttribute]
    public delegate RoomBubbleItem __Gen_Hotfix_Delegate254(object p0, object p1);
    [HotfixDelegateAttribute]
    public delegate string __Gen_Hotfix_Delegate255(GameValueType p0);
    /// <summary>
    /// Three objects come first, followed by two ints. Argument order is part of the shape, so a
    /// method with the same types in a different order would need another delegate.
    /// </summary>
    [HotfixDelegateAttribute]
    public delegate void __Gen_Hotfix_Delegate256(object p0, object p1, object p2, int p3, int p4);
    [HotfixDelegateAttribute]
    public delegate bool __Gen_Hotfix_Delegate257(Destiny.Game.AttributeType p0);
    /// <summary>
    /// Only an AttributeType comes in and there is no object parameter. Enums cannot declare
    /// instance methods, so this shape fits a static method keyed on the attribute.
    /// </summary>
    [HotfixDelegateAttribute]
    public delegate int __Gen_Hotfix_Delegate258(Destiny.Game.AttributeType p0);
    [HotfixDelegateAttribute]
    public delegate string __Gen_Hotfix_Delegate259(Destiny.Framework.Gender p0);
    [HotfixDelegateAttribute]
    public delegate void __Gen_Hotfix_Delegate26(object p0, bool p1);
    [HotfixDelegateAttribute]
    public delegate string __Gen_Hotfix_Delegate260(Destiny.Game.BasicRoleType p0);
    /// <summary>
    /// UnityEngine.Color is a struct, so the returned value is copied into the caller. The Lua
    /// function must return something xLua can convert to Color, such as a value built with
    /// CS.UnityEngine.Color.
    /// </summary>
    [HotfixDelegateAttribute]
    public delegate UnityEngine.Color __Gen_Hotfix_Delegate261(Rarity p0);
    /// <summary>
    /// An int comes first, so p1 is the only reference-typed argument, and it is therefore the one
    /// declared as object. The enum in last place keeps its exact type.
    /// </summary>
    [HotfixDelegateAttribute]
    public delegate string __Gen_Hotfix_Delegate262(int p0, object p1, int p2, Destiny.Game.MiJingMode p3);
    [HotfixDelegateAttribute]
    public delegate string __Gen_Hotfix_Delegate263(Destiny.Game.BattleStatusType p0);
    [HotfixDelegateAttribute]
    public delegate string __Gen_Hotfix_Delegate264(int p0, FacadeCategoryEnum p1);
    /// <summary>
    /// Every parameter is object, so this delegate fits a void static method with five
    /// reference-type arguments. It also fits a void instance method with four such arguments,
    /// whose instance arrives as p0.
    /// </summary>
    [HotfixDelegateAttribute]
    public delegate void __Gen_Hotfix_Delegate265(object p0, object p1, object p2, object p3, object p4);
    [HotfixDelegateAttribute]
    public delegate string __Gen_Hotfix_Delegate266(Destiny.Game.StoneEffectType p0);
    [HotfixDelegateAttribute]
    public delegate string __Gen_Hotfix_Delegate267(int p0, int p1);
    /// <summary>
    /// Four ints arrive in Lua as four integers. The Lua function must tell them apart by position,
    /// because nothing in the signature names them.
    /// </summary>
    [HotfixDelegateAttribute]
    public delegate string __Gen_Hotfix_Delegate268(int p0, int p1, int p2, int p3);
    [HotfixDelegateAttribute]
    public delegate string __Gen_Hotfix_Delegate269(bool p0);
    [HotfixDelegateAttribute]
    public delegate Destiny.Game.WantedNpc __Gen_Hotfix_Delegate27(object p0);
    [HotfixDelegateAttribute]
    public delegate string __Gen_Hotfix_Delegate270(object p0, int p1, bool p2);
    [HotfixDelegateAttribute]
    public delegate string __Gen_Hotfix_Delegate271(object p0, int p1, int p2, object p3, object p4);
    /// <summary>
    /// Vector2 is returned by value. Whatever the Lua function returns is copied into the caller as
    /// a new struct, so later changes to it on the Lua side do not reach the caller.
    /// </summary>
    [HotfixDelegateAttribute]
    public delegate UnityEngine.Vector2 __Gen_Hotfix_Delegate272();
    [HotfixDelegateAttribute]
    public delegate void __Gen_Hotfix_Delegate273(object p0, bool p1, bool p2);
    [HotfixDelegateAttribute]
    public delegate UnityEngine.Color __Gen_Hotfix_Delegate274();
    [HotfixDelegateAttribute]
    public delegate string __Gen_Hotfix_Delegate275(Destiny.Game.QuestRarity p0);
    /// <summary>
    /// The four ints reach Lua as integers, and the result must be a Color. For an instance method,
    /// p0 is the object whose method was patched.
    /// </summary>
    [HotfixDelegateAttribute]
    public delegate UnityEngine.Color __Gen_Hotfix_Delegate276(object p0, int p1, int p2, int p3, int p4);
    [HotfixDelegateAttribute]
    public delegate void __Gen_Hotfix_Delegate277(object p0, int p1, bool p2);
    /// <summary>
    /// A double maps directly onto a Lua number, so p1 keeps its full precision. For example, 0.125
    /// reaches Lua unchanged and can be formatted into the returned string.
    /// </summary>
    [HotfixDelegateAttribute]
    public delegate string __Gen_Hotfix_Delegate278(Destiny.Game.AttributeType p0, double p1);
    [HotfixDelegateAttribute]
    public delegate string __Gen_Hotfix_Delegate279(double p0, bool p1, bool p2);
    [HotfixDelegateAttribute]
    public delegate void __Gen_Hotfix_Delegate28(object p0, object p1, bool p2);
    [HotfixDelegateAttribute]
    public delegate string __Gen_Hotfix_Delegate280(object p0, int p1, object p2);
    /// <summary>
    /// A char travels through Lua as its numeric code. For example, p2 = 'A' arrives as 65, and the
    /// number the Lua function returns is converted back to char for the caller.
    /// </summary>
    [HotfixDelegateAttribute]
    public delegate char __Gen_Hotfix_Delegate281(object p0, int p1, char p2);
    [HotfixDelegateAttribute]
    public delegate bool __Gen_Hotfix_Delegate282(char p0);
    /// <summary>
    /// The array parameter has no params modifier, so callers of this delegate pass a single
    /// object[]. The Lua function receives that array as one value rather than as separate
    /// arguments.
    /// </summary>
    [HotfixDelegateAttribute]
    public delegate void __Gen_Hotfix_Delegate283(object p0, object p1, object[] p2);
    [HotfixDelegateAttribute]
    public delegate Destiny.Game.Hero __Gen_Hotfix_Delegate284(object p0, int p1, bool p2);
    /// <summary>
    /// Two bool flags come after two objects. The generic List&lt;Hero&gt; result must match
    /// exactly, so a method returning any other list type needs its own delegate.
    /// </summary>
    [HotfixDelegateAttribute]
    public delegate System.Collections.Generic.List<Destiny.Game.Hero> __Gen_Hotfix_Delegate285(object p0, object p1, bool p2, bool p3);
    /// <summary>
    /// ShadowHireType keeps its enum type between an object and an int. A Lua replacement returning
    /// nil gives the caller a null Hero.
    /// </summary>
    [HotfixDelegateAttribute]
    public delegate Destiny.Game.Hero __Gen_Hotfix_Delegate286(object p0, Destiny.Game.ShadowHireType p1, int p2);
    [HotfixDelegateAttribute]
    public delegate Destiny.Game.Ability __Gen_Hotfix_Delegate287(object p0, int p1);
    [HotfixDelegateAttribute]
    public delegate Destiny.Game.RoleAbility __Gen_Hotfix_Delegate288(object p0, int p1);
    /// <summary>
    /// AbilityLearnType keeps its enum type. The int result is read back from the Lua return value,
    /// so the Lua function must return a number.
    /// </summary>
    [HotfixDelegateAttribute]
    public delegate int __Gen_Hotfix_Delegate289(object p0, int p1, Destiny.Game.AbilityLearnType p2);
    [HotfixDelegateAttribute]
    public delegate Destiny.Game.WantedNpc __Gen_Hotfix_Delegate29(object p0, Rarity p1, int p2);
    /// <summary>
    /// Parameterless delegates like this one have no slot for a receiver object. They therefore fit
    /// static methods or static property getters that take no arguments.
    /// </summary>
    [HotfixDelegateAttribute]
    public delegate int __Gen_Hotfix_Delegate290();
    /// <summary>
    /// Generic return types must match exactly. List&lt;AttributeValue&gt; here and
    /// List&lt;GameValue&gt; elsewhere are therefore separate delegates even when their parameter
    /// lists are alike.
    /// </summary>
    [HotfixDelegateAttribute]
    public delegate System.Collections.Generic.List<Destiny.Game.AttributeValue> __Gen_Hotfix_Delegate291(int p0, int p1);
    /// <summary>
    /// An int comes in and an enum goes out, with no object parameter, so this shape serves a
    /// static lookup. The Lua result must convert to Rarity.
    /// </summary>
    [HotfixDelegateAttribute]
    public delegate Rarity __Gen_Hotfix_Delegate292(int p0);
    [HotfixDelegateAttribute]
    public delegate System.Collections.Generic.List<string> __Gen_Hotfix_Delegate293(int p0);
    /// <summary>
    /// Three value-type inputs and no object parameter make this a static shape. The result is a C#
    /// List&lt;MaterialItem&gt;, which the Lua function must supply or leave nil.
    /// </summary>
    [HotfixDelegateAttribute]
    public delegate System.Collections.Generic.List<Destiny.Game.MaterialItem> __Gen_Hotfix_Delegate294(int p0, int p1, bool p2);
    [HotfixDelegateAttribute]
    public delegate System.Collections.Generic.List<Destiny.Game.RolePlusLabel_UI> __Gen_Hotfix_Delegate295(int p0, int p1);
    [HotfixDelegateAttribute]
    public delegate System.Collections.Generic.List<Destiny.Game.AttributeValue> __Gen_Hotfix_Delegate296(int p0, Destiny.Game.EquipPosition p1, int p2);
    [HotfixDelegateAttribute]
    public delegate Destiny.Game.AttributeType __Gen_Hotfix_Delegate297(int p0, Destiny.Game.EquipPosition p1);
    [HotfixDelegateAttribute]
    public delegate System.Collections.Generic.List<Destiny.Game.GameValue> __Gen_Hotfix_Delegate298(int p0, Destiny.Game.EquipPosition p1, int p2);
    [HotfixDelegateAttribute]
    public delegate System.Collections.Generic.List<Destiny.Game.Item> __Gen_Hotfix_Delegate299(object p0, Destiny.Game.EquipPosition p1, object p2);
    /// <summary>
    /// The out double and ref string come back from Lua as extra results after the int. For
    /// example, a Lua function returning 5, 1.5, "ok" gives the caller 5 and sets p2 to 1.5 and p3
    /// to "ok". The incoming p3 is passed to Lua, but the out p2 is not. p3 stays string rather
    /// than object because a ref argument must match its parameter type exactly.
    /// </summary>
    [HotfixDelegateAttribute]
    public delegate int __Gen_Hotfix_Delegate3(object p0, int p1, out double p2, ref string p3);
    [HotfixDelegateAttribute]
    public delegate int __Gen_Hotfix_Delegate30(int p0);
    [HotfixDelegateAttribute]
    public delegate int __Gen_Hotfix_Delegate300(object p0, int p1);
    [HotfixDelegateAttribute]
    public delegate Destiny.Game.HeroEquipPosition __Gen_Hotfix_Delegate301(object p0, Destiny.Game.EquipPosition p1);
    [HotfixDelegateAttribute]
    public delegate Destiny.Game.PositionUpgradeData __Gen_Hotfix_Delegate302(object p0, Destiny.Game.EquipPosition p1, int p2);
    [HotfixDelegateAttribute]
    public delegate Destiny.Game.Hero __Gen_Hotfix_Delegate303(object p0, int p1);
    [HotfixDelegateAttribute]
    public delegate Destiny.Game.RoleUpgradeData __Gen_Hotfix_Delegate304(int p0, int p1, int p2);
    [HotfixDelegateAttribute]
    public delegate System.Collections.Generic.List<Destiny.Game.Item> __Gen_Hotfix_Delegate305(object p0);
    /// <summary>
    /// System.Guid is a struct and keeps its own type. A method whose identifier argument is of any
    /// other type therefore does not fit here.
    /// </summary>
    [HotfixDelegateAttribute]
    public delegate Destiny.Game.MoJing __Gen_Hotfix_Delegate306(object p0, System.Guid p1);
    /// <summary>
    /// Two distinct enum parameters, MoJingConfigType and MoJingType, both keep their types.
    /// Swapping their order would produce a different shape.
    /// </summary>
    [HotfixDelegateAttribute]
    public delegate Destiny.Game.MoJing __Gen_Hotfix_Delegate307(object p0, Destiny.Game.MoJingConfigType p1, Destiny.Game.MoJingType p2);
    [HotfixDelegateAttribute]
    public delegate Destiny.Game.MoJing __Gen_Hotfix_Delegate308(object p0, Destiny.Game.MoJingConfigType p1, System.Guid p2);
    [HotfixDelegateAttribute]
    public delegate Destiny.Game.MoJing __Gen_Hotfix_Delegate309(object p0, int p1);
    [HotfixDelegateAttribute]
    public delegate string __Gen_Hotfix_Delegate31(int p0);
    [HotfixDelegateAttribute]
    public delegate Destiny.Game.MoJing __Gen_Hotfix_Delegate310(object p0, Destiny.Game.MoJingConfigType p1, int p2);
    /// <summary>
    /// The list result keeps its element type MoJing, while the receiver-style first argument
    /// collapses to object.
    /// </summary>
    [HotfixDelegateAttribute]
    public delegate System.Collections.Generic.List<Destiny.Game.MoJing> __Gen_Hotfix_Delegate311(object p0, Destiny.Game.MoJingConfigType p1);
    [HotfixDelegateAttribute]
    public delegate System.Collections.Generic.List<Destiny.Game.MoJingSuit> __Gen_Hotfix_Delegate312(object p0, Destiny.Game.MoJingConfigType p1);
    /// <summary>
    /// The result is an enum, so the Lua function returns a value xLua can convert to
    /// MoJingConfigType from two opaque object inputs.
    /// </summary>
    [HotfixDelegateAttribute]
    public delegate Destiny.Game.MoJingConfigType __Gen_Hotfix_Delegate313(object p0, object p1);
    [HotfixDelegateAttribute]
    public delegate System.Collections.Generic.List<Destiny.Game.MoJing_UI> __Gen_Hotfix_Delegate314(object p0, int p1, int p2);
    [HotfixDelegateAttribute]
    public delegate System.Collections.Generic.List<Destiny.Game.Hero> __Gen_Hotfix_Delegate315(object p0, object p1, object p2);
    /// <summary>
    /// A single object goes in and an AttributeValue comes out. For an instance method this is the
    /// receiver alone, matching a method or property getter without arguments.
    /// </summary>
    [HotfixDelegateAttribute]
    public delegate Destiny.Game.AttributeValue __Gen_Hotfix_Delegate316(object p0);
    [HotfixDelegateAttribute]
    public delegate Destiny.Game.Item __Gen_Hotfix_Delegate317(object p0);
    [HotfixDelegateAttribute]
    public delegate Destiny.Game.GamerSimpleDisplay __Gen_Hotfix_Delegate318(object p0);
    /// <summary>
    /// DepositType keeps its enum type with no receiver, so this suits a static method that turns
    /// the enum into text.
    /// </summary>
    [HotfixDelegateAttribute]
    public delegate string __Gen_Hotfix_Delegate319(DepositType p0);
    [HotfixDelegateAttribute]
    public delegate System.Collections.Generic.List<Destiny.Game.WantedHistoryNPC_UI> __Gen_Hotfix_Delegate32(object p0);
    /// <summary>
    /// DateTime is a struct returned by value. The Lua function must return a System.DateTime
    /// value, such as CS.System.DateTime.Now.
    /// </summary>
    [HotfixDelegateAttribute]
    public delegate System.DateTime __Gen_Hotfix_Delegate320();
    [HotfixDelegateAttribute]
    public delegate Destiny.Game.GameValue __Gen_Hotfix_Delegate321(object p0);
    [HotfixDelegateAttribute]
    public delegate System.Collections.Generic.List<Destiny.Game.GameValue> __Gen_Hotfix_Delegate322(Rarity p0, int p1);
    [HotfixDelegateAttribute]
    public delegate System.Collections.Generic.List<Destiny.Game.MaterialItem> __Gen_Hotfix_Delegate323(object p0, object p1);
    [HotfixDelegateAttribute]
    public delegate System.Collections.Generic.List<Destiny.Game.Item> __Gen_Hotfix_Delegate324(object p0, object p1);
    /// <summary>
    /// The element type Destiny.Framework.KeyValueInt belongs to the return type's identity, so
    /// only methods returning exactly this list fit.
    /// </summary>
    [HotfixDelegateAttribute]
    public delegate System.Collections.Generic.List<Destiny.Framework.KeyValueInt> __Gen_Hotfix_Delegate325(object p0);
    /// <summary>
    /// The three ints and the trailing double all reach Lua as numbers. The object comes first and
    /// collapses from whatever reference type the method declared.
    /// </summary>
    [HotfixDelegateAttribute]
    public delegate Destiny.Game.GameValue __Gen_Hotfix_Delegate326(object p0, int p1, int p2, int p3, double p4);
    [HotfixDelegateAttribute]
    public delegate System.Collections.Generic.List<Destiny.Game.GameValue> __Gen_Hotfix_Delegate327(object p0);
    /// <summary>
    /// An int comes in and a double goes out, and both are plain Lua numbers on the script side.
    /// For example, p0 = 3 arrives as integer 3, and a Lua result of 3 comes back to C# as 3.0.
    /// </summary>
    [HotfixDelegateAttribute]
    public delegate double __Gen_Hotfix_Delegate328(int p0);
    [HotfixDelegateAttribute]
    public delegate double __Gen_Hotfix_Delegate329(Destiny.Game.MiJingMode p0, int p1);
    [HotfixDelegateAttribute]
    public delegate System.Collections.Generic.List<Destiny.Game.WantedNpc> __Gen_Hotfix_Delegate33(object p0, int p1);
    [HotfixDelegateAttribute]
    public delegate int __Gen_Hotfix_Delegate330(Destiny.Game.TechnologyProductLineType p0, int p1);
    [HotfixDelegateAttribute]
    public delegate System.Collections.Generic.List<Destiny.Game.GameValue> __Gen_Hotfix_Delegate331(Destiny.Game.TechnologyProductLineType p0, int p1);
    [HotfixDelegateAttribute]
    public delegate Destiny.Game.GameValue __Gen_Hotfix_Delegate332(int p0);
    /// <summary>
    /// This is a pure number-to-number shape with no receiver, so it suits a static calculation.
    /// The Lua result keeps double precision on the way back.
    /// </summary>
    [HotfixDelegateAttribute]
    public delegate double __Gen_Hotfix_Delegate333(double p0);
    [HotfixDelegateAttribute]
    public delegate Destiny.Game.Calculation __Gen_Hotfix_Delegate334();
    [HotfixDelegateAttribute]
    public delegate System.Collections.Generic.List<Destiny.Game.AttributeValue> __Gen_Hotfix_Delegate335(object p0, int p1, int p2);
    [HotfixDelegateAttribute]
    public delegate System.Collections.Generic.List<Destiny.Game.AttributeValue> __Gen_Hotfix_Delegate336(object p0, int p1, int p2, int p3);
    [HotfixDelegateAttribute]
    public delegate System.Collections.Generic.List<Destiny.Game.AttributeValue> __Gen_Hotfix_Delegate337(object p0, int p1, object p2);
    [HotfixDelegateAttribute]
    public delegate int __Gen_Hotfix_Delegate338(object p0, int p1, Destiny.Game.AttributeType p2);
    /// <summary>
    /// Two AttributeType parameters sit side by side. Because only types are matched, the Lua
    /// function must rely on position to tell p2 from p3.
    /// </summary>
    [HotfixDelegateAttribute]
    public delegate void __Gen_Hotfix_Delegate339(object p0, int p1, Destiny.Game.AttributeType p2, Destiny.Game.AttributeType p3, double p4);
    [HotfixDelegateAttribute]
    public delegate int __Gen_Hotfix_Delegate34(Rarity p0);
    [HotfixDelegateAttribute]
    public delegate System.Collections.Generic.List<Destiny.Game.RelatedAttributeValue> __Gen_Hotfix_Delegate340(object p0, int p1, Destiny.Game.AttributeType p2);
    /// <summary>
    /// ExpType is wedged between two ints. The int result means the Lua function must return a
    /// number that converts to int.
    /// </summary>
    [HotfixDelegateAttribute]
    public delegate int __Gen_Hotfix_Delegate341(object p0, int p1, Destiny.Game.ExpType p2, int p3);
    [HotfixDelegateAttribute]
    public delegate System.Collections.Generic.Dictionary<int, int> __Gen_Hotfix_Delegate342(object p0, Destiny.Game.ExpType p1);
    [HotfixDelegateAttribute]
    public delegate void __Gen_Hotfix_Delegate343(object p0, Destiny.Game.AttributeType p1, int p2);
    [HotfixDelegateAttribute]
    public delegate int __Gen_Hotfix_Delegate344(object p0, Destiny.Game.AttributeType p1);
    /// <summary>
    /// A float argument is widened to a double-valued Lua number. For example, p1 = 0.1f shows up
    /// in Lua as about 0.100000001490116, not exactly 0.1.
    /// </summary>
    [HotfixDelegateAttribute]
    public delegate void __Gen_Hotfix_Delegate345(object p0, float p1, bool p2);
    [HotfixDelegateAttribute]
    public delegate Destiny.Game.MobController __Gen_Hotfix_Delegate346(object p0);
    [HotfixDelegateAttribute]
    public delegate Destiny.Game.MobSource __Gen_Hotfix_Delegate347(object p0);
    /// <summary>
    /// An int sits between two objects. The bool result is what the patched caller receives in
    /// place of its own computation.
    /// </summary>
    [HotfixDelegateAttribute]
    public delegate bool __Gen_Hotfix_Delegate348(object p0, int p1, object p2);
    [HotfixDelegateAttribute]
    public delegate Destiny.Game.BattleDamage __Gen_Hotfix_Delegate349(object p0, Destiny.Game.DamageType p1);
    [HotfixDelegateAttribute]
    public delegate HeroContentItem __Gen_Hotfix_Delegate35(object p0, object p1);
    [HotfixDelegateAttribute]
    public delegate Destiny.Game.BattleDamage __Gen_Hotfix_Delegate350(object p0);
    /// <summary>
    /// DamageType keeps its enum type, with an object before it and an int after it, so position
    /// identifies each argument.
    /// </summary>
    [HotfixDelegateAttribute]
    public delegate int __Gen_Hotfix_Delegate351(object p0, Destiny.Game.DamageType p1, int p2);
    [HotfixDelegateAttribute]
    public delegate Destiny.Game.BattleDamage __Gen_Hotfix_Delegate352(object p0, int p1, bool p2);
    [HotfixDelegateAttribute]
    public delegate void __Gen_Hotfix_Delegate353(object p0, object p1, bool p2, bool p3);
    [HotfixDelegateAttribute]
    public delegate void __Gen_Hotfix_Delegate354(int p0, Destiny.Game.BattleItemType p1);
    [HotfixDelegateAttribute]
    public delegate void __Gen_Hotfix_Delegate355(int p0, object p1, bool p2);
    [HotfixDelegateAttribute]
    public delegate bool __Gen_Hotfix_Delegate356(object p0, Destiny.Game.BattleItemType p1);
    /// <summary>
    /// An int is followed by three bools, and there is no object parameter. The Lua function
    /// receives four values and returns nothing the caller uses.
    /// </summary>
    [HotfixDelegateAttribute]
    public delegate void __Gen_Hotfix_Delegate357(int p0, bool p1, bool p2, bool p3);
    [HotfixDelegateAttribute]
    public delegate Destiny.Game.DestinyData __Gen_Hotfix_Delegate358(int p0);
    [HotfixDelegateAttribute]
    public delegate void __Gen_Hotfix_Delegate359(int p0, int p1, Destiny.Game.StoneEffectType p2);
    [HotfixDelegateAttribute]
    public delegate bool __Gen_Hotfix_Delegate36(object p0, object p1);
    [HotfixDelegateAttribute]
    public delegate void __Gen_Hotfix_Delegate360(int p0, Destiny.Game.StoneEffectType p1, object p2, int p3, object p4);
    /// <summary>
    /// Four objects are followed by a bool. For an instance method, p0 is the instance and the
    /// other three objects are its reference arguments.
    /// </summary>
    [HotfixDelegateAttribute]
    public delegate void __Gen_Hotfix_Delegate361(object p0, object p1, object p2, object p3, bool p4);
    /// <summary>
    /// xLua exchanges byte[] with Lua strings. A Lua replacement therefore returns a Lua string,
    /// and its bytes become the array the caller receives.
    /// </summary>
    [HotfixDelegateAttribute]
    public delegate byte[] __Gen_Hotfix_Delegate362(object p0);
    /// <summary>
    /// Lua has no iterator blocks, so the replacement must return an object implementing
    /// System.Collections.IEnumerator. For example, it can return one built from a Lua function
    /// with xLua's util.cs_generator.
    /// </summary>
    [HotfixDelegateAttribute]
    public delegate System.Collections.IEnumerator __Gen_Hotfix_Delegate363(object p0, object p1, object p2);
    [HotfixDelegateAttribute]
    public delegate ItemIcon __Gen_Hotfix_Delegate364(object p0, int p1);
    [HotfixDelegateAttribute]
    public delegate string __Gen_Hotfix_Delegate365(object p0, Destiny.Game.MiJingCardType p1);
    [HotfixDelegateAttribute]
    public delegate int __Gen_Hotfix_Delegate366(object p0, Destiny.Game.MiJingCardType p1, int p2);
    [HotfixDelegateAttribute]
    public delegate Destiny.Game.ItemType __Gen_Hotfix_Delegate367(object p0);
    [HotfixDelegateAttribute]
    public delegate Destiny.Game.Smithy __Gen_Hotfix_Delegate368();
    /// <summary>
    /// The Lua number returned is narrowed to float. For example, a result of 0.1 becomes the
    /// nearest single-precision value, about 0.100000001.
    /// </summary>
    [HotfixDelegateAttribute]
    public delegate float __Gen_Hotfix_Delegate369(int p0);
    [HotfixDelegateAttribute]
    public delegate string __Gen_Hotfix_Delegate37(object p0);
    [HotfixDelegateAttribute]
    public delegate System.Collections.Generic.List<Destiny.Game.RefineAttributeValue_UI> __Gen_Hotfix_Delegate370(object p0, int p1);
    /// <summary>
    /// Seven parameters put an EquipPosition and an int between objects. The next delegate has the
    /// identical parameter list but returns int, so the void and int versions of this shape stay
    /// separate.
    /// </summary>
    [HotfixDelegateAttribute]
    public delegate void __Gen_Hotfix_Delegate371(object p0, object p1, Destiny.Game.EquipPosition p2, int p3, object p4, object p5, object p6);
    [HotfixDelegateAttribute]
    public delegate int __Gen_Hotfix_Delegate372(object p0, object p1, Destiny.Game.EquipPosition p2, int p3, object p4, object p5, object p6);
    /// <summary>
    /// An int maps to a ReserveItem with no receiver, so this suits a static lookup by number.
    /// </summary>
    [HotfixDelegateAttribute]
    public delegate Destiny.Game.ReserveItem __Gen_Hotfix_Delegate373(int p0);
    [HotfixDelegateAttribute]
    public delegate System.Collections.Generic.List<Destiny.Game.ReserveItem> __Gen_Hotfix_Delegate374(bool p0);
    [HotfixDelegateAttribute]
    public delegate System.Collections.Generic.List<Destiny.Game.GameValue> __Gen_Hotfix_Delegate375(object p0, int p1);
    [HotfixDelegateAttribute]
    public delegate System.Collections.Generic.List<int> __Gen_Hotfix_Delegate376(object p0);
    [HotfixDelegateAttribute]
    public delegate bool __Gen_Hotfix_Delegate377(Destiny.Game.SpecialActivityType p0);
    [HotfixDelegateAttribute]
    public delegate Destiny.Game.SpecialActivity __Gen_Hotfix_Delegate378(Destiny.Game.SpecialActivityType p0);
    [HotfixDelegateAttribute]
    public delegate System.Collections.Generic.List<Destiny.Game.SpecialActivityGroup_UI> __Gen_Hotfix_Delegate379(Destiny.Game.SpecialActivityType p0);
    [HotfixDelegateAttribute]
    public delegate int __Gen_Hotfix_Delegate38(object p0, Destiny.Game.DailyActivityBuffType p1);
    [HotfixDelegateAttribute]
    public delegate System.Collections.Generic.List<Destiny.Game.SpecialActivityGroup_UI> __Gen_Hotfix_Delegate380(int p0);
    [HotfixDelegateAttribute]
    public delegate System.Collections.Generic.List<Destiny.Game.Activity_UI> __Gen_Hotfix_Delegate381(object p0, int p1);
    /// <summary>
    /// Four ints and no object mean a static shape. The SignReward result must come back from Lua
    /// as a C# object or nil.
    /// </summary>
    [HotfixDelegateAttribute]
    public delegate Destiny.Game.SignReward __Gen_Hotfix_Delegate382(int p0, int p1, int p2, int p3);
    [HotfixDelegateAttribute]
    public delegate Destiny.Game.RewardSource __Gen_Hotfix_Delegate383(int p0);
    [HotfixDelegateAttribute]
    public delegate System.Collections.Generic.List<Destiny.Game.SpecialActivityGroup_UI> __Gen_Hotfix_Delegate384(object p0, bool p1);
    /// <summary>
    /// The Guid result is a struct, so the Lua function must return a System.Guid value rather than
    /// a string form of one.
    /// </summary>
    [HotfixDelegateAttribute]
    public delegate System.Guid __Gen_Hotfix_Delegate385(object p0);
    [HotfixDelegateAttribute]
    public delegate Destiny.Game.SpecialActivity __Gen_Hotfix_Delegate386(object p0, int p1);
    [HotfixDelegateAttribute]
    public delegate Destiny.Game.SpecialActivity __Gen_Hotfix_Delegate387(object p0, Destiny.Game.SpecialActivityType p1);
    [HotfixDelegateAttribute]
    public delegate Destiny.Game.SpecialActivityProgress __Gen_Hotfix_Delegate388(object p0, int p1, int p2);
    [HotfixDelegateAttribute]
    public delegate System.Collections.Generic.List<Destiny.Game.VIPRewardSource> __Gen_Hotfix_Delegate389(object p0);
    /// <summary>
    /// Nothing goes in and a bool comes out, which fits a static predicate or static bool property.
    /// </summary>
    [HotfixDelegateAttribute]
    public delegate bool __Gen_Hotfix_Delegate39();
    [HotfixDelegateAttribute]
    public delegate Destiny.Game.MonthCardData __Gen_Hotfix_Delegate390(object p0, int p1);
    [HotfixDelegateAttribute]
    public delegate void __Gen_Hotfix_Delegate391(object p0, Destiny.Game.VIPBuffType p1, int p2);
    [HotfixDelegateAttribute]
    public delegate Destiny.Game.OnlineRewardSource __Gen_Hotfix_Delegate392();
    [HotfixDelegateAttribute]
    public delegate Destiny.Game.SpecialShopHistory __Gen_Hotfix_Delegate393(object p0);
    [HotfixDelegateAttribute]
    public delegate System.Collections.Generic.List<Destiny.Game.SpecialShopGrid_UI> __Gen_Hotfix_Delegate394();
    [HotfixDelegateAttribute]
    public delegate System.Collections.Generic.List<Destiny.Game.CopyDropActivity> __Gen_Hotfix_Delegate395();
    [HotfixDelegateAttribute]
    public delegate Destiny.Game.OnlyShowItem_UI __Gen_Hotfix_Delegate396(object p0);
    [HotfixDelegateAttribute]
    public delegate Destiny.Game.RedPacketDisplay __Gen_Hotfix_Delegate397();
    /// <summary>
    /// A Guid is the only input, and there is no receiver, so this fits a static check on an
    /// identifier.
    /// </summary>
    [HotfixDelegateAttribute]
    public delegate bool __Gen_Hotfix_Delegate398(System.Guid p0);
    [HotfixDelegateAttribute]
    public delegate Destiny.Game.RMBBuyRMBStep __Gen_Hotfix_Delegate399();
    /// <summary>
    /// This is the same out and ref pattern as __Gen_Hotfix_Delegate3 with one more object after
    /// them. The Lua function receives p0, p1, p3 and p4, and returns the int followed by p2 and
    /// p3.
    /// </summary>
    [HotfixDelegateAttribute]
    public delegate int __Gen_Hotfix_Delegate4(object p0, int p1, out double p2, ref string p3, object p4);
    [HotfixDelegateAttribute]
    public delegate Destiny.Game.DailyActivityQuest_UI __Gen_Hotfix_Delegate40(object p0);
    [HotfixDelegateAttribute]
    public delegate Destiny.Game.RMBBuyRMBHistory __Gen_Hotfix_Delegate400(System.Guid p0);
    [HotfixDelegateAttribute]
    public delegate Destiny.Game.VIPRewardSource __Gen_Hotfix_Delegate401(int p0);
    [HotfixDelegateAttribute]
    public delegate System.DateTime __Gen_Hotfix_Delegate402(object p0);
    [HotfixDelegateAttribute]
    public delegate UnityEngine.Color __Gen_Hotfix_Delegate41(object p0);
    [HotfixDelegateAttribute]
    public delegate void __Gen_Hotfix_Delegate42(object p0, int p1, object p2);
    /// <summary>
    /// This delegate neither takes nor returns anything, so it fits a static void method without
    /// arguments. Any Lua return values are ignored.
    /// </summary>
    [HotfixDelegateAttribute]
    public delegate void __Gen_Hotfix_Delegate43();
    [HotfixDelegateAttribute]
    public delegate System.Collections.Generic.List<string> __Gen_Hotfix_Delegate44();
    [HotfixDelegateAttribute]
    public delegate void __Gen_Hotfix_Delegate45(object p0, object p1, Destiny.Game.ShopType p2);
    /// <summary>
    /// A single object[] follows the object, so the whole array reaches Lua as one value.
    /// </summary>
    [HotfixDelegateAttribute]
    public delegate void __Gen_Hotfix_Delegate46(object p0, object[] p1);
    [HotfixDelegateAttribute]
    public delegate int __Gen_Hotfix_Delegate47(object p0, object p1, Destiny.Game.ShopType p2, int p3);
    [HotfixDelegateAttribute]
    public delegate void __Gen_Hotfix_Delegate48(object p0, object p1, int p2);
    [HotfixDelegateAttribute]
    public delegate RankingGameShopItem __Gen_Hotfix_Delegate49(object p0, int p1);
    /// <summary>
    /// StructTest is a value type, so it is passed as itself instead of as object. p0 is a copy,
    /// and fields the Lua function changes on it do not reach the caller's variable.
    /// </summary>
    [HotfixDelegateAttribute]
    public delegate UnityEngine.GameObject __Gen_Hotfix_Delegate5(StructTest p0, int p1, object p2);
    [HotfixDelegateAttribute]
    public delegate ConfirmBuyPanel __Gen_Hotfix_Delegate50(object p0);
    [HotfixDelegateAttribute]
    public delegate ShopItemBuyContent __Gen_Hotfix_Delegate51(object p0);
    [HotfixDelegateAttribute]
    public delegate void __Gen_Hotfix_Delegate52(object p0, object p1, int p2, int p3, int p4);
    /// <summary>
    /// An object is followed by six ints, all of which reach Lua as integers in declaration order.
    /// </summary>
    [HotfixDelegateAttribute]
    public delegate void __Gen_Hotfix_Delegate53(object p0, int p1, int p2, int p3, int p4, int p5, int p6);
    [HotfixDelegateAttribute]
    public delegate FormationGodContent __Gen_Hotfix_Delegate54(object p0);
    [HotfixDelegateAttribute]
    public delegate RankingGameInfoContent __Gen_Hotfix_Delegate55(object p0);
    [HotfixDelegateAttribute]
    public delegate RankingGameShopContent __Gen_Hotfix_Delegate56(object p0);
    [HotfixDelegateAttribute]
    public delegate RankingGameReward __Gen_Hotfix_Delegate57(object p0);
    [HotfixDelegateAttribute]
    public delegate RankingGameHeroWeak __Gen_Hotfix_Delegate58(object p0);
    [HotfixDelegateAttribute]
    public delegate UnityEngine.GameObject __Gen_Hotfix_Delegate59(object p0);
    /// <summary>
    /// The struct again comes in by value. Since the result is void, any change the Lua function
    /// makes to p0 is lost when it returns.
    /// </summary>
    [HotfixDelegateAttribute]
    public delegate void __Gen_Hotfix_Delegate6(StructTest p0, object p1);
    [HotfixDelegateAttribute]
    public delegate bool __Gen_Hotfix_Delegate60(int p0);
    /// <summary>
    /// Three ints and an int result, with no object, describe a static arithmetic shape. The next
    /// three delegates vary only the count of ints and the added bool.
    /// </summary>
    [HotfixDelegateAttribute]
    public delegate int __Gen_Hotfix_Delegate61(int p0, int p1, int p2);
    [HotfixDelegateAttribute]
    public delegate int __Gen_Hotfix_Delegate62(int p0, int p1, int p2, bool p3);
    [HotfixDelegateAttribute]
    public delegate int __Gen_Hotfix_Delegate63(int p0, int p1);
    [HotfixDelegateAttribute]
    public delegate int __Gen_Hotfix_Delegate64(int p0, int p1, bool p2);
    [HotfixDelegateAttribute]
    public delegate System.Collections.Generic.List<Destiny.Game.TimeDurationSpan> __Gen_Hotfix_Delegate65();
    [HotfixDelegateAttribute]
    public delegate System.Collections.Generic.List<Destiny.Game.Hero> __Gen_Hotfix_Delegate66(object p0, int p1);
    [HotfixDelegateAttribute]
    public delegate System.Collections.Generic.List<Destiny.Game.HeroSource> __Gen_Hotfix_Delegate67(object p0, int p1);
    [HotfixDelegateAttribute]
    public delegate System.Collections.Generic.List<Destiny.Game.HeroSource> __Gen_Hotfix_Delegate68(object p0, bool p1);
    [HotfixDelegateAttribute]
    public delegate Destiny.Game.Equip __Gen_Hotfix_Delegate69(object p0, Destiny.Game.EquipPosition p1);
    /// <summary>
    /// p0 keeps the XLua.LuaTable type instead of collapsing to object, and the Lua function
    /// receives it as the table it wraps.
    /// </summary>
    [HotfixDelegateAttribute]
    public delegate void __Gen_Hotfix_Delegate7(LuaTable p0, object p1);
    [HotfixDelegateAttribute]
    public delegate int __Gen_Hotfix_Delegate70(object p0, object p1);
    [HotfixDelegateAttribute]
    public delegate System.Collections.Generic.List<Destiny.Game.Hero> __Gen_Hotfix_Delegate71(object p0);
    [HotfixDelegateAttribute]
    public delegate System.Collections.Generic.List<Destiny.Game.Hero_UI> __Gen_Hotfix_Delegate72(object p0);
    [HotfixDelegateAttribute]
    public delegate System.Collections.Generic.List<Destiny.Game.Hero_UI> __Gen_Hotfix_Delegate73(object p0, Destiny.Game.HeroUIType p1);
    [HotfixDelegateAttribute]
    public delegate System.Collections.Generic.List<Destiny.Game.AttributeValue> __Gen_Hotfix_Delegate74(object p0);
    [HotfixDelegateAttribute]
    public delegate System.Collections.Generic.List<Destiny.Game.FoodItem_UI> __Gen_Hotfix_Delegate75(object p0, object p1);
    /// <summary>
    /// This pairs a receiver and one value argument. For an instance method p0 is the instance and
    /// p1 the int; for a static method both are ordinary arguments.
    /// </summary>
    [HotfixDelegateAttribute]
    public delegate void __Gen_Hotfix_Delegate0(object p0, int p1);
    [HotfixDelegateAttribute]
    public delegate int __Gen_Hotfix_Delegate1(object p0);
    [HotfixDelegateAttribute]
    public delegate UnityEngine.Vector3 __Gen_Hotfix_Delegate2(object p0);
    [HotfixDelegateAttribute]
    public delegate int __Gen_Hotfix_Delegate8(object p0);
    [HotfixDelegateAttribute]
    public delegate void __Gen_Hotfix_Delegate9(object p0, object p1);
    [HotfixDelegateAttribute]
    public delegate int __Gen_Hotfix_Delegate10(object p0);
    /// <summary>
    /// WindowType is first and enums cannot declare instance methods, so this shape fits a static
    /// method. Its three bools can only be told apart by position.
    /// </summary>
    [HotfixDelegateAttribute]
    public delegate void __Gen_Hotfix_Delegate11(WindowType p0, bool p1, bool p2, bool p3);
    [HotfixDelegateAttribute]
    public delegate void __Gen_Hotfix_Delegate12(WindowType p0, bool p1);
    [HotfixDelegateAttribute]
    public delegate void __Gen_Hotfix_Delegate13(WindowType p0);
    /// <summary>
    /// The object[] is a plain array parameter. Its elements reach Lua inside that one array rather
    /// than as separate arguments.
    /// </summary>
    [HotfixDelegateAttribute]
    public delegate void __Gen_Hotfix_Delegate14(WindowType p0, bool p1, object[] p2);
    /// <summary>
    /// The result keeps the XLua.LuaTable type, so the Lua function can return a Lua table and xLua
    /// wraps it for the caller.
    /// </summary>
    [HotfixDelegateAttribute]
    public delegate XLua.LuaTable __Gen_Hotfix_Delegate15(object p0);
    [HotfixDelegateAttribute]
    public delegate XLua.LuaTable __Gen_Hotfix_Delegate16(object p0);
    /// <summary>
    /// A float sits between two objects, and the result must be an IEnumerator. The same rule
    /// applies as for the other enumerator shapes: Lua must hand back an enumerator object.
    /// </summary>
    [HotfixDelegateAttribute]
    public delegate System.Collections.IEnumerator __Gen_Hotfix_Delegate17(object p0, float p1, object p2);
    /// <summary>
    /// An int and a SecretLandType with no receiver make a static shape that returns nothing.
    /// </summary>
    [HotfixDelegateAttribute]
    public delegate void __Gen_Hotfix_Delegate18(int p0, Destiny.Game.SecretLandType p1);
    [HotfixDelegateAttribute]
    public delegate void __Gen_Hotfix_Delegate19(object p0);
    [HotfixDelegateAttribute]
    public delegate int __Gen_Hotfix_Delegate20(object p0);
    [HotfixDelegateAttribute]
    public delegate WantedIconItem __Gen_Hotfix_Delegate21(object p0, int p1);
    [HotfixDelegateAttribute]
    public delegate WantedIgnorePanel __Gen_Hotfix_Delegate22(object p0);
    [HotfixDelegateAttribute]
    public delegate WantedRewardListContent __Gen_Hotfix_Delegate23(object p0);
    [HotfixDelegateAttribute]
    public delegate WantedEnemyListContent __Gen_Hotfix_Delegate24(object p0);
    [HotfixDelegateAttribute]
    public delegate System.Collections.Generic.List<Destiny.Game.FormationHero_UI> __Gen_Hotfix_Delegate76(object p0);
    [HotfixDelegateAttribute]
    public delegate string __Gen_Hotfix_Delegate77(Rarity p0);
    [HotfixDelegateAttribute]
    public delegate string __Gen_Hotfix_Delegate78();
    [HotfixDelegateAttribute]
    public delegate bool __Gen_Hotfix_Delegate79(object p0, object p1, object p2);
    /// <summary>
    /// An int is mapped to a Color struct, and the Lua result is copied back by value.
    /// </summary>
    [HotfixDelegateAttribute]
    public delegate UnityEngine.Color __Gen_Hotfix_Delegate80(int p0);
    [HotfixDelegateAttribute]
    public delegate Destiny.Game.Hero __Gen_Hotfix_Delegate81(object p0);
    [HotfixDelegateAttribute]
    public delegate Destiny.Game.AttributeLabelData __Gen_Hotfix_Delegate82(object p0, Destiny.Game.AttributeType p1);
    [HotfixDelegateAttribute]
    public delegate Destiny.Game.AttributeData __Gen_Hotfix_Delegate83(object p0, Destiny.Game.AttributeType p1);
    /// <summary>
    /// An int is converted to AttributeType. The Lua number returned must correspond to a value
    /// xLua accepts for that enum.
    /// </summary>
    [HotfixDelegateAttribute]
    public delegate Destiny.Game.AttributeType __Gen_Hotfix_Delegate84(int p0);
    [HotfixDelegateAttribute]
    public delegate System.Collections.Generic.List<Destiny.Game.Ability_UI> __Gen_Hotfix_Delegate85(object p0);
    [HotfixDelegateAttribute]
    public delegate System.Collections.Generic.List<int> __Gen_Hotfix_Delegate86();
    [HotfixDelegateAttribute]
    public delegate double __Gen_Hotfix_Delegate87(object p0, Destiny.Game.AttributeType p1);
    /// <summary>
    /// Two objects and an AttributeType produce a double. For an instance method, p1 is the
    /// method's first reference argument.
    /// </summary>
    [HotfixDelegateAttribute]
    public delegate double __Gen_Hotfix_Delegate88(object p0, object p1, Destiny.Game.AttributeType p2);
    [HotfixDelegateAttribute]
    public delegate System.Collections.Generic.List<Destiny.Game.AttributeData> __Gen_Hotfix_Delegate89(object p0);
    [HotfixDelegateAttribute]
    public delegate Destiny.Game.ItemSource __Gen_Hotfix_Delegate90(object p0);
    [HotfixDelegateAttribute]
    public delegate System.Collections.Generic.List<Destiny.Game.RefineAttributeValue> __Gen_Hotfix_Delegate91(object p0, int p1);
    [HotfixDelegateAttribute]
    public delegate System.Collections.Generic.List<Destiny.Game.AttributeValue> __Gen_Hotfix_Delegate92(int p0, int p1, int p2);
    [HotfixDelegateAttribute]
    public delegate System.Collections.Generic.List<Destiny.Game.AttributeValue> __Gen_Hotfix_Delegate93(object p0, object p1);
    [HotfixDelegateAttribute]
    public delegate System.Collections.Generic.List<Destiny.Game.BagEquip_UI> __Gen_Hotfix_Delegate94(object p0, object p1);
    [HotfixDelegateAttribute]
    public delegate bool __Gen_Hotfix_Delegate95(object p0, int p1);
    [HotfixDelegateAttribute]
    public delegate Destiny.Game.MoJingSuitSource __Gen_Hotfix_Delegate96(object p0);
    [HotfixDelegateAttribute]
    public delegate System.Collections.Generic.List<Destiny.Game.MoJingSuit_UI> __Gen_Hotfix_Delegate97(object p0);
    [HotfixDelegateAttribute]
    public delegate System.Collections.Generic.List<Destiny.Game.MoJingSuit> __Gen_Hotfix_Delegate98(object p0);
    [HotfixDelegateAttribute]
    public delegate System.Collections.Generic.List<Destiny.Game.AttributeValue> __Gen_Hotfix_Delegate99(object p0, bool p1);
    [HotfixDelegateAttribute]
    public delegate System.Collections.Generic.List<Destiny.Game.AttributeLabelData> __Gen_Hotfix_Delegate100(object p0);
    [HotfixDelegateAttribute]
    public delegate double __Gen_Hotfix_Delegate101(object p0);
    /// <summary>
    /// There are seven parameters and no leading object. An int comes first, so this shape suits a
    /// static method, and p3 is the only reference-typed argument, which collapses to object.
    /// </summary>
    [HotfixDelegateAttribute]
    public delegate System.Collections.Generic.List<Destiny.Game.MoJing_UI> __Gen_Hotfix_Delegate102(int p0, int p1, int p2, object p3, int p4, int p5, Destiny.Game.MoJingConfigType p6);
    /// <summary>
    /// Rarity and two ints with no receiver make a static shape that returns a
    /// List&lt;MoJing_UI&gt;.
    /// </summary>
    [HotfixDelegateAttribute]
    public delegate System.Collections.Generic.List<Destiny.Game.MoJing_UI> __Gen_Hotfix_Delegate103(Rarity p0, int p1, int p2);
    /// <summary>
    /// A Guid is the only input and the result is void, so this is a static action on an
    /// identifier.
    /// </summary>
    [HotfixDelegateAttribute]
    public delegate void __Gen_Hotfix_Delegate104(System.Guid p0);
    [HotfixDelegateAttribute]
    public delegate System.Collections.Generic.List<Destiny.Game.MoJingSuitData_UI> __Gen_Hotfix_Delegate105(object p0);
    /// <summary>
    /// Nested generic returns are matched as written, so List&lt;List&lt;int&gt;&gt; is its own
    /// shape distinct from List&lt;int&gt;.
    /// </summary>
    [HotfixDelegateAttribute]
    public delegate System.Collections.Generic.List<System.Collections.Generic.List<int>> __Gen_Hotfix_Delegate106(object p0, object p1);
    [HotfixDelegateAttribute]
    public delegate System.Collections.Generic.List<int> __Gen_Hotfix_Delegate107(int p0, int p1);
    /// <summary>
    /// This takes no arguments and returns a dictionary whose values are lists. The full nested
    /// type is what identifies the shape.
    /// </summary>
    [HotfixDelegateAttribute]
    public delegate System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<Destiny.Game.MoJing_UI>> __Gen_Hotfix_Delegate108();
    [HotfixDelegateAttribute]
    public delegate System.Collections.Generic.List<Destiny.Game.AbilityBook_UI> __Gen_Hotfix_Delegate109(object p0, object p1);
    [HotfixDelegateAttribute]
    public delegate bool __Gen_Hotfix_Delegate110(object p0, object p1, int p2);
    /// <summary>
    /// Two ints yield a Fashion, and with no object parameter this fits a static method.
    /// </summary>
    [HotfixDelegateAttribute]
    public delegate Destiny.Game.Fashion __Gen_Hotfix_Delegate111(int p0, int p1);
    [HotfixDelegateAttribute]
    public delegate bool __Gen_Hotfix_Delegate112(int p0, int p1);
    [HotfixDelegateAttribute]
    public delegate Destiny.Game.FashionSource __Gen_Hotfix_Delegate113(int p0);
    [HotfixDelegateAttribute]
    public delegate Destiny.Game.FormationHero_UI __Gen_Hotfix_Delegate114();
    [HotfixDelegateAttribute]
    public delegate Rarity __Gen_Hotfix_Delegate115();
    [HotfixDelegateAttribute]
    public delegate Destiny.Game.MoJing_UI __Gen_Hotfix_Delegate116();
    [HotfixDelegateAttribute]
    public delegate Destiny.Game.MoJingType __Gen_Hotfix_Delegate117();
    [HotfixDelegateAttribute]
    public delegate Destiny.Game.ChatMessage __Gen_Hotfix_Delegate118();
    /// <summary>
    /// KeyValuePair&lt;int,int&gt; is a struct and keeps its generic type. The Lua function
    /// receives a copy and reads its Key and Value properties.
    /// </summary>
    [HotfixDelegateAttribute]
    public delegate string __Gen_Hotfix_Delegate119(System.Collections.Generic.KeyValuePair<int, int> p0);
    [HotfixDelegateAttribute]
    public delegate UnityEngine.GameObject __Gen_Hotfix_Delegate120();
    [HotfixDelegateAttribute]
    public delegate void __Gen_Hotfix_Delegate121(object p0);
    /// <summary>
    /// Vector3 stays a value-type parameter and is copied in, so changing it inside Lua leaves the
    /// caller's vector unchanged.
    /// </summary>
    [HotfixDelegateAttribute]
    public delegate System.Collections.IEnumerator __Gen_Hotfix_Delegate122(object p0, object p1, UnityEngine.Vector3 p2);
    [HotfixDelegateAttribute]
    public delegate System.Collections.IEnumerator __Gen_Hotfix_Delegate123(object p0);
    [HotfixDelegateAttribute]
    public delegate MapUnit __Gen_Hotfix_Delegate124();
    [HotfixDelegateAttribute]
    public delegate MapMark __Gen_Hotfix_Delegate125();
    [HotfixDelegateAttribute]
    public delegate GuildPointItem __Gen_Hotfix_Delegate126();
    [HotfixDelegateAttribute]
    public delegate void __Gen_Hotfix_Delegate127(object p0);
    [HotfixDelegateAttribute]
    public delegate void __Gen_Hotfix_Delegate128(object p0);
    [HotfixDelegateAttribute]
    public delegate System.Collections.Generic.Dictionary<int, int> __Gen_Hotfix_Delegate129(object p0);
    [HotfixDelegateAttribute]
    public delegate System.Collections.IEnumerator __Gen_Hotfix_Delegate130(object p0);
    /// <summary>
    /// This takes no arguments and returns a Unity Transform, so it fits a static getter. The Lua
    /// result must be a Transform reference or nil.
    /// </summary>
    [HotfixDelegateAttribute]
    public delegate UnityEngine.Transform __Gen_Hotfix_Delegate131();
    [HotfixDelegateAttribute]
    public delegate System.Collections.Generic.List<MapNPC> __Gen_Hotfix_Delegate132(object p0);
    [HotfixDelegateAttribute]
    public delegate void __Gen_Hotfix_Delegate133(object p0);
    [HotfixDelegateAttribute]
    public delegate void __Gen_Hotfix_Delegate134(object p0);
    [HotfixDelegateAttribute]
    public delegate void __Gen_Hotfix_Delegate135(object p0);
    [HotfixDelegateAttribute]
    public delegate void __Gen_Hotfix_Delegate136(object p0);
    [HotfixDelegateAttribute]
    public delegate System.Collections.Generic.List<Destiny.Game.AreaNPCDrama> __Gen_Hotfix_Delegate137(object p0);
    [HotfixDelegateAttribute]
    public delegate MapBubble __Gen_Hotfix_Delegate138(object p0);
    [HotfixDelegateAttribute]
    public delegate System.Collections.IEnumerator __Gen_Hotfix_Delegate139(object p0);
    [HotfixDelegateAttribute]
    public delegate System.Collections.IEnumerator __Gen_Hotfix_Delegate140(object p0);
    [HotfixDelegateAttribute]
    public delegate System.Collections.Generic.List<MapPositionTag> __Gen_Hotfix_Delegate141(object p0);
    [HotfixDelegateAttribute]
    public delegate MapInputPosition __Gen_Hotfix_Delegate142(object p0);
    /// <summary>
    /// The result is a string array. The Lua function must return a C# string[] that xLua can
    /// convert, not a bare string.
    /// </summary>
    [HotfixDelegateAttribute]
    public delegate string[] __Gen_Hotfix_Delegate143(object p0);
    [HotfixDelegateAttribute]
    public delegate string __Gen_Hotfix_Delegate144(WindowType p0);
    [HotfixDelegateAttribute]
    public delegate MapMark __Gen_Hotfix_Delegate145();
    [HotfixDelegateAttribute]
    public delegate GuildPointItem __Gen_Hotfix_Delegate146();
    [HotfixDelegateAttribute]
    public delegate Destiny.Game.NPCSource __Gen_Hotfix_Delegate147(int p0);
    /// <summary>
    /// A parameterless list of WindowBase fits a static accessor, and the returned list is handed
    /// to the caller as is.
    /// </summary>
    [HotfixDelegateAttribute]
    public delegate System.Collections.Generic.List<WindowBase> __Gen_Hotfix_Delegate148();
    /// <summary>
    /// The dictionary type includes its WindowType key, so only methods returning exactly
    /// Dictionary&lt;WindowType, WindowBase&gt; fit.
    /// </summary>
    [HotfixDelegateAttribute]
    public delegate System.Collections.Generic.Dictionary<WindowType, WindowBase> __Gen_Hotfix_Delegate149();
    /// <summary>
    /// This has the earlier WindowType, bool, object[] parameter list but adds a bool result. Both
    /// are declared because the return type is part of the match.
    /// </summary>
    [HotfixDelegateAttribute]
    public delegate bool __Gen_Hotfix_Delegate150(WindowType p0, bool p1, object[] p2);
    [HotfixDelegateAttribute]
    public delegate void __Gen_Hotfix_Delegate151(object p0);
    [HotfixDelegateAttribute]
    public delegate void __Gen_Hotfix_Delegate152(object p0);
    [HotfixDelegateAttribute]
    public delegate void __Gen_Hotfix_Delegate153(object p0);
    [HotfixDelegateAttribute]
    public delegate void __Gen_Hotfix_Delegate154(object p0);
    [HotfixDelegateAttribute]
    public delegate void __Gen_Hotfix_Delegate155(object p0);
    [HotfixDelegateAttribute]
    public delegate WindowBase __Gen_Hotfix_Delegate156(object p0);
    /// <summary>
    /// WindowType is the only input and enums have no instance methods, so this is a static lookup
    /// returning a WindowBase or nil.
    /// </summary>
    [HotfixDelegateAttribute]
    public delegate WindowBase __Gen_Hotfix_Delegate157(WindowType p0);
    [HotfixDelegateAttribute]
    public delegate bool __Gen_Hotfix_Delegate158(WindowType p0);
    [HotfixDelegateAttribute]
    public delegate void __Gen_Hotfix_Delegate159(object p0);
    [HotfixDelegateAttribute]
    public delegate string __Gen_Hotfix_Delegate160(object p0);
    /// <summary>
    /// An int selects an NGUIRoot with no receiver, so this fits a static method indexed by number.
    /// </summary>
    [HotfixDelegateAttribute]
    public delegate NGUIRoot __Gen_Hotfix_Delegate161(int p0);
    [HotfixDelegateAttribute]
    public delegate GamerInfoContent __Gen_Hotfix_Delegate162();
    [HotfixDelegateAttribute]
    public delegate SystemButtonContent __Gen_Hotfix_Delegate163();
    [HotfixDelegateAttribute]
    public delegate GamerChatContent __Gen_Hotfix_Delegate164();
    [HotfixDelegateAttribute]
    public delegate UnityEngine.Transform __Gen_Hotfix_Delegate165(object p0);
    [HotfixDelegateAttribute]
    public delegate UnityEngine.GameObject __Gen_Hotfix_Delegate166(object p0);
    [HotfixDelegateAttribute]
    public delegate WindowRoot __Gen_Hotfix_Delegate167();
    [HotfixDelegateAttribute]
    public delegate FightBeginPrompt __Gen_Hotfix_Delegate168();
    [HotfixDelegateAttribute]
    public delegate LoadingPanel __Gen_Hotfix_Delegate169();
    [HotfixDelegateAttribute]
    public delegate FixedMessage __Gen_Hotfix_Delegate170();
    /// <summary>
    /// An object followed by a bool gives a bool. For an instance method, p1 is its only argument.
    /// </summary>
    [HotfixDelegateAttribute]
    public delegate bool __Gen_Hotfix_Delegate171(object p0, bool p1);
    [HotfixDelegateAttribute]
    public delegate bool __Gen_Hotfix_Delegate172(object p0);
    [HotfixDelegateAttribute]
    public delegate System.Collections.Generic.List<FixedMessage> __Gen_Hotfix_Delegate173(object p0);
    [HotfixDelegateAttribute]
    public delegate ScrollMessage __Gen_Hotfix_Delegate174();
    [HotfixDelegateAttribute]
    public delegate void __Gen_Hotfix_Delegate175(object p0);
    [HotfixDelegateAttribute]
    public delegate void __Gen_Hotfix_Delegate176(object p0);
    [HotfixDelegateAttribute]
    public delegate BuyGoldContent __Gen_Hotfix_Delegate177();
    [HotfixDelegateAttribute]
    public delegate BuyEnergyContent __Gen_Hotfix_Delegate178();
    [HotfixDelegateAttribute]
    public delegate DescContent __Gen_Hotfix_Delegate179();
    [HotfixDelegateAttribute]
    public delegate GuildDonateContent __Gen_Hotfix_Delegate180();
    [HotfixDelegateAttribute]
    public delegate SocialGamerDetailContent __Gen_Hotfix_Delegate181();
    [HotfixDelegateAttribute]
    public delegate OtherHeroEquipDetailContent __Gen_Hotfix_Delegate182();
    [HotfixDelegateAttribute]
    public delegate OtherPlayerContent __Gen_Hotfix_Delegate183();
    [HotfixDelegateAttribute]
    public delegate MaterialFromListContent __Gen_Hotfix_Delegate184();
    [HotfixDelegateAttribute]
    public delegate EquipFromListContent __Gen_Hotfix_Delegate185();
    [HotfixDelegateAttribute]
    public delegate SystemOpenContent __Gen_Hotfix_Delegate186(object p0);
    [HotfixDelegateAttribute]
    public delegate CopyDetailContent __Gen_Hotfix_Delegate187();
    [HotfixDelegateAttribute]
    public delegate RechargeContent __Gen_Hotfix_Delegate188();
    [HotfixDelegateAttribute]
    public delegate Chat __Gen_Hotfix_Delegate189();
    [HotfixDelegateAttribute]
    public delegate TowerController __Gen_Hotfix_Delegate190();
    /// <summary>
    /// The result is itself a delegate type. The Lua replacement hands back something convertible
    /// to Action&lt;TowerRoomType&gt;, either a C# delegate it obtained or a Lua function xLua can
    /// adapt to that type.
    /// </summary>
    [HotfixDelegateAttribute]
    public delegate System.Action<TowerRoomType> __Gen_Hotfix_Delegate191(object p0);
    [HotfixDelegateAttribute]
    public delegate BuildUIBase __Gen_Hotfix_Delegate192();
    [HotfixDelegateAttribute]
    public delegate void __Gen_Hotfix_Delegate193(object p0);
    [HotfixDelegateAttribute]
    public delegate bool __Gen_Hotfix_Delegate194(object p0);
    /// <summary>
    /// A Vector3 is returned by value from a single object input, which fits an instance getter
    /// when p0 is the receiver.
    /// </summary>
    [HotfixDelegateAttribute]
    public delegate UnityEngine.Vector3 __Gen_Hotfix_Delegate195(object p0);
    [HotfixDelegateAttribute]
    public delegate MijingPickCardOutContent __Gen_Hotfix_Delegate196();
    [HotfixDelegateAttribute]
    public delegate GainNewWikiColletionContent __Gen_Hotfix_Delegate197();
    [HotfixDelegateAttribute]
    public delegate GuildPointAccountContent __Gen_Hotfix_Delegate198();
    [HotfixDelegateAttribute]
    public delegate GamerUpContent __Gen_Hotfix_Delegate199();
    /// <summary>
    /// From here through EffectAnimatorType, every delegate takes no arguments and returns one
    /// specific type. Each return type differs, so each needs its own declaration.
    /// </summary>
    [HotfixDelegateAttribute]
    public delegate GainReward __Gen_Hotfix_Delegate200();
    [HotfixDelegateAttribute]
    public delegate FightingUp __Gen_Hotfix_Delegate201();
    [HotfixDelegateAttribute]
    public delegate GainHeroContent __Gen_Hotfix_Delegate202();
    [HotfixDelegateAttribute]
    public delegate GainFashionContent __Gen_Hotfix_Delegate203();
    [HotfixDelegateAttribute]
    public delegate GainMealContent __Gen_Hotfix_Delegate204();
    [HotfixDelegateAttribute]
    public delegate GainNewGodContent __Gen_Hotfix_Delegate205();
    [HotfixDelegateAttribute]
    public delegate GainNewGodSkillContent __Gen_Hotfix_Delegate206();
    [HotfixDelegateAttribute]
    public delegate DungeonOpenContent __Gen_Hotfix_Delegate207();
    [HotfixDelegateAttribute]
    public delegate PrestigeUpgrade __Gen_Hotfix_Delegate208();
    [HotfixDelegateAttribute]
    public delegate QuestCompleteContent __Gen_Hotfix_Delegate209();
    [HotfixDelegateAttribute]
    public delegate HeroStarUpContent __Gen_Hotfix_Delegate210();
    [HotfixDelegateAttribute]
    public delegate HeroAttStrengthUpContent __Gen_Hotfix_Delegate211();
    [HotfixDelegateAttribute]
    public delegate HeroRoleUpContent __Gen_Hotfix_Delegate212();
    [HotfixDelegateAttribute]
    public delegate HeroAdvancedContent __Gen_Hotfix_Delegate213();
    [HotfixDelegateAttribute]
    public delegate SmithyRufundPanel __Gen_Hotfix_Delegate214();
    [HotfixDelegateAttribute]
    public delegate GainGrooveContent __Gen_Hotfix_Delegate215();
    [HotfixDelegateAttribute]
    public delegate ArenaHistoryRankContent __Gen_Hotfix_Delegate216();
    [HotfixDelegateAttribute]
    public delegate DigGainRewardContent __Gen_Hotfix_Delegate217();
    [HotfixDelegateAttribute]
    public delegate GainRewardList __Gen_Hotfix_Delegate218();
    [HotfixDelegateAttribute]
    public delegate GainNewFetterContent __Gen_Hotfix_Delegate219();
    [HotfixDelegateAttribute]
    public delegate QuestClearContent __Gen_Hotfix_Delegate220();
    [HotfixDelegateAttribute]
    public delegate HeroUpgradePrompt __Gen_Hotfix_Delegate221();
    [HotfixDelegateAttribute]
    public delegate LearnNewTechnologyContent __Gen_Hotfix_Delegate222();
    [HotfixDelegateAttribute]
    public delegate BindMobileOKContent __Gen_Hotfix_Delegate223();
    [HotfixDelegateAttribute]
    public delegate GainExtraHeroContent __Gen_Hotfix_Delegate224();
    [HotfixDelegateAttribute]
    public delegate LevelInvestmentOKContent __Gen_Hotfix_Delegate225();
    [HotfixDelegateAttribute]
    public delegate SpecialShopBuyOkContent __Gen_Hotfix_Delegate226();
    [HotfixDelegateAttribute]
    public delegate WorldQuestCompleteContent __Gen_Hotfix_Delegate227();
    [HotfixDelegateAttribute]
    public delegate GainNewBuffContent __Gen_Hotfix_Delegate228();
    [HotfixDelegateAttribute]
    public delegate GetOnlineRewardContent __Gen_Hotfix_Delegate229();
    [HotfixDelegateAttribute]
    public delegate VoidTestFailedContent __Gen_Hotfix_Delegate230();
    [HotfixDelegateAttribute]
    public delegate VoidTestExcellentContent __Gen_Hotfix_Delegate231();
    [HotfixDelegateAttribute]
    public delegate EffectMessageContent __Gen_Hotfix_Delegate232();
    [HotfixDelegateAttribute]
    public delegate WantedRewardContent __Gen_Hotfix_Delegate233();
    [HotfixDelegateAttribute]
    public delegate VoidTestFirstRewardContent __Gen_Hotfix_Delegate234();
    [HotfixDelegateAttribute]
    public delegate DepositGainContent __Gen_Hotfix_Delegate235();
    [HotfixDelegateAttribute]
    public delegate EquipPaybackPanel __Gen_Hotfix_Delegate236();
    [HotfixDelegateAttribute]
    public delegate SweepConfirm __Gen_Hotfix_Delegate237();
    [HotfixDelegateAttribute]
    public delegate Destiny.Game.Hero __Gen_Hotfix_Delegate238();
    /// <summary>
    /// An enum is returned without arguments, so the Lua result must convert to EffectAnimatorType.
    /// </summary>
    [HotfixDelegateAttribute]
    public delegate EffectAnimatorType __Gen_Hotfix_Delegate239();
    /// <summary>
    /// A single object goes in and nothing comes out. For an instance method this is just the
    /// receiver, which fits a parameterless void method.
    /// </summary>
    [HotfixDelegateAttribute]
    public delegate void __Gen_Hotfix_Delegate240(object p0);
    [HotfixDelegateAttribute]
    public delegate void __Gen_Hotfix_Delegate241(object p0);
    [HotfixDelegateAttribute]
    public delegate void __Gen_Hotfix_Delegate242(object p0);
    /// <summary>
    /// One object goes in and a bool comes out. When p0 is the instance, this suits a parameterless
    /// instance predicate or bool property getter.
    /// </summary>
    [HotfixDelegateAttribute]
    public delegate bool __Gen_Hotfix_Delegate243(object p0);
}
