/*
 * Static helpers that join reputation definitions from SourceCache with the player's reputation
 * state in LocalCache.Gamer.ReputationData. They look up a reputation by ID, wrap sources and
 * rewards into UI records, check the claim history, and test whether a reputation has reached its
 * crown unlock level or still has unclaimed rewards. Lookups are linear scans and return null or
 * false when nothing matches.
 */
using System;
using System.Collections.Generic;
using Destiny.Framework;
using Destiny.Game;
using System.Linq;

public static class ReputationUIHelper
{

    public static Destiny.Game.Reputation GetReputation(int reputationID)
    {
        List<Destiny.Game.Reputation> list = LocalCache.Gamer.ReputationData.ReputationList;
        for (int i = 0, count = list.Count; i < count; i++)
        {
            if (list[i].ReputationID == reputationID)
            {
                return list[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Data stays null for any source the player has no reputation entry for, so consumers must
    /// handle that case.
    /// </summary>
    public static List<Destiny.Game.PrestigeData_UI> GetPrestigeUIDataList(this List<Destiny.Game.ReputationSource> listRep)
    {
        List<Destiny.Game.PrestigeData_UI> dataList = new List<Destiny.Game.PrestigeData_UI>();
        for (int i = 0; i < listRep.Count; i++)
        {
            Destiny.Game.PrestigeData_UI item = new Destiny.Game.PrestigeData_UI()
            {
                Source = listRep.Get(i),
                Data = GetReputation(listRep.Get(i).ReputationID),
            };
            dataList.Add(item);
        }
        return dataList;
    }

    public static List<Destiny.Game.ReputationReward_UI> ToRewardUIList(this List<ReputationReward> rewardList, int reputationID, int level)
    {
        List<ReputationReward_UI> dataList = new List<ReputationReward_UI>();
        for (int i = 0, count = rewardList.Count; i < count; i++)
        {
            ReputationReward_UI item = new ReputationReward_UI()
            {
                Reward = rewardList[i],
                ReputationID = reputationID,
                ReputationLevel = level,
            };
            dataList.Add(item);
        }

        // The second OrderBy re-sorts the whole list, and because LINQ ordering is stable the
        // result puts unclaimed rewards before claimed ones while keeping claimable rewards first
        // within each group. Example: A(CanGet false, IsGetted false), B(true, false) and C(true,
        // true) become B, C, A and then B, A, C.
        dataList = dataList
                .OrderByDescending(t => t.CanGet)
                .OrderBy(t => t.IsGetted)
                .ToList();
        return dataList;
    }

    public static bool IsRewardGetted(int reputationID, int level)
    {
        List<ReputationRewardHistory> list = LocalCache.Gamer.ReputationData.HistoryList;
        for (int i = 0, count = list.Count; i < count; i++)
        {
            var t = list[i];
            if (t.ReputationID == reputationID && t.LevelList.Contains(level))
            {
                return true;
            }
        }
        return false;
    }

    public static bool IsReputationActive(int reputationId)
    {
        var source = SourceCache<ReputationSource>.GetSource(reputationId);
        var reputation = GetReputation(reputationId);

        // False when either the definition or the player's entry is missing.
        if (source != null && reputation != null && reputation.Level >= source.CrownUnlockLevel)
        {
            return true;
        }
        return false;
    }

    public static bool HasReputationReward(int reputationID)
    {
        var source = SourceCache<ReputationSource>.GetSource(reputationID);
        var reputation = GetReputation(reputationID);
        if (source == null || reputation == null) return false;
        for (int i = 0, count = source.ReputationRewardList.Count; i < count; i++)
        {
            var reward = source.ReputationRewardList[i];
            // A reward counts when its level has been reached and the history holds no claim for
            // that level of this reputation.
            if (reward.Level <= reputation.Level && !IsRewardGetted(reputationID, reward.Level))
            {
                return true;
            }
        }

        return false;
    }
}
