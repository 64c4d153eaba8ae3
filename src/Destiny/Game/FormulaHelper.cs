using System;
using System.Collections.Generic;
using Destiny.Framework;

namespace Destiny.Game
{
    /// <summary>
    /// The game's prices, limits and ratios. Each formula reads its numbers from the settings the server sends
    /// (GlobalVar) or the sources, else from the formula table (Calculation) of the same name.
    /// </summary>
    public static class FormulaHelper
    {
        private static int Value(string name, int key)
        {
            return Calculation.Instance().GetValue(name, key);
        }

        /// <summary>
        /// Sum of the formula for the count keys after from (the next count buys after from done).
        /// </summary>
        private static int Sum(string name, int from, int count)
        {
            int total = 0;
            for (int i = 1; i <= count; i++)
            {
                total += Value(name, from + i);
            }
            return total;
        }

        /// <summary>
        /// The daily rewards of a VIP card level.
        /// </summary>
        private static List<VIPRewardSource> GetVIPDailyRewardList(int cardLevel)
        {
            return SourceCache<VIPRewardSource>.GetSourceList().FindAll(t => t.Type == VIPRewardType.Daily && t.VIPLevel == cardLevel);
        }

        public static void AddVIPDailyReward(List<Item> itemList, int cardLevel, int days = 1)
        {
            foreach (VIPRewardSource source in GetVIPDailyRewardList(cardLevel))
            {
                itemList.AddItemList(source.ItemList.ToItemList(days));
            }
        }

        public static void AddVIPDailyReward(List<GameValue> valueList, int cardLevel, int days = 1)
        {
            foreach (VIPRewardSource source in GetVIPDailyRewardList(cardLevel))
            {
                GameValueHelper.Combine(valueList, source.ItemList.ToGameValueList(days));
            }
        }

        /// <summary>
        /// The money and energy buffs a month card of the level gives.
        /// </summary>
        public static void AddVIPMohthCardBuff(List<VIPCardBuff> buffList, int cardLevel)
        {
            foreach (VIPBuffType type in new[] { VIPBuffType.Money, VIPBuffType.Energy })
            {
                int value = Value("VIPMonthCardBuff" + type, cardLevel);
                if (value > 0)
                {
                    buffList.Add(new VIPCardBuff(type, value));
                }
            }
        }

        public static int GetRMBCostByMonth(int cardLevel, int month)
        {
            return Value("MonthCardCost", cardLevel) * month;
        }

        /// <summary>
        /// The money to raise an ability from fromLevel to toLevel.
        /// </summary>
        public static GameValue GetAbilityUpgradeCost(Hero hero, int abilityID, int fromLevel, int toLevel)
        {
            return new GameValue(GameValueType.Money, Sum("AbilityUpgradeCost", fromLevel, toLevel - fromLevel));
        }

        /// <summary>
        /// The money to advance a book ability to the next rarity.
        /// </summary>
        public static int GetUpgradeAdvanceAbilityCost(Ability ability)
        {
            return Value("UpgradeAdvanceAbilityCost", (int)ability.Data.Rarity);
        }

        /// <summary>
        /// The skill books of the next rarity's ability that advancing a book ability takes, none at the top.
        /// </summary>
        public static List<Item> GetUpgradeAdvanceAbilityItem(Ability ability, Hero hero)
        {
            List<Item> itemList = new List<Item>();
            AbilitySource next = LocalCache.HeroBookAbilityTable.Get(ability.AbilityID);
            ItemSource book = next == null ? null : SourceCache<ItemSource>.GetSourceList().Find(t => t.AbilityID == next.AbilityID);
            if (book != null)
            {
                itemList.Add(new Item(book.ItemID, Value("UpgradeAdvanceAbilityItemNumber", (int)next.Rarity)));
            }
            return itemList;
        }

        public static GameValue GetSkillReLearnValueCost(Ability ability)
        {
            return new GameValue(GameValueType.Money, Value("SkillReLearnCost", (int)ability.Data.Rarity));
        }

        /// <summary>
        /// Relearning an ability takes fragments of the hero, with what the gamer holds.
        /// </summary>
        public static List<MaterialItem> GetRelearnRequireItemList(Ability ability, HeroSource hero)
        {
            Item fragment = new Item(hero.FragmentItemID, Value("SkillReLearnFragment", (int)ability.Data.Rarity));
            return new List<MaterialItem> { new MaterialItem(fragment, LocalCache.Gamer.ItemList.GetItemNumber(fragment.ItemID)) };
        }

        public static int GetBuyMoneyCost(int times, int count = 1)
        {
            return Sum("BuyMoneyCost", times, count);
        }

        /// <summary>
        /// The money one buy gives at the gamer level.
        /// </summary>
        public static int GetDailyBuyMoneyValue(int level, int times)
        {
            return Value("DailyBuyMoneyValue", level);
        }

        public static int GetBuyAttackGuildPointRMB(int times)
        {
            return Value("BuyAttackGuildPointRMB", times + 1);
        }

        public static int GetGuildPointSupplyValue(int prosperity)
        {
            return Value("GuildPointSupply", prosperity);
        }

        /// <summary>
        /// When the energy will be full: the next restore, then one restore every EnergyRestoreDuration minutes.
        /// </summary>
        public static DateTime GetFullEnergyRestoreTime()
        {
            LocalGamer gamer = LocalCache.Gamer;
            int missing = gamer.GetMaxEnergy() - gamer.Energy;
            if (missing <= 0)
            {
                return TimeHelper.Now;
            }
            return gamer.NextEnergyRestoreTime.AddMinutes((missing - 1) * GlobalVar.EnergyRestoreDuration);
        }

        /// <summary>
        /// The energy a wanted challenge of the rarity takes.
        /// </summary>
        public static int GetEnergyCost(Rarity rarity)
        {
            return Value("WantedEnergyCost", (int)rarity);
        }

        public static int GetWantedAdvFighting(int baseFighting)
        {
            return baseFighting;
        }

        /// <summary>
        /// The refine level cap an equip has after its breakthroughs.
        /// </summary>
        public static int GetEquipMaxRefineLevel(Equip equip)
        {
            return Value("EquipMaxRefineLevel", equip.BreakthroughTimes);
        }

        /// <summary>
        /// The money (scaled by the item's refine cost ratio) and forge coins of the next refine level.
        /// </summary>
        public static List<GameValue> GetEquipRefineCostList(Equip equip)
        {
            int level = equip.RefineLevel + 1;
            return new List<GameValue>
            {
                new GameValue(GameValueType.Money, (int)Math.Ceiling(Value("EquipRefineMoney", level) * equip.Data.RefineCostRatio)),
                new GameValue(GameValueType.ForgeCoin, Value("EquipRefineForgeCoin", level))
            };
        }

        /// <summary>
        /// The share of the base attributes a refine level adds (0.1 = 10 %); the table holds percents.
        /// </summary>
        public static double GetRefineRatio(int level)
        {
            return Value("RefineRatio", level) / 100d;
        }

        public static int GetMiJingRedropCardCost(int times, int difficulty)
        {
            return Value("MiJingRedropCardCost", times + 1);
        }

        /// <summary>
        /// The score share of a difficulty (the table holds percents).
        /// </summary>
        public static double GetMiJingScoreRatio(MiJingMode mode, int difficulty)
        {
            return Value("MiJingScoreRatio" + mode, difficulty) / 100d;
        }

        public static int GetMiJingTreasureKeyForgeCost()
        {
            return Value("MiJingTreasureKeyForgeCost", 0);
        }

        public static int GetBuyMoJingBagCost(int times)
        {
            return Value("BuyMoJingBagCost", times + 1);
        }

        public static int GetMoJingBuyMaterialTimesCost(MoJing moJing)
        {
            return Value("MoJingBuyMaterialTimesCost", moJing.BuyMaterialTimes + 1) * GlobalVar.MoJingBuyMaterialTimesCostRadio;
        }

        public static List<GameValue> GetMoJingForgeCost(Rarity rarity, int rank)
        {
            return new List<GameValue> { new GameValue(GameValueType.Money, Value("MoJingForgeCost" + rarity, rank)) };
        }

        public static GameValue GetMoJingReLearnCost(MoJing moJing)
        {
            return new GameValue(GameValueType.RMB, Value("MoJingReLearnCost", moJing.RefreshPrefixTimes + 1));
        }

        public static int GetMoJingSellPrice(this MoJing moJing)
        {
            return Value("MoJingSellPrice", (int)moJing.Data.Rarity);
        }

        public static GameValue GetMoJingUpgradeCost(MoJing moJing)
        {
            return new GameValue(GameValueType.Money, Value("MoJingUpgradeCost", moJing.UpgradeTimes + 1));
        }

        /// <summary>
        /// The price of count more chest openings after times on a floor of the void test.
        /// </summary>
        public static int GetOpenChestCost(int times, int count, int floor)
        {
            return Sum("VoidTestChestCost", times, count);
        }

        public static int GetPetFeedMoney(int level)
        {
            return Value("PetFeedMoney", level);
        }

        public static int GetTechUpgradeRankRequireLevel(int rank)
        {
            return Value("TechUpgradeRankRequireLevel", rank);
        }

        /// <summary>
        /// Seconds of count runs of a product line.
        /// </summary>
        public static int GetTechnologyProductLineTime(TechnologyProductLineType type, int count)
        {
            int minutes = type == TechnologyProductLineType.Higher ? GlobalVar.TechnologyProduceDurationHigher : GlobalVar.TechnologyProduceDuration;
            return minutes * 60 * count;
        }

        public static GameValue GetTreasureMapBuyQueueCost(int buyQueueNumber)
        {
            return new GameValue(GameValueType.RMB, Value("TreasureMapBuyQueueCost", buyQueueNumber + 1));
        }

        public static GameValue GetTreasureMapQuickFinishCost(int times)
        {
            return new GameValue(GameValueType.RMB, (times + 1) * GlobalVar.QuickFinishCostRadio);
        }
    }
}
