/*
 * Handlers for ladder query replies. Most of them read a leading int from msg.Int[0], deserialize
 * a ladder list from msg.Obj[0], replace the matching list in LocalCache.Gamer.LadderData, and
 * then raise a GameEvent carrying that int through MessageHelper.NotifyAll. The cache is always
 * written before NotifyAll, so listeners read the new list when they are notified. MiJingQuery
 * works differently: it stores its list per dungeon in LocalCache tables rather than on the gamer.
 * StoneNumberQuery also asks RankClientCache to refresh the stone number ladder after storing.
 */
using System;
using System.Collections.Generic;
using Destiny.Framework;
using Destiny.Game;

public class RankDispatcher
{
    /// <summary>
    /// Replaces the whole charge ladder list rather than merging into it. Only the int from
    /// msg.Int[0] goes into the event; listeners read the list itself from the cache.
    /// </summary>
    public static void ChargeLaderQuery(Message msg)
    {
        int num = CollectionHelper.Get<int>(msg.Int, 0);
        List<ILadder> list = SerializationHelper.Deserialize<List<ILadder>>(CollectionHelper.Get<byte[]>(msg.Obj, 0));
        // Assigned before the notify, so handlers of this message already see the new list.
        LocalCache.Gamer.LadderData.ChargeLadderList = list;
        GameEvent obj = new GameEvent();
        obj.addArgs(num);
        MessageHelper.NotifyAll(msg, obj);

    }
    /// <summary>
    /// Same shape as ChargeLaderQuery, but it targets ConsumeLadderList.
    /// </summary>
    public static void ConsumeLaderQuery(Message msg)
    {
        int num = CollectionHelper.Get<int>(msg.Int, 0);
        List<ILadder> list = SerializationHelper.Deserialize<List<ILadder>>(CollectionHelper.Get<byte[]>(msg.Obj, 0));
        LocalCache.Gamer.LadderData.ConsumeLadderList = list;
        GameEvent obj = new GameEvent();
        obj.addArgs(num);
        MessageHelper.NotifyAll(msg, obj);
    }
    /// <summary>
    /// Stores LevelLadder entries. The ILadder lists above use a different element type, so the
    /// deserialized type here must match the payload.
    /// </summary>
    public static void LevelLaderQuery(Message msg)
    {
        int num = CollectionHelper.Get<int>(msg.Int, 0);
        List<LevelLadder> list = SerializationHelper.Deserialize<List<LevelLadder>>(CollectionHelper.Get<byte[]>(msg.Obj, 0));
        LocalCache.Gamer.LadderData.LevelLadderList = list;
        GameEvent obj = new GameEvent();
        obj.addArgs(num);
        MessageHelper.NotifyAll(msg, obj);
    }
    /// <summary>
    /// The payload deserializes as FightingLadder and is stored as FightingLadderList, although the
    /// method is named for strength.
    /// </summary>
    public static void StrengthLaderQuery(Message msg)
    {
        int num = CollectionHelper.Get<int>(msg.Int, 0);
        List<FightingLadder> list = SerializationHelper.Deserialize<List<FightingLadder>>(CollectionHelper.Get<byte[]>(msg.Obj, 0));
        LocalCache.Gamer.LadderData.FightingLadderList = list;
        GameEvent obj = new GameEvent();
        obj.addArgs(num);
        MessageHelper.NotifyAll(msg, obj);
    }
    /// <summary>
    /// Replaces ListGuildLadders with the guild level ladder from msg.Obj[0] and forwards
    /// msg.Int[0] in the event.
    /// </summary>
    public static void GuildLaderQuery(Destiny.Framework.Message msg)
    {
        int num = CollectionHelper.Get<int>(msg.Int, 0);

        List<GuildLevelLadder> list = SerializationHelper.Deserialize<List<GuildLevelLadder>>(CollectionHelper.Get<byte[]>(msg.Obj, 0));
        LocalCache.Gamer.LadderData.ListGuildLadders = list;
        GameEvent obj = new GameEvent();
        obj.addArgs(num);
        MessageHelper.NotifyAll(msg, obj);
    }

    /// <summary>
    /// Replaces ListVoidLadders with the VoidTestLadder list from msg.Obj[0].
    /// </summary>
    public static void VoidLaderQuery(Destiny.Framework.Message msg)
    {
        int num = CollectionHelper.Get<int>(msg.Int, 0);
        
        List<VoidTestLadder> list = SerializationHelper.Deserialize<List<VoidTestLadder>>(CollectionHelper.Get<byte[]>(msg.Obj, 0));
        LocalCache.Gamer.LadderData.ListVoidLadders = list;
        GameEvent obj = new GameEvent();
        obj.addArgs(num);
        MessageHelper.NotifyAll(msg, obj);
    }
    /// <summary>
    /// This is the only ladder handler here that runs extra logic after storing the list.
    /// </summary>
    public static void StoneNumberQuery(Destiny.Framework.Message msg)
    {
        int num = CollectionHelper.Get<int>(msg.Int, 0);

        List<StoneNumberLadder> list = SerializationHelper.Deserialize<List<StoneNumberLadder>>(CollectionHelper.Get<byte[]>(msg.Obj, 0));
        LocalCache.Gamer.LadderData.ListStoneLadders = list;
        // Runs after ListStoneLadders is assigned, so RankClientCache works from the list just
        // received. It also runs before the notify, so listeners see its result.
        RankClientCache.RenewStoneNumberLadder(LocalCache.Gamer);
        GameEvent obj = new GameEvent();
        obj.addArgs(num);
        MessageHelper.NotifyAll(msg, obj);
    }

    /// <summary>
    /// Ladders are kept per dungeon. msg.Int[0] is the cost type and msg.Int[1] is the dungeon ID,
    /// and both are forwarded in that order.
    /// </summary>
    public static void MiJingQuery(Message msg)
    {
        int costType = CollectionHelper.Get<int>(msg.Int, 0);
        int dungeonID = CollectionHelper.Get<int>(msg.Int, 1);
        List<MiJingLadder> ladderList = SerializationHelper.Deserialize<List<MiJingLadder>>(CollectionHelper.Get<byte[]>(msg.Obj, 0));
        // Keyed by dungeonID, so replies for different dungeons do not overwrite each other.
        LocalCache.MiJingLadderTable.Renew(dungeonID, ladderList);
        // Stores the local time five minutes ahead under the same dungeon key. For example, a
        // reply at 10:00:00 records 10:05:00 for that dungeon.
        LocalCache.MiJingQueryLadderTimeTable.Renew(dungeonID, DateTime.Now.AddMinutes(5.0));

        GameEvent evt = new GameEvent();
        evt.addArgs(costType);
        evt.addArgs(dungeonID);
        MessageHelper.NotifyAll(msg, evt);
    }

    /// <summary>
    /// Reads msg.Int[0] as the group and msg.Int[1] as the cost type, replaces
    /// ListRankingMatchLadders, and forwards both ints in the same order.
    /// </summary>
    public static void RankingLadderQuery(Message msg)
    {
        int rankingGroup = CollectionHelper.Get<int>(msg.Int, 0);
        int costType = CollectionHelper.Get<int>(msg.Int, 1);
        List<RankingMatchLadder> ladderList = SerializationHelper.Deserialize<List<RankingMatchLadder>>(CollectionHelper.Get<byte[]>(msg.Obj, 0));
        LocalCache.Gamer.LadderData.ListRankingMatchLadders = ladderList;

        GameEvent evt = new GameEvent();
        evt.addArgs(rankingGroup);
        evt.addArgs(costType);
        MessageHelper.NotifyAll(msg, evt);
    }
}
