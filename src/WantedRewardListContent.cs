/*
 * Fills each reward row, in list order, with the drop ID at the same index in dropIDList and its
 * 1-based position.
 */
using System.Collections.Generic;
using UnityEngine;
using Destiny.Framework;
using Destiny.Game;

public class WantedRewardListContent : EffectAnimator
{
    public List<WantedRewardListItem> listRewardItem;

    public UITable tableOuter;

    public UIScrollView mScroller;

    int[] dropIDList = { 561, 562, 563, 564 };

    public void RenewData(WantedNpc wantedNPC)
    {
        for (int i = 0, j = listRewardItem.Count; i < j; i++)
        {
            listRewardItem.Get(i).RenewData(dropIDList.Get(i), i+1);
        }
    }
}
