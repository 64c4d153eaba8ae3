/*
 * Static extension helpers that look up a player's heroes, abilities, role steps and mojing from
 * the local gamer and from SourceCache config tables, and derive values from them. RenewAttribute
 * rebuilds a hero's attribute table by merging several bonus lists through
 * AttributeHelper.Combine. HeroAutoEatFood simulates feeding exp food to a group of heroes;
 * heroEatFoodList, eatFood and refreshFoodNumber share the static TotalFoodList and EatFoodList
 * for this. Both lists are reset at the start of each HeroAutoEatFood call and only hold
 * meaningful data during it. Other helpers compute upgrade costs, refill ability points over
 * elapsed time and pad mojing lists for grid display.
 */
using System.Collections.Generic;
using Destiny.Framework;
using UnityEngine;
using System;
using System.Linq;

namespace Destiny.Game
{
    public static class HeroHelper
    {
        /// <summary>
        /// Working copy of the gamer's exp food, rebuilt by each HeroAutoEatFood call.
        /// refreshFoodNumber writes remaining counts back into it and drops entries that reach
        /// zero, so a later hero in the same call only sees food that earlier heroes left.
        /// </summary>
        private static List<Item> TotalFoodList = new List<Item>();

        /// <summary>
        /// Collects the food eaten across all heroes during one HeroAutoEatFood call. It is cleared
        /// at the start of that call and handed back through Clone.
        /// </summary>
        private static List<Item> EatFoodList = new List<Item>();

        /// <summary>
        /// A linear search of the owned heroes by ID, where the first match wins. Only when nothing
        /// is found and enableShadow is set is the ID split into a shadow hire type (the thousands
        /// part) and a local id (the remainder). For example, 3017 gives type 3 and id 17, and that
        /// shadow hero is tried. The result is null when neither lookup matches.
        /// </summary>
        public static Hero GetHero(this LocalGamer gamer, int heroID, bool enableShadow = false)
        {
            Hero hero = null;
            for (int i = 0, count = gamer.HeroList.Count; i < count; i++)
            {
                if (gamer.HeroList[i].HeroID == heroID)
                {
                    hero = gamer.HeroList[i];
                    break;
                }
            }
            if (hero == null)
            {
                if (enableShadow)
                {
                    ShadowHireType type = (ShadowHireType)(heroID / 1000);
                    int id = heroID % 1000;
                    hero = gamer.GetShadowHero(type, id);
                }
            }
            return hero;
        }

        /// <summary>
        /// Resolves each ID in list order. The shadow fallback repeats GetHero's
        /// thousands/remainder split. With enableNull, an unresolved ID keeps a null entry, so the
        /// result lines up index for index with heroIDList; otherwise it is dropped and the result
        /// can be shorter.
        /// </summary>
        public static List<Hero> GetHeroList(this LocalGamer gamer, List<int> heroIDList, bool enableNull = false, bool enableShadow = false)
        {
            List<Hero> list = new List<Hero>();
            for (int i = 0; i < heroIDList.Count; i++)
            {
                int heroID = heroIDList.Get(i);
                Hero hero = gamer.GetHero(heroID);
                if (hero == null          
                    && enableShadow)
                {
                    ShadowHireType type = (ShadowHireType)(heroID / 1000);
                    int id = heroID % 1000;
                    hero = gamer.GetShadowHero(type, id);
                }
                if (hero != null
                    || enableNull)
                {
                    list.Add(hero);
                }
            }
            return list;
        }

        /// <summary>
        /// Only the single hired hero in ShadowHeroData is checked, and it is returned when its
        /// HeroID equals heroID; the type argument takes no part in the match. With nothing hired,
        /// the result is null.
        /// </summary>
        public static Hero GetShadowHero(this LocalGamer gamer, ShadowHireType type, int heroID)
        {
            if (gamer.ShadowHeroData.HireHero == null)
            {
                return null;
            }
            if (gamer.ShadowHeroData.HireHero.Hero.HeroID != heroID)
            {
                return null;
            }
            return gamer.ShadowHeroData.HireHero.Hero;
        }

        /// <summary>
        /// 是否英雄碎片足够
        /// </summary>
        /// <param name="itemList">包裹中的道具集合</param>
        /// <returns></returns>
        public static bool IsHeroFragmentOk(this HeroSource source, List<Item> itemList)
        {
            // Equal counts pass: with FragmentItemNumber 10, holding exactly 10 fragments returns
            // true.
            int itemNumber = itemList.GetItemNumber(source.FragmentItemID);
            return itemNumber >= source.FragmentItemNumber;
        }

        /// <summary>
        /// Checks only owned heroes, with no shadow lookup, and returns false at the first missing
        /// ID. An empty list returns true.
        /// </summary>
        public static bool ValidateHeroList(this LocalGamer gamer, List<int> heroList)
        {
            foreach (int heroID in heroList)
            {
                Hero hero = gamer.HeroList.Find(h => h.HeroID == heroID);
                if (hero == null)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Searches the hero's learned abilities and returns the first with a matching ID, or null.
        /// </summary>
        public static Ability GetAbility(this Hero hero, int abilityID)
        {
            Ability ability = null;
            for (int i = 0, count = hero.AbilityList.Count; i < count; i++)
            {
                if (hero.AbilityList[i].AbilityID == abilityID)
                {
                    ability = hero.AbilityList[i];
                    break;
                }
            }
            return ability;
        }

        /// <summary>
        /// The same search, but over the rank abilities in the hero's config data (hero.Data)
        /// rather than the learned list.
        /// </summary>
        public static RoleAbility GetRankAbility(this Hero hero, int abilityID)
        {
            RoleAbility ability = null;
            for (int i = 0, count = hero.Data.RankAbilityList.Count; i < count; i++)
            {
                if (hero.Data.RankAbilityList[i].AbilityID == abilityID)
                {
                    ability = hero.Data.RankAbilityList[i];
                    break;
                }
            }
            return ability;
        }

        /// <summary>
        /// The result is the hero level minus the ability's LearnLevel, capped at the hero level.
        /// For example, level 30 with LearnLevel 10 gives 20. An unknown ability gives 0, and
        /// learnType takes no part in the result.
        /// </summary>
        public static int GetMaxAbilityLevel(this Hero hero, int abilityID, AbilityLearnType learnType)
        {
            int abilityLevel = hero.Level;
            AbilitySource source = SourceCache<AbilitySource>.GetSource(abilityID);
            if (source == null)
            {
                return 0;
            }
            abilityLevel -= source.LearnLevel;
            return Math.Min(abilityLevel, hero.Level);
        }

        /// <summary>
        /// RenewAbilityPoint uses this cap as the refill ceiling.
        /// </summary>
        public static int GetMaxAbilityPoint()
        {
            return GlobalVar.MaxHeroAbilityPoint;
        }

        /// <summary>
        /// Builds a new attribute table from scratch in a fixed order: mob base stats for the
        /// hero's mob, level and star; then equip position, role and life chart bonuses from
        /// Calculation; then each equip's base, refine and potential tables; then PvE mojing and
        /// PvE mojing suits; and finally awaken bonuses. Everything is merged into
        /// basicAttributeList, which then replaces hero.AttributeTable. Only the PvE mojing lists
        /// are read here.
        /// </summary>
        public static void RenewAttribute(this Hero hero)
        {
            List<AttributeValue> basicAttributeList = new List<AttributeValue>();
            List<AttributeValue> mobAttributeList = new List<AttributeValue>();
            List<AttributeValue> equipPositionAttributeList = new List<AttributeValue>();
            List<AttributeValue> roleAttributeList = new List<AttributeValue>();
            List<AttributeValue> wakeAttributeList = new List<AttributeValue>();
            List<AttributeValue> equipAttributeList = new List<AttributeValue>();
            List<AttributeValue> moJingAttributeList = new List<AttributeValue>();
            List<AttributeValue> moJingSuitAttributeList = new List<AttributeValue>();
            List<AttributeValue> awakenAttributeList = new List<AttributeValue>();
            // These assignments replace the empty lists created just above with the computed ones.
            mobAttributeList = AttributeHelper.GetMobAttributeList(hero.Mob.MobID, hero.Level, hero.StarLevel);
            equipPositionAttributeList = Calculation.Instance().GetHeroEquipPositionAttributeList(hero.HeroID, hero.PositionList);
            roleAttributeList = Calculation.Instance().GetHeroRoleAttributeList(hero.HeroID, hero.RoleID, hero.RoleLevel);
            wakeAttributeList = Calculation.Instance().GetHeroLifeChartAttributeList(hero.HeroID, hero.LifeChartLevel);
            foreach (Equip equip in hero.EquipList)
            {
                // Each equip adds its config table, its refine table converted to a list, and
                // every potential, all summed into one equip total.
                AttributeHelper.Combine(equipAttributeList, equip.Data.AttributeTable);
                AttributeHelper.Combine(equipAttributeList, AttributeHelper.ToAttributeList(equip.RefineAttributeTable));
                foreach (EquipPotential potential in equip.PotentialList)
                {
                    AttributeHelper.Combine(equipAttributeList, potential.AttributeTable);
                }
            }
            foreach (MoJing item in hero.MoJingList_PvE)
            {
                foreach (MoJingPrefixSource prefix in item.PrefixDataList)
                {
                    // Each prefix contributes its base table plus its growth table combined with
                    // the mojing's UpgradeRatio. That pair is assembled in temp before it is added
                    // to the mojing total.
                    List<AttributeValue> temp = prefix.BaseAttributeTable.Clone();
                    AttributeHelper.Combine(temp, prefix.GrowthAttributeTable, item.UpgradeRatio);
                    AttributeHelper.Combine(moJingAttributeList, temp);
                }
            }
            foreach (MoJingSuit item in hero.MoJingSuitList_PvE)
            {
                // A suit contributes only the rank attributes whose RequireMoJingNumber equals the
                // suit's Level and whose Rarity equals the suit's Rarity. If none match, the suit
                // adds nothing.
                List<MoJingSuitAttribute> attribute = item.Data.RankAttributeList.Where(r => r.RequireMoJingNumber == item.Level && r.Rarity == item.Rarity).ToList();
                if (attribute.Count > 0)
                {
                    List<AttributeValue> list = attribute.Select(ra => ra.ToAttribute()).ToList();
                    AttributeHelper.Combine(moJingSuitAttributeList, list);
                }
            }
            // The awaken list holds the bonuses for the hero's current awaken level and is
            // combined into the total below.
            if (hero.Data.EnableAwaken
                && hero.IsAwaken)
            {
                List<AttributeValue> attributeTable = AttributeHelper.ToAttributeList(hero.Data.AwakenAttributeTable, hero.AwakenLevel);
                awakenAttributeList = attributeTable;
            }
            // The separate lists are merged into basicAttributeList one after another, in the
            // order they were built.
            AttributeHelper.Combine(basicAttributeList, mobAttributeList);
            AttributeHelper.Combine(basicAttributeList, equipPositionAttributeList);
            AttributeHelper.Combine(basicAttributeList, roleAttributeList);
            // The life chart list is the only one combined with an extra argument, the hero's
            // level.
            AttributeHelper.Combine(basicAttributeList, wakeAttributeList, hero.Level);
            AttributeHelper.Combine(basicAttributeList, equipAttributeList);
            AttributeHelper.Combine(basicAttributeList, moJingAttributeList);
            AttributeHelper.Combine(basicAttributeList, moJingSuitAttributeList);
            AttributeHelper.Combine(basicAttributeList, awakenAttributeList);
            hero.AttributeTable = basicAttributeList;
        }

        /// <summary>
        /// Returns a new empty list when the star level is 0, the entanglement source is unknown,
        /// or no entry exists for that star level. Otherwise it returns the matching entry's
        /// AttributeList itself.
        /// </summary>
        private static List<AttributeValue> GetHeroEntanglementAttributeTable(int id, int starLevel)
        {
            List<AttributeValue> attributeTable = new List<AttributeValue>();
            if (starLevel == 0)
            {
                return attributeTable;
            }
            HeroEntanglementSource source = SourceCache<HeroEntanglementSource>.GetSource(id);
            if (source == null)
            {
                return attributeTable;
            }
            HeroEntanglementData data = source.EntanglementList.Find(d => d.StarLevel == starLevel);
            if (data == null)
            {
                return attributeTable;
            }
            return data.AttributeList;
        }

        /// <summary>
        /// An unknown role falls back to Rarity.Common.
        /// </summary>
        public static Rarity GetHeroRarityByRole(int roleID)
        {
            RoleSource source = SourceCache<RoleSource>.GetSource(roleID);
            return source != null ? source.Rarity : Rarity.Common;
        }

        /// <summary>
        /// A comparison for List.Sort that orders sources by ascending HeroID. Equal IDs give -1,
        /// so the method never reports two sources as equal.
        /// </summary>
        public static int SortHeroByID(HeroSource a, HeroSource b)
        {
            if (a.HeroID <= b.HeroID)
            {
                return -1;
            }
            return 1;
        }

        /// <summary>
        /// Builds animation clip names. First come "Attack01" to "AttackNN" for the model's normal
        /// attack count; the "00" format pads the number, so 3 attacks give Attack01, Attack02 and
        /// Attack03. Next comes each mob ability's animate type name, except "None", and finally
        /// "Win". The hero source, its MobData and its Model are used without null checks, so
        /// heroID must exist in SourceCache.
        /// </summary>
        public static List<string> GetAnimateNameList(int heroID)
        {
            List<string> nameList = new List<string>();
            HeroSource hero = SourceCache<HeroSource>.GetSource(heroID);
            MobSource mobSource = hero.MobData;
            MobModelSource modelSource = mobSource.Model;
            for (int k = 1; k <= modelSource.NormalAttackNum; k++)
            {
                nameList.Add("Attack" + k.ToString("00"));
            }
            for (int i = 0; i < mobSource.AbilityList.Count; i++)
            {
                MobAbility ability = mobSource.AbilityList[i];
                if (ability.AnimateTypeToString != "None")
                {
                    nameList.Add(ability.AnimateTypeToString);
                }
            }
            nameList.Add("Win");
            return nameList;
        }

        /// <summary>
        /// Looks up the materials for the next role step (roleLevel + 1) and returns an empty list
        /// when that step doesn't exist. With calculateBagItem set, ActuralNumber holds how many of
        /// each item the local gamer holds, for comparison with the required Number. The role
        /// source must exist.
        /// </summary>
        public static List<MaterialItem> GetUpgradeRoleMaterialList(int roleID, int roleLevel, bool calculateBagItem)
        {
            RoleSource source = SourceCache<RoleSource>.GetSource(roleID);
            RoleUpgradeData role = source.UpgradeList.Find(mi => mi.Level == roleLevel + 1);
            List<MaterialItem> list = new List<MaterialItem>();
            if (role == null)
            {
                return list;
            }
            for (int i = 0, count = role.MaterialList.Count; i < count; i++)
            {

                MaterialItem item = new MaterialItem()
                {
                    ItemID = role.MaterialList[i].ItemID,
                    Number = role.MaterialList[i].Number
                };
                if (calculateBagItem)
                {
                    item.ActuralNumber = ItemHelper.GetItemNumber(LocalCache.Gamer.ItemList, item.ItemID);
                }
                list.Add(item);
            }
            return list;
        }

        /// <summary>
        /// Uses the same next-step lookup. Each attribute of the step becomes a label holding a
        /// cloned value and empty text. A step that unlocks an ability (ReleaseAbilityID above 0)
        /// adds one more label with a null attribute and text made of the ability name, the
        /// "Msg_DJ" translation and "+1".
        /// </summary>
        public static List<RolePlusLabel_UI> GetUpgradeRolePluseDataList(int roleID, int roleLevel)
        {
            List<RolePlusLabel_UI> list = new List<RolePlusLabel_UI>();
            RoleSource source = SourceCache<RoleSource>.GetSource(roleID);
            RoleUpgradeData upgradeData = source.UpgradeList.Find(mi => mi.Level == roleLevel + 1);
            if (upgradeData == null)
            {
                return list;
            }
            for (int i = 0, count = upgradeData.AttributeList.Count; i < count; i++)
            {
                AttributeValue attribute = upgradeData.AttributeList[i];
                list.Add(new RolePlusLabel_UI(attribute.Clone(), string.Empty));
            }

            if (upgradeData.ReleaseAbilityID > 0)
            {
                AbilitySource a = SourceCache<AbilitySource>.GetSource(upgradeData.ReleaseAbilityID);
                list.Add(new RolePlusLabel_UI(null, a.Name + " " + TranslationHelper.Translate("Msg_DJ") + "+1"));
            }
            return list;
        }

        /// <summary>
        /// Sums every upgrade step for this position up to and including level. Steps are sorted by
        /// ascending level, and the loop stops at the first step above level. For example, with
        /// steps at levels 1, 2 and 3 and a level of 2, only steps 1 and 2 are combined. The basic
        /// role source must exist.
        /// </summary>
        public static List<AttributeValue> GetHeroPositionAttributeList(int basicRoleID, EquipPosition equipPosition, int level)
        {
            BasicRoleSource source = SourceCache<BasicRoleSource>.GetSource(basicRoleID);
            List<AttributeValue> list = new List<AttributeValue>();
            var temp = source.PositionUpgradeList.Where(p => p.Position == equipPosition).OrderBy(p => p.Level).ToList();
            for (int i = 0, count = temp.Count; i < count; i++)
            {
                PositionUpgradeData data = temp[i];
                if (data.Level > level)
                {
                    break;
                }
                AttributeHelper.Combine(list, data.AttributeList);
            }
            return list;
        }

        /// <summary>
        /// The type shown for a position is the first attribute of the first entry, in list order,
        /// for that position that has any attributes. It is Unknown when the basic role or such an
        /// entry is missing.
        /// </summary>
        public static AttributeType GetHeroPositionAttributeType(int basicRoleID, EquipPosition position)
        {
            BasicRoleSource source = SourceCache<BasicRoleSource>.GetSource(basicRoleID);
            if (source == null)
            {
                return AttributeType.Unknown;
            }
            PositionUpgradeData data = source.PositionUpgradeList.Find(pu => pu.Position == position && pu.AttributeList.Count > 0);
            if (data == null)
            {
                return AttributeType.Unknown;
            }
            return data.AttributeList.Get(0).Type;
        }

        /// <summary>
        /// Returns the cost of the step at exactly this level, or a new empty list when no such
        /// step exists. The basic role source must exist.
        /// </summary>
        public static List<GameValue> GetHeroPositionUpgradeCost(int basicRoleID, EquipPosition equipPosition, int level)
        {
            BasicRoleSource source = SourceCache<BasicRoleSource>.GetSource(basicRoleID);
            List<GameValue> list = new List<GameValue>();
            PositionUpgradeData data = source.PositionUpgradeList.Find(p => p.Position == equipPosition && p.Level == level);
            return data != null ? data.CostValueList : list;
        }

        /// <summary>
        /// Candidates are all Equip item sources for the hero's basic role and this position whose
        /// RequireLevel is at least that of the item currently equipped there, or 1 for an empty
        /// slot. Each becomes an Item carrying the count held in itemList. OrderByDescending on a
        /// bool puts held items (Number &gt; 0) first, followed by ascending RequireLevel.
        /// </summary>
        public static List<Item> GetHeroPositionAllCanEquipItem(this Hero hero, EquipPosition position, List<Item> itemList)
        {
            Equip equip = hero.EquipList.Find(e => e.Position == position);
            int oldEquipLevel = equip != null ? equip.Data.RequireLevel : 1;
            var temp = SourceCache<ItemSource>.GetSourceList().Where(i =>
                i.Type == ItemType.Equip
                && i.BasicRoleID == hero.Data.BasicRoleID
                && i.EquipPosition == position
                && i.RequireLevel >= oldEquipLevel).ToList();
            var list = temp.Select(i => new Item(i.ItemID, itemList.GetItemNumber(i.ItemID))).OrderByDescending(i => i.Number > 0).ThenBy(i => i.Data.RequireLevel).ToList();
            return list;
        }

        /// <summary>
        /// The exp is the base exp from LocalCache.HeroExpItemTable (0 if absent) scaled by the
        /// hero's favourite food percentage (100 if none). For example, base 500 at 150 gives 750.
        /// Convert.ToInt32 rounds to the nearest integer, with halves going to the even number.
        /// </summary>
        public static int GetHeroFoodExp(int itemID, int heroID)
        {
            int baseExp = LocalCache.HeroExpItemTable.ContainsKey(itemID) == false ? 0 : LocalCache.HeroExpItemTable[itemID];
            HeroSource source = SourceCache<HeroSource>.GetSource(heroID);
            FavouriteFood food = source != null ? source.FavouriteFoodList.Find(f => f.ItemID == itemID) : null;
            int ratio = food != null ? food.Value : 100;
            return Convert.ToInt32(baseExp * (ratio / 100d));
        }

        /// <summary>
        /// Keeps heroes whose Level is at least the item's RequireLevel, ordered by level from
        /// highest, with ties broken by Fighting from highest. An unknown item gives an empty list.
        /// </summary>
        public static List<Hero> GetUseFoodHeroList(this List<Hero> heroList, int itemID)
        {
            ItemSource itemData = SourceCache<ItemSource>.GetSource(itemID);
            if (itemData == null)
            {
                return new List<Hero>();
            }
            var temp = heroList.Where(h => h.Level >= itemData.RequireLevel).OrderByDescending(h => h.Level).ThenByDescending(h => h.Fighting);
            var list = temp.ToList();
            return list;
        }

        /// <summary>
        /// Applies the same percentage rule as GetHeroFoodExp, but reads the hero's own Data
        /// instead of looking the source up.
        /// </summary>
        static int GetFavouriteFoodRatio(this Hero hero, int itemID)
        {
            FavouriteFood food = hero.Data.FavouriteFoodList.Find(f => f.ItemID == itemID);
            return food != null ? food.Value : 100;
        }

        /// <summary>
        /// Returns null when the hero has no entry for this position.
        /// </summary>
        public static HeroEquipPosition GetEquipPosition(this Hero hero, EquipPosition position)
        {
            return hero.PositionList.Find(p => p.Position == position);
        }

        /// <summary>
        /// Returns the step at exactly this level for the position from the hero's basic role, or
        /// null when there is none.
        /// </summary>
        public static PositionUpgradeData GetPositionPowerUpRequire(this Hero hero, EquipPosition position, int level)
        {
            BasicRoleSource source = hero.BasicRole;
            PositionUpgradeData data = source.PositionUpgradeList.Find(p => p.Position == position && p.Level == level);
            return data;
        }

        /// <summary>
        /// Builds a Hero from battle info by assigning its ID, level, exp, equips, rank, star,
        /// abilities, life chart level, role and positions. Fighting is set to 0. MaxLevel is the
        /// gamer level but at least 5, so gamer level 3 gives 5.
        /// </summary>
        public static Hero ChangeBattleHeroToHero(BattleHeroInfo info, int gamerLevel)
        {
            Hero hero = new Hero();
            hero.HeroID = info.HeroID;
            hero.Level = info.Level;
            hero.Exp = info.Exp;
            hero.EquipList = info.EquipList;
            hero.Rank = info.Rank;
            hero.StarLevel = info.Star;
            hero.Fighting = 0;
            hero.AbilityList = info.AbilityList;
            hero.LifeChartLevel = info.LifeChartLevel;
            hero.FeatureList = null;//BattleHeroInfo中并没有保存。
            hero.RoleID = info.RoleID;
            hero.RoleLevel = info.RoleLevel;
            hero.PositionList = info.EquipPositionList;
            hero.AttributeTable = null;//不包含英雄的属性列表。
            hero.MaxLevel = Mathf.Max(5, gamerLevel);
            return hero;
        }

        //能否开启新的命盘等级
        public static bool HeroHasNewLifeChartToLearn(int heroID = -1)
        {
            // The default of -1 checks every owned hero. Any other value checks only that hero,
            // which GetHero may return as null; hasNewLifeChartToLearn treats null as false.
            List<Hero> heroList;
            if (heroID == -1)
            {
                heroList = LocalCache.Gamer.HeroList;
            }
            else
            {
                heroList = new List<Hero> { GetHero(LocalCache.Gamer, heroID) };
            }
            return heroList.Any(hasNewLifeChartToLearn);
        }

        /// <summary>
        /// The next life chart order is the current level plus one, and a missing step (already at
        /// the top) gives false. Otherwise the result is true only when the bag holds at least
        /// CostFragmentNumber of the chart's fragment item and the gamer can pay CostValue in
        /// money.
        /// </summary>
        static bool hasNewLifeChartToLearn(Hero hero)
        {
            if (hero == null)
            {
                return false;
            }
            LifeChartSource lifeChartSource = SourceCache<LifeChartSource>.GetSource(hero.Data.LifeChartID);
            if (lifeChartSource == null)
            {
                return false;
            }
            int nextLevel = hero.LifeChartLevel + 1;
            RankLifeChart upLevelData = lifeChartSource.RankLifeChartList.Find(d => d.Order == nextLevel);
            if (upLevelData == null)
            {
                return false;
            }
            int costMoney = upLevelData.CostValue;
            int costNumber = upLevelData.CostFragmentNumber;
            int acturalNumber = ItemHelper.GetItemNumber(LocalCache.Gamer.ItemList, lifeChartSource.FragmentID);
            return acturalNumber >= costNumber
                && GamerValidateHelper.ValidateCost(LocalCache.Gamer, GameValueType.Money, costMoney);
        }

        /// <summary>
        /// Sets the maximum refine level by item rarity: Uncommon 0, Rare 2, Epic 4, and Legendary
        /// and Artifact 5. Any other rarity also gives 0.
        /// </summary>
        public static int GetEquipMaxRefineLevel(this Item item)
        {
            switch (item.Data.Rarity)
            {
                case Rarity.Uncommon:
                    return 0;
                case Rarity.Rare:
                    return 2;
                case Rarity.Epic:
                    return 4;
                case Rarity.Legendary:
                    return 5;
                case Rarity.Artifact:
                    return 5;
            }
            return 0;
        }

        /// <summary>
        /// The price rises with the day's purchase count: the first buy costs 10, the second and
        /// third 20, the fourth and fifth 40, and every later one 100. For example, after 3
        /// purchases today the next costs 40.
        /// </summary>
        public static int GetBuyAbilityPointCost(this LocalGamer gamer)
        {
            int dailyBuyTimes = gamer.HeroData.DailyBuyAbilityPointTimes;
            switch (dailyBuyTimes)
            {
                case 0:
                    return 10;
                case 1:
                case 2:
                    return 20;
                case 3:
                case 4:
                    return 40;
                default:
                    return 100;
            }
        }

        /// <summary>
        /// Regenerates points for whole elapsed minutes. At or above the cap, nothing changes,
        /// including the timestamp. A timestamp never set (DateTime.MinValue) fills the points
        /// straight to the cap.
        /// </summary>
        public static void RenewAbilityPoint(this LocalGamer gamer)
        {
            int max = GetMaxAbilityPoint();
            if (gamer.HeroData.HeroAbilityPoint >= max)
            {
                return;
            }
            if (gamer.HeroData.LastGainAbilityPointTime == DateTime.MinValue)
            {
                gamer.HeroData.HeroAbilityPoint = max;
                return;
            }
            // Partial minutes are dropped by Math.Floor, and the integer division drops partial
            // recovery periods.
            int totalMinutes = Convert.ToInt32(Math.Floor((TimeHelper.Now - gamer.HeroData.LastGainAbilityPointTime).TotalMinutes));
            int add = totalMinutes / GlobalVar.HeroAbilityPointRecoverTime;
            gamer.HeroData.HeroAbilityPoint += add;
            if (gamer.HeroData.HeroAbilityPoint > max)
            {
                gamer.HeroData.HeroAbilityPoint = max;
                gamer.HeroData.LastGainAbilityPointTime = TimeHelper.Now;
            }
            else
            {
                // The timestamp moves forward only by the minutes that were converted into points.
                // For example, with a recover time of 30 and 95 minutes elapsed, 3 points are
                // added and the timestamp advances 90 minutes, so the remaining 5 count toward the
                // next call. When the cap is hit, the timestamp resets to now and no remainder is
                // kept.
                gamer.HeroData.LastGainAbilityPointTime = gamer.HeroData.LastGainAbilityPointTime.AddMinutes(add * GlobalVar.HeroAbilityPointRecoverTime);
            }
        }

        /// <summary>
        /// Returns the next role step while roleLevel is below the role's MaxLevel, and null at the
        /// max or when the step is missing. The role source must exist.
        /// </summary>
        public static RoleUpgradeData GetUpgradeData(int heroID, int roleID, int roleLevel)
        {
            HeroSource heroSource = SourceCache<HeroSource>.GetSource(heroID);
            RoleSource roleSource = SourceCache<RoleSource>.GetSource(roleID);
            if (roleLevel < roleSource.MaxLevel)
            {
                return roleSource.UpgradeList.Find(ud => ud.Level == roleLevel + 1);
            }
            return null;
        }

        /// <summary>
        /// Returns the role that follows roleID in the hero's RoleList. It returns 0 when the hero
        /// is unknown, roleID isn't in the list, or roleID is the last entry. For example, with
        /// [101, 102, 103], 102 gives 103 and 103 gives 0.
        /// </summary>
        public static int GetHeroNextRoleID(int heroID, int roleID, int roleLevel)
        {
            HeroSource source = SourceCache<HeroSource>.GetSource(heroID);
            if (source == null)
            {
                return 0;
            }
            int index = source.RoleList.IndexOf(roleID);
            if (index < 0 || index >= source.RoleList.Count - 1)
            {
                return 0;
            }
            return source.RoleList.Get(index + 1);
        }

        /// <summary>
        /// Returns true only when a next step exists, the bag holds its materials, the gamer can
        /// pay its game values, the hero meets its RequireLevel, and the HeroRole system isn't
        /// locked. Without a step, the checks still run against empty lists, but the result is
        /// false.
        /// </summary>
        public static bool IsHeroCanUpgradeRole(Hero hero)
        {
            RoleUpgradeData upgradeData = hero != null ? GetUpgradeData(hero.HeroID, hero.RoleID, hero.RoleLevel) : null;
            List<Item> itemRequireList = upgradeData != null ? upgradeData.MaterialList.ToItemList() : new List<Item>();
            List<GameValue> gameValueRequireList = upgradeData != null ? upgradeData.GameValueList : new List<GameValue>();
            bool validateItem = ItemHelper.ValidateItemList(LocalCache.Gamer.ItemList, itemRequireList);
            bool validateValue = GamerValidateHelper.ValidateCost(LocalCache.Gamer, gameValueRequireList);
            if (upgradeData != null)
            {
                bool can = validateItem
                           && validateValue
                           && upgradeData.RequireLevel <= hero.Level;
                if (SystemLockHelper.IsSystemLock(SystemType.HeroRole, false))
                {
                    can = false;
                }
                return can;
            }
            return false;
        }

        /// <summary>
        /// Simulates feeding. TotalFoodList is filled with clones of the gamer's exp food, and each
        /// hero is fed as hero.NewClone(); heroes whose clone is null are skipped. A hero is
        /// offered the foods it can use, lowest rarity first.
        /// </summary>
        public static List<Item> HeroAutoEatFood(List<Hero> heroList)
        {
            EatFoodList.Clear();
            int count = heroList.Count;
            bool isResourceFull = true;
            TotalFoodList = ItemHelper.GetHeroExpFoodList(LocalCache.Gamer.ItemList).Select(t => ItemHelper.Clone(t)).ToList();
            for (int i = 0; i < count; i++)
            {
                Hero hero = heroList.Get(i);
                Hero cloneHero = hero.NewClone();
                if (cloneHero == null)
                {
                    continue;
                }
                var foodList = TotalFoodList.GetHeroExpFoodList(cloneHero.HeroID).OrderBy(t => t.Data.Rarity).ToList();
                var foodUIList = foodList.ToFoodItemUI(cloneHero);
                // A single hero that can't be filled makes the whole call return null. Otherwise
                // the caller gets a copy of everything eaten.
                isResourceFull = heroEatFoodList(cloneHero, foodUIList) ? isResourceFull : false;
            }
            return isResourceFull ? EatFoodList.Clone() : null;
        }

        /// <summary>
        /// Returns true at once when the hero already has the exp for MaxLevel and is at MaxLevel.
        /// Otherwise it eats foods in order, lowers each UI count by the units eaten, syncs that
        /// count into TotalFoodList and records the eaten units in EatFoodList. It stops as soon as
        /// the hero is full and returns false when the foods run out first.
        /// </summary>
        private static bool heroEatFoodList(Hero hero, List<FoodItem_UI> foodUIList)
        {
            bool result = false;
            int expToCompleteTotalLevel = Calculation.Instance().GetLevelExp(hero.MaxLevel, ExpType.Hero);
            if (hero.Exp >= expToCompleteTotalLevel
                && hero.Level >= hero.MaxLevel)
            {
                return true;
            }
            for (int i = 0, count = foodUIList.Count; i < count; i++)
            {
                FoodItem_UI foodUI = foodUIList.Get(i);
                int eatNumber = eatFood(hero, foodUI);
                foodUI.Number -= eatNumber;
                refreshFoodNumber(foodUI);
                if (eatNumber > 0)
                {
                    EatFoodList.AddItem(new Item { ItemID = foodUI.ItemID, Number = eatNumber });
                }
                // Once result becomes true it stays true. It flips only when both the exp and the
                // level have reached their maximum.
                result = hero.Exp < expToCompleteTotalLevel || hero.Level < hero.MaxLevel ? result : true;
                if (result)
                {
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// Eats just enough units to cover the missing exp, capped at the units available:
        /// ceil(missing / exp per unit). For example, missing 1000 with base 200 at 150% gives 300
        /// per unit, so 4 units are eaten, or fewer if fewer are held. The exp is then applied
        /// through hero.GainExp. Returns 0 when the hero is at MaxLevel or no exp is missing.
        /// </summary>
        private static int eatFood(Hero hero, FoodItem_UI food)
        {
            int expToCompleteTotalLevel = Calculation.Instance().GetLevelExp(hero.MaxLevel, ExpType.Hero);
            int missingExp = expToCompleteTotalLevel - hero.Exp;
            int eatNumber = 0;
            if (hero == null)
            {
                return eatNumber;
            }
            if (hero.Level >= hero.MaxLevel)
            {
                return eatNumber;
            }
            if (missingExp <= 0)
            {
                return eatNumber;
            }
            int foodRatio = food.Ratio;
            int totalExp = Convert.ToInt32(food.BaseExp * (foodRatio / 100d));
            eatNumber = Math.Min((int)Math.Ceiling(missingExp / (double)totalExp), food.Number);
            int realGainExp = hero.GainExp(totalExp * eatNumber, ExpType.Hero);
            return eatNumber;
        }

        /// <summary>
        /// Matches by ItemID, copies the remaining count from the UI entry and removes the entry
        /// from TotalFoodList once the count is zero or below.
        /// </summary>
        private static void refreshFoodNumber(FoodItem_UI food)
        {
            Item data = TotalFoodList.Find(t => t.ItemID == food.ItemID);
            if (data != null)
            {
                data.Number = food.Number;
                if (data.Number <= 0)
                {
                    TotalFoodList.Remove(data);
                }
            }
        }

        /// <summary>
        /// Searches the gamer's whole mojing inventory by unique ID.
        /// </summary>
        public static MoJing GetMoJing(this LocalGamer gamer, Guid moJingUniqueID)
        {
            return gamer.HeroData.MoJingList.Find(m => m.UniqueID == moJingUniqueID);
        }

        /// <summary>
        /// The Normal config reads the PvE list and any other config reads the PvP list. Returns
        /// the first mojing of the given type.
        /// </summary>
        public static MoJing GetMoJing(this Hero hero, MoJingConfigType configType, MoJingType moJingType)
        {
            List<MoJing> temp = configType == MoJingConfigType.Normal ? hero.MoJingList_PvE : hero.MoJingList_PvP;
            return temp.Find(m => m.Data.Type == moJingType);
        }

        public static MoJing GetMoJing(this Hero hero, MoJingConfigType configType, Guid moJingUniqueID)
        {
            List<MoJing> temp = configType == MoJingConfigType.Normal ? hero.MoJingList_PvE : hero.MoJingList_PvP;
            return temp.Find(m => m.UniqueID == moJingUniqueID);
        }

        /// <summary>
        /// Matches on Data.RootID, so the first mojing sharing that root ID is returned.
        /// </summary>
        public static MoJing GetMoJing(this LocalGamer gamer, int moJingID)
        {
            return gamer.HeroData.MoJingList.Find(t => t.Data.RootID == moJingID);
        }

        public static MoJing GetMoJing(this Hero hero, MoJingConfigType configType, int moJingID)
        {
            List<MoJing> temp = configType == MoJingConfigType.Normal ? hero.MoJingList_PvE : hero.MoJingList_PvP;
            return temp.Find(t => t.Data.RootID == moJingID);
        }

        /// <summary>
        /// Uses the same selection rule: Normal gives PvE, anything else gives PvP.
        /// </summary>
        public static List<MoJing> GetMoJingList(this Hero hero, MoJingConfigType type)
        {
            return type == MoJingConfigType.Normal ? hero.MoJingList_PvE : hero.MoJingList_PvP;
        }

        public static List<MoJingSuit> GetMoJingSuitList(this Hero hero, MoJingConfigType type)
        {
            return type == MoJingConfigType.Normal ? hero.MoJingSuitList_PvE : hero.MoJingSuitList_PvP;
        }

        /// <summary>
        /// A null hero gives Unknow. PvP is returned only when the mojing is in the PvP list and
        /// not in the PvE list. A mojing in neither list also returns Normal.
        /// </summary>
        public static MoJingConfigType GetConfigType(this MoJing mojing, Hero hero)
        {
            if (hero!=null)
            {
                if (hero.MoJingList_PvE.Has(t => t.UniqueID == mojing.UniqueID))
                {
                    return MoJingConfigType.Normal;
                }
                else
                {
                    if (hero.MoJingList_PvP.Has(t => t.UniqueID == mojing.UniqueID))
                    {
                        return MoJingConfigType.PvP;
                    }
                    else
                    {
                        return MoJingConfigType.Normal;
                    }
                }
            }
            return MoJingConfigType.Unknow;
        }

        /// <summary>
        /// Returns true when the mojing appears in either the PvE or the PvP list of the hero.
        /// </summary>
        public static bool IsMoJingEquip(this MoJing mojing, Hero hero)
        {
            if (hero==null)
            {
                return false;
            }
            if (hero.MoJingList_PvE.Has(t=>t.UniqueID==mojing.UniqueID))
            {
                return true;
            }
            if (hero.MoJingList_PvP.Has(t => t.UniqueID == mojing.UniqueID))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Lists the other mojing (never this one) that aren't broken and share its rarity. They
        /// are sorted with materials first, then by suit id, rarity and rank.
        /// </summary>
        public static List<MoJing_UI> GetMoJingListByRarity(MoJing mojing, int minCount, int columnCount = 5)
        {
            var result = LocalCache.Gamer.HeroData.MoJingList.Where(t => t.UniqueID != mojing.UniqueID && t.IsBreak == false && t.Data.Rarity == mojing.Data.Rarity).Select(t => new MoJing_UI(t)).ToList()
                .OrderByDescending(t => t.IsMaterial)
                .ThenBy(t => t.suitID)
                .ThenBy(t => t.Data.Rarity)
                .ThenBy(t => t.Data.Rank)
                .ToList();
            var temp = result.Count;
            // A minCount of 0 skips padding. Otherwise nulls pad the list to at least minCount and
            // then up to a multiple of columnCount. For example, 7 items with minCount 10 become
            // 10; 12 items become 15, because the remainder of 2 needs 3 more.
            if (minCount != 0)
            {
                temp = result.Count;
                if (temp < minCount)
                {
                    for (int i = temp; i < minCount; i++)
                    {
                        result.Add(null);
                    }
                }


                temp = result.Count;
                var yu = temp % columnCount;
                if (yu != 0)
                {
                    for (int i = yu; i < columnCount; i++)
                    {
                        result.Add(null);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// The BasicRole type matches the hero's basic role ID. The BasicRoleType type compares the
        /// int value of the role type with requirement.BasicRoleID. Any other requirement type
        /// yields an empty list. Heroes whose IDs appear in ignoreIDList are then removed.
        /// </summary>
        public static List<Hero> GetHeroListByBasicRoleRequirement(this List<Hero> heroList, BasicRoleRequirement requirement, List<int> ignoreIDList)
        {
            List<Hero> list = new List<Hero>();
            if (requirement.Type == BasicRoleRequirementType.BasicRole)
            {
                list = heroList.Where(t => t.BasicRole.BasicRoleID == requirement.BasicRoleID).ToList();
            }
            else if (requirement.Type == BasicRoleRequirementType.BasicRoleType)
            {
                list = heroList.Where(t => t.BasicRole.RoleType.ToInt() == requirement.BasicRoleID).ToList();
            }
            if (ignoreIDList != null)
            {
                list.RemoveAll(t => ignoreIDList.IndexOf(t.HeroID) != -1);
            }
            return list;
        }

        /// <summary>
        /// Returns true when any listed hero has an equip red point according to SmithyUIHelper.
        /// Every hero is still checked, and unknown IDs are passed on as null from GetHero.
        /// </summary>
        public static bool IsHeroEquipCanUpgrade(List<int> heroIDList)
        {
            List<Hero> heroList = heroIDList.Select(t=>HeroHelper.GetHero(LocalCache.Gamer,t)).ToList();
            bool res = false;
            for (int i = 0; i < heroList.Count; i++)
            {
                res = SmithyUIHelper.IsHeroHasEquipRedPoint(heroList[i]) ? true : res;
            }
            return res;
        }

        
    }
}
