/*
 * Builds item and stone lists from drop tables. It turns random stones into PetStone entries, and
 * it flattens an ItemDropGroupSource into every item it can yield. Each table entry names either
 * an item or another drop group, and nested groups are loaded from SourceCache and walked
 * recursively. The Both overloads cap depth with a loop count passed down the calls, while DropID
 * and DropList share the per-thread dropDepth counter. Each walk keeps table order and skips some
 * repeated items, in a different way for each walk.
 */
using System;
using System.Collections.Generic;
using Destiny.Framework;

namespace Destiny.Game
{
    public static class ItemDropHelper
    {
        // Current nesting depth of the DropID / DropList walks.
        [ThreadStatic]
        static int dropDepth;

        public static List<PetStone> Drop(List<RandomStone> stoneList, bool setPosition)
        {
            var stones = new List<PetStone>();

            for (int i = 0, cnt = stoneList.Count; i < cnt; i++)
            {
                // When setPosition is true, positions are 1-based: the first stone gets 1 and the
                // third gets 3. Otherwise every stone gets 0.
                int value = 0;
                if (setPosition)
                    value = i + 1;

                // A source level of 0 is stored as 1, and any other level is copied as it is.
                stones.Add(new PetStone()
                {
                    StoneID = stoneList[i].StoneID,
                    Position = value,
                    Level = (stoneList[i].Level != 0) ? stoneList[i].Level : 1 //防呆處理
                });
            }

            return stones;
        }

        /// <summary>
        /// 取得全部的可能物品列表
        /// </summary>
        /// <param name="dropSource"></param>
        /// <returns></returns>
        public static List<Item> GetAllDropItemList(ItemDropGroupSource dropSource)
        {
            // No Chance is checked on this path, so entries with Chance 0 are included, unlike in
            // DropID and DropList.
            var list = Both(dropSource, 0, 0, 0);
            return list;
        }

        static List<Item> Both(ItemDropGroupSource dropGroup, int minNumber = 0, int maxNumber = 0, double changedRate = 0, int loop = 1, System.Random ran = null, bool isRestrictNumber = false)
        {
            if (dropGroup == null)
                return new List<Item>();

            // The top call arrives with loop 1, and each group level adds one before walking its
            // entries. So the top group and nine nested levels expand, and a tenth nested group
            // logs DeadLoop and contributes nothing.
            if (loop > 10)
            {
                Logger.Log(string.Format("DeadLoop DropGroup: {0}", dropGroup.Name));
                return new List<Item>();
            }
            else
            {
                loop++;
                return Both(dropGroup.DropList, minNumber, maxNumber, changedRate, loop, ran, isRestrictNumber);
            }
        }


        static List<Item> Both(List<ItemDrop> dropList, int minNumber = 0, int maxNumber = 99999, double changedRate = 0, int loop = 1, System.Random ran = null, bool isRestrictNumber = false, bool validateItem = true)
        {
            List<Item> itemList = new List<Item>();

            foreach (var drop in dropList)
            {
                if (drop.ItemDropGroupID > 0)
                {
                    var dropGroup = SourceCache<ItemDropGroupSource>.GetSource(drop.ItemDropGroupID);

                    // Nested results are appended unchecked, so an item listed before this group
                    // can repeat. A direct entry later in the list is checked against everything
                    // collected so far, including these.
                    var l = Both(dropGroup, drop.MaxNumber, drop.MaxNumber, changedRate, loop, ran, isRestrictNumber);

                    itemList.AddRange(l);
                }
                else
                {
                    var itemSource = SourceCache<ItemSource>.GetSource(drop.ItemID);
                    var item = new Item(itemSource, 1);

                    // Items whose Data is null are skipped while validateItem is true, as it is
                    // for the only call shown.
                    if (validateItem && item.Data == null) continue;

                    var exist = itemList.Has(t => t.ItemID == item.ItemID) ? true : false;

                    if (exist) continue;

                    itemList.Add(item);
                }
            }
            return itemList;
        }



        /// <summary>
        /// 取得掉落表中的所有物品
        /// </summary>
        /// <param name="dropSource"></param>
        /// <returns></returns>
        public static List<int> GetAllDropItemIDList(ItemDropGroupSource dropSource)
        {
            return DropID(dropSource.DropList);
        }

        /// <summary>
        /// 取得掉落表中的所有物品
        /// </summary>
        /// <param name="dropSource"></param>
        /// <returns></returns>
        public static List<ItemDrop_UI> GetAllDropUIItemList(ItemDropGroupSource dropSource)
        {
            var result = DropList(dropSource.DropList);
            return result;
        }

        static List<int> DropID(List<ItemDrop> dropList)
        {
            var result = new List<int>();
            for (int i = 0, cnt = dropList.Count; i < cnt; i++)
            {
                var drop = dropList[i];
                if (drop.ItemID > 0)
                {
                    // Only entries with a positive Chance are listed, each ID once. ItemID wins,
                    // so an entry with both an item and a group ID counts as an item.
                    if (result.IndexOf(drop.ItemID) < 0 && drop.Chance > 0)
                        result.Add(drop.ItemID);
                }
                else if (drop.ItemDropGroupID > 0)
                {
                    var dropGroup = SourceCache<ItemDropGroupSource>.GetSource(drop.ItemDropGroupID);

                    // A missing group is skipped. Since dropDepth starts at 0, up to ten nested
                    // levels expand, and deeper groups are skipped without any log.
                    if (dropGroup != null && dropDepth < 10)
                    {
                        List<int> dropIDList;
                        // The counter is raised only around the nested call and lowered in
                        // finally, so an exception can't leave it raised for later walks on this
                        // thread.
                        dropDepth++;
                        try { dropIDList = DropID(dropGroup.DropList); }
                        finally { dropDepth--; }

                        for (int x = 0, xCnt = dropIDList.Count; x < xCnt; x++)
                        {
                            // Merged IDs are checked against the whole result, so an item
                            // reachable through two groups is listed once.
                            if (result.IndexOf(dropIDList[x]) < 0)
                                result.Add(dropIDList[x]);
                        }
                    }
                }
            }

            return result;
        }

        static List<ItemDrop_UI> DropList(List<ItemDrop> dropList)
        {
            var result = new List<ItemDrop_UI>();
            for (int i = 0, cnt = dropList.Count; i < cnt; i++)
            {
                var drop = dropList[i];
                if (drop.ItemID > 0)
                {
                    var exist = result.Has(d => d.ItemID == drop.ItemID) ? true : false;

                    if (exist == false && drop.Chance > 0)
                        result.Add(new ItemDrop_UI(drop));
                }
                else if (drop.ItemDropGroupID > 0)
                {
                    var dropGroup = SourceCache<ItemDropGroupSource>.GetSource(drop.ItemDropGroupID);

                    if (dropGroup != null && dropDepth < 10)
                    {
                        List<ItemDrop_UI> dropIDList;
                        dropDepth++;
                        try { dropIDList = DropList(dropGroup.DropList); }
                        finally { dropDepth--; }

                        for (int x = 0, xCnt = dropIDList.Count; x < xCnt; x++)
                        {
                            // IndexOf compares ItemDrop_UI objects with their Equals, not by
                            // ItemID, so this merge doesn't apply the ItemID check used for direct
                            // entries.
                            if (result.IndexOf(dropIDList[x]) < 0)
                                result.Add(dropIDList[x]);
                        }
                    }
                }
            }
            return result;
        }
    }
}
