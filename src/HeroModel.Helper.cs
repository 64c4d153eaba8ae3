/*
 * Turns the player's heroes, equipment, hero sources, mo jing pieces, suits, ability books and
 * fashions from LocalCache and SourceCache into sorted lists, display values and yes/no checks for
 * hero screens. Each method first checks its own patch slot; when the slot is set, it returns that
 * delegate's result and skips the C# body. Most methods read the cached gamer (LocalCache.Gamer)
 * and source tables, not just their arguments, so the same call can give different results after
 * the gamer data changes. Several methods build on each other: GetAttributeValue calls
 * GetAttributeLabelDataList, which compares with GetBaseAttributeList; HasEquipToWear filters
 * GetHeroEquipList; and the forge checks all go through GetUpgradeEquip. The mo jing grid methods
 * pad their lists with nulls so the grid fills whole rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Destiny.Framework;
using Destiny.Game;
using UnityEngine;
using Game = Destiny.Game;

/// <summary>
/// Static extension helpers. The only mutable state is the lazily filled unlock-level list and the
/// patch slots, and every caller shares them.
/// </summary>
public static class HeroUIHelper
{
    /// <summary>
    /// Cached unlock levels for book abilities. It stays null until the first
    /// GetUnlockBookAbilityLevel call, and RenewUnlockBookAbilityLevel replaces it. Entry i is the
    /// release level shown for book slot i in GetHeroRoleAbilityList.
    /// </summary>
    private static List<int> _unlockBookAbilityLevel;

    /// <summary>
    /// Groups of attribute type numbers used by GetAttributeType. A number in AttType0 maps to 0,
    /// AttType1 to 1, and so on. The groups are checked in that order, and no number appears in two
    /// lists, so the order does not change any result.
    /// </summary>
    private static List<int> AttType0 = new List<int> { 300, 301, 302 };
    private static List<int> AttType1 = new List<int> { 2, 14, 11, 12, 13 };
    private static List<int> AttType2 = new List<int> { 54, 56, 50, 52, 30, 100, 9, 700, 400, 401, 59, 62 };
    /// <summary>
    /// Largest group: sixteen numbers that all make GetAttributeType return 3.
    /// </summary>
    private static List<int> AttType3 = new List<int> { 501, 502, 503, 504, 505, 506, 507, 508, 600, 601, 602, 603, 604, 605, 606, 607 };

    /// <summary>
    /// Patch slots, one per method. A null slot runs the C# body. The delegate type number must
    /// match the method's signature, so overloads sharing a name use separate Hotfix0 and Hotfix1
    /// slots.
    /// </summary>
    private static XLua.__Gen_Hotfix_Delegate66 __Hotfix0_GetGamerHerosByTabTag;
    private static XLua.__Gen_Hotfix_Delegate67 __Hotfix0_GetUnGetHeroSourcesByTabTag;
    private static XLua.__Gen_Hotfix_Delegate68 __Hotfix0_GetUnGetOrCanGetFromHeroSource;
    private static XLua.__Gen_Hotfix_Delegate69 __Hotfix0_GetEquipByPos;
    private static XLua.__Gen_Hotfix_Delegate70 __Hotfix0_GetUngetSourceOrder;
    private static XLua.__Gen_Hotfix_Delegate71 __Hotfix0_ToHeroList;
    private static XLua.__Gen_Hotfix_Delegate72 __Hotfix0_ToHeroListUI;
    private static XLua.__Gen_Hotfix_Delegate73 __Hotfix1_ToHeroListUI;
    /// <summary>
    /// Uses the same delegate type as the Hero overload of ToHeroListUI, because both take a hero
    /// list and return a Hero_UI list. Only the slot is separate.
    /// </summary>
    private static XLua.__Gen_Hotfix_Delegate72 __Hotfix0_ToHeroItemUseUI;
    private static XLua.__Gen_Hotfix_Delegate37 __Hotfix0_GetAbilityReleaseText;
    private static XLua.__Gen_Hotfix_Delegate74 __Hotfix0_GetBaseAttributeList;
    private static XLua.__Gen_Hotfix_Delegate75 __Hotfix0_ToFoodItemUI;
    private static XLua.__Gen_Hotfix_Delegate66 __Hotfix0_GetHeroListForFormation;
    private static XLua.__Gen_Hotfix_Delegate76 __Hotfix0_ToFormationHeroUIList;
    private static XLua.__Gen_Hotfix_Delegate77 __Hotfix0_GetHeroRarityBorder;
    private static XLua.__Gen_Hotfix_Delegate77 __Hotfix0_GetHeroRarityBorder2;
    private static XLua.__Gen_Hotfix_Delegate77 __Hotfix0_GetHeroRarityBottom;
    private static XLua.__Gen_Hotfix_Delegate78 __Hotfix0_GetDefaultHeroIcon;
    private static XLua.__Gen_Hotfix_Delegate79 __Hotfix0_SetMobIcon;
    private static XLua.__Gen_Hotfix_Delegate37 __Hotfix0_GetAbilityExtraText;
    private static XLua.__Gen_Hotfix_Delegate80 __Hotfix0_GetHeroNameColor;
    private static XLua.__Gen_Hotfix_Delegate37 __Hotfix0_GetRediretionText;
    private static XLua.__Gen_Hotfix_Delegate81 __Hotfix0_Clone;
    private static XLua.__Gen_Hotfix_Delegate82 __Hotfix0_GetAttributeData;
    private static XLua.__Gen_Hotfix_Delegate83 __Hotfix1_GetAttributeData;
    private static XLua.__Gen_Hotfix_Delegate84 __Hotfix0_GetMainAttributeType;
    private static XLua.__Gen_Hotfix_Delegate31 __Hotfix0_GetMainAttributeTypeName;
    private static XLua.__Gen_Hotfix_Delegate85 __Hotfix0_ToAbilityUIList;
    private static XLua.__Gen_Hotfix_Delegate85 __Hotfix0_GetHeroRoleAbilityList;
    private static XLua.__Gen_Hotfix_Delegate86 __Hotfix0_GetUnlockBookAbilityLevel;
    private static XLua.__Gen_Hotfix_Delegate43 __Hotfix0_RenewUnlockBookAbilityLevel;
    private static XLua.__Gen_Hotfix_Delegate20 __Hotfix0_GetLifeChartApproveRank;
    private static XLua.__Gen_Hotfix_Delegate20 __Hotfix0_GetLastChartRank;
    private static XLua.__Gen_Hotfix_Delegate20 __Hotfix0_GetLifeChartPrepareRank;
    private static XLua.__Gen_Hotfix_Delegate74 __Hotfix0_GetRoleUpgradeAttrList;
    private static XLua.__Gen_Hotfix_Delegate87 __Hotfix0_getStarAtt;
    private static XLua.__Gen_Hotfix_Delegate88 __Hotfix0_getStarUpAtt;
    private static XLua.__Gen_Hotfix_Delegate88 __Hotfix0_getStarPrewAtt;
    private static XLua.__Gen_Hotfix_Delegate89 __Hotfix0_GetAttributeLabelDataList;
    private static XLua.__Gen_Hotfix_Delegate87 __Hotfix0_GetAttributeValue;
    private static XLua.__Gen_Hotfix_Delegate30 __Hotfix0_GetAttributeType;
    private static XLua.__Gen_Hotfix_Delegate90 __Hotfix0_GetUpgradeEquip;
    private static XLua.__Gen_Hotfix_Delegate90 __Hotfix0_GetMaxUpgradeEquip;
    private static XLua.__Gen_Hotfix_Delegate91 __Hotfix0_GetEquipRefineAttList;
    private static XLua.__Gen_Hotfix_Delegate36 __Hotfix0_isEquipCanForgin;
    private static XLua.__Gen_Hotfix_Delegate36 __Hotfix0_IsEquipGonnaForgin;
    private static XLua.__Gen_Hotfix_Delegate36 __Hotfix0_IsEquipGonnaRefine;
    private static XLua.__Gen_Hotfix_Delegate36 __Hotfix0_IsEquipCanRefine;
    private static XLua.__Gen_Hotfix_Delegate36 __Hotfix0_IsEquipCanBreach;
    private static XLua.__Gen_Hotfix_Delegate92 __Hotfix0_GetIncreaseMobAttribute;
    private static XLua.__Gen_Hotfix_Delegate92 __Hotfix0_GetMobAttributeList;
    private static XLua.__Gen_Hotfix_Delegate93 __Hotfix0_IncreaseAttributeList;
    private static XLua.__Gen_Hotfix_Delegate87 __Hotfix0_GetValue;
    private static XLua.__Gen_Hotfix_Delegate94 __Hotfix0_GetHeroEquipList;
    private static XLua.__Gen_Hotfix_Delegate36 __Hotfix0_HasEquipToWear;
    private static XLua.__Gen_Hotfix_Delegate95 __Hotfix0_IsMineFetter;
    private static XLua.__Gen_Hotfix_Delegate20 __Hotfix0_GettHeroAllStart;
    private static XLua.__Gen_Hotfix_Delegate25 __Hotfix0_IsFetterNew;
    private static XLua.__Gen_Hotfix_Delegate96 __Hotfix0_GetSuitByMoJing;
    private static XLua.__Gen_Hotfix_Delegate97 __Hotfix0_GetAllSuitList;
    private static XLua.__Gen_Hotfix_Delegate97 __Hotfix0_ToSuiUIList;
    private static XLua.__Gen_Hotfix_Delegate98 __Hotfix0_GetSuitListByMoJing;
    private static XLua.__Gen_Hotfix_Delegate99 __Hotfix0_GetMoJingAttList;
    private static XLua.__Gen_Hotfix_Delegate93 __Hotfix0_GetMoJingAttListByPrefix;
    private static XLua.__Gen_Hotfix_Delegate74 __Hotfix0_GetMaxMoJingAttList;
    private static XLua.__Gen_Hotfix_Delegate100 __Hotfix0_GetMoJingAttLabelList;
    private static XLua.__Gen_Hotfix_Delegate74 __Hotfix0_GetMaxAttByPrefixData;
    private static XLua.__Gen_Hotfix_Delegate101 __Hotfix0_GetMoJingAttRatio;
    private static XLua.__Gen_Hotfix_Delegate102 __Hotfix0_GetMoJingList;
    private static XLua.__Gen_Hotfix_Delegate103 __Hotfix0_GetMoJingListByRarity;
    private static XLua.__Gen_Hotfix_Delegate20 __Hotfix0_GetSuitID;
    private static XLua.__Gen_Hotfix_Delegate25 __Hotfix0_IsMoJingMaxExp;
    private static XLua.__Gen_Hotfix_Delegate104 __Hotfix0_ClearNew;
    private static XLua.__Gen_Hotfix_Delegate105 __Hotfix0_GetMoJingSuitDataList;
    private static XLua.__Gen_Hotfix_Delegate25 __Hotfix0_IsHeroPvPMoJingEffect;
    private static XLua.__Gen_Hotfix_Delegate106 __Hotfix0_GetPrefixList;
    private static XLua.__Gen_Hotfix_Delegate107 __Hotfix0_GetPrefix;
    private static XLua.__Gen_Hotfix_Delegate108 __Hotfix0_GetSellMoJingList;
    private static XLua.__Gen_Hotfix_Delegate109 __Hotfix0_GetAbilityBookItems;
    private static XLua.__Gen_Hotfix_Delegate110 __Hotfix0_checkIsAbilityRule;
    private static XLua.__Gen_Hotfix_Delegate111 __Hotfix0_GetFashion;
    private static XLua.__Gen_Hotfix_Delegate112 __Hotfix0_HasWearFashion;
    private static XLua.__Gen_Hotfix_Delegate113 __Hotfix0_GetHeroForeverFashion;

    #region 英雄界面部分

    /// <summary>
    /// 按照职业筛选
    /// </summary>
    /// <param name="heroList"></param>
    /// <param name="tag"></param>
    /// <returns></returns>
    public static List<Game.Hero> GetGamerHerosByTabTag(this List<Game.Hero> heroList, int tag)
    {
	//------  Hotfix  ---
	if (__Hotfix0_GetGamerHerosByTabTag != null)
            return __Hotfix0_GetGamerHerosByTabTag(heroList, tag);
	//------  Hotfix  ---
	
	
	if (tag == 0)
            return heroList;
        // Reached only for nonzero tags. Tag 0 already returned the caller's own list object, not
        // a copy, so later changes to that result change the input. This filter keeps heroes whose
        // Data.BasicRoleID equals the tag, in input order. A tag that no hero has gives a new
        // empty list.
        return heroList.Where(h => h.Data.BasicRoleID == tag).ToList();
    }

    /// <summary>
    /// 未获得英雄，按照职业筛选
    /// </summary>
    /// <param name="heroList"></param>
    /// <param name="tag"></param>
    /// <returns></returns>
    public static List<HeroSource> GetUnGetHeroSourcesByTabTag(this List<Game.Hero> heroList, int tag)
    {
	//------  Hotfix  ---
	if (__Hotfix0_GetUnGetHeroSourcesByTabTag != null)
            return __Hotfix0_GetUnGetHeroSourcesByTabTag(heroList, tag);
	//------  Hotfix  ---
	
	
	var sources = SourceCache<HeroSource>.GetSourceList()
            .Where(s => s.SourceVersion == 0).ToList();
        // Only sources with SourceVersion 0 get past the previous filter. A positive tag then
        // narrows them to one BasicRoleID; zero or negative tags keep every role.
        if (tag > 0)
        {
            sources = sources.Where(s => s.BasicRoleID == tag).ToList();
        }

        // A source counts as not owned when no hero in heroList has its HeroID. The check scans
        // heroList once per source, so the cost grows with both list sizes.
        var ungetSources = sources.Where(hs => !heroList.Has(h => h.HeroID == hs.HeroID)).ToList();
        var itemList = LocalCache.Gamer.ItemList;
        // Sorted by GetUngetSourceOrder, highest first. Sources with enough fragments (200 plus
        // the required count) come first, then partly collected ones (the percentage held), then
        // sources without a fragment item (0). OrderByDescending is stable, so ties keep the order
        // SourceCache returned.
        ungetSources = ungetSources.OrderByDescending(s => GetUngetSourceOrder(s, itemList)).ToList();
	
	
	return ungetSources;
    }

    /// <summary>
    /// 未获得英雄 可获得 不可获得
    /// </summary>
    /// <param name="heroList"></param>
    /// <param name="canGet"></param>
    /// <returns></returns>
    public static List<HeroSource> GetUnGetOrCanGetFromHeroSource(this List<HeroSource> heroList, bool canGet)
    {
	//------  Hotfix  ---
	if (__Hotfix0_GetUnGetOrCanGetFromHeroSource != null)
            return __Hotfix0_GetUnGetOrCanGetFromHeroSource(heroList, canGet);
	//------  Hotfix  ---
	
	
	var itemList = LocalCache.Gamer.ItemList;
        // Both branches run the same HeroHelper.IsHeroFragmentOk test against the cached gamer's
        // items. canGet true keeps the sources that pass, false keeps those that fail, and each
        // branch returns a new list.
        if (canGet)
        {
            return heroList.Where(t => HeroHelper.IsHeroFragmentOk(t, itemList) == true).ToList();
        }
        return heroList.Where(t => !HeroHelper.IsHeroFragmentOk(t, itemList)).ToList();
    }

    /// <summary>
    /// 获取对应位置的装备
    /// </summary>
    /// <param name="equipList"></param>
    /// <param name="pos"></param>
    /// <returns></returns>
    public static Game.Equip GetEquipByPos(this List<Game.Equip> equipList, EquipPosition pos)
    {
	//------  Hotfix  ---
	if (__Hotfix0_GetEquipByPos != null)
            return __Hotfix0_GetEquipByPos(equipList, pos);
	//------  Hotfix  ---
	
	
	Equip res = null;
        // Linear scan that stops at the first equip whose Position matches. Later equips at the
        // same position are ignored. Null is returned when nothing matches or the list is empty.
        var length = equipList.Count;
        for (int i = 0; i < length; i++)
        {
            if (equipList[i].Position == pos)
            {
                res = equipList[i];
                break;
            }
        }
        return res;
    }

    /// <summary>
    /// 英雄未拥有优先级
    /// </summary>
    /// <param name="source"></param>
    /// <param name="itemList"></param>
    /// <returns></returns>
    private static int GetUngetSourceOrder(HeroSource source, List<Game.Item> itemList)
    {
	//------  Hotfix  ---
	if (__Hotfix0_GetUngetSourceOrder != null)
            return __Hotfix0_GetUngetSourceOrder(source, itemList);
	//------  Hotfix  ---
	
	
	if (source.FragmentItemID == 0)
            return 0;
        // Fragment item ID 0 has already scored 0. When enough fragments are held, the score is
        // 200 plus the required count; for example, a hero needing 80 fragments scores 280. Among
        // ready heroes, the one needing more fragments therefore sorts first, and every ready hero
        // sorts above any partial one.
        if (HeroHelper.IsHeroFragmentOk(source, itemList))
            return 200 + source.FragmentItemNumber;
        int myNumber = ItemHelper.GetItemNumber(itemList, source.FragmentItemID);
        int totalNumber = source.FragmentItemNumber;
        // Otherwise the score is the percentage of required fragments held. Convert.ToInt32 rounds
        // halves to the nearest even number: holding 30 of 80 gives 37.5, which becomes 38, and
        // holding 0 gives 0.
        return Convert.ToInt32(100.0 * (myNumber * 1.0 / totalNumber));
    }

    /// <summary>
    /// 转换成服务器的基本英雄
    /// </summary>
    /// <param name="heroList"></param>
    /// <returns></returns>
    public static List<Game.Hero> ToHeroList(this List<HeroDisplay> heroList)
    {
	//------  Hotfix  ---
	if (__Hotfix0_ToHeroList != null)
            return __Hotfix0_ToHeroList(heroList);
	//------  Hotfix  ---
	
	
	var res = new List<Game.Hero>();
        // Creates new Hero objects carrying only HeroID, Fighting, Level, StarLevel and RoleID
        // from each display entry, in input order. All other Hero fields keep the defaults of a
        // new Hero, so only code that reads those five fields gets meaningful values.
        var length = heroList.Count;
        for (int i = 0; i < length; i++)
        {
            HeroDisplay v = heroList[i];
            res.Add(new Game.Hero()
            {
                HeroID = v.HeroID,
                Fighting = v.Fighting,
                Level = v.Level,
                StarLevel = v.StarLevel,
                RoleID = v.RoleID,
            });
        }
        return res;
    }

    /// <summary>
    /// 获得Hero_UI集合
    /// </summary>
    /// <param name="heroList"></param>
    /// <returns></returns>
    public static List<Game.Hero_UI> ToHeroListUI(this List<Game.Hero> heroList)
    {
	//------  Hotfix  ---
	if (__Hotfix0_ToHeroListUI != null)
            return __Hotfix0_ToHeroListUI(heroList);
	//------  Hotfix  ---
	
	
	var uiList = new List<Game.Hero_UI>();
        var length = heroList.Count;
        for (int i = 0; i < length; i++)
        {
            var hero = heroList[i];
            uiList.Add(new Game.Hero_UI(hero, HeroUIType.Normal));
        }
        // Highest Level first, then highest StarLevel. Heroes equal on both keep their input
        // order, because LINQ ordering is stable.
        uiList = uiList.OrderByDescending(t => t.Level).ThenByDescending(t => t.StarLevel).ToList();

        return uiList;
    }

    /// <summary>
    /// 获取Hero_UI集合
    /// </summary>
    /// <param name="heroList"></param>
    /// <param name="type"></param>
    /// <returns></returns>
    public static List<Game.Hero_UI> ToHeroListUI(this List<HeroSource> heroList, HeroUIType type = HeroUIType.UnGetList)
    {
	//------  Hotfix  ---
	if (__Hotfix1_ToHeroListUI != null)
            return __Hotfix1_ToHeroListUI(heroList, type);
	//------  Hotfix  ---
	
	
	var uiList = new List<Game.Hero_UI>();
        var length = heroList.Count;
        for (int i = 0; i < length; i++)
        {
            var hero = heroList[i];
            uiList.Add(new Game.Hero_UI(hero, type));
        }
        // Sorted by HasFragmentNumber descending, then by StillNeedFragNum ascending, then by
        // Data.InitialStarLevel descending. When callers pass only the list, the wrappers use the
        // default type UnGetList.
        uiList = uiList.OrderByDescending(t => t.HasFragmentNumber).ThenBy(t => t.StillNeedFragNum).ThenByDescending(t => t.Data.InitialStarLevel).ToList();
        return uiList;
    }

    /// <summary>
    /// 转换为英雄UI
    /// </summary>
    /// <param name="heroList"></param>
    /// <returns></returns>
    public static List<Game.Hero_UI> ToHeroItemUseUI(this List<Game.Hero> heroList)
    {
        //------  Hotfix  ---
	if (__Hotfix0_ToHeroItemUseUI != null)
            return __Hotfix0_ToHeroItemUseUI(heroList);
	//------  Hotfix  ---
	
	
	var uiList = new List<Game.Hero_UI>();
        // Wraps heroes the same way as ToHeroListUI but with HeroUIType.ItemUse and without
        // sorting, so entries stay in input order.
        var length = heroList.Count;
        for (int i = 0; i < length; i++)
        {
            var hero = heroList[i];
            uiList.Add(new Game.Hero_UI(hero, HeroUIType.ItemUse));
        }
        return uiList;
    }

    /// <summary>
    /// 能力开放的文本
    /// </summary>
    /// <param name="roleAbility"></param>
    /// <returns></returns>
    public static string GetAbilityReleaseText(RoleAbility roleAbility)
    {
	//------  Hotfix  ---
	if (__Hotfix0_GetAbilityReleaseText != null)
            return __Hotfix0_GetAbilityReleaseText(roleAbility);
	//------  Hotfix  ---
	
	
	return $"{string.Empty}{TranslationHelper.Translate("Msg_YXSZ")}{roleAbility.Order}{TranslationHelper.Translate("Msg_JSJS")}{string.Empty}";
    }

    /// <summary>
    /// 获取基础属性集合
    /// </summary>
    /// <param name="hero"></param>
    /// <returns></returns>
    public static List<AttributeValue> GetBaseAttributeList(this Game.Hero hero)
    {
	//------  Hotfix  ---
	if (__Hotfix0_GetBaseAttributeList != null)
            return __Hotfix0_GetBaseAttributeList(hero);
	//------  Hotfix  ---
	
	
	var listAtt = new List<AttributeValue>();
        // First layer: mob growth attributes at the hero's level and star, combined with a factor
        // of 1.
        var listRank = AttributeHelper.GetMobAttributeList(hero.Mob.MobID, hero.Level, hero.StarLevel);
        AttributeHelper.Combine(listAtt, listRank, 1);
        
        var lifechartGetLevelAtt = Calculation.Instance().GetHeroLifeChartAttributeList(hero.HeroID, hero.LifeChartLevel);
        // Second layer: life chart attributes for the current LifeChartLevel. These are passed
        // hero.Level as Combine's third argument, while the mob and role layers pass 1.
        AttributeHelper.Combine(listAtt, lifechartGetLevelAtt, hero.Level);
        
        var roleRank= Calculation.Instance().GetHeroRoleAttributeList(hero.HeroID, hero.RoleID, hero.RoleLevel);
        AttributeHelper.Combine(listAtt, roleRank,1);
        // The result holds only these three layers. GetAttributeLabelDataList uses it as the
        // "before" baseline and reports the rest of the hero's AttributeTable as added value.
        return listAtt;
    }

    /// <summary>
    /// 转化
    /// </summary>
    /// <param name="foodList"></param>
    /// <returns></returns>
    public static List<FoodItem_UI> ToFoodItemUI(this List<Game.Item> foodList, Game.Hero hero)
    {
	//------  Hotfix  ---
	if (__Hotfix0_ToFoodItemUI != null)
            return __Hotfix0_ToFoodItemUI(foodList, hero);
	//------  Hotfix  ---
	
	
	var listRes = new List<FoodItem_UI>();
        var i = 0;
        var length = foodList.Count;
        var listFoods = hero.Data.FavouriteFoodList;
        for (; i < length; i++)
        {
            var food = foodList[i];
            // A favourite food entry gives that item its own Ratio. A food not in the hero's
            // favourite list gets a Ratio of 100.
            var eatFoodRatio = listFoods.Find(f=>f.ItemID == food.ItemID);
            // Items missing from HeroExpItemTable get BaseExp 0; the ContainsKey check avoids the
            // KeyNotFoundException a plain indexer would throw. Item ID and count are copied as
            // they are, and entries keep the input order.
            var expGetValue = !LocalCache.HeroExpItemTable.ContainsKey(food.ItemID) ? 0 : LocalCache.HeroExpItemTable[food.ItemID];
            listRes.Add(new FoodItem_UI()
            {
                ItemID = food.ItemID,
                Number = food.Number,
                Ratio = eatFoodRatio != null ? eatFoodRatio.Value : 100,
                BaseExp = expGetValue,
            });
        }
        return listRes;
    }

    /// <summary>
    /// 获得结构体编队英雄列表
    /// </summary>
    /// <param name="heroList"></param>
    /// <param name="tag"></param>
    /// <returns></returns>
    public static List<Game.Hero> GetHeroListForFormation(this List<Game.Hero> heroList, int tag = 0)
    {
	//------  Hotfix  ---
	if (__Hotfix0_GetHeroListForFormation != null)
            return __Hotfix0_GetHeroListForFormation(heroList, tag);
	//------  Hotfix  ---
	
	
	List<Game.Hero> res = new List<Game.Hero>();
        var i = 0;
        var length = heroList.Count;
        int basicRoleID;
        // Tag 0 returns the caller's list itself. Tag 1 keeps BasicRoleID 2 to 5, tag 2 keeps 1
        // and 6, and any other tag gives an empty list. A hero whose BasicRoleID is outside 1 to 6
        // appears only under tag 0.
        switch (tag)
        {
            case 0:
                res = heroList;
                break;
            case 1:
                for (i = 0; i < length; i++)
                {
                    basicRoleID = heroList[i].Data.BasicRoleID;
                    if (basicRoleID == 2 || basicRoleID == 3 || basicRoleID == 4 || basicRoleID == 5)
                    {
                        res.Add(heroList[i]);
                    }
                }
                break;
            case 2:
                for (i = 0; i < length; i++)
                {
                    basicRoleID = heroList[i].Data.BasicRoleID;
                    if (basicRoleID == 1 || basicRoleID == 6)
                    {
                        res.Add(heroList[i]);
                    }
                }
                break;
            default:
                res = new List<Hero>();
                break;
        }
        return res;
    }

    /// <summary>
    /// 把英雄集合转化成UI组件的集合 隐藏使用
    /// </summary>
    /// <param name="heroList"></param>
    /// <returns></returns>
    public static List<FormationHero_UI> ToFormationHeroUIList(this List<Game.Hero> heroList)
    {
	//------  Hotfix  ---
	if (__Hotfix0_ToFormationHeroUIList != null)
            return __Hotfix0_ToFormationHeroUIList(heroList);
	//------  Hotfix  ---
	
	
	var listHeroUI = heroList.Select(t => new FormationHero_UI(t, ShadowHireType.None)).ToList();
        // Each hero becomes one FormationHero_UI with ShadowHireType.None, in input order.
        return listHeroUI;
    }

    /// <summary>
    /// 英雄稀有度边框
    /// </summary>
    /// <param name="rarity"></param>
    /// <returns></returns>
    public static string GetHeroRarityBorder(Rarity rarity)
    {
	//------  Hotfix  ---
	if (__Hotfix0_GetHeroRarityBorder != null)
            return __Hotfix0_GetHeroRarityBorder(rarity);
	//------  Hotfix  ---
	
	return "heroFrame";
    }
    
    /// <summary>
    /// Unlike GetHeroRarityBorder, which returns the same sprite name for every rarity, this result
    /// varies with rarity: it is "quality_" followed by the key UIHelper.GetRarityKey1 gives.
    /// </summary>
    public static string GetHeroRarityBorder2(Rarity rarity)
    {
	//------  Hotfix  ---
	if (__Hotfix0_GetHeroRarityBorder2 != null)
            return __Hotfix0_GetHeroRarityBorder2(rarity);
	//------  Hotfix  ---
	
	var key = UIHelper.GetRarityKey1(rarity);
        return $"quality_{key}";
    }

    /// <summary>
    /// 英雄稀有度底部
    /// </summary>
    /// <param name="rarity"></param>
    /// <returns></returns>
    public static string GetHeroRarityBottom(Rarity rarity)
    {
	//------  Hotfix  ---
	if (__Hotfix0_GetHeroRarityBottom != null)
            return __Hotfix0_GetHeroRarityBottom(rarity);
	//------  Hotfix  ---
	
	
	return "heroBottom";
    }

    /// <summary>
    /// 获得英雄图标SpriteName
    /// </summary>
    /// <returns></returns>
    public static string GetDefaultHeroIcon()
    {
	//------  Hotfix  ---
	if (__Hotfix0_GetDefaultHeroIcon != null)
            return __Hotfix0_GetDefaultHeroIcon();
	//------  Hotfix  ---
	
	
	return "toud";
    }

    /// <summary>
    /// 获取英雄图标
    /// </summary>
    /// <param name="sp"></param>
    /// <param name="icon"></param>
    /// <param name="defaultIcon"></param>
    public static bool SetMobIcon(this UISprite sp, string icon, string defaultIcon = "")
    {
	//------  Hotfix  ---
	if (__Hotfix0_SetMobIcon != null)
            return __Hotfix0_SetMobIcon(sp, icon, defaultIcon);
	//------  Hotfix  ---
	
	
	if (sp.atlas == null)
        {
            // Without an atlas there is nothing to look up: the sprite name is left unchanged and
            // false is returned.
            return false;
        }
        // True only when the atlas has a sprite with exactly this name; in that case that sprite
        // is shown.
        var res = sp.atlas.GetSprite(icon) != null;
        if (res)
            sp.spriteName = icon;
        else
        {
            // When the icon is missing, the caller's defaultIcon is used unless it is empty, in
            // which case GetDefaultHeroIcon's name is used. The method still returns false, so
            // callers can tell a fallback is showing. A null defaultIcon is not equal to
            // string.Empty, so null is assigned as it is.
            sp.spriteName = defaultIcon != string.Empty ? defaultIcon : GetDefaultHeroIcon();
        }
        return res;
    }

    /// <summary>
    /// 获得额外数据 放在这里
    /// </summary>
    /// <param name="abilityUi"></param>
    /// <returns></returns>
    public static string GetAbilityExtraText(this Ability_UI abilityUi)
    {
	//------  Hotfix  ---
	if (__Hotfix0_GetAbilityExtraText != null)
            return __Hotfix0_GetAbilityExtraText(abilityUi);
	//------  Hotfix  ---
	
	
	var sb = string.Empty;
        
        // Returns the empty string for every input; the ability argument is not read.
        return sb;
    }

    /// <summary>
    /// 英雄颜色
    /// </summary>
    /// <param name="heroID"></param>
    /// <returns></returns>
    public static Color GetHeroNameColor(int heroID)
    {
	//------  Hotfix  ---
	if (__Hotfix0_GetHeroNameColor != null)
            return __Hotfix0_GetHeroNameColor(heroID);
	//------  Hotfix  ---
	
	
	var color = new Color(155 / 255.0f, 69 / 255.0f, 46 / 255.0f);
        // The default colour set above is the same one cases 10 and 12 set, so those IDs and any
        // ID not listed get it. Each component is a 0–255 value divided by 255 to fit Unity's 0–1
        // Color range.
        switch (heroID)
        {
            case 17:
                color = new Color(45 / 255.0f, 188 / 255.0f, 136 / 255.0f);
                break;
            case 32:
                color = new Color(45 / 255.0f, 188 / 255.0f, 136 / 255.0f);
                break;
            case 10:
                color = new Color(155 / 255.0f, 69 / 255.0f, 46 / 255.0f);
                break;
            case 23:
                color = new Color(216 / 255.0f, 109 / 255.0f, 45 / 255.0f);
                break;
            case 7:
                color = new Color(188 / 255.0f, 134 / 255.0f, 49 / 255.0f);
                break;
            case 8:
                color = new Color(188 / 255.0f, 146 / 255.0f, 45 / 255.0f);
                break;
            case 18:
                color = new Color(137 / 255.0f, 62 / 255.0f, 230 / 255.0f);
                break;
            case 30:
                color = new Color(89 / 255.0f, 93 / 255.0f, 231 / 255.0f);
                break;
            case 1:
                color = new Color(188 / 255.0f, 146 / 255.0f, 45 / 255.0f);
                break;
            case 13:
                color = new Color(89 / 255.0f, 93 / 255.0f, 231 / 255.0f);
                break;
            case 24:
                color = new Color(203 / 255.0f, 44 / 255.0f, 74 / 255.0f);
                break;
            case 3:
                color = new Color(48 / 255.0f, 124 / 255.0f, 211 / 255.0f);
                break;
            case 9:
                color = new Color(203 / 255.0f, 44 / 255.0f, 74 / 255.0f);
                break;
            case 16:
                color = new Color(137 / 255.0f, 62 / 255.0f, 230 / 255.0f);
                break;
            case 21:
                color = new Color(48 / 255.0f, 124 / 255.0f, 211 / 255.0f);
                break;
            case 19:
                color = new Color(203 / 255.0f, 44 / 255.0f, 74 / 255.0f);
                break;
            case 2:
                color = new Color(203 / 255.0f, 44 / 255.0f, 74 / 255.0f);
                break;
            case 20:
                color = new Color(48 / 255.0f, 124 / 255.0f, 211 / 255.0f);
                break;
            case 28:
                color = new Color(89 / 255.0f, 93 / 255.0f, 231 / 255.0f);
                break;
            case 31:
                color = new Color(137 / 255.0f, 62 / 255.0f, 230 / 255.0f);
                break;
            case 14:
                color = new Color(137 / 255.0f, 62 / 255.0f, 230 / 255.0f);
                break;
            case 6:
                color = new Color(137 / 255.0f, 62 / 255.0f, 230 / 255.0f);
                break;
            case 15:
                color = new Color(45 / 255.0f, 188 / 255.0f, 136 / 255.0f);
                break;
            case 22:
                color = new Color(50 / 255.0f, 143 / 255.0f, 155 / 255.0f);
                break;
            case 25:
                color = new Color(45 / 255.0f, 188 / 255.0f, 136 / 255.0f);
                break;
            case 12:
                color = new Color(155 / 255.0f, 69 / 255.0f, 46 / 255.0f);
                break;
        }
        return color;
    }

    /// <summary>
    /// 获得重定向文本
    /// </summary>
    /// <param name="redirection"></param>
    /// <returns></returns>
    public static string GetRediretionText(Redirection redirection)
    {
	//------  Hotfix  ---
	if (__Hotfix0_GetRediretionText != null)
            return __Hotfix0_GetRediretionText(redirection);
	//------  Hotfix  ---
	
	
	switch (redirection.Type)
        {
            case RedirectionType.None:
                return $"{TranslationHelper.Translate("Msg_ZSWFHD")}{string.Empty}";
            case RedirectionType.Campaign:
                // Campaign redirections carry the campaign ID as a string; int.Parse throws
                // FormatException if it is not numeric. The campaign's Name is inserted between
                // the two translated pieces.
                var campaignName = SourceCache<CampaignSource>.GetSource(int.Parse(redirection.ID)).Name;
                return $"{TranslationHelper.Translate("Msg_ZY")}{string.Empty}{campaignName}{string.Empty}{TranslationHelper.Translate("Msg_JLJS")}{string.Empty}";
            case RedirectionType.Lottery:
                return $"{TranslationHelper.Translate("Msg_CJHD")}{string.Empty}";
            default:
                // Any type other than None, Campaign and Lottery falls through to this default
                // text.
                return $"{TranslationHelper.Translate("Msg_WSZLY")}{string.Empty}";
        }
    }

    /// <summary>
    /// Copies the progress fields (ID, level, exp, rank, star, fighting, role and role level) into
    /// a new Hero; a null input returns null. Lists, Data and every other field are not copied, so
    /// the clone starts with the defaults of a new Hero. Use it only where those eight fields are
    /// enough.
    /// </summary>
    public static Game.Hero Clone(this Game.Hero hero)
    {
	//------  Hotfix  ---
	if (__Hotfix0_Clone != null)
            return __Hotfix0_Clone(hero);
	//------  Hotfix  ---
	
	
	if (hero == null)
            return null;
        var newHero = new Game.Hero();
        newHero.HeroID = hero.HeroID;
        newHero.Level = hero.Level;
        newHero.Exp = hero.Exp;
        newHero.Rank = hero.Rank;
        newHero.StarLevel = hero.StarLevel;
        newHero.Fighting = hero.Fighting;
        newHero.RoleID = hero.RoleID;
        newHero.RoleLevel = hero.RoleLevel;
        return newHero;
    }

    /// <summary>
    /// 获取对应属性
    /// </summary>
    /// <param name="listAttData"></param>
    /// <param name="type"></param>
    /// <returns></returns>
    public static AttributeLabelData GetAttributeData(this List<AttributeLabelData> listAttData,
        AttributeType type)
    {
	//------  Hotfix  ---
	if (__Hotfix0_GetAttributeData != null)
            return __Hotfix0_GetAttributeData(listAttData, type);
	//------  Hotfix  ---
	
	
	return listAttData.Find(t => t.Type == type);
    }

    /// <summary>
    /// 获取对应属性
    /// </summary>
    /// <param name="listAttData"></param>
    /// <param name="type"></param>
    /// <returns></returns>
    public static AttributeData GetAttributeData(this List<AttributeData> listAttData,
        AttributeType type)
    {
	//------  Hotfix  ---
	if (__Hotfix1_GetAttributeData != null)
            return __Hotfix1_GetAttributeData(listAttData, type);
	//------  Hotfix  ---
	
	
	return listAttData.Find(t => t.Type == type);
    }

    /// <summary>
    /// 主要属性类型
    /// </summary>
    /// <param name="basicRoleID"></param>
    /// <returns></returns>
    public static AttributeType GetMainAttributeType(int basicRoleID)
    {
	//------  Hotfix  ---
	if (__Hotfix0_GetMainAttributeType != null)
            return __Hotfix0_GetMainAttributeType(basicRoleID);
	//------  Hotfix  ---
	
	
	switch (basicRoleID)
        {
            // Role IDs come in pairs: 1–2 give Strength, 3–4 Agility and 5–6 Intelligence.
            // Anything else gives Unknown, so callers must handle Unknown for unexpected IDs.
            case 1:
            case 2:
                return AttributeType.Strength;
            case 3:
            case 4:
                return AttributeType.Agility;
            case 5:
            case 6:
                return AttributeType.Intelligence;
            default:
                return AttributeType.Unknown;
        }
    }

    /// <summary>
    /// 主要属性类型
    /// </summary>
    /// <param name="basicRoleID"></param>
    /// <returns></returns>
    public static string GetMainAttributeTypeName(int basicRoleID)
    {
	//------  Hotfix  ---
	if (__Hotfix0_GetMainAttributeTypeName != null)
            return __Hotfix0_GetMainAttributeTypeName(basicRoleID);
	//------  Hotfix  ---
	
	
	switch (basicRoleID)
        {
            case 1:
            case 2:
                return $"（{TranslationHelper.Translate("Msg_LLX")}）";
            case 3:
            case 4:
                return $"（{TranslationHelper.Translate("Msg_MJX")}）";
            case 5:
            case 6:
                return $"（{TranslationHelper.Translate("Msg_ZLX")}）";
            default:
                // Unlike GetMainAttributeType, an unknown role ID falls back to the same text as
                // roles 1 and 2 rather than a separate unknown value. Every label is wrapped in
                // full-width parentheses.
                return $"（{TranslationHelper.Translate("Msg_LLX")}）";
        }
    }

    /// <summary>
    /// 将UI类型能力集合
    /// </summary>
    /// <param name="hero"></param>
    /// <returns></returns>
    public static List<Ability_UI> ToAbilityUIList(this Game.Hero hero)
    {
	//------  Hotfix  ---
	if (__Hotfix0_ToAbilityUIList != null)
            return __Hotfix0_ToAbilityUIList(hero);
	//------  Hotfix  ---
	
	
	var listUi = new List<Ability_UI>();
        // Follows the hero data's rank abilities sorted by Order, producing one UI item per rank
        // ability whether or not the hero has learned it.
        var rankAbilityList = hero.Data.RankAbilityList.OrderBy(a => a.Order).ToList();
        var i = 0;
        var length = rankAbilityList.Count;
        for (; i < length; i++)
        {
            var rankAbility = rankAbilityList[i];
            // Pairs in the hero's own ability with the same AbilityID. If the hero lacks it, Find
            // returns null and Ability_UI receives a null ability alongside the rank entry.
            var ability = hero.AbilityList.Find(a=>a.AbilityID == rankAbility.AbilityID);
            listUi.Add(new Ability_UI(ability,rankAbility,hero));
        }
        return listUi;
    }

    /// <summary>
    /// 职业能力
    /// </summary>
    /// <param name="hero"></param>
    /// <returns></returns>
    public static List<Ability_UI> GetHeroRoleAbilityList(this Game.Hero hero)
    {
	//------  Hotfix  ---
	if (__Hotfix0_GetHeroRoleAbilityList != null)
            return __Hotfix0_GetHeroRoleAbilityList(hero);
	//------  Hotfix  ---
	
	
	var listUi = new List<Ability_UI>();
        // Gets the unlock levels, parsing the global setting on first use only.
        var unlockBookAbilityLevel = GetUnlockBookAbilityLevel();
        // Only abilities learned from books, in ascending Order. Their position in this list
        // decides which slot each one fills.
        var tempList = hero.AbilityList.Where(a=>a.LearnType == AbilityLearnType.Book).OrderBy(a => a.Order).ToList();
        // Always builds exactly three slots, filled or not. Slot i takes the i-th book ability and
        // the i-th unlock level through CollectionHelper.Get. Slots past the end of either list
        // get whatever Get returns for a missing index.
        for (int i = 0; i < 3; i++)
        {
            
            var ability = CollectionHelper.Get(tempList, i);
            var ui = new Ability_UI(ability, null, hero);
            ui.LearnType = AbilityLearnType.Book;
            ui.ReleaseLevel = CollectionHelper.Get(unlockBookAbilityLevel, i);
            // Order is set to the slot index, overwriting whatever the ability carried, so the
            // later sort keeps slot order 0, 1, 2.
            ui.Order = i;
            listUi.Add(ui);
        }
        
        // Sorting by the slot Order leaves the order 0, 1, 2 as built. Distinct removes only
        // entries that Ability_UI's own equality treats as equal.
        listUi = listUi.OrderBy(t=>t.Order).Distinct().ToList();
        
        return listUi;
    }

    /// <summary>
    /// 获取职业能力解锁等级
    /// </summary>
    /// <returns></returns>
    public static List<int> GetUnlockBookAbilityLevel()
    {
	//------  Hotfix  ---
	if (__Hotfix0_GetUnlockBookAbilityLevel != null)
            return __Hotfix0_GetUnlockBookAbilityLevel();
	//------  Hotfix  ---
	
	
	if (_unlockBookAbilityLevel == null)
        {
            // Lazy load. The first call parses the setting, and later calls return the cached list
            // even if GlobalVar changes, until RenewUnlockBookAbilityLevel runs again.
            RenewUnlockBookAbilityLevel();
        }
        return _unlockBookAbilityLevel;
    }

    /// <summary>
    /// Re-reads GlobalVar.HeroGetAbilityLevel, split on ';', into the cached unlock levels. The
    /// field is set to an empty list first. If reading or parsing throws, the exception is logged
    /// and callers see that empty list, not null and not the old values.
    /// </summary>
    internal static void RenewUnlockBookAbilityLevel()
    {
	//------  Hotfix  ---
	if (__Hotfix0_RenewUnlockBookAbilityLevel != null)
	{
            __Hotfix0_RenewUnlockBookAbilityLevel();
            return;
	}
	//------  Hotfix  ---
	
	
	_unlockBookAbilityLevel = new List<int>();
        try
        {
            var str = GlobalVar.HeroGetAbilityLevel;
            _unlockBookAbilityLevel = LinqHelper.GetListInt(str, ";");
        }
        catch (Exception e)
        {
            Logger.Log(e.ToString());
        }
    }

    /// <summary>
    /// 获取可以上升的排位
    /// </summary>
    /// <param name="hero"></param>
    /// <returns></returns>
    public static int GetLifeChartApproveRank(this Hero hero)
    {
	//------  Hotfix  ---
	if (__Hotfix0_GetLifeChartApproveRank != null)
            return __Hotfix0_GetLifeChartApproveRank(hero);
	//------  Hotfix  ---
	
	var level = hero.LifeChartLevel;
        // With no life chart source for the hero, the list is empty and the method returns 0.
        var mStDungeonSource = SourceCache<LifeChartSource>.GetSource(hero.Data.LifeChartID);
        var mStDungeonList = mStDungeonSource == null
            ? new List<RankLifeChart>()
            : mStDungeonSource.RankLifeChartList.OrderBy(d => d.Order).ToList();
        // Walks ranks in ascending Order and returns the first approve rank above the hero's
        // LifeChartLevel. For example, level 4 with approve ranks at 3, 6 and 9 gives 6. A result
        // of 0 means no approve rank lies ahead.
        for (int i = 0; i < mStDungeonList.Count; i++)
        {
            var rankLifeChart = mStDungeonList.Get(i);
            if(rankLifeChart.Order <= level)
                continue;
            if (rankLifeChart.IsApproveRank)
            {
                return rankLifeChart.Order;
            }
        }
        return 0;
    }

    /// <summary>
    /// 获得最阶的阶级
    /// </summary>
    /// <param name="hero"></param>
    /// <returns></returns>
    public static int GetLastChartRank(this Hero hero)
    {
	//------  Hotfix  ---
	if (__Hotfix0_GetLastChartRank != null)
            return __Hotfix0_GetLastChartRank(hero);
	//------  Hotfix  ---
	
	var mStDungeonSource = SourceCache<LifeChartSource>.GetSource(hero.Data.LifeChartID);
        var mStDungeonList = mStDungeonSource == null
            ? new List<RankLifeChart>()
            : mStDungeonSource.RankLifeChartList.OrderBy(d => d.Order).ToList();
        // Highest Order in the chart after sorting, or 0 when the chart source is missing or has
        // no ranks.
        return mStDungeonList.Count == 0 ? 0 : mStDungeonList.Last().Order;
    }

    /// <summary>
    /// 获取可以准备的排位
    /// </summary>
    /// <param name="hero"></param>
    /// <returns></returns>
    public static int GetLifeChartPrepareRank(this Hero hero)
    {
	//------  Hotfix  ---
	if (__Hotfix0_GetLifeChartPrepareRank != null)
            return __Hotfix0_GetLifeChartPrepareRank(hero);
	//------  Hotfix  ---
	
	var level = hero.LifeChartLevel;
        var mStDungeonSource = SourceCache<LifeChartSource>.GetSource(hero.Data.LifeChartID);
        var mStDungeonList = mStDungeonSource == null
            ? new List<RankLifeChart>()
            : mStDungeonSource.RankLifeChartList.OrderByDescending(d => d.Order).ToList();
        // Walks ranks from the highest Order down and returns the first approve rank at or below
        // LifeChartLevel. With approve ranks 3, 6 and 9 and level 7 the result is 6, while
        // GetLifeChartApproveRank gives 9. Below the lowest approve rank the result is 0.
        for (int i = 0; i < mStDungeonList.Count; i++)
        {
            var rankLifeChart = mStDungeonList.Get(i);
            if (rankLifeChart.Order > level) continue;
            if(rankLifeChart.IsApproveRank)
                return rankLifeChart.Order;
        }
        return 0;
    }

    /// <summary>
    /// 获取升级属性列表
    /// </summary>
    /// <param name="hero"></param>
    /// <returns></returns>
    public static List<AttributeValue> GetRoleUpgradeAttrList(this Hero hero)
    {
	//------  Hotfix  ---
	if (__Hotfix0_GetRoleUpgradeAttrList != null)
            return __Hotfix0_GetRoleUpgradeAttrList(hero);
	//------  Hotfix  ---
	
	
	var listAtt = new List<AttributeValue>();
        // Returns a new empty list for every hero; nothing about the hero is read.
        return listAtt;
    }

    /// <summary>
    /// 根据星级 和 阶段 获取属性
    /// </summary>
    /// <param name="hero"></param>
    /// <param name="type"></param>
    /// <returns></returns>
    public static double getStarAtt(Hero hero, AttributeType type)
    {
	//------  Hotfix  ---
	if (__Hotfix0_getStarAtt != null)
            return __Hotfix0_getStarAtt(hero, type);
	//------  Hotfix  ---
	
	var listAtt = AttributeHelper.GetRankAttributeList(hero.Mob.GrowthAttributeTable, hero.StarLevel);
        // Growth value of this type at the hero's star level, or 0 when the star's table has no
        // entry for the type.
        var attr = listAtt.Find(t=>t.Type == type);
        var val = attr != null ? attr.Value : 0;
        var mStDungeonSource = SourceCache<LifeChartSource>.GetSource(hero.Data.LifeChartID);
        // Adds the bonus of every life chart rank whose Order is at or below LifeChartLevel, so
        // all passed ranks count, not just the latest. For example, growth 100 with ranks 1 to 3
        // worth 5 each at level 2 gives 110.
        val += mStDungeonSource.RankLifeChartList.Where(t => t.Order <= hero.LifeChartLevel).Sum(t => t.GetValue(type));
        return val;
    }

    /// <summary>
    /// 根据星级 和 阶段 获取属性
    /// </summary>
    /// <param name="hero"></param>
    /// <param name="nextRequire"></param>
    /// <param name="type"></param>
    /// <returns></returns>
    public static double getStarUpAtt(Hero hero,RankLifeChart nextRequire, AttributeType type)
    {
	//------  Hotfix  ---
	if (__Hotfix0_getStarUpAtt != null)
            return __Hotfix0_getStarUpAtt(hero, nextRequire, type);
	//------  Hotfix  ---
	
	var star = nextRequire.IsApproveRank ? (hero.StarLevel + 1) : hero.StarLevel;
        // Preview for reaching nextRequire. An approve rank brings one more star, so growth is
        // read at StarLevel + 1; otherwise it is read at the current star.
        var listAtt = AttributeHelper.GetRankAttributeList(hero.Mob.GrowthAttributeTable, star);
        var attr = listAtt.Find(t=>t.Type == type);
        var val = attr != null ? attr.Value : 0;
        var mStDungeonSource = SourceCache<LifeChartSource>.GetSource(hero.Data.LifeChartID);
        // Rank bonuses are summed up to nextRequire.Order instead of the current level. With ranks
        // worth 5 each and nextRequire.Order 3, the bonus part is 15.
        val += mStDungeonSource.RankLifeChartList.Where(t => t.Order <= nextRequire.Order).Sum(t => t.GetValue(type));
        return val;
    }

    /// <summary>
    /// 根据星级 和 阶级 获取底部属性
    /// </summary>
    /// <param name="hero"></param>
    /// <param name="type"></param>
    /// <returns></returns>
    public static double getStarPrewAtt(Hero hero,RankLifeChart prewLifeChart, AttributeType type)
    {
        //------  Hotfix  ---
	if (__Hotfix0_getStarPrewAtt != null)
            return __Hotfix0_getStarPrewAtt(hero, prewLifeChart, type);
	//------  Hotfix  ---
	
	var mStDungeonSource = SourceCache<LifeChartSource>.GetSource(hero.Data.LifeChartID);
        var prewRequire = mStDungeonSource.RankLifeChartList.Find(c => c.Order == hero.LifeChartLevel);
        // If the current life chart rank is an approve rank, the star level it granted is taken
        // off so the previous stage's growth is shown. If no rank's Order equals LifeChartLevel,
        // the star level is kept.
        var star = prewRequire != null && prewRequire.IsApproveRank ? (hero.StarLevel - 1) : hero.StarLevel;
        // Growth of this type at the star picked above, or 0 when the type is absent.
        var listAtt = AttributeHelper.GetRankAttributeList(hero.Mob.GrowthAttributeTable, star);
        var attr = listAtt.Find(t=>t.Type == type);
        var val = attr != null ? attr.Value : 0;
        
        // When prewLifeChart is null, only the growth part is returned. Otherwise ranks up to its
        // Order are summed, as in getStarAtt.
        if(prewLifeChart != null)
            val += mStDungeonSource.RankLifeChartList.Where(t => t.Order <= prewLifeChart.Order).Sum(t => t.GetValue(type));
        
        return val;
    }

    /// <summary>
    /// 获取英雄评分属性
    /// </summary>
    /// <param name="hero"></param>
    /// <returns></returns>
    public static List<AttributeData> GetAttributeLabelDataList(this Hero hero)
    {
	//------  Hotfix  ---
	if (__Hotfix0_GetAttributeLabelDataList != null)
            return __Hotfix0_GetAttributeLabelDataList(hero);
	//------  Hotfix  ---
	
	
	var listRes = new List<AttributeData>();
        // Baseline built from the mob growth, life chart and role layers.
        var beforeListAtt = hero.GetBaseAttributeList();
        // Rows follow hero.AttributeTable in the order Order() gives, one AttributeData per entry.
        var listAtt = hero.AttributeTable.Order();
        var count = listAtt.Count;
        for (int i = 0; i < count; i++)
        {
            var tableAtt = listAtt[i];
            // The current value is looked up by type and BasicRoleID in the same ordered table
            // being iterated.
            var curatt = listAtt.GetAttributeValueByType(tableAtt.Type, hero.Data.BasicRoleID);
            var beforeAtt = beforeListAtt.GetAttributeValueByType(tableAtt.Type, hero.Data.BasicRoleID);
            var curAttV = AttributeHelper.Calculate2(curatt, 0);
            // A type missing from the baseline counts as 0 before, so its whole current value is
            // reported as added.
            var beforAttV = beforeAtt != null ? AttributeHelper.Calculate2(beforeAtt,0) : 0;
            // Added value is current minus baseline, after both go through
            // AttributeHelper.Calculate2 with 0. For example, current 1500 and baseline 1200 give
            // 300: the part of the hero's total that comes from outside the three baseline layers.
            var addValue = curAttV - beforAttV;
            listRes.Add(new AttributeData(tableAtt.Type, curAttV, addValue));
        }
        return listRes;
    }

    /// <summary>
    /// 根据类型获取值
    /// </summary>
    /// <param name="hero"></param>
    /// <param name="type"></param>
    /// <returns></returns>
    public static double GetAttributeValue(this Hero hero, AttributeType type)
    {
	//------  Hotfix  ---
	if (__Hotfix0_GetAttributeValue != null)
            return __Hotfix0_GetAttributeValue(hero, type);
	//------  Hotfix  ---
	
	var listRes = hero.GetAttributeLabelDataList();
        // Builds the whole label list on every call and returns the value of the first entry of
        // this type, or 0 if the hero has none. Reading several types this way repeats the full
        // calculation for each one.
        var findData = listRes.Find(t => t.Type == type);
        return findData == null ? 0 : findData.Value;
    }

    /// <summary>
    /// Maps an attribute type number to the index of the AttType list that contains it, checked
    /// from 0 to 3; numbers in none of the lists give -1. For example, 14 gives 1 and 600 gives 3.
    /// </summary>
    public static int GetAttributeType(int type)
    {
	//------  Hotfix  ---
	if (__Hotfix0_GetAttributeType != null)
            return __Hotfix0_GetAttributeType(type);
	//------  Hotfix  ---
	
	if (AttType0.IndexOf(type) != -1)
        {
            return 0;
        }
        if (AttType1.IndexOf(type) != -1)
        {
            return 1;
        }
        if (AttType2.IndexOf(type) != -1)
        {
            return 2;
        }
        if (AttType3.IndexOf(type) != -1)
        {
            return 3;
        }
        return -1;
    }

    /// <summary>
    /// 获取装备源 链表型
    /// </summary>
    /// <param name="equip"></param>
    /// <returns></returns>
    public static ItemSource GetUpgradeEquip(ItemSource equip)
    {
	//------  Hotfix  ---
	if (__Hotfix0_GetUpgradeEquip != null)
            return __Hotfix0_GetUpgradeEquip(equip);
	//------  Hotfix  ---
	
	return LocalCache.DicNewEquipTable.Get(equip.ItemID, null);
    }

    /// <summary>
    /// 找到武器的最顶级形态
    /// </summary>
    /// <param name="equip"></param>
    /// <returns></returns>
    public static ItemSource GetMaxUpgradeEquip(ItemSource equip)
    {
	//------  Hotfix  ---
	if (__Hotfix0_GetMaxUpgradeEquip != null)
            return __Hotfix0_GetMaxUpgradeEquip(equip);
	//------  Hotfix  ---
	
	
	var toEquip = equip;
        // Weapons do not follow the upgrade chain. The best weapon source for the same BasicRoleID
        // is chosen instead: highest RelatedValue first, then highest Rarity.
        if (equip.EquipPosition == EquipPosition.Weapon)
        {
            var sourceList = SourceCache<ItemSource>.GetSourceList()
                .Where(t => t.SourceVersion >= 0 &&
                            t.Type == ItemType.Equip && t.EquipPosition == EquipPosition.Weapon)
                .Where(t => t.BasicRoleID == equip.BasicRoleID)
                .OrderByDescending(t => t.RelatedValue)
                .ThenByDescending(t => t.Rarity).ToList();
            // FirstOrDefault gives null when no source matches. A weapon input can therefore
            // return null, while a non-weapon input always returns a non-null item.
            toEquip = sourceList.FirstOrDefault();
        }
        else
        {
            var source = equip;
            // Follows the DicNewEquipTable chain from the input, keeping the last non-null link.
            // The 100-step limit ends the walk even if the chain loops. For example, A→B→C→none
            // returns C, and an item with no entry returns itself.
            for (int i = 0; i < 100; i++)
            {
                source = GetUpgradeEquip(source);
                if (source == null)
                    break;
                toEquip = source;
            }
        }
        return toEquip;
    }

    /// <summary>
    /// 获取装备精练属性集合
    /// </summary>
    /// <param name="equip"></param>
    /// <param name="level"></param>
    /// <returns></returns>
    public static List<RefineAttributeValue> GetEquipRefineAttList(this Equip equip, int level)
    {
	//------  Hotfix  ---
	if (__Hotfix0_GetEquipRefineAttList != null)
            return __Hotfix0_GetEquipRefineAttList(equip, level);
	//------  Hotfix  ---
	
	
	var listAtt = new List<RefineAttributeValue>();
        // Refine level 0 or below, or rarity below Legendary, means no refine bonus, and an empty
        // list is returned.
        if (level <= 0 || equip.Data.Rarity < Rarity.Legendary) return listAtt;
        var ratio = FormulaHelper.GetRefineRatio(level);
        foreach (var att in equip.Data.AttributeTable)
        {
            // Each base attribute is scaled by the level's ratio, rounded up and floored at 0. For
            // example, value 45 with ratio 0.1 gives ceil(4.5) = 5, and a negative product gives
            // 0.
            var refineVal = Convert.ToInt32(Math.Max(0, Math.Ceiling(att.Value * ratio)));
            listAtt.Add(new RefineAttributeValue()
            {
                AttributeType = att.Type,
                AttributeValue = refineVal,
            });
        }
        return listAtt;
    }
    
    /// <summary>
    /// 是否可以继续强化
    /// </summary>
    /// <param name="equip"></param>
    /// <returns></returns>
    public static bool isEquipCanForgin(Equip equip, Hero hero)
    {
	//------  Hotfix  ---
	if (__Hotfix0_isEquipCanForgin != null)
            return __Hotfix0_isEquipCanForgin(equip, hero);
	//------  Hotfix  ---
	
	if (hero.IgnoreNotice)
	    return false;
        // Null equipment or hero and weapons all give false, so weapon slots never show this
        // notice here.
        if (equip == null || hero == null || equip.Position == EquipPosition.Weapon)
            return false;
        // Next item in the upgrade chain; equipment at the end of its chain cannot forge.
        var toEquipSource = GetUpgradeEquip(equip.Data);
        if (toEquipSource == null)
            return false;
        // The target's RequireLevel must not be higher than the hero's level.
        if (toEquipSource.RequireLevel > hero.Level)
            return false;
        var costList = Destiny.Game.GameValueHelper.ToGameValueList(toEquipSource.MaterialList);
        var costItemSourceList = ItemHelper.ToItemList(toEquipSource.MaterialList);
        // The cost list built from all materials goes to ValidateCost, while only materials that
        // are not equipment go to the inventory check.
        var costItemList = costItemSourceList.Where(i => i.Data.Type != ItemType.Equip).ToList();
        // Both the cost check and the item check must pass for a forge to be possible.
        var canForgin = GamerValidateHelper.ValidateCost(LocalCache.Gamer, costList) && ItemHelper.ValidateItemList(LocalCache.Gamer.ItemList, costItemList);
        return canForgin;
    }
    
    /// <summary>
    /// 装备是否需要进阶
    /// </summary>
    /// <param name="equip"></param>
    /// <returns></returns>
    public static bool IsEquipGonnaForgin(Equip equip, Hero hero)
    {
	//------  Hotfix  ---
	if (__Hotfix0_IsEquipGonnaForgin != null)
            return __Hotfix0_IsEquipGonnaForgin(equip, hero);
	//------  Hotfix  ---
	
	if (hero.IgnoreNotice)
	    return false;
        if (equip == null || hero == null || equip.Position == EquipPosition.Weapon)
            return false;
        var toEquipSource = GetUpgradeEquip(equip.Data);
        if (toEquipSource == null)
            return false;
        if (toEquipSource.RequireLevel > hero.Level)
            return false;
        var costList = Destiny.Game.GameValueHelper.ToGameValueList(toEquipSource.MaterialList);
        var costItemSourceList = ItemHelper.ToItemList(toEquipSource.MaterialList);
        var costItemList = costItemSourceList.Where(i => i.Data.Type != ItemType.Equip).ToList();
        var canForgin = GamerValidateHelper.ValidateCost(LocalCache.Gamer, costList) && ItemHelper.ValidateItemList(LocalCache.Gamer.ItemList, costItemList);
        // Same gates as isEquipCanForgin, but true means the next upgrade exists and the hero's
        // level allows it while the gamer cannot yet pay. Every earlier gate returns false here
        // too, so this and isEquipCanForgin are never both true.
        return !canForgin;
    }
    
    /// <summary>
    /// 装备是否需要进阶
    /// </summary>
    /// <param name="equip"></param>
    /// <returns></returns>
    public static bool IsEquipGonnaRefine(Equip equip,Hero hero)
    {
	//------  Hotfix  ---
	if (__Hotfix0_IsEquipGonnaRefine != null)
            return __Hotfix0_IsEquipGonnaRefine(equip, hero);
	//------  Hotfix  ---
	
	if (hero.IgnoreNotice)
	    return false;
        if (equip == null)
            return false;
        // Refine cap for this equipment; the next check compares RefineLevel against it.
        var maxLevel = FormulaHelper.GetEquipMaxRefineLevel(equip);
        if (equip.RefineLevel >= maxLevel)
        {
            //等级上限了 需要突破
            return false;
        }
        // True means refining is still allowed by level but the gamer cannot pay the cost. It is
        // the opposite of IsEquipCanRefine's cost result under the same gates.
        if (maxLevel > 0)
        {
            var costList2 = FormulaHelper.GetEquipRefineCostList(equip);
            var canRefine2 = GamerValidateHelper.ValidateCost(LocalCache.Gamer, costList2);
            return !canRefine2;
        }
        else
        {
            // Reached only when RefineLevel is below a cap of 0 or less; such equipment reports
            // false.
            return false;
        }
    }

    /// <summary>
    /// 装备是否可以升级精练
    /// </summary>
    /// <param name="equip"></param>
    /// <returns></returns>
    public static bool IsEquipCanRefine(Equip equip,Hero hero)
    {
	//------  Hotfix  ---
	if (__Hotfix0_IsEquipCanRefine != null)
            return __Hotfix0_IsEquipCanRefine(equip, hero);
	//------  Hotfix  ---
	
	if (hero.IgnoreNotice)
	    return false;
        if (equip == null)
            return false;
        
        var maxLevel = FormulaHelper.GetEquipMaxRefineLevel(equip);
        if (equip.RefineLevel >= maxLevel)
        {
            //等级上限了 需要突破
            return false;
        }
        if (maxLevel > 0)
        {
            var costList2 = FormulaHelper.GetEquipRefineCostList(equip);
            var canRefine2 = GamerValidateHelper.ValidateCost(LocalCache.Gamer, costList2);
            // RefineLevel < maxLevel already holds after the cap check above, so the result
            // depends on the cost check alone.
            var canRefine = equip.RefineLevel < maxLevel && canRefine2;
            return canRefine;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// 装备是否可以转移
    /// </summary>
    /// <param name="equip"></param>
    /// <returns></returns>
    public static bool IsEquipCanBreach(Equip equip, Hero hero)
    {
	//------  Hotfix  ---
	if (__Hotfix0_IsEquipCanBreach != null)
            return __Hotfix0_IsEquipCanBreach(equip, hero);
	//------  Hotfix  ---
	
	if (hero.IgnoreNotice)
	    return false;
        if (equip == null)
            return false;
        var maxLevel = FormulaHelper.GetEquipMaxRefineLevel(equip);
        //以当前培养等级上限装备突破
        if (equip.RefineLevel >= maxLevel)
        {
            // Applies only at the refine cap, and only while fewer breakthroughs have been done
            // than the item data allows.
            if (equip.BreakthroughTimes < equip.Data.BreakthroughTimes)
            {
                // The next breakthrough's cost is the entries whose Group equals the number of
                // breakthroughs already done. For example, after one breakthrough the Group 1
                // entries are required.
                var costItemSourceList = ItemHelper.ToItemList(equip.Data.BreakthroughItemList.Where(g => g.Group == equip.BreakthroughTimes)
                                .ToList(), 1);
                var costList2 = ItemHelper.ToGameValueList(equip.Data.BreakthroughItemList.Where(g => g.Group == equip.BreakthroughTimes)
                                .ToList(), 1);
                // The gamer must meet both the value costs and the item costs from that same
                // group.
                var canForgin = GamerValidateHelper.ValidateCost(LocalCache.Gamer, costList2) && ItemHelper.ValidateItemList(LocalCache.Gamer.ItemList, costItemSourceList);
                return canForgin;
            }

            return false;
        }
        return false;
    }
    /// <summary>
    /// 怪物星级差值
    /// </summary>
    /// <param name="mobID"></param>
    /// <param name="level"></param>
    /// <param name="star"></param>
    /// <returns></returns>
    public static List<AttributeValue> GetIncreaseMobAttribute(int mobID, int level, int star)
    {
	//------  Hotfix  ---
	if (__Hotfix0_GetIncreaseMobAttribute != null)
            return __Hotfix0_GetIncreaseMobAttribute(mobID, level, star);
	//------  Hotfix  ---
	
        var oneAtt = GetMobAttributeList(mobID, level, star - 1);
        // Attributes at the given star minus those at one star lower, at the same level, so the
        // result is what one more star adds.
        var twoAtt = GetMobAttributeList(mobID, level, star);
        return twoAtt.IncreaseAttributeList(oneAtt);
    }

    /// <summary>
    /// 怪物属性
    /// </summary>
    /// <param name="mobID"></param>
    /// <returns></returns>
    public static List<AttributeValue> GetMobAttributeList(int mobID, int leve, int star)
    {
	//------  Hotfix  ---
	if (__Hotfix0_GetMobAttributeList != null)
            return __Hotfix0_GetMobAttributeList(mobID, leve, star);
	//------  Hotfix  ---
	
	var mobSource = SourceCache<MobSource>.GetSource(mobID);
        // Growth entries for the star from the mob's table.
        var listEnhanceAtt =
            AttributeHelper.GetRankAttributeList(mobSource.GrowthAttributeTable, star);
        // Each growth entry becomes a flat value at the given level through
        // AttributeHelper.Calculate, keeping its type and order.
        var listConvexityAtt = listEnhanceAtt.Select(t => new AttributeValue()
        {
            Type = t.Type,
            Value = AttributeHelper.Calculate(t, leve),
        }).ToList();
        return listConvexityAtt;
    }
    
    /// <summary>
    /// 增加的属性
    /// </summary>
    /// <param name="afterList"></param>
    /// <param name="beforeList"></param>
    /// <returns></returns>
    public static List<AttributeValue> IncreaseAttributeList(this List<AttributeValue> afterList,
        List<AttributeValue> beforeList)
    {
	//------  Hotfix  ---
	if (__Hotfix0_IncreaseAttributeList != null)
            return __Hotfix0_IncreaseAttributeList(afterList, beforeList);
	//------  Hotfix  ---
	
	var result = new List<AttributeValue>();
        foreach (var afterAtt in afterList)
        {
            // Each after-entry is matched by type in beforeList. The result has one entry per
            // afterList entry, in afterList order; types found only in beforeList are left out.
            var before = beforeList.Find(t => t.Type == afterAtt.Type);
            var attributeValue = new AttributeValue()
            {
                Type = afterAtt.Type,
                Value = afterAtt.Value - before.Value,
            };
            result.Add(attributeValue);
        }
        return result;
    }

    /// <summary>
    /// 获取属性的值
    /// </summary>
    /// <param name="list"></param>
    /// <param name="type"></param>
    /// <returns></returns>
    public static double GetValue(this List<AttributeValue> list, AttributeType type)
    {
	//------  Hotfix  ---
	if (__Hotfix0_GetValue != null)
            return __Hotfix0_GetValue(list, type);
	//------  Hotfix  ---
	
	var length = list.Count;
        // The first entry of the type wins. A missing type or an empty list gives 0.
        for (int i = 0; i < length; i++)
        {
            if (list[i].Type == type)
                return list[i].Value;
        }
        return 0;
    }

    /// <summary>
    /// 获得了可以使用的背包装备
    /// </summary>
    /// <param name="hero"></param>
    /// <param name="equip"></param>
    /// <returns></returns>
    public static List<BagEquip_UI> GetHeroEquipList(Game.Hero hero, Equip equip)
    {
	//------  Hotfix  ---
	if (__Hotfix0_GetHeroEquipList != null)
            return __Hotfix0_GetHeroEquipList(hero, equip);
	//------  Hotfix  ---
	
	List<BagEquip_UI> equipList = new List<BagEquip_UI>();
        // Without a current equip no slot is known, so an empty list is returned.
        if (equip == null)
            return equipList;
        var equipID = equip == null ? 0 : equip.ItemID;
        // Owned items with data, a non-negative SourceVersion, equipment type, the hero's basic
        // role and the same slot as the current equip.
        var list = LocalCache.Gamer.ItemList.FindAll(t=>t.Data != null && t.Data.SourceVersion >= 0 && t.IsEquip && t.Data.BasicRoleID == hero.BasicRole.BasicRoleID && t.Data.EquipPosition == equip.Position);
        int i = 0;
        var length = list.Count;
        //已拥有的.
        for (i = 0; i < length; i++)
        {
            var tempItem = list.Get(i);
            // Items of Common rarity or lower are never offered.
            if (tempItem.Data.Rarity <= Rarity.Common)
                continue;
            // An item is hidden only when it is both earlier in EquipOrder and no stronger than
            // the worn equip. An earlier but stronger item still shows.
            if (tempItem.Data.EquipOrder < equip.Data.EquipOrder && FightingHelper.GetFighting(tempItem) <= FightingHelper.GetFighting(equip.Data))
                continue;
            equipList.Add(new BagEquip_UI(tempItem, equipID, hero));
        }
        
        //未拥有的
        if (equip.Position == EquipPosition.Weapon)
        {
            // For weapons, unowned candidates from all item sources are added as well, each built
            // as an Item with a count of 0.
            var sourceList = SourceCache<ItemSource>.GetSourceList().Where(t => t.SourceVersion >= 0 && t.Type == ItemType.Equip && t.BasicRoleID == hero.BasicRole.BasicRoleID && t.EquipPosition == equip.Position).ToList();
            length = sourceList.Count;
            for (int j = 0; j < length; j++)
            {
                var item = sourceList.Get(j);
                // Skips sources already listed from the inventory, so each weapon ID appears once.
                if (equipList.Has(t => t.ItemID == item.ItemID))
                    continue;
                if (item.Rarity <= Rarity.Common)
                    continue;
                // The worn weapon's own ID is not offered again.
                if (equip.ItemID == item.ItemID)
                    continue;
                if (item.EquipOrder < equip.Data.EquipOrder && FightingHelper.GetFighting(item) <= FightingHelper.GetFighting(equip.Data))
                    continue;
                equipList.Add(new BagEquip_UI(new Item(item.ItemID, 0), equipID, hero));
            }
        }

        // Unlocked entries come first, strongest Fighting first. Locked entries follow, lowest
        // RequireLevel first, with ties broken by Fighting.
        var newOrder = equipList.Where(t => !t.Locked).OrderByDescending(t => t.Fighting).ToList();
        var order = equipList.Where(t => t.Locked).OrderBy(t => t.EquipData.RequireLevel).ThenByDescending(t => t.Fighting).ToList();
        equipList = newOrder;
        equipList.AddRange(order);
        return equipList;
    }

    /// <summary>
    /// 是否有可更换的装备
    /// </summary>
    /// <param name="equip"></param>
    /// <returns></returns>
    public static bool HasEquipToWear(Equip equip, Hero hero)
    {
	//------  Hotfix  ---
	if (__Hotfix0_HasEquipToWear != null)
            return __Hotfix0_HasEquipToWear(equip, hero);
	//------  Hotfix  ---
	
	if (hero.IgnoreNotice)
	    return false;
        // Builds the full candidate list and reports true at the first entry that can be equipped
        // and has a positive UpgradePercentage.
        var org = GetHeroEquipList(hero, equip);
        var has = false;
        var len = org.Count;
        for (int i = 0; i < len; i++)
        {
            var e = org.Get(i);
            if (e.CanEquip && e.UpgradePercentage > 0)
            {
                has = true;
                break;
            }
        }
        return has;
    }

    /// <summary>
    /// 是否有我的羁绊ID
    /// </summary>
    /// <param name="fetter"></param>
    /// <param name="heroID"></param>
    /// <returns></returns>
    public static bool IsMineFetter(this Game.HeroEntanglement fetter, int heroID)
    {
	//------  Hotfix  ---
	if (__Hotfix0_IsMineFetter != null)
            return __Hotfix0_IsMineFetter(fetter, heroID);
	//------  Hotfix  ---
	
	if (heroID == 0)
            return false;
        // Hero ID 0 never matches, even if 0 is in the fetter's list.
        return fetter.Data.HeroList.Has(t => t == heroID);
    }

    /// <summary>
    /// 获得英雄点亮羁绊星级
    /// </summary>
    /// <param name="listHero"></param>
    /// <returns></returns>
    public static int GettHeroAllStart(List<int> listHero)
    {
	//------  Hotfix  ---
	if (__Hotfix0_GettHeroAllStart != null)
            return __Hotfix0_GettHeroAllStart(listHero);
	//------  Hotfix  ---
	
	int count = 0;
        foreach (var tempHero in listHero)
        {
            // Heroes the gamer does not own are skipped. The result is the sum of the owned
            // heroes' star levels; for example, heroes at 3 and 5 stars plus one unowned hero give
            // 8. A repeated ID is counted each time it appears.
            var hero = HeroHelper.GetHero(LocalCache.Gamer,tempHero,false);
            if (hero == null)
            {
                continue;
            }
            else
            {
                count += hero.StarLevel;
            }
        }
        return count;
    }

    /// <summary>
    /// 羁绊是否有新的星级激活
    /// </summary>
    /// <param name="fetter"></param>
    /// <returns></returns>
    public static bool IsFetterNew(this HeroEntanglement fetter)
    {
	//------  Hotfix  ---
	if (__Hotfix0_IsFetterNew != null)
            return __Hotfix0_IsFetterNew(fetter);
	//------  Hotfix  ---
	
	var collectionStar = fetter.Data.EntanglementList.Get(0);//收集状态
        var completeStar = fetter.Data.EntanglementList.Get(1);//完成状态
        if (collectionStar != null && completeStar != null)
        {
            // True while the fetter's StarLevel is at least the first entry's and below the
            // second's; for example, stars 2 and 5 give true for 2, 3 and 4. The result is false
            // if Get returns null for either entry.
            return fetter.StarLevel >= collectionStar.StarLevel && fetter.StarLevel<completeStar.StarLevel;
        }
        return false;
    }
    
    /// <summary>
    /// 获取墨晶对应的套装
    /// </summary>
    /// <param name="mj"></param>
    /// <returns></returns>
    public static MoJingSuitSource GetSuitByMoJing(MoJingSource mj)
    {
	//------  Hotfix  ---
	if (__Hotfix0_GetSuitByMoJing != null)
            return __Hotfix0_GetSuitByMoJing(mj);
	//------  Hotfix  ---
	
	var suitID = CollectionHelper.Get<int, int>(LocalCache.HeroMoJingSuitTable, mj.RootID, 0);
        // Looks up the suit ID by the piece's RootID, with 0 when it is absent, then fetches that
        // suit source. GetSuitID looks it up by MoJingID instead.
        return SourceCache<MoJingSuitSource>.GetSource(suitID);
    }

    /// <summary>
    /// 获取套装列表
    /// </summary>
    /// <param name="listSuit"></param>
    /// <returns></returns>
    public static List<MoJingSuit_UI> GetAllSuitList(this List<MoJingSuit> listSuit)
    {
	//------  Hotfix  ---
	if (__Hotfix0_GetAllSuitList != null)
            return __Hotfix0_GetAllSuitList(listSuit);
	//------  Hotfix  ---
	
	var listData = new List<MoJingSuit_UI>();
        if (listSuit == null)
            return listData;
        var count = listSuit.Count;
        for (int i = 0; i < count; i++)
        {
            var suit = listSuit.Get(i);
            // Attribute rows for each tier whose required count is within MaxLevel and whose
            // rarity matches the suit's. IsActive marks the tiers that Level has reached. For
            // example, MaxLevel 4 and Level 2 with tiers at 2 and 4 give both rows, with only the
            // first active.
            var attr = suit.Data.RankAttributeList.FindAll(t=>t.RequireMoJingNumber <= suit.MaxLevel && t.Rarity == suit.Rarity).Select(t=>new MoJingSuit_UI()
            {
                MoJingSuitID = suit.MoJingSuitID,
                Level = t.RequireMoJingNumber,
                Rarity = suit.Rarity,
                IsAbiltiy = false,
                IsActive = suit.Level >= t.RequireMoJingNumber,
                Type = t.Type,
                Value = t.Value,
                PercentageValue = t.PercentageValue,
            }).ToList();
            listData.AddRange(attr);
            // Ability rows use the same tier rule and are flagged with IsAbiltiy true, carrying
            // the ability ID and level instead of values.
            var ability = suit.Data.RankAbilityList.FindAll(ra=>ra.RequireMoJingNumber <= suit.MaxLevel && ra.Rarity == suit.Rarity).Select(t=>new MoJingSuit_UI()
            {
                MoJingSuitID = suit.MoJingSuitID,
                Level = t.RequireMoJingNumber,
                Rarity = suit.Rarity,
                IsAbiltiy = true,
                IsActive = suit.Level >= t.RequireMoJingNumber,
                AbilityID = t.AbilityID,
                AbilityLevel = t.AbilityLevel,
            }).ToList();
            listData.AddRange(ability);
        }
        listData.RemoveAll(t=>t == null);
        // Rows of all suits are merged and sorted by required count. OrderBy is stable, so rows
        // with the same count keep suit order, with attributes before abilities.
        listData = listData.OrderBy(t => t.Level).ToList();
        return listData;
    }
    
    /// <summary>
    /// 转换成MoJing_UI集合
    /// </summary>
    /// <param name="listSuit"></param>
    /// <returns></returns>
    public static List<MoJingSuit_UI> ToSuiUIList(this List<MoJingSuit> listSuit)
    {
	//------  Hotfix  ---
	if (__Hotfix0_ToSuiUIList != null)
            return __Hotfix0_ToSuiUIList(listSuit);
	//------  Hotfix  ---
	
	var listData = new List<MoJingSuit_UI>();
        if (listSuit == null)
            return listData;
        foreach (var suit in listSuit)
        {
            // Unlike GetAllSuitList, only the attribute tier exactly at the suit's current Level
            // is listed, so IsActive is true for each of these rows.
            var attr = suit.Data.RankAttributeList.FindAll(t=>t.RequireMoJingNumber == suit.Level && t.Rarity == suit.Rarity).Select(t=>new MoJingSuit_UI()
            {
                MoJingSuitID = suit.MoJingSuitID,
                Level = t.RequireMoJingNumber,
                Rarity = suit.Rarity,
                IsAbiltiy = false,
                IsActive = suit.Level >= t.RequireMoJingNumber,
                Type = t.Type,
                Value = t.Value,
                PercentageValue = t.PercentageValue,
            }).ToList();
            listData.AddRange(attr);
            // Abilities are matched against MaxLevel instead of Level, so only the top tier's
            // ability appears, and it is active only once Level reaches it.
            var ability = suit.Data.RankAbilityList.FindAll(ra=>ra.RequireMoJingNumber == suit.MaxLevel && ra.Rarity == suit.Rarity).Select(t=>new MoJingSuit_UI()
            {
                MoJingSuitID = suit.MoJingSuitID,
                Level = t.RequireMoJingNumber,
                Rarity = suit.Rarity,
                IsAbiltiy = true,
                IsActive = suit.Level >= t.RequireMoJingNumber,
                AbilityID = t.AbilityID,
                AbilityLevel = t.AbilityLevel,
            }).ToList();
            listData.AddRange(ability);
        }
        listData = listData.OrderBy(t => t.Level).ToList();
        return listData;
    }

    /// <summary>
    /// 根据墨晶列表获取所有已触发的套装
    /// </summary>
    /// <param name="listMoJing"></param>
    /// <returns></returns>
    public static List<MoJingSuit> GetSuitListByMoJing(this List<MoJing> listMoJing)
    {
	//------  Hotfix  ---
	if (__Hotfix0_GetSuitListByMoJing != null)
            return __Hotfix0_GetSuitListByMoJing(listMoJing);
	//------  Hotfix  ---
	
	var suitList = new List<MoJingSuit>();
        var sourceList = SourceCache<MoJingSuitSource>.GetSourceList().ToList();
        foreach (var suitSource in sourceList)
        {
            // Pieces belonging to this suit by RootID, rarest first by the rarity's integer value.
            var mjList = listMoJing.Where(mj=>suitSource.MoJingList.Has(m=>m == mj.Data.RootID)).OrderByDescending(mj=>(int)mj.Data.Rarity).ToList();
            var count = mjList.Count;
            if (count > 0)
            {
                var listOrder = new List<int>();
                // Required counts from ability and attribute tiers, with duplicates removed; each
                // one is a threshold.
                var listRankAbilityOrder = suitSource.RankAbilityList.Select(ra => ra.RequireMoJingNumber).Distinct().ToList();
                var listRankAttrOrder = suitSource.RankAttributeList.Select(ra => ra.RequireMoJingNumber).Distinct().ToList();
                listOrder.AddRange(listRankAbilityOrder);
                listOrder.AddRange(listRankAttrOrder);
                listOrder = listOrder.Distinct().ToList();
                foreach (var order in listOrder)
                {
                    // Each threshold the piece count reaches adds a MoJingSuit at that level. Its
                    // rarity is that of the order-th rarest piece. For example, pieces at rarity
                    // values 5, 4 and 3 with threshold 2 give rarity 4. One suit can add several
                    // entries.
                    if (count >= order)
                    {
                        var rarity = CollectionHelper.Get(mjList, order - 1).Data.Rarity;
                        suitList.Add(new MoJingSuit()
                        {
                            MoJingSuitID = suitSource.MoJingSuitID,
                            Level = order,
                            Rarity = rarity,
                        });
                    }
                }
            }
        }

        return suitList;
    }

    /// <summary>
    /// 获得墨晶属性集合
    /// </summary>
    /// <param name="listMojing"></param>
    /// <returns></returns>
    public static List<AttributeValue> GetMoJingAttList(this List<MoJing> listMojing,bool isForge = false)
    {
	//------  Hotfix  ---
	if (__Hotfix0_GetMoJingAttList != null)
            return __Hotfix0_GetMoJingAttList(listMojing, isForge);
	//------  Hotfix  ---
	
	var listAtt = new List<AttributeValue>();
        foreach (var mojing in listMojing)
        {
            foreach (var prefixData in mojing.PrefixDataList)
            {
                var baseAtt = prefixData.BaseAttributeTable.Clone();
                // Forge mode combines the growth, scaled by UpgradeRatio, through Combine and then
                // merges the result into listAtt. The other mode uses CombineByIndex and appends
                // each prefix's attributes, so the same type can appear more than once.
                if (isForge)
                {
                    AttributeHelper.Combine(baseAtt, prefixData.GrowthAttributeTable, mojing.UpgradeRatio);
                    AttributeHelper.Combine(listAtt, baseAtt, 1);
                }
                else
                {
                    AttributeHelper.CombineByIndex(baseAtt, prefixData.GrowthAttributeTable, mojing.UpgradeRatio);
                    listAtt.AddRange(baseAtt);
                }
            }
        }
        return listAtt;
    }

    /// <summary>
    /// Works like the non-forge path of GetMoJingAttList, but for prefix IDs the caller supplies
    /// instead of the piece's own, still using the piece's UpgradeRatio. IDs with no prefix source
    /// are skipped.
    /// </summary>
    public static List<AttributeValue> GetMoJingAttListByPrefix(this MoJing mojing, List<int> listPrefixID)
    {
	//------  Hotfix  ---
	if (__Hotfix0_GetMoJingAttListByPrefix != null)
            return __Hotfix0_GetMoJingAttListByPrefix(mojing, listPrefixID);
	//------  Hotfix  ---
	
	var listAtt = new List<AttributeValue>();
        foreach (var prefiix in listPrefixID)
        {
            var source = SourceCache<MoJingPrefixSource>.GetSource(prefiix);
            if (source == null)
                continue;
            var baseAtt = source.BaseAttributeTable.Clone();
            AttributeHelper.CombineByIndex(baseAtt, source.GrowthAttributeTable, mojing.UpgradeRatio);
            listAtt.AddRange(baseAtt);
        }
        return listAtt;
    }

    /// <summary>
    /// 获得墨晶属性的最大集合
    /// </summary>
    /// <param name="moJing"></param>
    /// <returns></returns>
    public static List<AttributeValue> GetMaxMoJingAttList(this MoJing moJing)
    {
	//------  Hotfix  ---
	if (__Hotfix0_GetMaxMoJingAttList != null)
            return __Hotfix0_GetMaxMoJingAttList(moJing);
	//------  Hotfix  ---
	
	var listAtt = new List<AttributeValue>();
        for (int i = 0; i < moJing.PrefixDataList.Count; i++)
        {
            var prefixData = moJing.PrefixDataList.Get(i);
            var baseAtt = prefixData.BaseAttributeTable.Clone();
            // Uses 1 as the growth factor instead of the piece's UpgradeRatio, giving each
            // prefix's top value.
            AttributeHelper.CombineByIndex(baseAtt, prefixData.GrowthAttributeTable,1);
            listAtt.AddRange(baseAtt);
        }
        return listAtt;
    }

    /// <summary>
    /// 获得墨晶属性集合
    /// </summary>
    /// <param name="moJing"></param>
    /// <returns></returns>
    public static List<AttributeLabelData> GetMoJingAttLabelList(this MoJing moJing)
    {
	//------  Hotfix  ---
	if (__Hotfix0_GetMoJingAttLabelList != null)
            return __Hotfix0_GetMoJingAttLabelList(moJing);
	//------  Hotfix  ---
	
	var listAtt = new List<AttributeLabelData>();
        for (int i = 0; i < moJing.PrefixDataList.Count; i++)
        {
            var prefixData = moJing.PrefixDataList.Get(i);
            var baseAtt = prefixData.BaseAttributeTable.Clone();
            // curAtt starts empty and receives only the growth part at UpgradeRatio. baseAtt holds
            // the base part, and maxAtt holds base plus growth at factor 1. The three are then
            // turned into labels index by index.
            List<AttributeValue> curAtt = new List<AttributeValue>();
            AttributeHelper.CombineByIndex(curAtt, prefixData.GrowthAttributeTable,moJing.UpgradeRatio);
            var maxAtt = prefixData.GetMaxAttByPrefixData();
            listAtt.AddRange(AttributeHelper.GetAttributeLabelListByIndex(baseAtt, curAtt, maxAtt));
        }
        return listAtt;
    }

    /// <summary>
    /// 获取属性评分类型集合
    /// </summary>
    /// <param name="prefixData"></param>
    /// <returns></returns>
    public static List<AttributeValue> GetMaxAttByPrefixData(this MoJingPrefixSource prefixData)
    {
	//------  Hotfix  ---
	if (__Hotfix0_GetMaxAttByPrefixData != null)
            return __Hotfix0_GetMaxAttByPrefixData(prefixData);
	//------  Hotfix  ---
	
	var listAtt = new List<AttributeValue>();
        var baseAtt = prefixData.BaseAttributeTable.Clone();
        // Base plus growth at factor 1, the same top value GetMaxMoJingAttList computes for a
        // single prefix.
        AttributeHelper.CombineByIndex(baseAtt, prefixData.GrowthAttributeTable, 1);
        listAtt.AddRange(baseAtt);
        return listAtt;
    }

    /// <summary>
    /// 墨晶属性比
    /// </summary>
    /// <param name="moJing"></param>
    /// <returns></returns>
    public static double GetMoJingAttRatio(this MoJing moJing)
    {
	//------  Hotfix  ---
	if (__Hotfix0_GetMoJingAttRatio != null)
            return __Hotfix0_GetMoJingAttRatio(moJing);
	//------  Hotfix  ---
	
	return moJing.UpgradeRatio;
    }

    /// <summary>
    /// 获取当前英雄墨晶
    /// </summary>
    /// <param name="pos">大于0等于0不分位置</param>
    /// <returns></returns>
    public static List<MoJing_UI> GetMoJingList(int pos, int suit, int heroID, MoJing removeMJ = null, int minCount = 0, int columnCount = 5, MoJingConfigType type = MoJingConfigType.Normal)
    {
	//------  Hotfix  ---
	if (__Hotfix0_GetMoJingList != null)
            return __Hotfix0_GetMoJingList(pos, suit, heroID, removeMJ, minCount, columnCount, type);
	//------  Hotfix  ---
	
	var heroList = new List<MoJing_UI>();
        // Pieces worn by the hero in the chosen config come first. An unknown hero adds none, and
        // only the bag pieces remain.
        var hero = HeroHelper.GetHero(LocalCache.Gamer, heroID, false);
        
        if (hero != null)
        {
            if (type == MoJingConfigType.Normal)
            {
                var moJingListPvE = hero.MoJingList_PvE;
                // pos 0 takes every worn piece through the two-argument MoJing_UI constructor. Any
                // other pos keeps only pieces whose type equals (MoJingType)pos and passes heroID
                // and type as well.
                if (pos == 0)
                {
                    heroList.AddRange(moJingListPvE.Select(t => new MoJing_UI(t,true)).ToList());
                }
                else
                {
                    foreach (var t in moJingListPvE)
                    {
                        if (t != null && t.Data.Type == (MoJingType)pos)
                        {
                            heroList.Add(new MoJing_UI(t,true, heroID, type));
                        }
                    }
                }
            }
            else if (type == MoJingConfigType.PvP)
            {
                var moJingListPvP = hero.MoJingList_PvP;
                if (pos == 0)
                {
                    heroList.AddRange(moJingListPvP.Select(t => new MoJing_UI(t,true)).ToList());
                }
                else
                {
                    foreach (var t in moJingListPvP)
                    {
                        if (t != null && t.Data.Type == (MoJingType)pos)
                        {
                            heroList.Add(new MoJing_UI(t,true, heroID, type));
                        }
                    }
                }
            }
        }

        var ignoreSameSuitMoJing = new List<MoJing_UI>();
        // Bag pieces follow: all of them when pos is 0 or less, otherwise only that type. A
        // negative pos therefore filters worn pieces by type but takes every bag piece.
        var ignore = pos <= 0 ? LocalCache.Gamer.HeroData.MoJingList : LocalCache.Gamer.HeroData.MoJingList.FindAll(t=>t.Data.Type == (MoJingType)pos);
        var tempLength = ignore.Count;
        for (int i = 0; i < tempLength; i++)
        {
            ignoreSameSuitMoJing.Add(new MoJing_UI(CollectionHelper.Get(ignore, i), false, heroID, type));
        }

        if (type == MoJingConfigType.Normal)
        {
            // Normal order puts non-material pieces first and non-PvP before PvP, then wearable
            // first, then higher Rank, Rarity and suitID.
            ignoreSameSuitMoJing = ignoreSameSuitMoJing.OrderBy(t=>t.IsMaterial).ThenBy(t=>t.Data.IsPvP).ThenByDescending(t=>t.CanWear).ThenByDescending(t=>t.Data.Rank).ThenByDescending(t=>t.Data.Rarity).ThenByDescending(t=>t.suitID).ToList();
        }
        else if (type == MoJingConfigType.PvP)
        {
            // The PvP config reverses the IsPvP key so PvP pieces come first; the other keys are
            // the same as the Normal order.
            ignoreSameSuitMoJing = ignoreSameSuitMoJing.OrderBy(t=>t.IsMaterial).ThenByDescending(t=>t.Data.IsPvP).ThenByDescending(t=>t.CanWear).ThenByDescending(t=>t.Data.Rank).ThenByDescending(t=>t.Data.Rarity).ThenByDescending(t=>t.suitID).ToList();
        }
        
        heroList.AddRange(ignoreSameSuitMoJing);

        if (suit != 0)
        {
            // The suit filter applies to worn and bag entries alike.
            heroList.RemoveAll(t => t.suitID != suit);
        }

        // Expired pieces are dropped before padding, so padding counts only live entries.
        heroList.RemoveAll(t => t == null || t.HasExpired);
        // With a nonzero minCount, nulls are appended up to minCount, then up to a multiple of
        // columnCount. For example, 7 pieces with minCount 15 and 5 columns become 15; 17 pieces
        // stay 17, and since 17 % 5 = 2, three nulls make 20.
        if (minCount != 0)
        {
            var tempCount = heroList.Count;
            if (tempCount < minCount)
            {
                //极限情况小于15个
                for (int i = tempCount; i < minCount; i++)
                {
                    heroList.Add(null);
                }
            }
            tempCount = heroList.Count;
            var resNum = tempCount % columnCount;
            if (resNum != 0)
            {
                for (int i = resNum; i < columnCount; i++)
                {
                    heroList.Add(null);
                }
            }
        }

        return heroList;
    }

    /// <summary>
    /// Bag pieces of one rarity, materials excluded, sorted by type then suit. Expired ones are
    /// removed, then the list is padded with nulls the same way as GetMoJingList when minCount is
    /// nonzero.
    /// </summary>
    public static List<MoJing_UI> GetMoJingListByRarity(Rarity rarity, int minCount, int columnCount = 5)
    {
	//------  Hotfix  ---
	if (__Hotfix0_GetMoJingListByRarity != null)
            return __Hotfix0_GetMoJingListByRarity(rarity, minCount, columnCount);
	//------  Hotfix  ---
	
	var heroList = LocalCache.Gamer.HeroData.MoJingList.Where(t => !t.IsMaterial && t.Data.Rarity == rarity)
            .Select(t => new MoJing_UI(t,false)).OrderBy(t => t.Data.Type).ThenBy(t=>t.suitID).ToList();
        heroList.RemoveAll(t => t == null || t.HasExpired);    
        
        var count = heroList.Count;

        if (minCount != 0)
        {
            count = heroList.Count;
            if (count < minCount)
            {
                //极限情况小于15个
                for (int i = count; i < minCount; i++)
                {
                    heroList.Add(null);
                }
            }

            count = heroList.Count;
            var resNum = count % columnCount;
            if (resNum != 0)
            {
                for (int i = resNum; i < columnCount; i++)
                {
                    heroList.Add(null);
                }
            }
        }

        return heroList;
    }

    /// <summary>
    /// Looks up the suit by the piece's MoJingID, while GetSuitByMoJing uses the data's RootID. A
    /// null piece or an ID not in the table gives 0.
    /// </summary>
    public static int GetSuitID(this MoJing mojing)
    {
	//------  Hotfix  ---
	if (__Hotfix0_GetSuitID != null)
            return __Hotfix0_GetSuitID(mojing);
	//------  Hotfix  ---
	
	if(mojing == null)
            return 0;
        return CollectionHelper.Get<int, int>(LocalCache.HeroMoJingSuitTable, mojing.MoJingID, 0);
    }

    /// <summary>
    /// 给值
    /// </summary>
    /// <param name="moJing"></param>
    /// <returns></returns>
    public static bool IsMoJingMaxExp(this MoJing moJing)
    {
	//------  Hotfix  ---
	if (__Hotfix0_IsMoJingMaxExp != null)
            return __Hotfix0_IsMoJingMaxExp(moJing);
	//------  Hotfix  ---
	
	if (moJing == null)
            return false;
        var maxExp = Calculation.Instance().GetLevelExp(moJing.MaxLevel, ExpType.MoJing, moJing.Data.ExpTableID);
        var sub = maxExp - moJing.Exp;
        // The piece is full when Exp has reached the amount needed for MaxLevel. For example, with
        // 1000 needed, an Exp of 1000 or more gives true.
        return sub <= 0;
    }

    /// <summary>
    /// 清空高亮
    /// </summary>
    /// <param name="moJingID"></param>
    public static void ClearNew(Guid moJingID)
    {
	//------  Hotfix  ---
	if (__Hotfix0_ClearNew != null)
	{
            __Hotfix0_ClearNew(moJingID);
            return;
	}
	//------  Hotfix  ---
	
	var mo = HeroHelper.GetMoJing(LocalCache.Gamer, moJingID);
        // Clears the new flag on the gamer's piece with this ID; an unknown ID does nothing.
        if (mo != null)
            mo.IsNew = false;
    }

    /// <summary>
    /// 获取套装数据列表
    /// </summary>
    /// <returns></returns>
    public static List<MoJingSuitData_UI> GetMoJingSuitDataList(List<MoJing_UI> listMojing = null)
    {
	//------  Hotfix  ---
	if (__Hotfix0_GetMoJingSuitDataList != null)
            return __Hotfix0_GetMoJingSuitDataList(listMojing);
	//------  Hotfix  ---
	
	var listRes = new List<MoJingSuitData_UI>();
        var soursList = SourceCache<MoJingSuitSource>.GetSourceList()
        .Where(t => t.SourceVersion >= 0).ToList();
        if (listMojing != null)
        {
            // When a list is given, keeps only suits containing at least one RootID of the listed
            // pieces.
            soursList = soursList.Where(suit => CollectionHelper.Has(suit.MoJingList, t =>
                CollectionHelper.Has(listMojing, m => m.Data.RootID == t))).ToList().Distinct().ToList();
        }
        for (int i = 0; i < soursList.Count; i++)
        {
            var suit = soursList.Get(i);
            // Suits with the same Order and IsPvP share one entry: the first creates it, and each
            // later one is passed to RenewSource on that entry.
            var data = listRes.Find(t => t.Order == suit.Order && suit.IsPvP == t.IsPvP);
            if (data == null)
            {
                data = new MoJingSuitData_UI(suit);
                listRes.Add(data);
            }
            else
            {
                data.RenewSource(suit);
            }
        }

        // Highest Order first; at equal Order, non-PvP comes before PvP.
        listRes = listRes.OrderByDescending(t => t.Order).ThenBy(t=>t.IsPvP).ToList();
        return listRes;
    }
    
    /// <summary>
    /// 判断英雄是否应用了Pvp墨晶
    /// </summary>
    /// <param name="hero"></param>
    /// <returns></returns>
    public static bool IsHeroPvPMoJingEffect(this Game.Hero hero)
    {
	//------  Hotfix  ---
	if (__Hotfix0_IsHeroPvPMoJingEffect != null)
            return __Hotfix0_IsHeroPvPMoJingEffect(hero);
	//------  Hotfix  ---
	
	if (hero == null)
            return false;
        // Only the first PvP config is read. A hero with no PvP config gives false.
        var config = hero.MoJingConfigList.Find(c => c.Type == MoJingConfigType.PvP);
        return config != null && config.IsEffect;
    }

    #region 修炼部分

    /// <summary>
    /// 获得前缀
    /// </summary>
    /// <param name="prefixGroupIDList"></param>
    /// <param name="ignoreGroupIDList"></param>
    /// <returns></returns>
    public static List<List<int>> GetPrefixList(List<int> prefixGroupIDList, List<int> ignoreGroupIDList)
    {
	//------  Hotfix  ---
	if (__Hotfix0_GetPrefixList != null)
            return __Hotfix0_GetPrefixList(prefixGroupIDList, ignoreGroupIDList);
	//------  Hotfix  ---
	
	var length = prefixGroupIDList.Count;
        var res = new List<List<int>>();
        for (int i = 0; i < length; i++)
        {
            var prefixGroupID = prefixGroupIDList.Get(i);
            // The two lists are paired by index. The ignore ID for group i comes from
            // ignoreGroupIDList at i through the list's Get extension.
            var ignoreGroupID = ignoreGroupIDList.Get(i);
            // Each result is a list of prefix IDs, in the same order as prefixGroupIDList.
            var prefixResult = GetPrefix(prefixGroupID, ignoreGroupID);
            res.Add(prefixResult);
        }
        return res;
    }

    /// <summary>
    /// 随出前缀ID集合
    /// </summary>
    /// <returns></returns>
    public static List<int> GetPrefix(int prefixGroupID, int ignoreGroupID)
    {
	//------  Hotfix  ---
	if (__Hotfix0_GetPrefix != null)
            return __Hotfix0_GetPrefix(prefixGroupID, ignoreGroupID);
	//------  Hotfix  ---
	
	var prefixGroup = SourceCache<MoJingPrefixGroupSource>.GetSource(prefixGroupID);
        // Every prefix ID in the group except the one equal to ignoreGroupID, in group order. An
        // ID not in the group leaves the list whole.
        var temp = prefixGroup.PrefixList.Where(p=>p.MoJingPrefixID != ignoreGroupID);
        return temp.Select(p => p.MoJingPrefixID).ToList();
    }

    /// <summary>
    /// Groups all non-null bag pieces into lists keyed by Data.Rank. Pieces are visited in
    /// ascending rank, so keys are added in that order, and because the sort is stable each list
    /// keeps bag order within its rank.
    /// </summary>
    public static Dictionary<int, List<MoJing_UI>> GetSellMoJingList()
    {
	//------  Hotfix  ---
	if (__Hotfix0_GetSellMoJingList != null)
            return __Hotfix0_GetSellMoJingList();
	//------  Hotfix  ---
	
	var result = new Dictionary<int, List<MoJing_UI>>();
        var temp = LocalCache.Gamer.HeroData.MoJingList.Where(t => t != null).OrderBy(t => t.Data.Rank).ToList();
        var length = temp.Count;
        for (int i = 0; i < length; i++)
        {
            var t = temp.Get(i);
            var tempRare = result.Get(t.Data.Rank, null);
            if (tempRare == null)
            {
                tempRare = new List<MoJing_UI>();
                result.Add(t.Data.Rank, tempRare);
            }
            tempRare.Add(new MoJing_UI(t,false));
        }
        return result;
    }

    #endregion

    /// <summary>
    /// Ability books the hero may use, merged from two sources. Owned inventory books passing
    /// checkIsAbilityRule come first; catalog books that pass the same rule, have a valid ability
    /// and are not already listed are added after. The final sort puts HasBook entries first, then
    /// higher ability rarity.
    /// </summary>
    public static List<AbilityBook_UI> GetAbilityBookItems(Hero hero, Ability ability)
    {
	//------  Hotfix  ---
	if (__Hotfix0_GetAbilityBookItems != null)
            return __Hotfix0_GetAbilityBookItems(hero, ability);
	//------  Hotfix  ---
	
	var tempSources = SourceCache<ItemSource>.GetSourceList();
        var bookSources = tempSources.Where(t=>t.SourceVersion >= 0 && t.Type == ItemType.AbilityBook).ToList();
        var temp = LocalCache.Gamer.ItemList
            .Where(t => t.Data.Type == ItemType.AbilityBook && checkIsAbilityRule(hero,ability,t.Data.AbilityID)).ToList();
        var books = new List<AbilityBook_UI>();
        var dataLength = temp.Count;
        for (int i = 0; i < dataLength; i++)
        {
            var item = CollectionHelper.Get(temp, i);
            books.Add(new AbilityBook_UI()
            {
                AbilityID = item.Data.AbilityID,
                Item = item,
                ItemData = item.Data,
            });
        }

        var length = bookSources.Count;
        for (int i = 0; i < length; i++)
        {
            var book = CollectionHelper.Get<ItemSource>(bookSources, i);
            // Catalog books already listed from the inventory are skipped, so each book ID appears
            // once.
            if (CollectionHelper.Has(books, t => t.ItemID == book.ItemID))
                continue;
            if (!checkIsAbilityRule(hero, ability, book.AbilityID))
                continue;
            // Catalog books whose ability source is missing are left out.
            var abilitySource = SourceCache<AbilitySource>.GetSource(book.AbilityID);
            if (abilitySource == null)
                continue;
            books.Add(new AbilityBook_UI()
            {
                AbilityID = book.AbilityID,
                ItemData = book,
            });
        }
        books = books.OrderByDescending(t=>t.HasBook).ThenByDescending(t=>t.AbilityData.Rarity).ToList();
        return books;
    }

    /// <summary>
    /// A book's ability passes when it and its root ability exist and the root allows the hero's
    /// basic role (an empty allow list allows every role). The hero must also have no ability of
    /// the same root at equal or higher rarity. For example, knowing the root at rarity 3 rejects
    /// books of rarity 3 or lower and allows 4.
    /// </summary>
    private static bool checkIsAbilityRule(Hero hero, Ability mAbility,int abilityID)
    {
	//------  Hotfix  ---
	if (__Hotfix0_checkIsAbilityRule != null)
            return __Hotfix0_checkIsAbilityRule(hero, mAbility, abilityID);
	//------  Hotfix  ---
	
	var bookAbilitySource = SourceCache<AbilitySource>.GetSource(abilityID);
        var rootAS = bookAbilitySource != null ? SourceCache<AbilitySource>.GetSource(bookAbilitySource.RootID) : null;
        if (bookAbilitySource == null || rootAS == null)
        {
            return false;
        }
        // A non-empty CanLearnBasicRoleList limits learning to the roles it lists.
        if (rootAS.CanLearnBasicRoleList.Count > 0 && !rootAS.CanLearnBasicRoleList.Has(bid=>bid == hero.Data.BasicRoleID))
        {
            return false;
        }
        var tempAbility = hero.AbilityList.Find(a => a.Data.RootID == bookAbilitySource.RootID);
        if (tempAbility != null && tempAbility.Data.Rarity >= bookAbilitySource.Rarity)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Only an unexpired fashion owned for this hero matches; otherwise the result is null.
    /// </summary>
    public static Fashion GetFashion(int heroID, int fashionID)
    {
	//------  Hotfix  ---
	if (__Hotfix0_GetFashion != null)
            return __Hotfix0_GetFashion(heroID, fashionID);
	//------  Hotfix  ---
	
	return LocalCache.Gamer.HeroData.FashionList.Find(t=>t.HeroID == heroID && t.FashionID == fashionID && t.HasExpired == false);
    }

    /// <summary>
    /// True when the owned hero's FashionID equals fashionID and either fashionID is 0 or an
    /// unexpired owned copy exists. An unknown hero gives false.
    /// </summary>
    public static bool HasWearFashion(int heroID, int fashionID)
    {
	//------  Hotfix  ---
	if (__Hotfix0_HasWearFashion != null)
            return __Hotfix0_HasWearFashion(heroID, fashionID);
	//------  Hotfix  ---
	
	var hero = HeroHelper.GetHero(LocalCache.Gamer, heroID, false);
        if (hero == null)
            return false;
        return (hero.FashionID == fashionID) && (fashionID == 0 || GetFashion(heroID, fashionID) != null);
    }

    /// <summary>
    /// Returns the first fashion in the hero's list whose item has an ExpiredTime of 0 or less, as
    /// a FashionSource. Fashion items missing from ItemFashionTable are skipped. The result is null
    /// when the hero source is missing or no fashion qualifies.
    /// </summary>
    public static FashionSource GetHeroForeverFashion(int heroID)
    {
	//------  Hotfix  ---
	if (__Hotfix0_GetHeroForeverFashion != null)
            return __Hotfix0_GetHeroForeverFashion(heroID);
	//------  Hotfix  ---
	
	var heroSource = SourceCache<HeroSource>.GetSource(heroID);
        if (heroSource == null)
        {
            return null;
        }
        for (int i = 0; i < heroSource.ListFashionID.Count; i++)
        {
            int fashionItemID = CollectionHelper.Get(heroSource.ListFashionID, i);

            ItemSource itemSource = CollectionHelper.Get(LocalCache.ItemFashionTable, fashionItemID, null);
            if (itemSource == null)
                continue;
            if (itemSource.ExpiredTime <= 0)
            {
                return SourceCache<FashionSource>.GetSource(fashionItemID);
            }
        }
        return null;
    }

    #endregion
}
