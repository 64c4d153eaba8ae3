/*
 * Fills the seven trailer items with the daily activity for each day of the current
 * Monday-to-Sunday week. It builds one date per weekday relative to today, then picks the first
 * activity source whose period allows that date. When no source allows the date, a random source
 * is used instead.
 */
using Destiny.Framework;
using Destiny.Game;
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

public class DailyActivityTrailerContent : EffectAnimator
{
    public List<DailyActivityTrailerItem> listItems;

    public void RenewData()
    {
        List<DailyActivitySource> sources = SourceCache<DailyActivitySource>.GetSourceList();

        // 活动安排时间
        List<DateTime> listTimes = new List<DateTime>();
        DateTime now = TimeHelper.Now;
        // Sunday becomes 7, so Monday to Sunday run 1 to 7. On a Wednesday (3), Monday and Tuesday
        // are looked up with -1, Wednesday uses now, and Thursday to Sunday use 1.
        int curWeekIndex = (now.DayOfWeek == System.DayOfWeek.Sunday ? 7 : (int)now.DayOfWeek);
        for (int i = 1; i < 8; i++)
        {
            // i = 7 maps back to DayOfWeek.Sunday, whose enum value is 0.
            System.DayOfWeek dayOfWeek = (System.DayOfWeek)(i != 7 ? i : 0);
            if (curWeekIndex > i)
            {
                listTimes.Add(now.GetWeekDay(dayOfWeek, -1));
            }
            else if (curWeekIndex == i)
            {
                listTimes.Add(now);
            }
            else
            {
                listTimes.Add(now.GetWeekDay(dayOfWeek, 1));
            }
        }

        // renew
        for (int i = 0; i < listTimes.Count; i++)
        {
            var date = listTimes.Get(i);

            // 按照日期筛选一个列表
            DailyActivitySource curSource = sources.Where(d => d.PeriodList.AllowDate(date)).FirstOrDefault();
            if (curSource == null)
            {
                // The random fallback can pick a different source on every refresh.
                curSource = sources.Random();
            }
            int dayOfWeek = date.DayOfWeek.ToInt();
            // listItems is indexed Monday first; a missing item at an index is skipped.
            var item = listItems.Get(i);
            if (item != null)
                item.SetData(dayOfWeek, curSource);
        }
    }
}
