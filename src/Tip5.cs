/*
 * Fills a fixed set of item icons with the positive game values first and then the items. Leftover
 * icons are hidden, and the table is reflowed.
 */
using System.Collections.Generic;
using UnityEngine;
using Destiny.Game;
using Destiny.Framework;

//副本的样子
public class Tip5 : MonoBehaviour
{
    //图标
    public List<ItemIcon> ListItemIcon;
    //排列
    public UITable GridOuter;

    /// <summary>
    /// 设置数据显示部分卡牌3D图标
    /// </summary>
    public void SetData(List<GameValue> valueList, List<Item> itemList)
    {
        // The capacity is the number of preset icons. Values and items beyond it are dropped.
        int valueCount = ListItemIcon.Count;
        int count = 0;
        for (int i = 0; i < valueList.Count; i++)
        {
            // Values of zero or less, and hero experience, are skipped and take no slot.
            if (CollectionHelper.Get(valueList, i).Value <= 0)
            {
                continue;
            }

            var gv = CollectionHelper.Get(valueList, i);
            if (gv.Type == GameValueType.HeroExp)
            {
                continue;
            }

            if (count >= valueCount)
            {
                break;
            }

            var gvi = CollectionHelper.Get(ListItemIcon, count);
            NGUITools.SetActive(gvi.gameObject, true);
            gvi.SetGameValue(gv);
            gvi.NeedNum = true;
            count++;
        }

        // Items fill the slots the values left. For example, 5 icons with 3 shown values and 4
        // items shows only the first 2 items.
        for (int i = 0; i < itemList.Count; i++)
        {
            if (count >= valueCount)
            {
                break;
            }

            var iti = CollectionHelper.Get(ListItemIcon, count);
            NGUITools.SetActive(iti.gameObject, true);
            iti.SetData(CollectionHelper.Get(itemList, i));
            iti.NeedNum = true;
            count++;
        }

        // Unused icons are hidden so data from a previous call does not stay visible.
        for (int i = count; i < valueCount; i++)
        {
            var iti = CollectionHelper.Get(ListItemIcon, i);
            NGUITools.SetActive(iti.gameObject, false);
        }

        GridOuter.Reposition();
    }
}
