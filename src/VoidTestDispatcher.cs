/*
 * Handles the messages for a floor-based test mode. VoidTestQuery installs a new
 * LocalCache.Gamer.VoidTestData object, and the later handlers update fields on it. Most of them
 * return early, without notifying, when that object is null. Each handler ends by sending
 * NotifyAll a GameEvent whose args are added in a fixed order, and listeners read those args by
 * position. Several handlers only forward their payload and change no cache.
 */
using Destiny;
using Destiny.Framework;
using Destiny.Game;
using System.Collections.Generic;


public static class VoidTestDispatcher
{
    public static void VoidTestQuery(Message msg)
    {
        GamerVoidTestData voidTestData = SerializationHelper.Deserialize<GamerVoidTestData>(CollectionHelper.Get<byte[]>(msg.Obj, 0));
        int bestRank = CollectionHelper.Get<int>(msg.Int, 0);
        int curRank = CollectionHelper.Get<int>(msg.Int, 1);
        int maxFloor = CollectionHelper.Get<int>(msg.Int, 2);

        // The three ints are applied after the object is stored. They therefore override whatever
        // BestRank, CurRank and MaxFloor the serialized data carried.
        LocalCache.Gamer.VoidTestData = voidTestData;
        LocalCache.Gamer.VoidTestData.BestRank = bestRank;
        LocalCache.Gamer.VoidTestData.CurRank = curRank;
        LocalCache.Gamer.VoidTestData.MaxFloor = maxFloor;

        var gameEvent = new GameEvent();
        MessageHelper.NotifyAll(msg, gameEvent);
    }

    public static void VoidTestRankQuery(Message msg)
    {
        // There is no payload and no cache change: listeners receive the raw message with an empty
        // event.
        GameEvent e = new GameEvent();
        MessageHelper.NotifyAll(msg, e);
    }

    public static void VoidTestGoToNext(Message msg)
    {
        int floor = CollectionHelper.Get<int>(msg.Int, 0);
        int bestFloor = CollectionHelper.Get<int>(msg.Int, 1);
        int curRank = CollectionHelper.Get<int>(msg.Int, 2);
        int completeFloor = CollectionHelper.Get<int>(msg.Int, 3);
        VoidTest test = SerializationHelper.Deserialize<VoidTest>(CollectionHelper.Get<byte[]>(msg.Obj, 0));

        // The payload is read before this check, so when no VoidTestData is cached the message is
        // consumed with no cache change and no notification.
        if (LocalCache.Gamer.VoidTestData == null)
            return;

        LocalCache.Gamer.VoidTestData.Floor = floor;
        LocalCache.Gamer.VoidTestData.BestFloor = bestFloor;
        LocalCache.Gamer.VoidTestData.CurrentTest = test;
        LocalCache.Gamer.VoidTestData.CompleteFloor = completeFloor;
        LocalCache.Gamer.VoidTestData.CurRank = curRank;
        // The ladder is renewed after CurRank and the floor fields are written, so it is rebuilt
        // from the new values.
        RankClientCache.RenewVoidTestLadder(LocalCache.Gamer);

        var gameEvent = new GameEvent();
        MessageHelper.NotifyAll(msg, gameEvent);
    }

    public static void VoidTestCoinChange(Message msg)
    {
        int change = CollectionHelper.Get<int>(msg.Int, 0);
        int val = CollectionHelper.Get<int>(msg.Int, 1);
        int max = CollectionHelper.Get<int>(msg.Int, 2);

        if (LocalCache.Gamer.VoidTestData == null)
            return;

        LocalCache.Gamer.VoidTestData.Coin = val;
        LocalCache.Gamer.VoidTestData.MaxCoin = max;

        var gameEvent = new GameEvent();
        // The args are (change, val): the delta and the new total. MaxCoin is cached but not
        // passed on.
        gameEvent.addArgs(change);
        gameEvent.addArgs(val);
        MessageHelper.NotifyAll(msg, gameEvent);
    }

    public static void VoidTestChestOpen(Message msg)
    {
        var chest = SerializationHelper.Deserialize<VoidTestChest>(CollectionHelper.Get<byte[]>(msg.Obj, 0));
        var items = SerializationHelper.Deserialize<List<Item>>(CollectionHelper.Get<byte[]>(msg.Obj, 1));
        int id = CollectionHelper.Get<int>(msg.Int, 0);
        if (LocalCache.Gamer.VoidTestData == null)
            return;

        // Only the chest on CurrentTest is replaced. The items list reaches listeners through the
        // event but is not cached.
        LocalCache.Gamer.VoidTestData.CurrentTest.Chest = chest;

        var gameEvent = new GameEvent();
        gameEvent.addArgs(chest);
        gameEvent.addArgs(items);
        MessageHelper.NotifyAll(msg, gameEvent);
    }

    public static void VoidTestBuffBuy(Message msg)
    {
        int buyID = CollectionHelper.Get<int>(msg.Int, 0);
        VoidTestBuff buff = SerializationHelper.Deserialize<VoidTestBuff>(CollectionHelper.Get<byte[]>(msg.Obj, 0));

        // buyID selects an entry of CurrentTest.BuffSaleList through CollectionHelper.Get. If that
        // returns null, no sale is marked, but Buff is still replaced. This handler has no null
        // check, so VoidTestData and CurrentTest must already be set.
        var info = CollectionHelper.Get<VoidTestBuffSale>(LocalCache.Gamer.VoidTestData.CurrentTest.BuffSaleList, buyID);
        if (info != null)
            info.HasBought = true;

        LocalCache.Gamer.VoidTestData.Buff = buff;

        var gameEvent = new GameEvent();
        gameEvent.addArgs(buyID);
        MessageHelper.NotifyAll(msg, gameEvent);
    }

    public static void VoidTestChallenge(Message msg)
    {
        var data = CollectionHelper.Get<byte[]>(msg.Obj, 0);
        // When GlobalVar.EnableEncrypt is set, the bytes are AES-decrypted with
        // LocalCache.EIXU_wno and LocalCache.MOE_howyCT before deserializing; otherwise they are
        // used as received. The battle is forwarded but not cached.
        var decryptaData = (!GlobalVar.EnableEncrypt) ? data : EncryptHelper.AESDecrypt(data, LocalCache.EIXU_wno, LocalCache.MOE_howyCT);
        var battle = SerializationHelper.Deserialize<BattleInfo>(decryptaData);
        var gameEvent = new GameEvent();
        gameEvent.addArgs(battle);
        MessageHelper.NotifyAll(msg, gameEvent);
    }

    public static void VoidTestHeroHpChange(Message msg)
    {
        var list = SerializationHelper.Deserialize<List<HPHero>>(CollectionHelper.Get<byte[]>(msg.Obj, 0));
        if (LocalCache.Gamer.VoidTestData == null)
            return;
        // The hero HP list replaces the cached one wholesale, and the same list object goes to
        // listeners.
        LocalCache.Gamer.VoidTestData.HeroList = list;

        var gameEvent = new GameEvent();
        gameEvent.addArgs(list);
        MessageHelper.NotifyAll(msg, gameEvent);
    }

    public static void VoidTestCurrentRenew(Message msg)
    {
        var test = SerializationHelper.Deserialize<VoidTest>(CollectionHelper.Get<byte[]>(msg.Obj, 0));
        int completeFloor = CollectionHelper.Get<int>(msg.Int, 0);
        if (LocalCache.Gamer.VoidTestData == null)
            return;
        LocalCache.Gamer.VoidTestData.CurrentTest = test;
        // CompleteFloor comes from Int[0] here, while VoidTestGoToNext reads it from Int[3].
        LocalCache.Gamer.VoidTestData.CompleteFloor = completeFloor;

        var gameEvent = new GameEvent();
        gameEvent.addArgs(test);
        MessageHelper.NotifyAll(msg, gameEvent);
    }


    public static void VoidTestEnemyWeak(Message msg)
    {
        // Nothing is cached. Listeners get the values in this order: change, canadd, added
        // abilities, reduced abilities.
        var change = CollectionHelper.Get<int>(msg.Int, 0);
        var canadd = CollectionHelper.Get<int>(msg.Int, 1);
        var addAbility = SerializationHelper.Deserialize<List<Ability>>(CollectionHelper.Get<byte[]>(msg.Obj, 0));
        var reduceAbility = SerializationHelper.Deserialize<List<Ability>>(CollectionHelper.Get<byte[]>(msg.Obj, 1));

        var gameEvent = new GameEvent();
        gameEvent.addArgs(change);
        gameEvent.addArgs(canadd);
        gameEvent.addArgs(addAbility);
        gameEvent.addArgs(reduceAbility);
        MessageHelper.NotifyAll(msg, gameEvent);
    }

    public static void VoidTestFreeJumpFloor(Message msg)
    {
        var floor = CollectionHelper.Get<int>(msg.Int, 0);
        // Here the event is sent even when VoidTestData is null; only the cache write is skipped.
        if (LocalCache.Gamer.VoidTestData != null)
            LocalCache.Gamer.VoidTestData.FreeJumpLevel = floor;

        var gameEvent = new GameEvent();
        gameEvent.addArgs(floor);
        MessageHelper.NotifyAll(msg, gameEvent);
    }

    public static void VoidTestJump(Message msg)
    {
        var floor = CollectionHelper.Get<int>(msg.Int, 0);
        var index = CollectionHelper.Get<int>(msg.Int, 1);
        var free = CollectionHelper.Get<int>(msg.Int, 2);
        var items = SerializationHelper.Deserialize<List<Item>>(CollectionHelper.Get<byte[]>(msg.Obj, 0));

        // No cache is updated for a jump. Listeners get floor, index, free and items, in that
        // order.
        var gameEvent = new GameEvent();
        gameEvent.addArgs(floor);
        gameEvent.addArgs(index);
        gameEvent.addArgs(free);
        gameEvent.addArgs(items);
        MessageHelper.NotifyAll(msg, gameEvent);
    }
}
