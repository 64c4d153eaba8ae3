/*
 * Handles zone entry and the NPC guard sequence. LocalCache.CurrentNPCGuardData is set when a
 * guard starts, updated on renew and cleared when it ends, and each guard step notifies listeners
 * with the received data as the event arg.
 */
using Destiny.Framework;
using Destiny.Game;


public static class ZoneDispatcher
{
    public static void ZoneEnter(Message msg)
    {
        int zoneID = CollectionHelper.Get<int>(msg.Int, 0);
        // Only the cached zone ID changes; listeners are not notified.
        LocalCache.Gamer.ZoneID = zoneID;
    }

    public static void ZoneNPCTalk(Message msg)
    {
    }

    public static void ZoneNPCStartGuard(Message msg)
    {
        NPCGuardData data = SerializationHelper.Deserialize<NPCGuardData>(CollectionHelper.Get<byte[]>(msg.Obj, 0));
        LocalCache.CurrentNPCGuardData = data;

        var e = new GameEvent();
        e.addArgs(data);
        MessageHelper.NotifyAll(msg, e);
    }

    public static void ZoneNPCGuardBattleStart(Message msg)
    {
        // This battle payload is deserialized directly, without the EnableEncrypt decryption step
        // used elsewhere.
        BattleInfo battle = SerializationHelper.Deserialize<BattleInfo>(CollectionHelper.Get<byte[]>(msg.Obj, 0));
        var gameEvent = new GameEvent();
        gameEvent.addArgs(battle);
        MessageHelper.NotifyAll(msg, gameEvent);
    }

    public static void ZoneNPCGuardRenew(Message msg)
    {
        NPCGuardData data = SerializationHelper.Deserialize<NPCGuardData>(CollectionHelper.Get<byte[]>(msg.Obj, 0));
        // With nothing cached, the received object becomes the cache, so the next two lines copy
        // its own Tag and NPCHP onto itself. Otherwise only those two fields are updated.
        if (LocalCache.CurrentNPCGuardData == null)
            LocalCache.CurrentNPCGuardData = data;

        LocalCache.CurrentNPCGuardData.Tag = data.Tag;
        LocalCache.CurrentNPCGuardData.NPCHP = data.NPCHP;

        var e = new GameEvent();
        e.addArgs(data);
        MessageHelper.NotifyAll(msg, e);
    }

    public static void ZoneNPCGuardEnd(Message msg)
    {
        NPCGuardData data = SerializationHelper.Deserialize<NPCGuardData>(CollectionHelper.Get<byte[]>(msg.Obj, 0));
        // The cache is cleared before notifying, so listeners see the final guard data only
        // through the event arg.
        LocalCache.CurrentNPCGuardData = null;

        var e = new GameEvent();
        e.addArgs(data);
        MessageHelper.NotifyAll(msg, e);
    }
}
