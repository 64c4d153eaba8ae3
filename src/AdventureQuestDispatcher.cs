/*
 * Applies server responses about adventure quests to the client cache and then broadcasts each
 * message to listeners. Query replaces the whole quest list, the unlocked positions and the two
 * refresh settings. StartQuest inserts or replaces one quest by ID. CompleteQuest removes a quest
 * and forwards its reward lists, and UnlockPosition replaces the unlocked position list. All four
 * handlers write the cache before calling NotifyAll, so listeners that read
 * LocalCache.Gamer.AdventureData see the new state.
 */
using Destiny.Framework;
using Destiny.Game;
using System;
using System.Collections.Generic;

public class AdventureQuestDispatcher
{
    public static void Query(Message msg)
    {
        // Payload layout: Obj slot 0 holds the serialized quest list and slot 1 the unlocked
        // positions, Int slots 0 and 1 hold the initial position number and the refresh minutes,
        // and Dat slot 0 holds the last refresh time.
        List<AdventureQuest> questList = SerializationHelper.Deserialize<List<AdventureQuest>>(CollectionHelper.Get<byte[]>(msg.Obj, 0));
        List<int> unlockPositionList = SerializationHelper.Deserialize<List<int>>(CollectionHelper.Get<byte[]>(msg.Obj, 1));
        int iAdventurePositionInitialNumber = CollectionHelper.Get<int>(msg.Int, 0);
        int adventureQuestMinRefreshMinutes = CollectionHelper.Get<int>(msg.Int, 1);
        DateTime lastRefreshTime = CollectionHelper.Get<DateTime>(msg.Dat, 0);
        // The two integers go into global settings, not into the per-gamer cache.
        GlobalVar.AdventurePositionInitialNumber = iAdventurePositionInitialNumber;
        GlobalVar.AdventureQuestMinRefreshMinutes = adventureQuestMinRefreshMinutes;
        LocalCache.Gamer.AdventureData.UnlockPositionList = unlockPositionList;
        LocalCache.Gamer.AdventureData.QuestList = questList;
        LocalCache.Gamer.AdventureData.LastRefreshTime = lastRefreshTime;
        MessageHelper.NotifyAll(msg);
    }

    public static void StartQuest(Message msg)
    {
        var quest = SerializationHelper.Deserialize<AdventureQuest>(CollectionHelper.Get<byte[]>(msg.Obj, 0));      
        // Upsert keyed on AdventureQuestID. FindIndex returns -1 when no cached quest matches, so
        // an unknown ID appends the quest and a known ID replaces the entry at its index.
        var index = LocalCache.Gamer.AdventureData.QuestList.FindIndex(a => a.AdventureQuestID == quest.AdventureQuestID);     
        if (index == -1)
        {       
            LocalCache.Gamer.AdventureData.QuestList.Add(quest);
        }
        else
        {      
            LocalCache.Gamer.AdventureData.QuestList[index] = quest;
        }     
        GameEvent evt = new GameEvent();
        // Listeners receive the quest ID as the only event argument.
        evt.addArgs(quest.AdventureQuestID);
        MessageHelper.NotifyAll(msg, evt);
    }

    public static void CompleteQuest(Message msg)
    {
        var id = CollectionHelper.Get<int>(msg.Int, 0);
        var itemList = SerializationHelper.Deserialize<List<Item>>(CollectionHelper.Get<byte[]>(msg.Obj, 0));
        var artoidList = SerializationHelper.Deserialize<List<Item>>(CollectionHelper.Get<byte[]>(msg.Obj, 1));
        var mutatorList = SerializationHelper.Deserialize<List<GameValue>>(CollectionHelper.Get<byte[]>(msg.Obj, 2));
        // RemoveAll drops every cached entry with this ID, and it leaves the list unchanged when
        // none matches.
        LocalCache.Gamer.AdventureData.QuestList.RemoveAll(a => a.AdventureQuestID == id);
        // Event arguments come in this order: quest ID, item list, the list from Obj slot 1, then
        // the value list from Obj slot 2. Listeners read them by position.
        GameEvent evt = new GameEvent();
        evt.addArgs(id);
        evt.addArgs(itemList);
        evt.addArgs(artoidList);
        evt.addArgs(mutatorList);
        MessageHelper.NotifyAll(msg, evt);
    }

    public static void UnlockPosition(Message msg)
    {
        var unlockPositionList = SerializationHelper.Deserialize<List<int>>(CollectionHelper.Get<byte[]>(msg.Obj, 0));
        var id = CollectionHelper.Get<int>(msg.Int, 0);
        // The list is replaced as a whole, not merged. The ID from Int slot 0 is only forwarded in
        // the event.
        LocalCache.Gamer.AdventureData.UnlockPositionList = unlockPositionList;
        GameEvent evt = new GameEvent();
        evt.addArgs(id);
        MessageHelper.NotifyAll(msg, evt);
    }
}
