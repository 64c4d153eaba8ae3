/*
 * Handles red packet replies by deserializing RedPacketDisplay data from msg.Obj and updating
 * LocalCache.Gamer before notifying listeners. RedPacketListQuery replaces the whole list. The
 * query and reward handlers copy the received history, reward value and reward number into the
 * currently cached packet when one exists, and install the received display when none exists. The
 * reward handler also appends a reward history record to the special activity data.
 */
using System.Collections.Generic;
using Destiny.Game;

public static class RedPacketDispatcher
{
    /// <summary>
    /// Replaces RedPacketList wholesale with the list from msg.Obj[0].
    /// </summary>
    public static void RedPacketListQuery(Destiny.Framework.Message msg)
    {
        List<RedPacketDisplay> list = Destiny.Framework.SerializationHelper.Deserialize<List<RedPacketDisplay>>(Destiny.Framework.CollectionHelper.Get<byte[]>(msg.Obj, 0));
        LocalCache.Gamer.RedPacketList = list;
        Destiny.Game.MessageHelper.NotifyAll(msg);
    }

    public static void RedPacketQuery(Destiny.Framework.Message msg)
    {
        RedPacketDisplay display = Destiny.Framework.SerializationHelper.Deserialize<RedPacketDisplay>(Destiny.Framework.CollectionHelper.Get<byte[]>(msg.Obj, 0));

        RedPacketDisplay currentRedPacket = LocalCache.Gamer.CuRedPacketDisplay;
        
        // Copying the three fields into the existing object updates anyone else holding that same
        // instance.
        if (currentRedPacket != null)
        {
            currentRedPacket.HistoryList = display.HistoryList;
            currentRedPacket.RewardValue = display.RewardValue;
            currentRedPacket.RewardNumber = display.RewardNumber;
        }
        else
        {
            LocalCache.Gamer.CuRedPacketDisplay = display;
        }
        
        LocalCache.Gamer.CuRedPacketDisplay = display;

        GameEvent evt = new GameEvent();
        evt.addArgs(display);
        MessageHelper.NotifyAll(msg, evt);
    }

    public static void RedPacketReward(Destiny.Framework.Message msg)
    {
        // Expects two payloads: the updated packet display at Obj[0] and the reward history record
        // at Obj[1].
        RedPacketDisplay display = Destiny.Framework.SerializationHelper.Deserialize<RedPacketDisplay>(Destiny.Framework.CollectionHelper.Get<byte[]>(msg.Obj, 0));
        RedPacketRewardHistory history = Destiny.Framework.SerializationHelper.Deserialize<RedPacketRewardHistory>(Destiny.Framework.CollectionHelper.Get<byte[]>(msg.Obj, 1));

        RedPacketDisplay currentRedPacket = LocalCache.Gamer.CuRedPacketDisplay;
        if (currentRedPacket != null)
        {
            currentRedPacket.HistoryList = display.HistoryList;
            currentRedPacket.RewardValue = display.RewardValue;
            currentRedPacket.RewardNumber = display.RewardNumber;
        }
        else
        {
            LocalCache.Gamer.CuRedPacketDisplay = display;
        }

        // Appended with no duplicate check, so a repeated message adds the record twice.
        LocalCache.Gamer.SpecialActivityData.RedPacketHistoryList.Add(history);
        GameEvent evt = new GameEvent();
        // The event carries the received display, not the cached instance that was updated above.
        evt.addArgs(display);
        MessageHelper.NotifyAll(msg, evt);
    }

}
