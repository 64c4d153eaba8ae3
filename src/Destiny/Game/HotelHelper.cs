/*
 * Helpers for the hotel's adventure quests: finding one of the gamer's quests by ID, checking
 * whether a chosen set of heroes meets a quest requirement, and timing a quest from its start. The
 * level, role and mob checks look up the hero IDs in LocalCache.Gamer through
 * HeroHelper.GetHeroList and pass as soon as one hero matches. The count check looks only at the
 * ID list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Destiny.Framework;

namespace Destiny.Game
{
    public static class HotelHelper
    {
        /// <summary>
        /// 取得指定的冒險
        /// </summary>
        /// <param name="gamer"></param>
        /// <param name="questID"></param>
        /// <returns></returns>
        public static AdventureQuest GetAdventureQuest(this LocalGamer gamer, int questID)
        {
            // Searches only this gamer's AdventureData.QuestList, matching each quest's
            // AdventureQuestID.
            return gamer.AdventureData.QuestList.Find(q => q.AdventureQuestID == questID);
        }
        /// <summary>
        /// 驗證等級
        /// </summary>
        /// <param name="requireLevel"></param>
        /// <param name="heroIDList"></param>
        /// <returns></returns>
        public static bool ValidateHeroLevel(int requireLevel, List<int> heroIDList)
        {
            if (heroIDList == null || heroIDList.Count <= 0)
                return false;

            var list = HeroHelper.GetHeroList(LocalCache.Gamer, heroIDList, false, false);

            // One qualifying hero is enough: with requireLevel 5 and heroes at levels 3 and 6, the
            // check passes.
            return list.Has(h => h.Level >= requireLevel);
        }

        /// <summary>
        /// 驗證人數
        /// </summary>
        /// <param name="requireNumber"></param>
        /// <param name="heroIDList"></param>
        /// <returns></returns>
        public static bool ValidateHeroNumber(int requireNumber, List<int> heroIDList)
        {
            // Only the number of IDs is compared, without resolving them to heroes. requireNumber
            // 3 fails for 2 IDs and passes for 3 or more. With requireNumber 0 an empty list
            // passes, but null still fails.
            if (heroIDList == null || heroIDList.Count < requireNumber)
                return false;

            return true;
        }

        /// <summary>
        /// 驗證角色
        /// </summary>
        /// <param name="requireBasicRole"></param>
        /// <param name="heroIDList"></param>
        /// <returns></returns>
        public static bool ValidateHeroBasicRole(int requireBasicRole, List<int> heroIDList)
        {
            if (heroIDList == null || heroIDList.Count <= 0)
                return false;

            var list = HeroHelper.GetHeroList(LocalCache.Gamer, heroIDList, false, false);

            return list.Has(h => h.Data.BasicRoleID == requireBasicRole);
        }

        /// <summary>
        /// 驗證特定小雞
        /// </summary>
        /// <param name="requireMobID"></param>
        /// <param name="heroIDList"></param>
        /// <returns></returns>
        public static bool ValidateHeroMobID(int requireMobID, List<int> heroIDList)
        {
            if (heroIDList == null || heroIDList.Count <= 0)
                return false;

            var list = HeroHelper.GetHeroList(LocalCache.Gamer, heroIDList, false, false);

            // Matches each hero's Mob.MobID, not the hero ID from the list.
            return list.Has(h => h.Mob.MobID == requireMobID);
        }


        public static bool HasComplete(this AdventureQuest quest)
        {
            // The finish moment is StartTime plus Data.CompleteTime minutes, so a quest started at
            // 10:00 with CompleteTime 30 ends at 10:30.
            var completeTime = quest.StartTime.AddMinutes(quest.Data.CompleteTime);
            double remainTime = TimeHelper.GetRemainTime(completeTime);
            // Only a strictly negative remainder counts as complete, so at exactly zero the quest
            // is still running.
            return (remainTime < 0);
        }

        public static int GetRemainSeconds(this AdventureQuest quest)
        {
            var completeTime = quest.StartTime.AddMinutes(quest.Data.CompleteTime);
            double remainTime = TimeHelper.GetRemainTime(completeTime);
            // The cast truncates toward zero, and the result turns negative once the finish moment
            // has passed.
            return (int)remainTime;
        }


    }
}
