using Destiny.Framework;
using Destiny.Game;
using System.Collections.Generic;

/// <summary>
/// Handlers for the replies of a synced (PVP) battle: entering it, and the turn sync, the
/// operations and the loading progress the battle server relays.
/// </summary>
public static class PVPBattleDispatch
{
    public static void JoinPVPBattle(Message msg)
    {
        BattleInfo battleInfo = SerializationHelper.Deserialize<BattleInfo>(CollectionHelper.Get<byte[]>(msg.Obj, 0));
        GameEvent evt = new GameEvent();
        evt.addArgs(battleInfo);
        // Whether the local gamer is the opponent side.
        evt.addArgs(CollectionHelper.Get<bool>(msg.Bool, 0));

        MessageHelper.NotifyAll(msg, evt);
    }

    public static void BattleSync(Message msg)
    {
        GameEvent evt = new GameEvent();
        // The server's turn, then the lag rate.
        evt.addArgs(CollectionHelper.Get<int>(msg.Int, 0));
        evt.addArgs(CollectionHelper.Get<int>(msg.Int, 1));

        MessageHelper.NotifyAll(msg, evt);
    }

    public static void BattleOperate(Message msg)
    {
        GameEvent evt = new GameEvent();
        evt.addArgs(CollectionHelper.Get<int>(msg.Int, 0));
        evt.addArgs(CollectionHelper.Get<string>(msg.Str, 0));
        evt.addArgs(SerializationHelper.Deserialize<List<BattleRecord>>(CollectionHelper.Get<byte[]>(msg.Obj, 0)));

        MessageHelper.NotifyAll(msg, evt);
    }

    public static void BattleSyncLoadingProgress(Message msg)
    {
        GameEvent evt = new GameEvent();
        evt.addArgs(CollectionHelper.Get<string>(msg.Str, 0));
        evt.addArgs(CollectionHelper.Get<int>(msg.Int, 0));

        MessageHelper.NotifyAll(msg, evt);
    }

    public static void BattleSyncOverTime(Message msg)
    {
        MessageHelper.NotifyAll(msg, new GameEvent());
    }
}
