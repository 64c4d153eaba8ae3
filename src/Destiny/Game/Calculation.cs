using System.Collections.Generic;
using Destiny.Framework;

namespace Destiny.Game
{
    /// <summary>
    /// The game's formulas, read from the CalculationSource table (the parts add the formulas).
    /// </summary>
    public class Calculation
    {
        private static Calculation _instance;

        private Dictionary<int, CalculationSource> _sourceTable = new Dictionary<int, CalculationSource>();

        public static Calculation Instance()
        {
            if (_instance == null)
            {
                _instance = new Calculation();
            }
            return _instance;
        }

        /// <summary>
        /// Takes the table again, after it has been loaded.
        /// </summary>
        public void Initialize()
        {
            _sourceTable = new Dictionary<int, CalculationSource>();
            foreach (CalculationSource source in SourceCache<CalculationSource>.GetSourceList())
            {
                _sourceTable.Renew(source.CalculationID, source);
            }
        }

        /// <summary>
        /// What the formula of the table named name gives for key: the value of the largest key not above it, 0 without one.
        /// </summary>
        public int GetValue(string name, int key)
        {
            int value = 0, bestKey = int.MinValue;
            foreach (CalculationSource source in _sourceTable.Values)
            {
                if (source.Name != name) continue;
                foreach (KeyValueInt entry in source.KeyValueList)
                {
                    if (entry.Key <= key && entry.Key >= bestKey)
                    {
                        bestKey = entry.Key;
                        value = entry.Value;
                    }
                }
            }
            return value;
        }

        /// <summary>
        /// The experience curve of a type; id picks one of several (a reputation's, a magic crystal's), 0 takes the first.
        /// </summary>
        private ExpSource GetExpSource(ExpType type, int id)
        {
            ExpSource source = id > 0 ? SourceCache<ExpSource>.GetSource(id) : null;
            if (source != null && source.Type == type) return source;
            return SourceCache<ExpSource>.GetSourceList().Find(t => t.Type == type);
        }

        /// <summary>
        /// The total experience that completes the level, 0 off the table.
        /// </summary>
        public int GetLevelExp(int level, ExpType type, int id = 0)
        {
            ExpSource source = GetExpSource(type, id);
            LevelExp levelExp = source == null ? null : source.ExpTable.Find(t => t.Level == level);
            return levelExp == null ? 0 : levelExp.TotalValue;
        }

        /// <summary>
        /// Level to total experience of a type's curve, null without one.
        /// </summary>
        public Dictionary<int, int> GetExpTable(ExpType type)
        {
            ExpSource source = GetExpSource(type, 0);
            if (source == null) return null;
            Dictionary<int, int> table = new Dictionary<int, int>();
            foreach (LevelExp levelExp in source.ExpTable)
            {
                table[levelExp.Level] = levelExp.TotalValue;
            }
            return table;
        }

        /// <summary>
        /// The price of the next energy buy of the day, after times buys.
        /// </summary>
        public int GetDailyBuyEnergyCost(int times)
        {
            return GetValue("DailyBuyEnergyCost", times + 1);
        }

        /// <summary>
        /// How many energy buys a day the VIP level allows.
        /// </summary>
        public int GetDailyBuyEnergyTimes(int vipLevel)
        {
            return GetValue("DailyBuyEnergyTimes", vipLevel);
        }

        /// <summary>
        /// The bonus of the hero's role levels, each level adding its own.
        /// </summary>
        public List<AttributeValue> GetHeroRoleAttributeList(int heroID, int roleID, int roleLevel)
        {
            List<AttributeValue> list = new List<AttributeValue>();
            RoleSource source = SourceCache<RoleSource>.GetSource(roleID);
            if (source == null) return list;
            foreach (RoleUpgradeData data in source.UpgradeList.FindAll(t => t.Level <= roleLevel))
            {
                list.Combine(data.AttributeList);
            }
            return list;
        }

        /// <summary>
        /// The bonus of the hero's life chart ranks up to its level, each rank adding its own.
        /// </summary>
        public List<AttributeValue> GetHeroLifeChartAttributeList(int heroID, int lifeChartLevel)
        {
            List<AttributeValue> list = new List<AttributeValue>();
            HeroSource hero = SourceCache<HeroSource>.GetSource(heroID);
            LifeChartSource source = hero == null ? null : SourceCache<LifeChartSource>.GetSource(hero.LifeChartID);
            if (source == null) return list;
            foreach (RankLifeChart rank in source.RankLifeChartList.FindAll(t => t.Order <= lifeChartLevel))
            {
                list.Combine(rank.AttributeList);
            }
            return list;
        }

        /// <summary>
        /// The bonus of the hero's equip positions, each position's levels of its basic role adding their own.
        /// </summary>
        public List<AttributeValue> GetHeroEquipPositionAttributeList(int heroID, List<HeroEquipPosition> positionList)
        {
            List<AttributeValue> list = new List<AttributeValue>();
            HeroSource hero = SourceCache<HeroSource>.GetSource(heroID);
            BasicRoleSource basicRole = hero == null ? null : hero.BasicRole;
            if (basicRole == null || positionList == null) return list;
            foreach (HeroEquipPosition position in positionList)
            {
                foreach (PositionUpgradeData data in basicRole.PositionUpgradeList.FindAll(t => t.Position == position.Position && t.Level <= position.Level))
                {
                    list.Combine(data.AttributeList);
                }
            }
            return list;
        }

        /// <summary>
        /// What adds to an attribute of a basic role: the table RelatedAttribute_{role}_{attribute} lists
        /// each adding attribute (key) with its ratio in hundredths (value).
        /// </summary>
        public List<RelatedAttributeValue> GetRelatedAttributeList(int basicRoleID, AttributeType type)
        {
            List<RelatedAttributeValue> list = new List<RelatedAttributeValue>();
            string name = "RelatedAttribute_" + basicRoleID + "_" + (int)type;
            foreach (CalculationSource source in _sourceTable.Values)
            {
                if (source.Name != name) continue;
                foreach (KeyValueInt entry in source.KeyValueList)
                {
                    list.Add(new RelatedAttributeValue { Type = (AttributeType)entry.Key, Ratio = entry.Value / 100d });
                }
            }
            return list;
        }

        /// <summary>
        /// What one point of an attribute adds to the others for a basic role: the related lists read the other way.
        /// </summary>
        public List<RelatedAttributeValue> GetEffectAttributeList(int basicRoleID, AttributeType type)
        {
            List<RelatedAttributeValue> list = new List<RelatedAttributeValue>();
            foreach (AttributeType target in System.Enum.GetValues(typeof(AttributeType)))
            {
                RelatedAttributeValue related = GetRelatedAttributeList(basicRoleID, target).Find(t => t.Type == type);
                if (related != null)
                {
                    list.Add(new RelatedAttributeValue { Type = target, Ratio = related.Ratio });
                }
            }
            return list;
        }
    }
}
