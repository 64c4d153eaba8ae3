/*
 * Gives arena limits and costs. The challenge cap comes from GlobalVar and the other limits are
 * fixed numbers. One method counts daily-win rewards the gamer has reached but not yet taken.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Destiny.Framework;

namespace Destiny.Game
{
    public static class ArenaHelper
    {        
        public static int GetArenaMaxChallengeTimes()
        {
            return GlobalVar.MaxArenaChallengeTimes;
        }

        public static int GetArenaMaxBuyTimes()
        {
            return 10;
        }

        public static int GetArenaResetCost()
        {
            return 50;
        }

        public static int GetArenaCleanCDCost()
        {
            return 10;
        }

        public static int GetArenaDailyWinRewardNum() 
        {
            int num = 0;
            // This keeps daily-win reward sources with a non-negative ID, sorted by CompareValue,
            // so the loop checks the three lowest thresholds.
            List<RewardSource> tempList = SourceCache<RewardSource>.GetSourceList()
            	.Where(s => s.SourceID > -1 && s.Type == RewardType.ArenaDailyWin)
            	.OrderBy(s => s.CompareValue).ToList();
            
            for (int i = 0; i < 3; i++ ) {
                if (tempList.Count <= i) {
                    break;
                }
                
                RewardSource reward = tempList.Get(i);
                if (reward == null) {
                    continue;
                }

                // A history entry with DailyNumber above 0 marks that reward as already taken.
                bool hasReward = LocalCache.Gamer.RewardHistoryList.Has(rh => rh.RewardID == reward.RewardID && rh.DailyNumber > 0);
                // The threshold counts wins and losses together; for example, 2 wins and 1 loss
                // meet a CompareValue of 3.
                bool canReward = LocalCache.Gamer.ArenaData.DailyWinTimes + LocalCache.Gamer.ArenaData.DailyLoseTimes >= reward.CompareValue;

                if (!hasReward) {
                    if (canReward) {
                        num++;
                    }
                }
            }

            return num;
        }
    }
}
