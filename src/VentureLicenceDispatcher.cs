/*
 * Copies a player profile summary from a query reply into LocalCache.Gamer and then notifies
 * listeners with the raw message. The reply carries one slogan string, thirteen ints read by fixed
 * position, one double and two serialized avatar ID lists. It is a one-way overwrite: nothing from
 * the old cache is read or merged, apart from the slogan rule below.
 */
using Destiny.Framework;
using Destiny.Game;
using System.Collections.Generic;


public static class VentureLicenceDispatcher
{
    public static void OnQuery(Message msg)
    {
        string slogon = CollectionHelper.Get<string>(msg.Str, 0);
        int arenaWinTimes = CollectionHelper.Get<int>(msg.Int, 0);
        int arenaLoseTimes = CollectionHelper.Get<int>(msg.Int, 1);
        int wekasteWinTimes = CollectionHelper.Get<int>(msg.Int, 2);
        // The Int slots are positional: 0–5 hold arena and online figures, 6 holds spent RMB, 7–9
        // hold resource totals, and 10–12 hold ranking-match figures. If the sender reorders them,
        // values land in the wrong fields without any error.
        int maxRank = CollectionHelper.Get<int>(msg.Int, 3);
        int maxKingRank = CollectionHelper.Get<int>(msg.Int, 4);
        int onlineTime = CollectionHelper.Get<int>(msg.Int, 5);
        int rmb = CollectionHelper.Get<int>(msg.Int, 6);
        int omnesFrag = CollectionHelper.Get<int>(msg.Int, 7);
        int pwsrc = CollectionHelper.Get<int>(msg.Int, 8);
        int fashionCoin = CollectionHelper.Get<int>(msg.Int, 9);
        int rankingWinStreak = CollectionHelper.Get<int>(msg.Int, 10);
        int rankingTotalWin = CollectionHelper.Get<int>(msg.Int, 11);
        int rankingTotalLose = CollectionHelper.Get<int>(msg.Int, 12);
        // Dbl[0] is the only double and goes to UsedMoney, while Int[6] goes to the separate
        // UsedRMB field.
        double dsp = CollectionHelper.Get<double>(msg.Dbl, 0);
        List<int> avatarList = SerializationHelper.Deserialize<List<int>>(CollectionHelper.Get<byte[]>(msg.Obj, 0));
        List<int> avatarAuraList = SerializationHelper.Deserialize<List<int>>(CollectionHelper.Get<byte[]>(msg.Obj, 1));

        // A null or empty slogan keeps the cached one. Every other field below is overwritten
        // unconditionally.
        if (slogon != null && slogon != string.Empty)
            LocalCache.Gamer.Slogan = slogon;
        LocalCache.Gamer.ArenaTotalWin = arenaWinTimes;
        LocalCache.Gamer.ArenaTotalLose = arenaLoseTimes;
        LocalCache.Gamer.ArenaBestWinStreak = wekasteWinTimes;
        LocalCache.Gamer.ArenaBestRank = maxRank;
        LocalCache.Gamer.ArenaBestKingsRank = maxKingRank;
        LocalCache.Gamer.TotalOnlineTime = onlineTime;

        LocalCache.Gamer.UsedRMB = rmb;
        LocalCache.Gamer.UsedMoney = dsp;
        LocalCache.Gamer.TotalOmnesFragment = omnesFrag;
        LocalCache.Gamer.TotalPowerSource = pwsrc;
        LocalCache.Gamer.TotalFashionCoin = fashionCoin;
        LocalCache.Gamer.AvatarList = avatarList;
        LocalCache.Gamer.AvatarAuraList = avatarAuraList;

        LocalCache.Gamer.RankingMatchData.WinStreak = rankingWinStreak;
        LocalCache.Gamer.RankingMatchData.TotalWin = rankingTotalWin;
        LocalCache.Gamer.RankingMatchData.TotalLose = rankingTotalLose;

        MessageHelper.NotifyAll(msg);
    }
}
