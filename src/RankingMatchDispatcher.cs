/*
 * Keeps LocalCache.Gamer.RankingMatchData in step with ranking match replies from the server. Each
 * handler notifies listeners after updating the cache. RankingMatchQuery is the full snapshot and
 * overwrites most fields; the other handlers patch a few fields or only relay the message.
 * RankingMatchQuery and RankingMatchDailyReward share a rule: three bool flags are turned into the
 * win counts 1, 3 and 5 in RewardedWinTimes. RankingMatchReward also triggers a ladder refresh
 * through RankClientCache.
 */
using System.Collections.Generic;
using Destiny.Framework;
using Destiny.Game;
using UnityEngine;

public static class RankingMatchDispatcher
{
    /// <summary>
    /// The ints arrive in a fixed order at msg.Int[0] through msg.Int[12], and each one is copied
    /// to a same-meaning field below. Note that msg.Int[5] is stored as WeeklyRankingPoint.
    /// </summary>
    public static void RankingMatchQuery(Destiny.Framework.Message msg)
    {
        int rankingGroup = CollectionHelper.Get<int>(msg.Int, 0);
        int score = CollectionHelper.Get<int>(msg.Int, 1);
        int totalWin = CollectionHelper.Get<int>(msg.Int, 2);
        int totalLose = CollectionHelper.Get<int>(msg.Int, 3);
        int dailyWin = CollectionHelper.Get<int>(msg.Int, 4);
        int ranking = CollectionHelper.Get<int>(msg.Int, 5);
        int gamerRank = CollectionHelper.Get<int>(msg.Int, 6);
        int openTime = CollectionHelper.Get<int>(msg.Int, 7);
        int dailyScuffleID = CollectionHelper.Get<int>(msg.Int, 8);
        int fighting = CollectionHelper.Get<int>(msg.Int, 9);
        int fightingScuffle = CollectionHelper.Get<int>(msg.Int, 10);
        int dailyLose = CollectionHelper.Get<int>(msg.Int, 11);
        int winStreak = CollectionHelper.Get<int>(msg.Int, 12);
        // msg.Bool[3] tells whether weak modify data comes first in msg.Obj.
        bool hasWeakModify = CollectionHelper.Get<bool>(msg.Bool, 3);
        byte[] serializedWeakData = hasWeakModify ? CollectionHelper.Get<byte[]>(msg.Obj, 0) : null;
        // The hero list index depends on that flag. If the flag is true, weak data is at Obj[0]
        // and heroes are at Obj[1]. If it is false, heroes are at Obj[0].
        byte[] serializedHeroList = CollectionHelper.Get<byte[]>(msg.Obj, hasWeakModify ? 1 : 0);
        List<KeyValueInt> heroList = serializedHeroList != null ? SerializationHelper.Deserialize<List<KeyValueInt>>(serializedHeroList) : null; 

        // The list is cleared first so that flags now false are dropped. msg.Bool[0], [1] and [2]
        // add the win counts 1, 3 and 5. For example, flags true, false, true give [1, 5].
        LocalCache.Gamer.RankingMatchData.RewardedWinTimes.Clear();
        if (CollectionHelper.Get<bool>(msg.Bool, 0))
        {
            LocalCache.Gamer.RankingMatchData.RewardedWinTimes.Add(1);
        }
        if (CollectionHelper.Get<bool>(msg.Bool, 1))
        {
            LocalCache.Gamer.RankingMatchData.RewardedWinTimes.Add(3);
        }
        if (CollectionHelper.Get<bool>(msg.Bool, 2))
        {
            LocalCache.Gamer.RankingMatchData.RewardedWinTimes.Add(5);
        }

        // WeakData is only overwritten when it was sent. If it was absent, the previous value
        // stays.
        if (serializedWeakData != null)
        {
            LocalCache.Gamer.RankingMatchData.WeakData = SerializationHelper.Deserialize<RankingMatchModify>(serializedWeakData);
        }
        LocalCache.Gamer.RankingMatchData.Group = rankingGroup;
        LocalCache.Gamer.RankingMatchData.Score = score;
        LocalCache.Gamer.RankingMatchData.WeeklyRankingPoint = ranking;
        LocalCache.Gamer.RankingMatchData.GamerRank = gamerRank;
        // Turns the server's relative seconds into the local realtime clock. For example, openTime
        // 120 received at realtimeSinceStartup 500.5 gives 620.5.
        LocalCache.Gamer.RankingMatchData.ScuffleOpenTime = openTime + Time.realtimeSinceStartup;
        LocalCache.Gamer.RankingMatchData.DailyScuffleID = dailyScuffleID;
        LocalCache.Gamer.RankingMatchData.Fighting = fighting;
        LocalCache.Gamer.RankingMatchData.FightingScuffle = fightingScuffle;
        // This becomes null when no hero payload was present.
        LocalCache.Gamer.RankingMatchData.HeroList = heroList;
        LocalCache.Gamer.RankingMatchData.DailyLose = dailyLose;
        LocalCache.Gamer.RankingMatchData.WinStreak = winStreak;
        LocalCache.Gamer.RankingMatchData.TotalWin = totalWin;
        LocalCache.Gamer.RankingMatchData.TotalLose = totalLose;
        LocalCache.Gamer.RankingMatchData.DailyWin = dailyWin;

        // Only the first six values go into the event. The rest are available to listeners only
        // through the cache.
        GameEvent evt = new GameEvent();
        evt.addArgs(rankingGroup);
        evt.addArgs(score);
        evt.addArgs(totalWin);
        evt.addArgs(totalLose);
        evt.addArgs(dailyWin);
        evt.addArgs(ranking);
        MessageHelper.NotifyAll(msg, evt);
    }

    public static void RankingMatchWaiting(Destiny.Framework.Message msg)
    {
        MessageHelper.NotifyAll(msg);
    }

    /// <summary>
    /// Updates just the two fighting values from msg.Int[0] and msg.Int[1]. All other ranking match
    /// fields are left as they are.
    /// </summary>
    public static void RankingMatchFightingChange(Destiny.Framework.Message msg)
    {
        int fighting = CollectionHelper.Get<int>(msg.Int, 0);
        int fightingScuffle = CollectionHelper.Get<int>(msg.Int, 1);

        LocalCache.Gamer.RankingMatchData.Fighting = fighting;
        LocalCache.Gamer.RankingMatchData.FightingScuffle = fightingScuffle;

        MessageHelper.NotifyAll(msg);
    }

    public static void RankingMatchCancelled(Destiny.Framework.Message msg)
    {
        MessageHelper.NotifyAll(msg);
    }

    /// <summary>
    /// Patches group, score, weekly point and daily lose. scoreChange, weeklyScoreChange and itemID
    /// are not cached; they are only forwarded in the event.
    /// </summary>
    public static void RankingMatchReward(Destiny.Framework.Message msg)
    {
        int group = CollectionHelper.Get<int>(msg.Int, 0);
        int score = CollectionHelper.Get<int>(msg.Int, 1);
        int scoreChange = CollectionHelper.Get<int>(msg.Int, 2);
        int weeklyScoreChange = CollectionHelper.Get<int>(msg.Int, 3);
        int itemID = CollectionHelper.Get<int>(msg.Int, 4);
        int rankingPoint = CollectionHelper.Get<int>(msg.Int, 5);
        int dailyLose = CollectionHelper.Get<int>(msg.Int, 6);

        LocalCache.Gamer.RankingMatchData.Group = group;
        LocalCache.Gamer.RankingMatchData.Score = score;
        LocalCache.Gamer.RankingMatchData.WeeklyRankingPoint = rankingPoint;
        LocalCache.Gamer.RankingMatchData.DailyLose = dailyLose;

        // Called after the new group and score are written, so the ladder refresh sees them.
        RankClientCache.RenewRankingMatchLadder(LocalCache.Gamer);

        // dailyLose is cached but left out of the event.
        GameEvent evt = new GameEvent();
        evt.addArgs(group);
        evt.addArgs(score);
        evt.addArgs(scoreChange);
        evt.addArgs(weeklyScoreChange);
        evt.addArgs(itemID);
        evt.addArgs(rankingPoint);
        MessageHelper.NotifyAll(msg, evt);
    }

    /// <summary>
    /// Uses the same flag-to-win-count mapping as RankingMatchQuery: Bool[0] gives 1, Bool[1] gives
    /// 3, and Bool[2] gives 5.
    /// </summary>
    public static void RankingMatchDailyReward(Destiny.Framework.Message msg)
    {
        LocalCache.Gamer.RankingMatchData.RewardedWinTimes.Clear();
        if (CollectionHelper.Get<bool>(msg.Bool, 0))
        {
            LocalCache.Gamer.RankingMatchData.RewardedWinTimes.Add(1);
        }
        if (CollectionHelper.Get<bool>(msg.Bool, 1))
        {
            LocalCache.Gamer.RankingMatchData.RewardedWinTimes.Add(3);
        }
        if (CollectionHelper.Get<bool>(msg.Bool, 2))
        {
            LocalCache.Gamer.RankingMatchData.RewardedWinTimes.Add(5);
        }

        MessageHelper.NotifyAll(msg);
    }
}
