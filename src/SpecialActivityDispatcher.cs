/*
 * Applies special-activity messages to LocalCache.Gamer. Each handler deserializes byte-array
 * payloads from msg.Obj, and in some cases reads msg.Int or msg.Dat, writes the results into the
 * cache and then calls MessageHelper.NotifyAll. Collections are keyed by CollectionID: the query
 * and open handlers drop any cached entry with that ID before adding the new one, so a repeated
 * message replaces a collection instead of duplicating it. The close handler removes both the ID
 * and the cached collection. Loop-reward history is replaced as a whole by LoopRewardQuery and
 * SpecialActivityDataQuery, and LoopRewardGet patches it one ActivityID at a time.
 */
using UnityEngine;
using System.Collections.Generic;

using Destiny.Framework;
using Destiny.Game;

public static class SpecialActivityDispatcher
{
    public static void SpecialActivityListQuery(Message msg)
    {
        // The cached list is replaced outright rather than merged, so activities missing from this
        // payload drop out of LocalCache.
        List<SpecialActivity> saList = SerializationHelper.Deserialize<List<SpecialActivity>>(msg.Obj.Get<byte[]>(0));
        LocalCache.Gamer.SpecialActivityList = saList;
        MessageHelper.NotifyAll(msg);
    }


    public static void SpecialActivityQuery(Message msg)
    {
        SpecialActivity sa = SerializationHelper.Deserialize<SpecialActivity>(msg.Obj.Get<byte[]>(0));
    }

    public static void SpecialActivityBuyVIPItemListQuery(Message msg)
    {
        // The payload is a bare list of integers that replaces SpecialVIPSourceIDList as a whole.
        List<int> list = SerializationHelper.Deserialize<List<int>>(msg.Obj.Get<byte[]>(0));
        LocalCache.Gamer.SpecialVIPSourceIDList = list;
        MessageHelper.NotifyAll(msg);
    }

    public static void LoopRewardQuery(Message msg)
    {
        List<LoopRewardHistory> loopRewardHistoryList = SerializationHelper.Deserialize<List<LoopRewardHistory>>(msg.Obj.Get<byte[]>(0));
        // This overwrites the whole history list; LoopRewardGet later edits this same list in
        // place.
        LocalCache.Gamer.SpecialActivityData.LoopRewardHistoryList = loopRewardHistoryList;
        MessageHelper.NotifyAll(msg);
    }

    public static void LoopRewardGet(Message msg)
    {
        LoopRewardHistory loopRewardHistory = SerializationHelper.Deserialize<LoopRewardHistory>(msg.Obj.Get<byte[]>(0));
        // This is an upsert by ActivityID. RemoveAll deletes every entry with the incoming
        // ActivityID, and the Add then appends the new record, so the list ends with exactly one
        // record for that activity, at its end. For example, history [A1, B2] receiving a new
        // record for activity 1 becomes [B2, A1'].
        LocalCache.Gamer.SpecialActivityData.LoopRewardHistoryList.RemoveAll(delegate(LoopRewardHistory h)
        {
            return h.ActivityID == loopRewardHistory.ActivityID;
        }
        );
        LocalCache.Gamer.SpecialActivityData.LoopRewardHistoryList.Add(loopRewardHistory);
        MessageHelper.NotifyAll(msg);
    }

    public static void SpecialActivityCollectionQuery(Message msg)
    {
        // Three Obj slots arrive separately: slot 0 is the collection itself, and slots 1 and 2
        // hold its activities and progress, which are attached to it before it is cached.
        SpecialActivityCollection saColliction = SerializationHelper.Deserialize<SpecialActivityCollection>(msg.Obj.Get<byte[]>(0));
        List<SpecialActivity> saList = SerializationHelper.Deserialize<List<SpecialActivity>>(msg.Obj.Get<byte[]>(1));
        List<SpecialActivityProgress> progressList = SerializationHelper.Deserialize<List<SpecialActivityProgress>>(msg.Obj.Get<byte[]>(2));
        int collectionID = msg.Int.Get<int>(0);

        // Removing by CollectionID before the add keeps one cached collection per ID when the same
        // collection is queried again.
        LocalCache.Gamer.SpecialActivityCollectionList.RemoveAll(delegate(SpecialActivityCollection t)
        {
            return t.CollectionID == saColliction.CollectionID;
        }
        );
        saColliction.SpecialActivityList = saList;
        saColliction.ProgressList = progressList;
        LocalCache.Gamer.SpecialActivityCollectionList.Add(saColliction);
        // This is the one handler in this class that attaches an event argument: the CollectionID,
        // so listeners can tell which collection was refreshed.
        GameEvent eventArgs = new GameEvent();
        eventArgs.addArgs(saColliction.CollectionID);
        MessageHelper.NotifyAll(msg, eventArgs);
    }

    public static void SpecialActivityCollectionOpen(Message msg)
    {
        SpecialActivityCollection saColliction = SerializationHelper.Deserialize<SpecialActivityCollection>(msg.Obj.Get<byte[]>(0));
        // A null payload returns before the cache is touched, so listeners are not notified.
        if (saColliction == null)
        {
            return;
        }
        // The IndexOf check stops the same ID from being added twice when a collection is opened
        // repeatedly.
        if (LocalCache.Gamer.CurrentSpecialActivityCollectionIDList.IndexOf(saColliction.CollectionID) == -1)
        {
            LocalCache.Gamer.CurrentSpecialActivityCollectionIDList.Add(saColliction.CollectionID);
        }

        // Unlike the query handler, the stored collection keeps whatever activity and progress
        // lists came inside its own payload; nothing is attached to it separately.
        LocalCache.Gamer.SpecialActivityCollectionList.RemoveAll(delegate(SpecialActivityCollection t)
        {
            return t.CollectionID == saColliction.CollectionID;
        }
        );
        LocalCache.Gamer.SpecialActivityCollectionList.Add(saColliction);
        MessageHelper.NotifyAll(msg);
    }

    public static void SpecialActivityCollectionClose(Message msg)
    {
        int collectionID = msg.Int.Get<int>(0);
        // List.Remove takes out one occurrence. Because SpecialActivityCollectionOpen adds an ID
        // only when IndexOf finds none, one removal is enough for IDs added there.
        if (LocalCache.Gamer.CurrentSpecialActivityCollectionIDList.IndexOf(collectionID) != -1)
        {
            LocalCache.Gamer.CurrentSpecialActivityCollectionIDList.Remove(collectionID);
        }

        // The cached collection is dropped along with the ID, so a closed collection is no longer
        // held in LocalCache.
        LocalCache.Gamer.SpecialActivityCollectionList.RemoveAll(delegate(SpecialActivityCollection t)
        {
            return t.CollectionID == collectionID;
        }
        );

        MessageHelper.NotifyAll(msg);
    }

    public static void SpecialActivityDataQuery(Message msg)
    {
        // Slot 0 is required, and slots 1 to 3 are read only when msg.Obj holds enough entries.
        // For example, Count 2 updates progress and loop-reward history but leaves the RMB and
        // red-packet histories as they were.
        List<SpecialActivityProgress> list = SerializationHelper.Deserialize<List<SpecialActivityProgress>>(msg.Obj.Get<byte[]>(0));
        LocalCache.Gamer.SpecialActivityData.ProgressList = list;

        if (msg.Obj.Count > 1)
        {
            List<LoopRewardHistory> loopRewardHistoryList = SerializationHelper.Deserialize<List<LoopRewardHistory>>(msg.Obj.Get<byte[]>(1));
            LocalCache.Gamer.SpecialActivityData.LoopRewardHistoryList = loopRewardHistoryList;
        }

        if (msg.Obj.Count > 2)
        {
            List<RMBBuyRMBHistory> rmbBuyRmbHistoryList = SerializationHelper.Deserialize<List<RMBBuyRMBHistory>>(msg.Obj.Get<byte[]>(2));
            LocalCache.Gamer.SpecialActivityData.RMBBuyRMBHistoryList = rmbBuyRmbHistoryList;
        }

        if(msg.Obj.Count > 3)
        {
            List<RedPacketRewardHistory> redPacketHistoryList = SerializationHelper.Deserialize<List<RedPacketRewardHistory>>(msg.Obj.Get<byte[]>(3));
            LocalCache.Gamer.SpecialActivityData.RedPacketHistoryList = redPacketHistoryList;
        }
        // The date is read from msg.Dat slot 0 whatever the number of Obj slots.
        System.DateTime dailyChargeRMBStartDate = msg.Dat.Get<System.DateTime>(0);
        LocalCache.Gamer.SpecialActivityData.DailyChargeRMBStartDate = dailyChargeRMBStartDate;
        MessageHelper.NotifyAll(msg);
    }
}
