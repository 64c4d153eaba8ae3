/*
 * Keeps LocalCache.Gamer.TreasuremapData current from treasure-map messages. It holds two views of
 * the maps: MapDisplayList with list-level TreasuremapDisplay entries and MapList with detailed
 * Treasuremap objects. Both are matched by UniqueID, so a detail or event update also copies its
 * Status into the matching display entry. Event queries splice new event history into a cached map
 * at an index sent by the server. The list and buy-queue handlers call
 * TreasureHelper.InitEmptyDataList after storing their values and before notifying.
 */
using UnityEngine;
using System.Collections.Generic;

using Destiny.Framework;
using Destiny.Game;

/// <summary>
/// 藏宝图响应工具类
/// </summary>
public static class TreasureDispatcher
{
    /// <summary>
    /// 查询藏宝图列表
    /// </summary>
    public static void TreasuremapListQuery(Message msg)
    {
        List<TreasuremapDisplay> list = SerializationHelper.Deserialize<List<TreasuremapDisplay>>(msg.Obj.Get<byte[]>(0));
        // Int slot 0 is the buy-queue count and Int slot 1 the daily quick-finish count.
        int buyQueueNumber = msg.Int.Get<int>(0);
        int dailyQuickFinishTimes = msg.Int.Get<int>(1);
        LocalCache.Gamer.TreasuremapData.MapDisplayList = list;
        LocalCache.Gamer.TreasuremapData.BuyQueueNumber = buyQueueNumber;
        LocalCache.Gamer.TreasuremapData.DailyQuickFinishTimes = dailyQuickFinishTimes;
        // HasData marks that the full list has loaded; TreasuremapBuyQueue updates only the count.
        LocalCache.Gamer.TreasuremapData.HasData = true;
        TreasureHelper.InitEmptyDataList();
        MessageHelper.NotifyAll(msg);
    }

    /// <summary>
    /// 查询某张藏宝图的详细情况
    /// </summary>
    /// <param name="msg"></param>
    public static void TreasuremapQuery(Message msg)
    {
        Treasuremap map = SerializationHelper.Deserialize<Treasuremap>(msg.Obj.Get<byte[]>(0));
        if (map == null) return;
        // Detailed maps are upserted by UniqueID: old copies are removed and the fresh one is
        // appended.
        LocalCache.Gamer.TreasuremapData.MapList.RemoveAll(delegate(Treasuremap t) { return t.UniqueID == map.UniqueID; });
        LocalCache.Gamer.TreasuremapData.MapList.Add(map);
        //更新列表里的状态
        TreasuremapDisplay td = LocalCache.Gamer.TreasuremapData.MapDisplayList.Find(delegate(TreasuremapDisplay t) { return t.UniqueID == map.UniqueID; });
        // A display entry exists only if the list query included this map; otherwise just the
        // detail is cached.
        if (td != null)
        {
            td.Status = map.Status;
        }
        GameEvent eventArgs = new GameEvent();
        eventArgs.addArgs(map);
        MessageHelper.NotifyAll(msg, eventArgs);
    }

    /// <summary>
    /// 查询藏宝图当前时间段的随机事件(按顺序推进)
    /// </summary>
    /// <param name="msg"></param>
    public static void TreasuremapEventQuery(Message msg)
    {
        int insertIndex = msg.Int.Get<int>(0);
        int currentZone = msg.Int.Get<int>(1);
        TreasuremapGamerStatus status = (TreasuremapGamerStatus)msg.Int.Get<int>(2);
        string currentTag = msg.Str.Get<string>(0);
        System.DateTime nodeCompleteDate = msg.Dat.Get<System.DateTime>(0);
        System.Guid unqiueId = SerializationHelper.Deserialize<System.Guid>(msg.Obj.Get<byte[]>(0));
        List<TreasuremapEventHistory> eventList = SerializationHelper.Deserialize<List<TreasuremapEventHistory>>(msg.Obj.Get<byte[]>(1));
        List<TreasureMapNode> nodeList = SerializationHelper.Deserialize<List<TreasureMapNode>>(msg.Obj.Get<byte[]>(2));
        // The map is looked up by the string form of its Guid. When it is not cached, its fields
        // are skipped, but the display status still updates and listeners receive null as the map
        // argument.
        Treasuremap map = TreasureHelper.GetTreasuremap(LocalCache.Gamer.TreasuremapData, unqiueId.ToString());
        if (map != null)
        {
            map.CurrentZone = currentZone;
            map.CurrentTag = currentTag;
            map.NodeCompleteDate = nodeCompleteDate;
            map.Status = status;
            map.CurrentNodeList = nodeList;
            map.UniqueID = unqiueId;
            //insertIndex == 0就是不带上次的回响insert，这时list里都没有，直接插入
            if (map.EventList.Count <= insertIndex) insertIndex = map.EventList.Count;
            insertIndex = Mathf.Max(0, insertIndex);
            map.EventList.InsertRange(insertIndex, eventList);
        }
        //更新列表里的状态
        TreasuremapDisplay td = LocalCache.Gamer.TreasuremapData.MapDisplayList.Find(delegate(TreasuremapDisplay t) { return t.UniqueID == unqiueId; });
        if (td != null)
        {
            td.Status = status;
        }
        GameEvent eventArgs = new GameEvent();
        eventArgs.addArgs(map);
        MessageHelper.NotifyAll(msg, eventArgs);
    }

    /// <summary>
    /// 藏宝图购买队列数量
    /// </summary>
    /// <param name="msg"></param>
    public static void TreasuremapBuyQueue(Message msg)
    {
        int buyQueueNumber = msg.Int.Get<int>(0);
        LocalCache.Gamer.TreasuremapData.BuyQueueNumber = buyQueueNumber;
        // The helper runs again after the queue count changes, just as after a full list query.
        TreasureHelper.InitEmptyDataList();
        MessageHelper.NotifyAll(msg);
    }
}
