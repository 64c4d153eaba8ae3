/*
 * Fills a table of MijingActivityItem rows with guild boss entries, then repositions the table and
 * resets the scroll view.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Destiny.Core;
using Destiny.Framework;
using System.Linq;
using Destiny;
using Destiny.Game;

public class GuildBossView : MonoBehaviour
{
    public UIScrollView mScroller;
    public UITable outer;
    public List<MijingActivityItem> activityList;

    public Action<MiJingDisplay_UI, int> OnActivityEnterHandler;

    private List<MiJingDisplay> mData;
    private List<GuildBoss> mGuildBossList;

    public void RenewData(List<MiJingDisplay> multipleList)
    {
        // Keeps only GuildBoss entries; these fill the first slots in order.
        mData = multipleList.Where(t => t.Mode == MiJingMode.GuildBoss).ToList();
        mGuildBossList = GuildCache.Instance.MyGuildDetail.BossList;

        // The slot count is the largest of the three counts, so every existing item is refreshed
        // and extra items are created when data outnumbers them; for example, 2 entries, 5 bosses
        // and 3 items give 5 slots.
        int len = Mathf.Max(Mathf.Max(mData.Count, mGuildBossList.Count), activityList.Count);

        int i = 0;
        List<int> showMJID = new List<int>();
        object showObj = null;
        ///数据排序：1.开启的活动、2.未开启的活动，3.无
        for(i = 0; i < len; i++)
        {
            showObj = null;
            GuildBoss targetBoss = null;
            
            MijingActivityItem item = i >= activityList.Count ? _getActivityItem(i) : activityList.Get(i);
            MiJingDisplay target = i >= mData.Count ? null : mData.Get(i);
            if(target == null && i < mGuildBossList.Count)
            {
                // Once the listed entries run out, each slot takes the first boss whose MiJingID
                // is not yet in showMJID and that is open today, so no boss appears twice; slots
                // beyond the boss list count get none.
                targetBoss = mGuildBossList.Find(t => showMJID.IndexOf(t.MiJingID)<=-1 && _isBossOpenToday(t));
            }

            if (target != null)
            {
                showObj = target;
                showMJID.Add(target.MiJingID);
            }
            else if(targetBoss != null)
            {
                // Subtracting four hours moves the day boundary, so 02:00 on a Tuesday still
                // counts as Monday.
                DayOfWeek week = TimeHelper.Now.AddHours(-4).DayOfWeek;
                MiJingSource mj = SourceCache<MiJingSource>.GetSource(targetBoss.MiJingID);
                bool isOpen = false;
                if(mj != null)
                {
                    isOpen = mj.OpenWeekDay.IndexOf(week.ToInt()) > -1;
                }

                if(isOpen)
                {
                    showObj = targetBoss;
                    showMJID.Add(targetBoss.MiJingID);
                }
            }

            UnityHelper.SetGOActive(item, true);
            if(showObj != null)
            {
                item.SetData(showObj);
            }
            else
            {
                // Slots left without data show the empty boss state instead of data from an
                // earlier call.
                item.SetBossNoneState();
            }
            item.OnEnterAction = OnActivityEnterHandler;    
        }

        outer.Reposition();
        mScroller.ResetPosition();
    }

    MijingActivityItem _getActivityItem(int index)
    {
        MijingActivityItem tmpItem = UnityHelper.CreateComponent<MijingActivityItem>(activityList, index, "UI/Components/SecretLand/MijingActivityItem", outer.transform);

        return tmpItem;
    }

    private bool _isBossOpenToday(GuildBoss boss)
    {
        DayOfWeek week = TimeHelper.Now.AddHours(-4).DayOfWeek;
        MiJingSource mj = SourceCache<MiJingSource>.GetSource(boss.MiJingID);
        return mj != null && mj.OpenWeekDay.IndexOf(week.ToInt()) > -1;
    }
}
