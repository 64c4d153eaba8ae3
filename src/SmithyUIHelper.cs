/*
 * Static helpers that turn smithy, item and hero data into costs, rates, coin rewards and
 * red-point flags for the UI. Most of them read the current player through LocalCache.Gamer or
 * config records through SourceCache. The equip upgrade methods add up several levels of costs
 * into lists the caller owns. The decompose methods sort weapon coins into red, blue and purple by
 * rarity, then attach the technology bonus. The red-point check combines the per-equip forge,
 * refine, wear and breach checks.
 */
using Destiny.Framework;
using Destiny.Game;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class SmithyUIHelper
{
    /// <summary>
    /// 工坊
    /// </summary>
    public static Smithy smihtyData
    {
        // Reads LocalCache.Gamer on every access, so it always reflects the current gamer's
        // smithy.
        get { return LocalCache.Gamer.SmithyData; }
    }

    public static int GetShopRefreshCost()
    {
        // When the gamer has no smithy data the refresh is shown as free (0).
        if (smihtyData != null)
        {
            return smihtyData.Data.ShopRefreshCost;
        }
        else
        {
            return 0;
        }

    }

    public static int GetUnlockReserveCost(int index)
    {
        List<SystemQueueConfig> queueList = LocalCache.Gamer.SmithyData.Data.QueueList;
        // Queue entries are matched by their Order field, not by list position; when no entry
        // matches, the cost is 0.
        SystemQueueConfig systemQueue = queueList.Find(t => t.Order == index);
        return systemQueue == null ? 0 : systemQueue.RMB;
    }


    public static int GetReserveCompleteCost(SmithyReserve reserve)
    {
        if (reserve == null)
        {
            return 0;
        }
        // Remaining time is measured against local DateTime.Now, so a reserve that is already due,
        // or overdue, costs nothing.
        var seconds = (reserve.CompleteTime - DateTime.Now).TotalSeconds;
        if (seconds <= 0)
        {
            return 0;
        }
        var source = SourceCache<ItemSource>.GetSource(reserve.ItemID);
        // One unit per started 15-minute block times one per started band of 10 required levels,
        // never below 2. Example: 1000 s left and RequireLevel 25 gives ceil(1.11)=2 times
        // ceil(2.5)=3, so 6.
        return Math.Max(2, (int)Math.Ceiling(seconds / 900d) * (int)Math.Ceiling(source.RequireLevel / 10d));
    }

    /// <summary>
    /// 获取精炼成功的概率
    /// </summary>
    public static float GetRefineSuccessRate(int refineLevel)
    {
        // Each refine level lowers the rate by 10 points from a 130 base, capped only above at
        // 100: levels 0–3 give 100, level 5 about 80, level 13 gives 0.
        return Mathf.Min(100, (13 - refineLevel) * 0.1f * 100);
    }

    public static int GetRefineMoneyCost(Equip equip)
    {
        if (equip == null || equip.Data == null)
        {
            return 0;
        }
        // R is the level being refined to. Example: RequireLevel 30, rarity factor 8, RefineLevel
        // 2 gives R=3 and 30*10*8 + 9*20 = 2580.
        var R = equip.RefineLevel + 1;
        var rarityK = _GetRefineRarityK(equip.Data.Rarity);
        return equip.Data.RequireLevel * 10 * rarityK + R * R * 20;
    }
    public static List<GameValue> GetRefineForgeCoinCost(Equip equip)
    {
        List<GameValue> result = new List<GameValue>();
        var R = equip.RefineLevel + 1;
        // Floor(R*0.1) is 0 while R is below 10, so the money stays at 500 until then; R=10 gives
        // 500 + 9*1*500 = 5000.
        var value = 500 + (R - 1) * (int)Mathf.Floor(R * 0.1f) * 500;
        result.Add(new GameValue() { Type = GameValueType.Money, Value = value });
        // Forge coin grows linearly: 5 per target refine level.
        value = R * 5;
        result.Add(new GameValue() { Type = GameValueType.ForgeCoin, Value = value });
        return result;
    }

    private static int _GetRefineRarityK(Rarity rarity)
    {
        // A rarity outside the five listed cases gives 0, which drops the level term from
        // GetRefineMoneyCost and leaves only R*R*20.
        int k = 0;
        switch (rarity)
        {
            case Rarity.Common:
                k = 1;
                break;
            case Rarity.Uncommon:
                k = 2;
                break;
            case Rarity.Rare:
                k = 4;
                break;
            case Rarity.Epic:
                k = 8;
                break;
            case Rarity.Legendary:
                k = 15;
                break;
            default:
                break;
        }
        return k;
    }



    /// <summary>
    /// 属性列表转精炼属性列表
    /// </summary>
    public static List<RefineAttributeValue_UI> AttValueToRefineAttValue(List<AttributeValue> attValueList, int refineLevel)
    {
        var result = new List<RefineAttributeValue_UI>();
        for (int i = 0, iMax = attValueList.Count; i < iMax; i++)
        {
            var refineAtt = new RefineAttributeValue_UI()
            {
                AttrValue = attValueList[i],
                RefinelLevel = refineLevel,
                NextRefineValue = Mathf.CeilToInt((float)(attValueList[i].Value * (1 + (refineLevel + 1) * 0.1f)))
            };
            result.Add(refineAtt);
        }
        return result;
    }


    #region 装备强化
    /// <summary>
    /// Preview only: sums the requirements of tryTimes levels past the current position level
    /// without checking whether the gamer can pay. Totals include whatever the lists held at the
    /// start.
    /// </summary>
    public static void GetUpgradeEquipCost(this LocalGamer gamer, Hero hero, EquipPosition position, int tryTimes
        , List<GameValue> moneyCost, List<Item> itemCost, List<AttributeValue> attributeList)
    {
        int upgradeTime = 0;
        var heroPosition = hero.PositionList.Find(ep => ep.Position == position);
        // A hero with no record for this position counts as level 0, so the first level previewed
        // is 1.
        var planLevel = heroPosition != null ? heroPosition.Level : 0;
        var moneyCostTem = moneyCost;
        var itemCostTem = itemCost;
        for (int i = 1; i <= tryTimes; i++)
        {
            // Example: position level 4 and tryTimes 3 add up the requirements for levels 5, 6 and
            // 7.
            var powerUpRequire = HeroHelper.GetPositionPowerUpRequire(hero, position, planLevel + i);
            moneyCostTem = GameValueHelper.Combine(moneyCostTem, powerUpRequire.CostValueList);
            itemCostTem = ItemHelper.Combile(itemCostTem, ItemHelper.ToItemList(powerUpRequire.MaterialItemList));
            // The running totals are copied back into the caller's lists after each level.
            moneyCost.Clear();
            moneyCost.AddRange(moneyCostTem);
            itemCost.Clear();
            itemCost.AddRange(itemCostTem);
            AttributeHelper.Combine(attributeList, powerUpRequire.AttributeList);
            upgradeTime++;
        }
    }
    /// <summary>
    /// 强化装备位置，返回可强化次数，<br/>
    /// 通过参数moneyCost等返回消耗
    /// </summary>
    public static int upgradeEquipPosition(this LocalGamer gamer, Hero hero, EquipPosition position, int tryTimes
        , List<GameValue> moneyCost, List<Item> itemCost, List<AttributeValue> attributeList)
    {
        // Same accumulation as GetUpgradeEquipCost, but each level is checked before it is added,
        // and the first failure stops the loop. The lists therefore hold totals only for levels
        // that passed, and the return value counts them. Example: position level 4, hero level 6
        // and enough resources with tryTimes 5 give 2.
        var upgradeTime = 0;
        var heroPosition = hero.PositionList.Find(ep => ep.Position == position);
        var planLevel = heroPosition != null ? heroPosition.Level : 0;
        var moneyCostTem = moneyCost;
        var itemCostTem = itemCost;
        for (int i = 1; i <= tryTimes; i++)
        {
            var powerUpRequire = HeroHelper.GetPositionPowerUpRequire(hero, position, planLevel + i);
            moneyCostTem = GameValueHelper.Combine(moneyCostTem, powerUpRequire.CostValueList);
            itemCostTem = ItemHelper.Combile(itemCostTem, ItemHelper.ToItemList(powerUpRequire.MaterialItemList));
            // Checks the running total for all levels so far, not just this level's cost.
            if (!GamerValidateHelper.ValidateCost(gamer, moneyCostTem))
            {
                Logger.Log(position.ToString() + "货币不足");
                break;
            }
            // A position cannot be raised above the hero's own level.
            if (planLevel + i > hero.Level)
            {
                Logger.Log(position.ToString() + "英雄等级不足");
                break;
            }
            if (!ItemHelper.ValidateItemList(gamer.ItemList, itemCostTem))
            {
                Logger.Log(position.ToString() + "所需材料不足");
                break;
            }
            // Copying happens only after every check passes, so a failed level leaves the previous
            // totals in place.
            moneyCost.Clear();
            moneyCost.AddRange(moneyCostTem);
            itemCost.Clear();
            itemCost.AddRange(itemCostTem);
            AttributeHelper.Combine(attributeList, powerUpRequire.AttributeList);
            upgradeTime++;
        }
        return upgradeTime;
    }
    #endregion

    /// <summary>
    /// 获取保留物品
    /// </summary>
    public static ReserveItem GetSmithyReserveItem(int itemID)
    {
        // Returns null when the gamer has no reserve entry for this item.
        var reserveItemList = LocalCache.Gamer.SmithyData.Data.ReserveItemList;
        return reserveItemList.Find(t => t.ItemID == itemID);
    }
    /// <summary>
    /// 获取工坊矿列表
    /// </summary>
    public static List<ReserveItem> GetSmithyOreList(bool isSpecial)
    {
        SmithySource source = SourceCache<SmithySource>.GetSource(1);
        // Entries with ItemID 0 are dropped, and only those whose special flag matches isSpecial
        // are kept.
        var reserveItemList = source.ReserveItemList.Where(t => t.ItemID != 0 && t.IsSpecial == isSpecial).ToList();
        // Before the gamer is created, one fixed entry is appended whatever isSpecial is.
        if (!LocalCache.Gamer.HasCreated)
        {
            ReserveItem item;
            item = new ReserveItem() { ItemID = 1032 };
            reserveItemList.Add(item);
        }
        return reserveItemList;
    }

    #region 分解所得铸币
    /// <summary>
    /// 分解所得集成铸币
    /// </summary>
    public static List<GameValue> GetDecomposeForgeValue(List<Item> itemList)
    {
        //分解所得铸币总和(红色铸币)
        int forgeCoin = 0;

        int forgeCoinBlue = 0;

        int forgeCoinPurple = 0;
        foreach (Item item in itemList)
        {
            // An item goes on when its type is Ore or Equip, or when its position is Weapon; null
            // data is skipped.
            if ((item.Data == null )
                || (item.Data.Type != ItemType.Ore && item.Data.Type != ItemType.Equip && item.Data.EquipPosition != EquipPosition.Weapon)
                )
            {
                continue;
            }

            // The count is capped at what the gamer holds, and this value is used to skip
            // items the gamer has none of. The coin totals below use the capped count.
            var itemNun = Mathf.Min(ItemHelper.GetItemNumber(LocalCache.Gamer.ItemList, item.ItemID), item.Number);
            if (itemNun == 0)
            {
                continue;
            }

            // Weapons split their coin across three types by rarity; every other item adds its
            // flat DecomposeGain to the red total.
            if (item.Data.Type == ItemType.Equip && item.Data.EquipPosition == EquipPosition.Weapon)
            {
                var forgeRed = GetWeaponDecomposeForgeCoin(item.Data, itemNun);
                var forgeBlue = GetWeaponDecomposeForgeCoinBlue(item.Data, itemNun);
                var forgePurple = GetWeaponDecomposeForgeCoinPurple(item.Data, itemNun);
                forgeCoin += forgeRed;
                forgeCoinBlue += forgeBlue;
                forgeCoinPurple += forgePurple;
            }
            else
            {
                var forge = GetDecomposeForgeCoin(item.Data, itemNun);
                forgeCoin += forge;
            }
        }

        // The technology buff is a percentage turned into a fraction, for example 20 becomes 0.2,
        // and each coin value carries it.
        var bonus = TechnologyHelper.GetTechBuffValue(LocalCache.Gamer, TechnologyBuffType.SmithyDecomposeRewardIncrease, false);
        double decomposeForgeBonus = bonus / 100d;

        var result = new List<GameValue>();
        // Coin types with a zero total are left out, so nothing decomposable yields an empty list.
        if (forgeCoin > 0)
        {
            result.Add(new GameValue(GameValueType.ForgeCoin, forgeCoin, decomposeForgeBonus));
        }
        if (forgeCoinBlue > 0)
        {
            result.Add(new GameValue(GameValueType.ForgeCoinBlue, forgeCoinBlue, decomposeForgeBonus));
        }
        if (forgeCoinPurple > 0)
        {
            result.Add(new GameValue(GameValueType.ForgeCoinPurple, forgeCoinPurple, decomposeForgeBonus));
        }
        return result;
    }


    /// <summary>
    /// Single-source variant: the number is used as given, with no cap by what the gamer holds and
    /// no null check on itemData.
    /// </summary>
    public static List<GameValue> GetDecomposeForgeValue(ItemSource itemData, int number)
    {
        //分解所得铸币总和(红色铸币)
        int forgeCoin = 0;
        //分解所得铸币总和(蓝色铸币)
        int forgeCoinBlue = 0;
        //分解所得铸币总和(紫色铸币)
        int forgeCoinPurple = 0;

        var bonus = TechnologyHelper.GetTechBuffValue(LocalCache.Gamer,
            TechnologyBuffType.SmithyDecomposeRewardIncrease, false);
        double decomposeForgeBonus = bonus / 100d;

        if (itemData.Type == ItemType.Equip && itemData.EquipPosition == EquipPosition.Weapon)
        {
            var forgeRed = GetWeaponDecomposeForgeCoin(itemData, number);
            var forgeBlue = GetWeaponDecomposeForgeCoinBlue(itemData, number);
            var forgePurple = GetWeaponDecomposeForgeCoinPurple(itemData, number);
            forgeCoin += forgeRed;
            forgeCoinBlue += forgeBlue;
            forgeCoinPurple += forgePurple;
        }
        else
        {
            var forge = GetDecomposeForgeCoin(itemData, number);
            forgeCoin += forge;
        }

        var result = new List<GameValue>();
        if (forgeCoin > 0)
        {
            result.Add(new GameValue(GameValueType.ForgeCoin, forgeCoin, decomposeForgeBonus));
        }
        if (forgeCoinBlue > 0)
        {
            result.Add(new GameValue(GameValueType.ForgeCoinBlue, forgeCoinBlue, decomposeForgeBonus));
        }
        if (forgeCoinPurple > 0)
        {
            result.Add(new GameValue(GameValueType.ForgeCoinPurple, forgeCoinPurple, decomposeForgeBonus));
        }
        return result;
    }
    /// <summary>
    /// 获取装备分解所得铸币(红色铸币)
    /// </summary>
    private static int GetDecomposeForgeCoin(ItemSource itemSource, int number)
    {
        var forgeCoin = itemSource.DecomposeGain;
        return forgeCoin * number;
    }

    /// <summary>
    /// 获取武器分解所得铸币(红色铸币)
    /// </summary>
    private static int GetWeaponDecomposeForgeCoin(ItemSource itemSource, int number)
    {
        // Returns 0 only when the type is not Equip and the position is not Weapon as well.
        if (itemSource.Type != ItemType.Equip && itemSource.EquipPosition != EquipPosition.Weapon)
        {
            return 0;
        }

        //获取分解数量
        if (itemSource.Rarity >= Rarity.Rare)
        {
            return 0;
        }

        // Level band ((L-1)/10)+1 uses integer division: levels 1–10 give 1 and 21–30 give 3. It
        // is multiplied by the rarity's enum value r squared. Example: L=25, r=2 gives 3*4 = 12
        // per item.
        var forgeCoin = (((itemSource.RequireLevel - 1) / 10) + 1) * (int)itemSource.Rarity * (int)itemSource.Rarity;
        return forgeCoin * number;
    }


    /// <summary>
    /// 获取武器分解所得铸币(蓝色铸币)
    /// </summary>
    private static int GetWeaponDecomposeForgeCoinBlue(ItemSource itemSource, int number)
    {
        if (itemSource.Type != ItemType.Equip && itemSource.EquipPosition != EquipPosition.Weapon)
        {
            return 0;
        }

        //获取分解数量
        if (itemSource.Rarity != Rarity.Rare)
        {
            return 0;
        }

        var forgeCoin = (((itemSource.RequireLevel - 1) / 10) + 1) * (int)itemSource.Rarity * (int)itemSource.Rarity;
        return forgeCoin * number;

    }

    /// <summary>
    /// 获取武器分解所得铸币(紫色铸币)
    /// </summary>
    private static int GetWeaponDecomposeForgeCoinPurple(ItemSource itemSource, int number)
    {
        if (itemSource.Type != ItemType.Equip && itemSource.EquipPosition != EquipPosition.Weapon)
        {
            return 0;
        }

        //获取分解数量
        if (itemSource.Rarity < Rarity.Epic)
        {
            return 0;
        }

        var forgeCoin = (((itemSource.RequireLevel - 1) / 10) + 1) * (int)itemSource.Rarity * (int)itemSource.Rarity;
        return forgeCoin * number;
    }
    #endregion

    /// <summary>
    /// 英雄是否有装备可铸造
    /// </summary>
    public static bool IsHeroCanForgeEquip(Hero hero)
    {
        bool hasEquip = false;
        // Heroes flagged IgnoreNotice never show the hint.
        if (hero.IgnoreNotice)
        {
            return hasEquip;
        }
        for (int i = 0; i < hero.EquipList.Count; i++)
        {
            Equip equip = hero.EquipList.Get(i);
            // The check sits left of ||, so it runs for every equip even after one has matched.
            hasEquip = (HeroUIHelper.isEquipCanForgin(equip, hero) || hasEquip);
        }
        return hasEquip;
    }

    /// <summary>
    /// 英雄是否有装备可精炼
    /// </summary>
    public static bool IsHeroCanRefineEquip(Hero hero)
    {
        bool hasEquip = false;
        if (hero.IgnoreNotice)
        {
            return hasEquip;
        }
        for (int i = 0; i < hero.EquipList.Count; i++)
        {
            Equip equip = hero.EquipList.Get(i);
            // As in the forge check, every equip is evaluated; the result is true if any one can
            // be refined.
            hasEquip = (HeroUIHelper.IsEquipCanRefine(equip, hero) || hasEquip);
        }
        return hasEquip;
    }

    /// <summary>
    /// 英雄是否有装备可突破
    /// </summary>
    public static bool IsHeroCanBreachEquip(Hero hero)
    {
        bool hasEquip = false;
        if (hero.IgnoreNotice)
        {
            return hasEquip;
        }
        for (int i = 0; i < hero.EquipList.Count; i++)
        {
            Equip equip = hero.EquipList.Get(i);
            // True if any equip can be broken through; each equip is checked.
            hasEquip = (HeroUIHelper.IsEquipCanBreach(equip, hero) || hasEquip);
        }
        return hasEquip;
    }

    /// <summary>
    /// 英雄是否有装装备可装备
    /// </summary>
    public static bool IsHeroCanWearEquip(Hero hero)
    {
        if (hero.IgnoreNotice)
        {
            return false;
        }
        bool hasEquip = false;
        for (int i = 0; i < hero.EquipList.Count; i++)
        {
            Equip equip = hero.EquipList.Get(i);
            // True if any slot has an equip to wear; the loop checks every slot.
            hasEquip = (HeroUIHelper.HasEquipToWear(equip, hero) || hasEquip);
        }
        return hasEquip;
    }

    /// <summary>
    /// 英雄是否可以进行装备的操作
    /// </summary>
    public static bool IsHeroHasEquipRedPoint(Hero hero)
    {
        // Only this combined check guards against a null hero.
        if (hero == null || hero.IgnoreNotice)
        {
            return false;
        }
        // Short-circuits in the order forge, refine, wear, breach, so later checks run only when
        // earlier ones are false.
        return SmithyUIHelper.IsHeroCanForgeEquip(hero) ||
               SmithyUIHelper.IsHeroCanRefineEquip(hero) ||
               SmithyUIHelper.IsHeroCanWearEquip(hero) ||
               SmithyUIHelper.IsHeroCanBreachEquip(hero);
    }
}
