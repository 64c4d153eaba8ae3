/*
 * Builds and combines lists of game attributes (a flat Value plus a PercentageValue per
 * AttributeType) and turns them into final numbers or display labels. Source tables from
 * SourceCache and Calculation are filtered by rank or star, scaled by level or stack counts, and
 * merged by type through Combine, which adds to an existing entry or appends a new one. Hero lists
 * are built in a fixed sequence: mob base and growth, equipment positions, role, life chart,
 * equips, MoJing, suits and extras, then an optional arena override. The Calculate overloads then
 * apply the percentage: (Value + offset) × (1 + PercentageValue / 100).
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Destiny.Framework;

namespace Destiny.Game
{
    public static class AttributeHelper
    {
        public static void AddAttribute(this AttributeValue oldValue, AttributeValue newValue)
        {
            // Both parts are summed separately, so a +10 flat and a +5% stay independent until
            // Calculate applies the percentage; the Type of newValue is not checked.
            oldValue.Value += newValue.Value;
            oldValue.PercentageValue += newValue.PercentageValue;
        }

        public static void AddAttribute(this List<AttributeValue> list, AttributeValue newValue)
        {
            // Only the first entry of the matching type receives the addition; when none exists,
            // the result of BattleAttributeHelper.Clone is appended rather than newValue itself.
            AttributeValue value = list.Find(t => t.Type == newValue.Type);
            if (value == null)
            {
                list.Add(BattleAttributeHelper.Clone(newValue));
            }
            else
            {
                AddAttribute(value, newValue);
            }
        }

        public static AttributeValue GetValue(this List<AttributeValue> list, AttributeType type)
        {
            // Linear scan that returns the first entry of the type, or null when the list has
            // none; callers such as Calculate treat that null as 0.
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].Type == type)
                {
                    return list[i];
                }
            }
            return null;
        }

        public static int Calculate(this AttributeValue attribute, double v = 0)
        {
            if (attribute == null)
            {
                return 0;
            }
            // Example: Value 200, v 0, PercentageValue 15 gives 200 × 1.15 = 230. Math.Round uses
            // its default midpoint-to-even rule, so 2.5 becomes 2. A call with one argument
            // resolves here, but an int second argument selects the stack overload below.
            double value = attribute.Value;
            int result = (int)Math.Round((value + v) * (1 + attribute.PercentageValue / 100));
            return result;
        }

        public static double CalculateDb(this AttributeValue attribute)
        {
            if (attribute == null)
            {
                return 0;
            }
            // Same formula as Calculate without the offset or the rounding, so the fraction
            // survives for further ratio products.
            return attribute.Value * (1 + attribute.PercentageValue / 100);
        }

        public static double Calculate2(this AttributeValue attribute, double v = 0)
        {
            if (attribute == null)
            {
                return 0;
            }
            double value = attribute.Value;
            return (value + v) * (1 + attribute.PercentageValue / 100);
        }

        public static double Calculate(this AttributeValue attribute, int stack)
        {
            if (attribute == null)
            {
                return 0; ;
            }
            // PercentageValue is ignored here; the flat Value is multiplied by the stack count,
            // e.g. 12 with stack 3 gives 36.
            return attribute.Value * stack;
        }

        public static AttributeValue GetAttributeValueByType(this List<AttributeValue> list, AttributeType type, int basicRoleID)
        {
            AttributeValue source = GetValue(list, type);
            if (source == null)
            {
                return null;
            }
            // Related attributes are added to the object returned by Clone, not to the list entry,
            // so repeated lookups do not stack bonuses into the source list.
            AttributeValue value = BattleAttributeHelper.Clone(source);
            List<RelatedAttributeValue> relaList = Calculation.Instance().GetRelatedAttributeList(basicRoleID, type);
            if (relaList == null)
            {
                return value;
            }
            for (int i = 0, len = relaList.Count; i < len; i++)
            {
                RelatedAttributeValue relatedAttribute = relaList[i];
                AttributeValue attributeValue = GetValue(list, relatedAttribute.Type);
                if (attributeValue != null)
                {
                    // Each related attribute contributes its full percentage-applied amount times
                    // Ratio to the flat Value only. Example: Strength 50 at +20% with ratio 2 adds
                    // 120.
                    double v = CalculateDb(attributeValue) * relatedAttribute.Ratio;
                    AddAttribute(value, new AttributeValue(relatedAttribute.Type, v, 0, 0));
                }
            }
            return value;
        }

        public static AttributeValue GetAttributeValueByType(this Dictionary<int, AttributeValue> dic, AttributeType type, int basicRoleID)
        {
            AttributeValue source = CollectionHelper.Get<int, AttributeValue>(dic, (int)type, null);
            if (source == null)
            {
                return null;
            }
            List<RelatedAttributeValue> relaList = Calculation.Instance().GetRelatedAttributeList(basicRoleID, type);
            if (relaList == null || relaList.Count == 0)
            {
                // With no related attributes, the object found in the dictionary is returned as
                // is, so changes made by the caller affect the stored entry; only the branch below
                // works on a clone.
                return source;
            }
            AttributeValue value = BattleAttributeHelper.Clone(source);
            for (int i = 0, len = relaList.Count; i < len; i++)
            {
                RelatedAttributeValue relatedAttribute = relaList[i];
                AttributeValue attributeValue = CollectionHelper.Get<int, AttributeValue>(dic, (int)relatedAttribute.Type, null);
                if (attributeValue != null)
                {
                    double v = CalculateDb(attributeValue) * relatedAttribute.Ratio;
                    AddAttribute(value, new AttributeValue(relatedAttribute.Type, v, 0, 0));
                }
            }
            return value;
        }

        public static List<AttributeLabelData> GetAttributeLabelList(this List<AttributeValue> list, List<AttributeValue> extraList)
        {
            List<AttributeLabelData> attributeLabelList = new List<AttributeLabelData>();
            for (int i = 0, len = list.Count; i < len; i++)
            {
                AttributeValue listAtttribute = CollectionHelper.Get(list, i);
                // When extraList is given but lacks this type, GetValue yields null and the extra
                // column becomes 0 through Calculate.
                AttributeValue extraAttribute = extraList == null ? new AttributeValue() : GetValue(extraList, listAtttribute.Type);
                AttributeLabelData attributeLabelData = new AttributeLabelData(listAtttribute.Type, Calculate(listAtttribute), Calculate(extraAttribute), 0);
                attributeLabelList.Add(attributeLabelData);
            }
            return attributeLabelList;
        }

        public static List<AttributeLabelData> GetAttributeLabelList(this List<AttributeValue> list, List<AttributeValue> extraList, List<AttributeValue> maxAttList)
        {
            List<AttributeLabelData> attributeLabelList = new List<AttributeLabelData>();
            for (int i = 0, len = list.Count; i < len; i++)
            {
                AttributeValue listAtttribute = CollectionHelper.Get(list, i);
                AttributeValue extraAttribute = extraList == null ? new AttributeValue() : GetValue(extraList, listAtttribute.Type);
                AttributeValue maxAttribute = maxAttList == null ? new AttributeValue() : GetValue(maxAttList, listAtttribute.Type);
                AttributeLabelData attributeLabelData = new AttributeLabelData(listAtttribute.Type, Calculate(listAtttribute), Calculate(extraAttribute), Calculate(maxAttribute));
                // The extra marker is set only for a non-null extra entry with a non-zero flat
                // Value; a percentage-only extra leaves it false.
                attributeLabelData.needExtra = extraAttribute != null && extraAttribute.Value != 0;
                attributeLabelList.Add(attributeLabelData);
            }
            return attributeLabelList;
        }

        public static List<AttributeLabelData> GetAttributeLabelListByIndex(this List<AttributeValue> list, List<AttributeValue> extraList, List<AttributeValue> maxAttList)
        {
            List<AttributeLabelData> attributeLabelList = new List<AttributeLabelData>();
            for (int i = 0, len = list.Count; i < len; i++)
            {
                AttributeValue listAtttribute = CollectionHelper.Get(list, i);
                // Entries are paired by position, not by type, so all three lists must share the
                // same ordering for the columns to line up.
                AttributeValue extraAttribute = extraList == null ? new AttributeValue() : CollectionHelper.Get(extraList, i);
                AttributeValue maxAttribute = maxAttList == null ? new AttributeValue() : CollectionHelper.Get(maxAttList, i);
                AttributeLabelData attributeLabelData = new AttributeLabelData(listAtttribute.Type, Calculate(listAtttribute), Calculate(extraAttribute), Calculate(maxAttribute));
                attributeLabelData.needExtra = extraAttribute != null && extraAttribute.Value != 0;
                attributeLabelList.Add(attributeLabelData);
            }
            return attributeLabelList;
        }

        public static List<AttributeLabelData> GetMaxAttributeLabelList(this List<AttributeLabelData> list, List<AttributeValue> maxEquipAttList)
        {
            // The input list itself is modified and returned; types from maxEquipAttList that have
            // no label yet are appended as all-zero labels.
            List<AttributeLabelData> labelList = list;

            for (int i = 0, len = maxEquipAttList.Count; i < len; i++)
            {
                AttributeValue attr = CollectionHelper.Get(maxEquipAttList, i);
                AttributeLabelData labelData = labelList.Find(t => t.Type == attr.Type);
                if (labelData == null)
                {
                    AttributeLabelData tmpData = new AttributeLabelData(attr.Type, 0, 0, 0);
                    labelList.Add(tmpData);
                }
            }
            return labelList;
        }

        public static void Combine(this List<AttributeValue> list, List<AttributeValue> newList, double stack = 1)
        {
            // Entries of newList are merged one at a time, so duplicate types inside newList
            // accumulate into a single entry of list.
            for (int i = 0, len = newList.Count; i < len; i++)
            {
                Combine(list, newList[i], stack);
            }
        }

        public static void Combine(this List<AttributeValue> list, AttributeValue newValue, double stack = 1)
        {
            // Both parts are scaled by stack. Example: existing Strength 10 and 5%, new Strength 2
            // and 1%, stack 3 gives 16 and 8%. A new entry copies Flag as well.
            AttributeValue value = GetValue(list, newValue.Type);
            if (value == null)
            {
                list.Add(new AttributeValue()
                {
                    Type = newValue.Type,
                    Value = newValue.Value * stack,
                    PercentageValue = newValue.PercentageValue * stack,
                    Flag = newValue.Flag
                });
            }
            else
            {
                value.Value += newValue.Value * stack;
                value.PercentageValue += newValue.PercentageValue * stack;
            }
        }

        public static void CombineByIndex(this List<AttributeValue> list, List<AttributeValue> newList, double stack = 1)
        {
            for (int i = 0, len = newList.Count; i < len; i++)
            {
                AttributeValue value = CollectionHelper.Get(list, i);
                AttributeValue newValue = CollectionHelper.Get(newList, i);

                // Matching is by index only: the value at the same position is added to whatever
                // Type it holds, so both lists must follow the same order.
                if (value != null)//若基础属性已存在此属性，只增加
                {
                    value.Value += newValue.Value * stack;
                    value.PercentageValue += newValue.PercentageValue * stack;
                }
                else//基础属性list没有此属性，新增一个对应属性
                {
                    list.Add(new AttributeValue()
                    {
                        Type = newValue.Type,
                        Value = newValue.Value * stack,
                        PercentageValue = newValue.PercentageValue * stack,
                        Flag = newValue.Flag
                    });
                }
            }
        }

        public static List<AttributeValue> GetRankAttributeList(this List<RankAttributeValue> list, int rank = 0)
        {
            List<AttributeValue> refineList = new List<AttributeValue>();
            for (int i = 0; i < list.Count; i++)
            {
                RankAttributeValue refineAttribute = list[i];
                // Only entries of exactly the requested rank are kept, so the default of 0 selects
                // the rank-0 rows.
                if (refineAttribute.Rank != rank)
                {
                    continue;
                }
                refineList.Add(refineAttribute.ToAttribute());
            }
            return refineList;
        }

        /// <summary>
        /// 获取mob属性表（战斗用）
        /// </summary>
        /// <param name="mobAttributeID"></param>
        /// <param name="level"></param>
        /// <param name="star"></param>
        /// <returns></returns>
        public static List<AttributeValue> GetMobAttributeListByBattle(int mobAttributeID, int level, int star = 0)
        {
            MobAttributeSource mobSource = SourceCache<MobAttributeSource>.GetSource(mobAttributeID);
            // The base table is read at rank 0 and the growth table at the given star; see
            // CombineAttribute.
            List<AttributeValue> list = CombineAttribute(mobSource.GrowthAttributeTable, mobSource.AttributeTable, level, star);
            return list;
        }

        /// <summary>
        /// 获取mob属性表
        /// </summary>
        /// <param name="mobID"></param>
        /// <param name="level"></param>
        /// <param name="star"></param>
        /// <returns></returns>
        public static List<AttributeValue> GetMobAttributeList(int mobID, int level, int star = 0)
        {
            MobSource mobSource = SourceCache<MobSource>.GetSource(mobID);
            List<AttributeValue> list = CombineAttribute(mobSource.GrowthAttributeTable, mobSource.AttributeTable, level, star);
            return list;
        }

        private static List<AttributeValue> CombineAttribute(List<RankAttributeValue> GrowthAttributeTable, List<RankAttributeValue> AttributeTable, int level, int star = 0)
        {
            // Growth rows are chosen by star and scaled by level, while base rows always come from
            // rank 0. Example: base Attack 100, growth Attack 5 at star 2, level 10 gives 100 + 5
            // × 10 = 150.
            List<AttributeValue> growthList = GetRankAttributeList(GrowthAttributeTable, star);
            List<AttributeValue> list = GetRankAttributeList(AttributeTable);

            for (int i = 0; i < growthList.Count; i++)
            {
                Combine(list, growthList[i], level);
            }

            return list;
        }

        /// <summary>
        /// 客户端英雄属性
        /// </summary>
        /// <param name="heroInfo"></param>
        /// <param name="extraAttrubueTable"></param>
        /// <returns></returns>
        public static List<AttributeValue> GetBattleHeroAttributeList(BattleHeroInfo heroInfo, List<AttributeValue> extraAttrubueTable, bool recordAttr)
        {
            HeroSource source = SourceCache<HeroSource>.GetSource(heroInfo.HeroID);

            int i = 0;
            int len = 0;

            // The hero starts from its mob's base and growth values at the hero's level and star;
            // every later step only adds to this list.
            List<AttributeValue> attrubueTable = GetMobAttributeList(source.MobID, heroInfo.Level, heroInfo.Star);

            List<AttributeValue> equipLibaryList = Calculation.Instance().GetHeroEquipPositionAttributeList(heroInfo.HeroID, heroInfo.EquipPositionList);
            attrubueTable.Combine(equipLibaryList);

            List<AttributeValue> roleLibaryList = Calculation.Instance().GetHeroRoleAttributeList(heroInfo.HeroID, heroInfo.RoleID, heroInfo.RoleLevel);
            attrubueTable.Combine(roleLibaryList);

            List<AttributeValue> lifeChartLibaryList = Calculation.Instance().GetHeroLifeChartAttributeList(heroInfo.HeroID, heroInfo.LifeChartLevel);
            // Life-chart bonuses are multiplied by hero level, unlike the equipment-position and
            // role bonuses, which count once.
            attrubueTable.Combine(lifeChartLibaryList, heroInfo.Level);
            len = heroInfo.EquipList != null ? heroInfo.EquipList.Count : 0;
            for (i = 0; i < len; i++)
            {
                Equip item = heroInfo.EquipList[i];
                // Each equip adds its data table, its refine values merged by type, and every
                // potential's table.
                attrubueTable.Combine(item.Data.AttributeTable);
                attrubueTable.Combine(item.RefineAttributeTable.ToAttributeList());
                for (int j = 0, count = item.PotentialList.Count; j < count; j++)
                {
                    EquipPotential potential = item.PotentialList[j];
                    attrubueTable.Combine(potential.AttributeTable);
                }
            }
            foreach (MoJing mo in heroInfo.MoJingList)
            {
                foreach (MoJingPrefixSource item in mo.PrefixDataList)
                {
                    // The prefix base table is cloned before the scaled growth is merged into it,
                    // so the source data's table is not increased each time a hero is built.
                    List<AttributeValue> newBase = BattleAttributeHelper.Clone(item.BaseAttributeTable);
                    newBase.Combine(item.GrowthAttributeTable, mo.UpgradeRatio);
                    attrubueTable.Combine(newBase);
                }
            }
            foreach (var moJingSuit in heroInfo.MoJingSuitList)
            {
                // A suit contributes only the rank rows whose required MoJing count equals the
                // suit level and whose rarity matches the suit rarity; with none, the suit is
                // skipped.
                var suitAttributes = moJingSuit.Data.RankAttributeList.Where(r => r.RequireMoJingNumber == moJingSuit.Level && r.Rarity == moJingSuit.Rarity).ToList();
                if (suitAttributes.Count <= 0)
                    continue;
                var suitValues = suitAttributes.Select(ra => ra.ToAttribute()).ToList();
                attrubueTable.Combine(suitValues);
            }
            //战斗英雄精灵属性刷新
            if (extraAttrubueTable != null && extraAttrubueTable.Count > 0)
            {
                attrubueTable.Combine(extraAttrubueTable);
            }

            //竞技场属性修正
            if (heroInfo.AttrRatio > 0)
            {
                foreach (var item in attrubueTable)
                {
                    if (item.Type == AttributeType.MaxHitPoint ||
                    item.Type == AttributeType.PhysicalAttack ||
                    item.Type == AttributeType.SpellAttack ||
                    item.Type == AttributeType.SpellDefense ||
                    item.Type == AttributeType.PhysicalDefense ||
                    item.Type == AttributeType.Strength ||
                    item.Type == AttributeType.Intelligence ||
                    item.Type == AttributeType.Agility)
                    {
                        // This assigns rather than adds, so any percentage gathered above for
                        // these eight types is replaced. Example: AttrRatio 0.2 sets 20, and
                        // Calculate then gives Value × 1.2. It must stay after all Combine calls
                        // or later additions would alter the override.
                        item.PercentageValue = heroInfo.AttrRatio * 100;
                    }
                }
            }
            return attrubueTable;
        }


        /// <summary>
        /// 获取Battle宠物属性
        /// </summary>
        /// <param name="petInfo"></param>
        /// <returns></returns>
        public static List<AttributeValue> GetBattlePetAttributeList(BattlePetInfo petInfo)
        {
            // Pet attributes and rune-suit attributes are merged into a fresh list so same-type
            // entries from both sources are summed.
            List<AttributeValue> attrubueTable = new List<AttributeValue>();

            //宠物属性
            List<AttributeValue> petAttrubueTable = GetPetAttributeList(petInfo.PetID, petInfo.PetLevel);
            PetRuneSuit suit = petInfo.RuneSuit;
            List<AttributeValue> suitAttrubueTable = PetHelper.GetAttributeList(suit);

            attrubueTable.Combine(petAttrubueTable);
            attrubueTable.Combine(suitAttrubueTable);
            return attrubueTable;
        }

        public static List<AttributeValue> GetPetAttributeList(int petID, int level)
        {
            List<AttributeValue> attrubueTable = new List<AttributeValue>();
            PetSource source = SourceCache<PetSource>.GetSource(petID);
            attrubueTable.Combine(source.BaseAttributeList);
            // Level tables are cumulative: a level-3 pet gets the base plus the level 1, 2 and 3
            // tables, and levels without data are skipped.
            for (int lv = 1; lv <= level; lv++)
            {
                PetLevelData petLevelData = source.LevelDataList.Find(l => l.Level == lv);
                if (petLevelData == null)
                {
                    continue;
                }
                attrubueTable.Combine(petLevelData.AttributeTable);
            }
            return attrubueTable;
        }

        /// <summary>
        /// 转为属性表
        /// </summary>
        /// <param name="list"></param>
        /// <param name="rank"></param>
        /// <returns></returns>
        public static List<AttributeValue> ToAttributeList(this List<RankAttributeValue> list, int rank = 0)
        {
            List<AttributeValue> attributeList = new List<AttributeValue>();
            // Same filtering as GetRankAttributeList: only rows of exactly the given rank are
            // converted.
            List<RankAttributeValue> filterList = list.Where(a => a.Rank == rank).ToList();
            foreach (var item in filterList)
            {
                attributeList.Add(item.ToAttribute());
            }
            return attributeList;
        }

        /// <summary>
        /// 转为属性表
        /// </summary>
        /// <param name="list"></param>
        /// <returns></returns>
        public static List<AttributeValue> ToAttributeList(this List<RefineAttributeValue> list)
        {
            List<AttributeValue> attributeList = new List<AttributeValue>();
            for (int i = 0, len = list.Count; i < len; i++)
            {
                RefineAttributeValue refineAttr = list[i];
                // Refine rows of the same type are summed into one entry; only the flat Value is
                // set, PercentageValue is left at its default.
                AttributeValue attributeValue = attributeList.Find(a => a.Type == refineAttr.AttributeType);
                if (attributeValue == null)
                {
                    attributeList.Add(new AttributeValue
                    {
                        Type = refineAttr.AttributeType,
                        Value = refineAttr.AttributeValue
                    });
                }
                else
                {
                    attributeValue.Value += refineAttr.AttributeValue;
                }
            }
            return attributeList;
        }

        /// <summary>
        /// 转为属性表
        /// </summary>
        /// <param name="entanglementList"></param>
        /// <returns></returns>
        public static List<AttributeValue> ToAttributeList(this List<HeroEntanglement> entanglementList)
        {
            List<AttributeValue> attributeList = new List<AttributeValue>();
            for (int i = 0, len = entanglementList.Count; i < len; i++)
            {
                HeroEntanglement entanglement = entanglementList[i];
                HeroEntanglementSource entanglementSource = entanglement.Data;
                // Entanglements without source data, or without a row for their current star
                // level, contribute nothing.
                if (entanglementSource == null)
                {
                    continue;
                }
                HeroEntanglementData entanglementData = entanglementSource.EntanglementList.Find(e => e.StarLevel == entanglement.StarLevel);
                if (entanglementData == null)
                {
                    continue;
                }
                attributeList.Combine(entanglementData.AttributeList);
            }
            return attributeList;
        }
    }
}
