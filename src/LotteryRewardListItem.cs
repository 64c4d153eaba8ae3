/*
 * Lays out a reward preview in a table, sorted by rarity from highest down and then by item ID.
 * Both RenewData overloads reuse pooled ItemIcons, fill one icon per entry and hide any icons left
 * over from a longer list. The chance overload shows each drop's formatted chance, while the fixed
 * overload shows the count and hides the whole component when its list is empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Destiny.Framework;
using Destiny.Game;
using UnityEngine;

/// <summary>
/// 转盘获取物品队列
/// </summary>
public class LotteryRewardListItem : MonoBehaviour
{
    public UITable gridOuter;
    public UIWidget transContainer;
    List<ItemIcon> listItemIcon = new List<ItemIcon>();


    public void RenewData(List<ItemRewardWithChance> dropList)
    {
        int len = 0;
        dropList = dropList.OrderByDescending(t=>t.Data.Rarity).ThenBy(t=>t.ItemID).ToList();
        // Looping to the larger count visits every pooled icon; with 8 cached icons and 3 new
        // drops, icons 3 to 7 are hidden.
        int max = Math.Max(listItemIcon.Count, dropList.Count);

        for (int i = 0; i < max; i++)
        {
            ItemIcon icon = _getItemIcon(i);
            if (dropList.Count > i)
            {
                var drop = CollectionHelper.Get(dropList, i);
                UnityHelper.SetGOActive(icon, true);
                icon.SetData(drop.ToItem());
                icon.SetItemNumber(UIHelper.getTxtNumber(drop.Chance));
                len++;
            }
            else
            {
                UnityHelper.SetGOActive(icon, false);
            }
        }

        if (transContainer != null)
        {
            // For example, 7 entries give 7 % 6 = 1, so the container is 132 by 132, while 0, 6 or
            // 12 entries give 2 by 2.
            transContainer.width = len % 6 != 0 ? 132 : 2;
            transContainer.height = len % 6 != 0 ? 132 : 2;
        }

        gridOuter.Reposition();
    }

    /// <summary>
    /// 固定掉落预览
    /// </summary>
    public void RenewData(List<MaterialItem> dropList)
    {
        if (dropList.Count <= 0)
        {
            UnityHelper.SetGOActive(this, false);
            return;
        }
        else
        {
            UnityHelper.SetGOActive(this, true);
        }

        int len = 0;
        dropList = dropList.OrderByDescending(t => t.Data.Rarity).ThenBy(t => t.ItemID).ToList();
        int max = Math.Max(listItemIcon.Count, dropList.Count);

        for (int i = 0; i < max; i++)
        {
            ItemIcon icon = _getItemIcon(i);
            if (dropList.Count > i)
            {
                var drop = CollectionHelper.Get(dropList, i);
                UnityHelper.SetGOActive(icon, true);
                icon.SetData(drop.ToItem());
                icon.SetItemNumber(drop.Number.ToString());
                len++;
            }
            else
            {
                UnityHelper.SetGOActive(icon, false);
            }
        }

        if (transContainer != null)
        {
            transContainer.width = len % 6 != 0 ? 132 : 2;
            transContainer.height = len % 6 != 0 ? 132 : 2;
        }

        gridOuter.Reposition();
    }


    private ItemIcon _getItemIcon(int index)
    {
        ItemIcon icon = UnityHelper.CreateComponent(listItemIcon, index, "UI/Components/ItemIcon", gridOuter.transform);

        icon.transform.localRotation = Quaternion.Euler(Vector3.zero);
        icon.transform.localScale = Vector3.one;
        // Puts the icon at childCount - 2, just before the table's last child, or at 0 when there
        // are fewer than two children.
        icon.transform.SetSiblingIndex(Math.Max(0, (gridOuter.transform.childCount - 2)));

        icon.ShowTip = true;
        icon.NeedNum = true;
        // Starts hidden; RenewData activates only the icons that receive data.
        UnityHelper.SetGOActive(icon, false);
        return icon;
    }
}
