using System.Collections.Generic;
using Destiny.Framework;
using Destiny.Game;

/// <summary>
/// Handlers for mission replies: the gamer's mission history is replaced, and listeners are told.
/// </summary>
public static class MissionDispatcher
{
    public static void MissionHistoryChange(Message msg)
    {
        List<MissionHistory> historyList = SerializationHelper.Deserialize<List<MissionHistory>>(CollectionHelper.Get<byte[]>(msg.Obj, 0));
        if (historyList != null)
        {
            LocalCache.Gamer.MissionHistoryList = historyList;
        }
        MessageHelper.NotifyAll(msg);
    }

    public static void MissionReward(Message msg)
    {
        MessageHelper.NotifyAll(msg);
    }
}
