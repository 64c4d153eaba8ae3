/*
 * Fills a table with one attribute row for each prefix ID of a piece, and keeps the row items in a
 * list so they can be used again. RenewData gets grouped prefix ID lists from HeroUIHelper and
 * walks every group in order, numbering rows one after another across groups. OnOpenFinished
 * switches the scroll view off and on and repositions the table once the open animation is done.
 */
using UnityEngine;
using Destiny.Core;
using Destiny.Framework;
using Destiny.Game;
using System.Collections.Generic;

public class MoJingAttributeListContent : EffectAnimator
{
    public UIScrollView listScroller;
    public UITable tableOuter;
    public UIWidget widgetContainer;

    public List<MoJingPrefixAttItem> listAttItem = new List<MoJingPrefixAttItem>();
    

    public void RenewData(MoJing moJing)
    {
        List<int> lockIndex = new List<int>();
        List<List<int>> list = HeroUIHelper.GetPrefixList(moJing.Data.MoJingPrefixGroupIDList, lockIndex);

        int selectCount = 0;
        for (int i = 0, max = list.Count; i < max; i++)
        {
            List<int> prefixIDList = list.Get(i);
            for (int j = 0, jmax = prefixIDList.Count; j < jmax; j++)
            {
                // selectCount runs across all groups, so groups of sizes 2 and 3 give rows with
                // indexes 0 to 4, and selectCount ends at 5.
                var item = _getItem(selectCount);
                UnityHelper.SetGOActive(item, true);
                item.SetData(moJing, prefixIDList.Get(j));
                item.Index = selectCount;

                selectCount++;
            }
        }

        // Rows from selectCount on are deactivated, not removed, so they stay in listAttItem for
        // the next renewal.
        for (int i = selectCount, imax = listAttItem.Count; i < imax; i++)
        {
            MoJingPrefixAttItem item = listAttItem.Get(i);
            UnityHelper.SetGOActive(item, false);
        }

        tableOuter.Reposition();
    }

    public override void OnOpenFinished()
    {
        base.OnOpenFinished();
        UnityHelper.SetGOActive(listScroller, false);
        UnityHelper.SetGOActive(listScroller, true);
        tableOuter.Reposition();
    }

    MoJingPrefixAttItem _getItem(int index)
    {
        MoJingPrefixAttItem item = UnityHelper.CreateComponent<MoJingPrefixAttItem>(listAttItem, index, "UI/Components/Hero/MoJing/MoJingPrefixAttItem", tableOuter.transform);
        // Scale and rotation are forced to identity each time a row is fetched, whether it is new
        // or reused.
        item.transform.localScale = Vector3.one;
        item.transform.localRotation = Quaternion.Euler(Vector3.zero);
        return item;
    }

}
