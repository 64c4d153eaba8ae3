using System.Collections.Generic;
using Destiny.Framework;
using Destiny.Game;

/// <summary>
/// Handlers for academy replies; each keeps LocalCache.Gamer.AcademyData in step with the server's
/// training queues, then notifies.
/// </summary>
public static class AcademyDispatcher
{
    /// <summary>
    /// Obj 0: all the academy data, which replaces the cached one.
    /// </summary>
    public static void QueryAcademy(Message msg)
    {
        LocalCache.Gamer.AcademyData = CollectionHelper.Get<byte[]>(msg.Obj, 0).Deserialize<GamerAcademyData>() ?? new GamerAcademyData();
        MessageHelper.NotifyAll(msg);
    }

    /// <summary>
    /// Obj 0: the queue that started training a hero's fragments.
    /// </summary>
    public static void ProduceHeroFragment(Message msg)
    {
        RenewQueue(msg);
    }

    /// <summary>
    /// Int 0: the queue whose training was cancelled; it is idle again.
    /// </summary>
    public static void CancelProduce(Message msg)
    {
        int queueID = CollectionHelper.Get<int>(msg.Int, 0);
        AcademyHelper.Reset(queueID);
        GameEvent e = new GameEvent();
        e.addArgs(queueID);
        MessageHelper.NotifyAll(msg, e);
    }

    /// <summary>
    /// Obj 0: the queue whose training was sped up.
    /// </summary>
    public static void FastProduce(Message msg)
    {
        RenewQueue(msg);
    }

    /// <summary>
    /// Obj 0: the queue just unlocked, which joins the gamer's queues.
    /// </summary>
    public static void UnlockQueue(Message msg)
    {
        AcademyQueueData queue = CollectionHelper.Get<byte[]>(msg.Obj, 0).Deserialize<AcademyQueueData>();
        LocalCache.Gamer.AcademyData.QueueList.Add(queue);
        GameEvent e = new GameEvent();
        e.addArgs(queue);
        MessageHelper.NotifyAll(msg, e);
    }

    /// <summary>
    /// Int 0: the queue whose fragments were taken, idle again; Obj 0: the items gained.
    /// </summary>
    public static void GainReward(Message msg)
    {
        int queueID = CollectionHelper.Get<int>(msg.Int, 0);
        List<Item> itemList = CollectionHelper.Get<byte[]>(msg.Obj, 0).Deserialize<List<Item>>() ?? new List<Item>();
        AcademyHelper.Reset(queueID);
        GameEvent e = new GameEvent();
        e.addArgs(queueID);
        e.addArgs(itemList);
        MessageHelper.NotifyAll(msg, e);
    }

    /// <summary>
    /// Obj 0: the items the decomposed stones gave.
    /// </summary>
    public static void DecomposeStone(Message msg)
    {
        List<Item> itemList = CollectionHelper.Get<byte[]>(msg.Obj, 0).Deserialize<List<Item>>() ?? new List<Item>();
        GameEvent e = new GameEvent();
        e.addArgs(itemList);
        MessageHelper.NotifyAll(msg, e);
    }

    // Obj 0: a queue whose state changed; it replaces the cached queue with its id.
    private static void RenewQueue(Message msg)
    {
        AcademyQueueData queue = CollectionHelper.Get<byte[]>(msg.Obj, 0).Deserialize<AcademyQueueData>();
        LocalCache.Gamer.AcademyData.QueueList.RefreshAcademyList(queue);
        GameEvent e = new GameEvent();
        e.addArgs(queue);
        MessageHelper.NotifyAll(msg, e);
    }
}
