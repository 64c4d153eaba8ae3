/*
 * Fills one row of the wanted-enemy history with the refresh time and one icon per enemy from that
 * refresh, highest rarity first. Icons beyond the number of enemies are hidden.
 */
using UnityEngine;
using System.Linq;
using Destiny.Game;
using Destiny.Framework;
using System;

public class WantedEnemyListItem : LoopItem
{
    public UILabel txtTime;

    public UITable tableOuter;
    public Transform transContainer;

    public System.Collections.Generic.List<WantedEnemyIcon> listEnemyIcon;

    public override void SetData(object obj)
    {
        WantedHistoryNPC_UI data = (WantedHistoryNPC_UI)obj;
        // A null object stays null after the cast, and the row is then left unchanged.
        if (data == null)
            return;

        //add enemyInfo
        int refreshTime = GlobalVar.WantedRefreshTime / 60;
        // WantedRefreshTime divided by 60 gives the period in minutes, truncated; the row time is
        // the epoch plus (RefreshTick - 1) periods, so a period of 3600 and tick 5 give 4 × 60 =
        // 240 minutes.
        DateTime cTime = DateTimeHelper.epoch.AddMinutes((data.RefreshTick - 1) * refreshTime);
        txtTime.text = DateTimeHelper.ToDisplay(cTime,"yyyy-MM-dd HH:mm");
        var sortList = data.RefreshWantedList.OrderByDescending(t => t.Data.Rarity).ToList();
        for (int i = 0, max = listEnemyIcon.Count; i < max; i++)
        {
            var itm = listEnemyIcon.Get(i);
            if(sortList.Count > i)
            {
                UnityHelper.SetGOActive(itm, true);
                itm.SetData(sortList.Get(i).Data);
            }
            else
            {
                UnityHelper.SetGOActive(itm, false);
            }
        }
    }
}
