/*
 * Lists the gamer's own red packet reward history in a scrolling grid, or shows a "none" label
 * when the history is empty. RenewData switches the two views on the entry count, then lets
 * UnityHelper.ReShow fill labels through _getRecordLabel before the grid is repositioned.
 */
using System.Collections.Generic;
using UnityEngine;
using Destiny.Game;

public class RedPacketMyRecoredContent : EffectAnimator
{
    public UIGrid gridLog;
    public UIScrollView mScroller;
    public UILabel txtNone;

    List<RedPacketRecordLabel> listCacheLable = new List<RedPacketRecordLabel>();

    public void RenewData()
    {
        List<RedPacketRewardHistory> list = LocalCache.Gamer.SpecialActivityData.RedPacketHistoryList;
        int num = list.Count;

        // Exactly one of the two is active: a count of 0 shows only txtNone.
        UnityHelper.SetGOActive(txtNone, num == 0);
        UnityHelper.SetGOActive(mScroller, num > 0);

        if (num > 0)
        {
            UnityHelper.ReShow(listCacheLable, list, _getRecordLabel);
            gridLog.Reposition();
            // Turning the scroller off and on after the layout makes Unity run its disable and
            // enable handlers again with the new children in place.
            UnityHelper.SetGOActive(mScroller, false);
            UnityHelper.SetGOActive(mScroller, true);
        }
    }

    RedPacketRecordLabel _getRecordLabel(int index)
    {
        RedPacketRecordLabel label = UnityHelper.CreateComponent(listCacheLable, index, "UI/Components/Activity/Components/RedPacketRecordLabel", gridLog.transform);
        // Each label's rotation is reset to identity after it is fetched.
        label.transform.localRotation = Quaternion.Euler(Vector3.zero);
        return label;
    }
}
