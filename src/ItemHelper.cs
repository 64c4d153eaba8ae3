using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Destiny.Framework;
using Destiny.Game;
using System;

/// <summary>
/// 物品辅助类
/// </summary>
public static class ItemHelper
{

    /// <summary>
    /// 获取物品
    /// </summary>
    public static Item GetItem(this List<Item> list, int itemID)
    {
        return list.Find((Item c) => c != null && c.ItemID == itemID);
    }

    /// <summary>
    /// 获取物品数量
    /// </summary>
    public static int GetItemNumber(this List<Item> list, int itemID)
    {
        Item item = list.GetItem(itemID);
        return item != null ? item.Number : 0;
    }

    /// <summary>
    /// 获取类型的物品列表
    /// </summary>
    /// <param name="bagType">类型</param>
    public static List<Item> GetItemListByTag(int bagType)
    {
        List<Item> tempList = new List<Item>();
        if (bagType == 0)
        {
            //全部
            tempList.AddRange(_getItemByType(2));
            // The "all" tab lists the types in the fixed order 2, 1, 5, 3, 4. Each group keeps its
            // own sort and the groups are not re-sorted together.
            tempList.AddRange(_getItemByType(1));
            tempList.AddRange(_getItemByType(5));
            tempList.AddRange(_getItemByType(3));
            tempList.AddRange(_getItemByType(4));
        }
        else
        {
            tempList = _getItemByType(bagType);
        }

        tempList = tempList.FillEmpty();
        return tempList;
    }

    static List<Item> _getItemByType(int type)
    {
        List<Item> tempList = new List<Item>();
        switch (type)
        {
            case 1:
                //材料（材料，矿石，符文碎片，技能书）
                tempList = LocalCache.Gamer.ItemList.FindAll(item => item != null && item.Data != null && (item.Data.Type == ItemType.Reagent
                                                                                                                 || item.Data.Type == ItemType.Ore || item.Data.Type == ItemType.RuneFragment || item.Data.Type == ItemType.AbilityBook))
                        .OrderBy(i => i.Data.Type).ThenBy(i => i.Data.OrderValue1).ThenBy(i => i.Data.OrderValue2).ToList();
                break;

            case 2:
                //道具（代币，道具，宝箱,秘境钥匙）
                tempList = LocalCache.Gamer.ItemList.FindAll(item => item != null && item.Data != null && (item.Data.Type == ItemType.Token || item.Data.Type == ItemType.HeroUseItem || item.Data.Type == ItemType.Chest || item.Data.Type == ItemType.MiJingKey))
                .OrderBy(t => t.Data.Type).ThenBy(i => i.Data.OrderValue1).ThenBy(i => i.Data.OrderValue2).ToList();
                break;

            case 3:
                //碎片
                tempList = LocalCache.Gamer.ItemList.FindAll(item => item != null && item.Data != null && item.Data.Type == ItemType.HeroFragment)
                .OrderBy(i => i.Data.OrderValue1).ToList();
                break;

            case 4:
                //藏宝图碎片
                tempList = LocalCache.Gamer.ItemList.FindAll(item => item != null && item.Data != null && item.Data.Type == ItemType.TreasureMapFragment)
                .OrderBy(i => i.Data.OrderValue1).ThenBy(i => i.Data.OrderValue2).ToList();
                break;

            case 5:
                //装备
                //等于-1的是不能展示的装备
                tempList = LocalCache.Gamer.ItemList.FindAll(item => item != null && item.Data != null && item.Data.SourceVersion >= 0 && item.IsEquip)
                .OrderByDescending(i => i.Data.Rarity).ThenByDescending(i => i.Data.EquipOrder).ThenBy(i => i.Data.BasicRoleID).ToList();
                break;
        }
        return tempList;
    }

    /// <summary>
    /// 添加物品
    /// </summary>
    public static void AddItem(this List<Item> list, Item newItem, List<Item> trackItemList = null)
    {
        Item existItem = list.GetItem(newItem.ItemID);
        if (trackItemList != null)
        {
            // A clone is tracked, so later merges into an existing stack do not change the tracked
            // record.
            trackItemList.Add(newItem.Clone());
        }
        if (existItem == null)
        {
            // A new ID is added by reference, so the caller's item object becomes the stack in
            // this list.
            list.Add(newItem);
        }
        else
        {
            // A duplicate ID merges into the first matching stack instead of adding a second
            // entry.
            existItem.Number += newItem.Number;
        }
    }

    /// <summary>
    /// 添加物品
    /// </summary>
    public static void AddItemList(this List<Item> list, List<Item> newList, List<Item> trackItemList = null)
    {
        foreach (var newItem in newList)
        {
            list.AddItem(newItem, trackItemList);
        }
    }

    /// <summary>
    /// 合并列表
    /// </summary>
    public static List<Item> Combile(this List<Item> list, List<Item> newList)
    {
        // The result is a clone, so neither input list is changed by the merge.
        List<Item> combileList = list.Clone();
        combileList.AddItemList(newList);
        return combileList;
    }

    /// <summary>
    /// 删除物品
    /// </summary>
    public static void RemoveItem(this List<Item> list, int itemID, int number)
    {
        Item item = list.GetItem(itemID);
        if (item == null)
            return;
        item.Number -= number;
        // A count at or below zero drops the item, so over-removal never leaves a negative stack.
        if (item.Number <= 0)
        {
            // This removes every entry with this ID, including any duplicates that GetItem would
            // have skipped.
            list.RemoveAll(i => i.ItemID == itemID);
        }
    }

    /// <summary>
    /// 删除物品列表
    /// </summary>
    /// <param name="list">物品列表</param>
    /// <param name="removeList">待删除的物品列表</param>
    public static void DepartItem(this List<Item> list, List<Item> removeList)
    {
        foreach (Item removeItem in removeList)
        {
            list.RemoveItem(removeItem.ItemID, removeItem.Number);
        }
    }

    public static Item Clone(this Item item)
    {
        // Only ItemID and Number are copied. Any other state on the item is not carried over.
        return new Item
        {
            ItemID = item.ItemID,
            Number = item.Number
        };
    }

    /// <summary>
    /// 克隆列表
    /// </summary>
    public static List<Item> Clone(this List<Item> itemList)
    {
        List<Item> clonedItemList = new List<Item>();
        for (int i = 0; i < itemList.Count; i++)
        {
            clonedItemList.Add(itemList[i].Clone());
        }
        return clonedItemList;
    }

    public static List<Item> ToItemList(this List<ItemReward> itemRewardList, int times = 1)
    {
        List<Item> itemList = new List<Item>();
        foreach (var itemReward in itemRewardList)
        {
            ItemSource itemSource = SourceCache<ItemSource>.GetSource(itemReward.ItemID);
            // Rewards whose ID has no ItemSource are dropped silently.
            if (itemSource != null)
            {
                var item = new Item(itemSource, itemReward.Number * times);
                itemList.Add(item);
            }
        }
        return itemList;
    }

    public static List<Item> ToItemList(this List<MaterialItem> meterialList)
    {
        List<Item> itemList = new List<Item>();
        foreach (var materialItem in meterialList)
        {
            // Material entries with ID 0 or below are treated as empty slots and skipped.
            if (materialItem.ItemID > 0)
            {
                itemList.Add(new Item(materialItem.ItemID, materialItem.Number));
            }
        }
        return itemList;
    }

    public static bool ValidateItemList(this List<Item> itemList, List<Item> requireItemList)
    {
        bool success = true;
        foreach (var requireItem in requireItemList)
        {
            Item item = itemList.GetItem(requireItem.ItemID);
            if (item == null || item.Number < requireItem.Number)
            {
                success = false;
                break;
            }
        }
        return success;
    }

    public static List<GameValue> ToGameValueList(this List<ItemReward> rewardList, int times = 1)
    {
        List<GameValue> GameValueList = new List<GameValue>();
        foreach (var rewardItem in rewardList)
        {
            // Only non-item rewards, with ID 0 and a real ValueType, become game values.
            // ToItemList takes the complementary set.
            if (rewardItem.ItemID == 0 && rewardItem.ValueType != GameValueType.Unknown)
            {
                var itemReward = new GameValue
                {
                    Type = rewardItem.ValueType,
                    Value = rewardItem.Number * times
                };
                GameValueList.Add(itemReward);
            }
        }
        return GameValueList;
    }

    public static List<GameValue> ToGameValueList(this List<ItemRewardWithChance> rewardList, int times = 1)
    {
        List<GameValue> GameValueList = new List<GameValue>();
        foreach (var rewardItem in rewardList)
        {
            if (rewardItem.ItemID == 0 && rewardItem.ValueType != GameValueType.Unknown)
            {
                var itemReward = new GameValue
                {
                    Type = rewardItem.ValueType,
                    Value = rewardItem.Number * times
                };
                GameValueList.Add(itemReward);
            }
        }
        return GameValueList;
    }

    public static List<ItemRewardWithChance> ToItemList(this List<ItemRewardWithChance> rewardList, int times = 1)
    {
        List<ItemRewardWithChance> itemRewardList = new List<ItemRewardWithChance>();
        foreach (var rewardItem in rewardList)
        {
            if (rewardItem.ItemID != 0 && rewardItem.ValueType == GameValueType.Unknown)
            {
                itemRewardList.Add(rewardItem);
            }
        }
        return itemRewardList;
    }

    /// <summary>
    /// 五个物品为一行，保证列表数据将至少填满九行未满的格子
    /// </summary>
    public static List<Item> FillEmpty(this List<Item> bagList)
    {
        // Items are cloned, so a caller that edits the returned list leaves the bag untouched. The
        // padding entries are null, so callers must allow for null slots.
        List<Item> allItemList = bagList.Clone();
        // An empty bag still counts as one row, because (0 - 1) / 5 truncates to 0 in C#.
        int line = (bagList.Count - 1) / 5 + 1;
        int lineCount = Mathf.Max(line + 1, 9);
        // The grid is five slots wide and at least nine rows tall, with always at least one empty
        // row past the last item. For 43 items: 9 rows, so 45 - 43 = 2 empty slots. For 45 items:
        // 9 full rows, so a 10th row and 5 empty slots.
        int emptyCount = lineCount * 5 - bagList.Count;
        for (int i = 0; i < emptyCount; i++)
        {
            allItemList.Add(null);
        }
        return allItemList;
    }

    /// <summary>
    /// 获取指定英雄可使用的经验药水列表
    /// </summary>
    /// <param name="itemList">物品列表</param>
    public static List<Item> GetHeroExpFoodList(this List<Item> itemList, int heroID = 0)
    {
        // EffectID 3 marks the experience effect this list relies on.
        List<Item> foodList = itemList.Where(i => i.Data.Type == ItemType.HeroUseItem && i.Data.IsConsumable && i.Data.RequireLevel <= LocalCache.Gamer.Level && i.Data.Effect.EffectID == 3).ToList();
        if (heroID > 0)
        {
            var source = SourceCache<HeroSource>.GetSource(heroID);
            List<int> favourateFoodList = source.FavouriteFoodList.OrderBy(f => f.Value).Select(f => f.ItemID).ToList();
            // Favourite foods come first, the most valued favourite at the top. Foods not in the
            // list get index -1 and sink to the end.
            foodList = foodList.OrderByDescending(f => favourateFoodList.IndexOf(f.ItemID)).ToList();
        }
        else
        {
            foodList = foodList.OrderByDescending(t => t.Data.Rarity).ToList();
        }
        return foodList;
    }

    /// <summary>
    /// 获取可装备装备的英雄列表
    /// </summary>
    public static List<Hero> GetCouldEquipHeroListByItem(Item item)
    {
        List<Hero> couldEquipHeroList = new List<Hero>();
        List<Hero> heroList = LocalCache.Gamer.HeroList;
        for (int i = 0, length = heroList.Count; i < length; i++)
        {
            Hero hero = heroList[i];
            if (item.Data.BasicRoleID == hero.Data.BasicRoleID)
            {
                // A hero who already wears this exact item is left out.
                if (hero.EquipList.Has(t => t.ItemID == item.ItemID))
                {
                    continue;
                }
                if (item.Data.RequireLevel <= hero.Level)
                {
                    couldEquipHeroList.Add(hero);
                }
            }
        }
        // The highest RoleLevel comes first.
        couldEquipHeroList.Sort((t1, t2) => t2.RoleLevel.CompareTo(t1.RoleLevel));
        return couldEquipHeroList;
    }

    /// <summary>
    /// 根据fragmentID查询heroID
    /// </summary>
    public static int GetHeroIDByFragmentID(int fragmentID)
    {
        var sourceList = SourceCache<HeroSource>.GetSourceList();
        HeroSource heroSource = sourceList.Find(h => h.FragmentItemID == fragmentID);
        return heroSource != null ? heroSource.HeroID : 0;
    }

    /// <summary>
    /// 更新物品开启条件数据
    /// </summary>
    public static List<MaterialItem> RenewRequireItems(this List<MaterialItem> materItems)
    {
        if (materItems == null)
        {
            return new List<MaterialItem>();
        }

        List<MaterialItem> _copiedList = new List<MaterialItem>();
        for (int i = 0; i < materItems.Count; i++)
        {
            var item = materItems.Get(i);
            //物品为空时，跳过
            if (item.ItemID == 0)
            {
                continue;
            }
            // This writes into the source list's items in place. The copy only filters out empty
            // entries.
            item.ActuralNumber = LocalCache.Gamer.ItemList.GetItemNumber(item.ItemID);
            _copiedList.Add(item);
        }
        return _copiedList;
    }

    /// <summary>
    /// 英雄召唤可得到碎片数量=碎片数量*返还比例
    /// </summary>
    public static Item ToHeroFragment(int heroID)
    {
        var heroSource = SourceCache<HeroSource>.GetSource(heroID);
        int itemID = heroSource.FragmentItemID;
        // Half the fragment count, rounded to even by Convert.ToInt32, so 5 × 0.5 = 2.5 becomes 2
        // and 7 × 0.5 = 3.5 becomes 4.
        int num = Convert.ToInt32(heroSource.FragmentItemNumber * 0.5);
        return new Item(itemID, num);
    }

}
