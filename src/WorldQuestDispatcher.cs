/*
 * Handles world quest messages. A query installs LocalCache.Gamer.WorldQuestData, and the reward
 * and change handlers edit its ProgressList. The copy-enter handler deserializes a battle,
 * decrypting it first when encryption is on. Each handler notifies listeners with a GameEvent
 * whose args are added in a fixed order.
 */
using Destiny.Framework;
using Destiny.Game;
using System.Collections.Generic;

public static class WorldQuestDispatcher
{
    public static void WorldQuestQuery(Message msg)
    {
        GamerWorldQuestData queryData = SerializationHelper.Deserialize<GamerWorldQuestData>(CollectionHelper.Get<byte[]>(msg.Obj, 0));
        LocalCache.Gamer.WorldQuestData = queryData;

        var gameEvent = new GameEvent();
        MessageHelper.NotifyAll(msg, gameEvent);
    }

    public static void WorldQuestCopyEnter(Message msg)
    {
        var data = CollectionHelper.Get<byte[]>(msg.Obj, 0);
        // The bytes are decrypted with LocalCache.EIXU_wno and LocalCache.MOE_howyCT only when
        // GlobalVar.EnableEncrypt is set. The battle is forwarded but not cached.
        var decryptaData = (!GlobalVar.EnableEncrypt) ? data : EncryptHelper.AESDecrypt(data, LocalCache.EIXU_wno, LocalCache.MOE_howyCT);
        var battle = SerializationHelper.Deserialize<BattleInfo>(decryptaData);
        var gameEvent = new GameEvent();
        gameEvent.addArgs(battle);
        MessageHelper.NotifyAll(msg, gameEvent);
    }

    public static void WorldQuestGetReward(Message msg)
    {
        int questID = CollectionHelper.Get<int>(msg.Int, 0);
        List<Item> normalItems = SerializationHelper.Deserialize<List<Item>>(CollectionHelper.Get<byte[]>(msg.Obj, 0));
        List<GameValue> gameValues = SerializationHelper.Deserialize<List<GameValue>>(CollectionHelper.Get<byte[]>(msg.Obj, 1));

        // The quest is looked up before RemoveAll so it can still be passed to listeners after it
        // leaves the cache. It is null when the ID is not present, and then nothing is removed.
        var quest = LocalCache.Gamer.WorldQuestData.ProgressList.Find(t => t.QuestID == questID);
        LocalCache.Gamer.WorldQuestData.ProgressList.RemoveAll(t => t.QuestID == questID);

        var gameEvent = new GameEvent();
        gameEvent.addArgs(questID);
        gameEvent.addArgs(normalItems);
        gameEvent.addArgs(gameValues);
        gameEvent.addArgs(quest);
        MessageHelper.NotifyAll(msg, gameEvent);
    }

    public static void WorldQuestChange(Message msg)
    {
        int index = CollectionHelper.Get<int>(msg.Int, 0);
        int dailyChangedTimes = CollectionHelper.Get<int>(msg.Int, 1);
        WorldQuest quest = SerializationHelper.Deserialize<WorldQuest>(CollectionHelper.Get<byte[]>(msg.Obj, 0));

        // The slot is replaced by position, so index must lie within ProgressList; otherwise the
        // indexer throws before the times and the event are updated.
        LocalCache.Gamer.WorldQuestData.ProgressList[index] = quest;
        LocalCache.Gamer.WorldQuestData.DailyChangedTimes = dailyChangedTimes;

        var gameEvent = new GameEvent();
        gameEvent.addArgs(index);
        gameEvent.addArgs(dailyChangedTimes);
        gameEvent.addArgs(quest);
        MessageHelper.NotifyAll(msg, gameEvent);
    }
}
