/*
 * Splits an experience amount into hero-use items that add up to it, taking the largest items
 * first, and memoizes each answer per amount. Item values are loaded lazily from SourceCache the
 * first time a split is needed and are sorted from largest to smallest. SetDirty discards both the
 * values and the memoized splits, so the next request rebuilds them.
 */
using System.Collections.Generic;
using System.Linq;
using Destiny.Framework;

namespace Destiny.Game
{
    /// <summary>
    /// 英雄经验道具缓存
    /// </summary>
    public static class HeroExpItemCache
    {
        /// <summary>
        /// 经验值-道具缓存
        /// </summary>
        static Dictionary<int, List<Item>> _expItemTable = new Dictionary<int, List<Item>>();

        /// <summary>
        /// 物品数值缓存
        /// </summary>
        static List<KeyValueInt> _itemValueList = new List<KeyValueInt>();

        /// <summary>
        /// 初始化
        /// </summary>
        public static void Initialize()
        {
            List<ItemSource> sourceList = SourceCache<ItemSource>.GetSourceList();
            List<ItemSource> heroExpItemSourceList = sourceList.Where(i => i.Type == ItemType.HeroUseItem && i.SourceVersion >= 0).ToList();
            foreach (ItemSource itemSource in heroExpItemSourceList)
            {
                // The first effect value is taken as the experience the item grants, and it
                // becomes the sort key.
                int value = itemSource.Effect.EffectValues.GetInt(0);
                _itemValueList.Add(new KeyValueInt(value, itemSource.ItemID));
            }
            _itemValueList = _itemValueList.OrderByDescending(kvi => kvi.Key).ToList();
        }

        /// <summary>
        /// 根据经验获取经验道具信息
        /// </summary>
        /// <param name="exp"></param>
        /// <returns></returns>
        public static List<Item> GetExpItemList(int exp)
        {
            if (_expItemTable.ContainsKey(exp))
            {
                // The cached list instance itself is returned, so every caller shares it until
                // SetDirty runs.
                return _expItemTable[exp];
            }
            //else 从某处计算出结果，然后返回
            CalculateExpItemList(exp);
            List<Item> result;
            // When no items exist nothing is cached, so an empty list comes back and the next call
            // tries to load the items again.
            return _expItemTable.TryGetValue(exp, out result) ? result : new List<Item>();
        }

        /// <summary>
        /// 计算经验道具信息
        /// </summary>
        /// <param name="totalExp"></param>
        static void CalculateExpItemList(int totalExp)
        {
            if (_itemValueList.Count == 0)
            {
                // An empty value list triggers loading here, which covers both first use and use
                // after SetDirty.
                Initialize();
            }
            if (_itemValueList.Count == 0)  //仍然为0也没办法直接返回，可以打印一个没有计算的提醒
            {
                return;
            }

            List<Item> list = new List<Item>();
            int remainderExp = totalExp;
            for (int i = 0; i < _itemValueList.Count; i++)
            {
                KeyValueInt kvi = _itemValueList[i];
                int value = kvi.Key;
                int itemCode = kvi.Value;
                // Greedy step: with values 100, 50 and 10, exp 255 gives 2×100 and 1×50, and the
                // remaining 5 is below every value and is dropped.
                if (remainderExp >= value)
                {
                    int cnt = remainderExp / value;
                    list.Add(new Item(itemCode, cnt));
                    remainderExp = remainderExp % value;
                }
            }
            if (list.Count == 0)
            {
                // If exp is below the smallest value, e.g. 5 against a smallest value of 10, one
                // of the smallest item is returned rather than an empty list.
                list.Add(new Item(_itemValueList.Last().Value, 1));
            }

            if (_expItemTable.ContainsKey(totalExp))
            {
                _expItemTable[totalExp] = list;
            }
            else
            {
                _expItemTable.Add(totalExp, list);
            }
        }

        /// <summary>
        /// 物品信息发生了变化，取消缓存
        /// </summary>
        public static void SetDirty()
        {
            _expItemTable = new Dictionary<int, List<Item>>();
            _itemValueList = new List<KeyValueInt>();
        }
    }
}
