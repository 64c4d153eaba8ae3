/*
 * Forwards the results of battle record queries, saves and loads from the server to listeners as
 * event arguments, without caching them. LoadBattleRecord also drops replays that have an empty ID
 * or no battle groups, and it logs any failure while reading the payload instead of letting it
 * propagate.
 */
using Destiny;
using Destiny.Framework;
using Destiny.Game;
using System;
using System.Collections.Generic;

public static class BattleRecordDispatch
{
    public static void QueryBattleRecord(Message msg)
    {
        // Records are identified by DateTime values, which listeners receive as a single list
        // argument.
        List<DateTime> battleRecordIDList = SerializationHelper.Deserialize<List<DateTime>>(CollectionHelper.Get<byte[]>(msg.Obj, 0));
        GameEvent evt = new GameEvent();
        evt.addArgs(battleRecordIDList);

        MessageHelper.NotifyAll(msg, evt);
    }

    public static void SaveBattleRecord(Message msg)
    {
        bool remainBattleRecord = CollectionHelper.Get<bool>(msg.Bool, 0);
        GameEvent evt = new GameEvent();
        evt.addArgs(remainBattleRecord);

        MessageHelper.NotifyAll(msg, evt);
    }

    public static void LoadBattleRecord(Message msg)
    {
        GameEvent evt = new GameEvent();

        try
        {
            BattleReplay battleReplay = SerializationHelper.Deserialize<BattleReplay>(CollectionHelper.Get<byte[]>(msg.Obj, 0));
            evt.addArgs(battleReplay);
            evt.addArgs(CollectionHelper.Get<string>(msg.Str, 0));

            // An empty replay ID or a battle with no groups ends the handler without notifying
            // listeners.
            if (battleReplay.BattleReplayID == Guid.Empty
                || battleReplay.BattleInfo.GroupList.Count == 0)
            {
                return;
            }
            
            MessageHelper.NotifyAll(msg, evt);
        }
        catch (Exception e)
        {
            Logger.Log(e);
        }
    }
}
