/*
 * In Arena mode, hides the arena rank while the server clock is between 21:55 and 22:05 inclusive,
 * and shows it otherwise. CalArenaRankShow must be called to refresh IsShowRank. For example, at
 * 22:00 in Arena the rank is hidden, while any other battle mode always shows it.
 */
using Destiny.Framework;
using System;

namespace Destiny.Game
{
    public static class ArenaResultManager
    {
        private const int StartHour = 21;
        private const int StartMinute = 55;
        private const int EndHout = 22;
        private const int EndMinute = 5;
        private const int AddDay = 0;
        public static bool IsShowRank = false;

        public static void CalArenaRankShow()
        {
            IsShowRank = true;
            if (LocalCache.BattleMode == BattleModeEnum.Arena)
            {
                DateTime serverTime = TimeHelper.GetServerTime();
                // The window is built on the server's current date, so it covers one stretch
                // within a single day and never spans midnight.
                DateTime start = new DateTime(serverTime.Year, serverTime.Month, serverTime.Day, StartHour, StartMinute, 0);
                DateTime end = new DateTime(serverTime.Year, serverTime.Month, serverTime.Day, EndHout, EndMinute, 0);
                if (serverTime >= start && serverTime <= end)
                {
                    IsShowRank = false;
                }
            }
        }
    }
}
