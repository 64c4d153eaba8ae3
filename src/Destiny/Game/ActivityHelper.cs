/*
 * Updates the gamer's new-gamer quests against the start date of the five-day activity. Once the
 * expiry day is reached, the quests are removed. Before that, each one is paused or unpaused by
 * the day.
 */
using System;
using Destiny.Framework;

namespace Destiny.Game
{
    public static class ActivityHelper
    {
        public static void RenewFiveDaysQuestData(this LocalGamer gamer)
        {
            DateTime xiaoshi = DateTimeHelper.GetTodayZero(gamer.SpecialActivityData.FiveDaysActivityStartDate).AddDays(GlobalVar.NewGamerQuestExpireDay);
            
            // xiaoshi is midnight of the start day plus NewGamerQuestExpireDay days.
            if (DateTime.Today >= xiaoshi) 
            {
                gamer.QuestData.ProgressList.RemoveAll(q => q.Data != null && q.Data.Type == QuestType.NewGamerQuest);
            }
            else 
            {
                DateTime startDay = DateTimeHelper.GetTodayZero (gamer.SpecialActivityData.FiveDaysActivityStartDate);
                DateTime watchDay = startDay.AddDays (GlobalVar.NewGamerQuestWatchDay);
                foreach (QuestProgress q in gamer.QuestData.ProgressList) {
                    if (q.Data == null || q.Data.Type != QuestType.NewGamerQuest) {
                        continue;
                    }
                    if (DateTime.Today >= watchDay) {
                        q.IsPause = true;
                    } else {
                        // A quest with Order n opens on the start day plus n-1 days. Order 1 is
                        // open on the start day, and Order 3 stays paused until two days later.
                        // From the watch day on, every such quest is paused.
                        DateTime dt = startDay.AddDays (q.Data.Order - 1);
                        q.IsPause = dt > DateTime.Today;
                    }
                }
            }
        }
    }
}
