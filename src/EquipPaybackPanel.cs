/*
 * Fills a fixed pool of item icons from a payback list. Positive game values other than hero
 * experience come first, then the items. The unused icons are hidden before the grid is
 * repositioned.
 */
using System.Collections.Generic;
using Destiny;
using Destiny.Framework;
using Destiny.Game;
using UnityEngine;

/// <summary>
/// 嵌套在HeroEquip那个View里面的拆解面板
/// </summary>
public class EquipPaybackPanel : EffectAnimator
{
    public UIGrid       gridItemOuter;

    public List<ItemIcon> listCacheItem = new List<ItemIcon>();

    public void SetData(List<GameValue> valueList, List<Item> itemList)
    {
        // index is the next free icon slot, shared by both loops. For example, values [Money 100,
        // HeroExp 50] with 2 items put Money in slot 0, skip HeroExp, use slots 1 and 2 for the
        // items, then hide the rest.
        int index = 0;
        for (int i = 0; i < valueList.Count; i++)
        {
            if (valueList.Get(i).Value <= 0)
                continue;
            GameValue gv = valueList.Get(i);
            if (gv.Type == GameValueType.HeroExp)
                continue;

            // When Get yields no icon, the loop ends, so entries beyond the pool are not shown.
            ItemIcon item = listCacheItem.Get(index);
            if (item == null)
                break;
            UnityHelper.SetGOActive(item, true);
            item.SetGameValue(gv);
            item.NeedNum = true;
            item.ShowTip = true;
            index++;
        }
        for (int i = 0; i < itemList.Count; i++)
        {
            ItemIcon item = listCacheItem.Get(index);
            if (item == null)
                break;
            UnityHelper.SetGOActive(item, true);
            item.SetData(itemList.Get(i));
            item.NeedNum = true;
            item.ShowTip = true;
            index++;
        }
        for (int i = index; i < listCacheItem.Count; i++)
        {
            ItemIcon item = listCacheItem.Get(i);
            if (item == null)
                break;
            UnityHelper.SetGOActive(item, false);
        }
        gridItemOuter.Reposition();
    }
}
