/*
 * Handles the server messages for a rarity-grouped list of wanted NPCs and its battles.
 * WantedQuery installs LocalCache.Gamer.WantedData, and the add, remove and history handlers then
 * edit its GroupList and HistoryList in place. Battle payloads may be AES-decrypted before
 * deserializing. Each handler notifies listeners through MessageHelper.NotifyAll, either with the
 * raw message or with a GameEvent whose args come in a fixed order.
 */
using Destiny;
using Destiny.Framework;
using Destiny.Game;
using System;
using System.Collections.Generic;
using UnityEngine;

public static class WantedDispatcher
{
    /// <summary>
    /// 通缉榜初始化
    /// </summary>
    /// <param name="msg"></param>
    public static void WantedQuery(Message msg)
    {
        GamerWantedData wantedData = SerializationHelper.Deserialize<GamerWantedData>(CollectionHelper.Get<byte[]>(msg.Obj, 0));
        LocalCache.Gamer.WantedData = wantedData;
        MessageHelper.NotifyAll(msg);
    }

    /// <summary>
    /// 进入通缉战斗
    /// </summary>
    /// <param name="msg"></param>
    public static void WantedEnter(Message msg)
    {
        var data = CollectionHelper.Get<byte[]>(msg.Obj, 0);
        // The bytes are decrypted only when GlobalVar.EnableEncrypt is set, using
        // LocalCache.EIXU_wno and LocalCache.MOE_howyCT; otherwise they are deserialized as
        // received.
        var decryptaData = (!GlobalVar.EnableEncrypt) ? data : EncryptHelper.AESDecrypt(data, LocalCache.EIXU_wno, LocalCache.MOE_howyCT);
        var battle = SerializationHelper.Deserialize<BattleInfo>(decryptaData);
        var gameEvent = new GameEvent();
        gameEvent.addArgs(battle);
        MessageHelper.NotifyAll(msg, gameEvent);

        // CurrentBattleID is set after NotifyAll, so listeners run while the previous ID is still
        // stored.
        LocalCache.CurrentBattleID = battle.UniqueID;
    }

    /// <summary>
    /// 通缉榜新增对手
    /// </summary>
    /// <param name="msg"></param>
    public static void WantedAdd(Message msg)
    {
        int rarity = CollectionHelper.Get<int>(msg.Int, 0);
        var wanted = SerializationHelper.Deserialize<WantedNpc>(CollectionHelper.Get<byte[]>(msg.Obj, 0));
        DateTime refreshDate = CollectionHelper.Get<DateTime>(msg.Dat, 0);

        // A group matches when its Rarity, cast to int, equals Int[0]. If no group matches, the
        // NPC is not stored, but the event still fires.
        var wantedGroup = LocalCache.Gamer.WantedData.GroupList.Find(g => (int)g.Rarity == rarity);
        if (wantedGroup != null)
        {
            wantedGroup.NpcList.Add(wanted);
            wantedGroup.RefreshDate = refreshDate;
        }

        var gameEvent = new GameEvent();
        gameEvent.addArgs(rarity);
        gameEvent.addArgs(wanted);
        MessageHelper.NotifyAll(msg, gameEvent);
    }

    /// <summary>
    /// 通缉榜删除对手
    /// </summary>
    /// <param name="msg"></param>
    public static void WantedRemove(Message msg)
    {
        int rarity = CollectionHelper.Get<int>(msg.Int, 0);
        int wantedID = CollectionHelper.Get<int>(msg.Int, 1);

        var wantedGroup = LocalCache.Gamer.WantedData.GroupList.Find(g => (int)g.Rarity == rarity);
        // Unlike WantedAdd, this handler returns without notifying when the rarity group is
        // missing.
        if (wantedGroup == null)
            return;

        // RemoveAll drops every NPC with this ID, including duplicates. If none matches, the list
        // is unchanged and listeners are still notified.
        wantedGroup.NpcList.RemoveAll(n => n.WantedID == wantedID);

        var gameEvent = new GameEvent();
        gameEvent.addArgs(rarity);
        gameEvent.addArgs(wantedID);
        MessageHelper.NotifyAll(msg, gameEvent);
    }

    /// <summary>
    /// 通缉战斗结束
    /// </summary>
    /// <param name="msg"></param>
    public static void WantedReward(Message msg)
    {
        int win = CollectionHelper.Get<int>(msg.Int, 0);
        List<Item> reward = SerializationHelper.Deserialize<List<Item>>(CollectionHelper.Get<byte[]>(msg.Obj, 0));

        var gameEvent = new GameEvent();
        gameEvent.addArgs(win);
        gameEvent.addArgs(reward);
        MessageHelper.NotifyAll(msg, gameEvent);
    }

    /// <summary>
    /// 历史记录
    /// </summary>
    /// <param name="msg"></param>
    public static void WantedQueryHistoryList(Message msg)
    {
        List<WantedRefreshData> list = SerializationHelper.Deserialize<List<WantedRefreshData>>(CollectionHelper.Get<byte[]>(msg.Obj, 0));
        // The history list is stored on Gamer.WantedNPCList, separate from WantedData, and the
        // same list is passed to listeners.
        LocalCache.Gamer.WantedNPCList = list;
        var gameEvent = new GameEvent();
        gameEvent.addArgs(list);
        MessageHelper.NotifyAll(msg, gameEvent);
    }

    /// <summary>
    /// 刷新历史记录
    /// </summary>
    /// <param name="msg"></param>
    public static void WantedHistoryRenew(Message msg)
    {
        WantedHistory newData = SerializationHelper.Deserialize<WantedHistory>(CollectionHelper.Get<byte[]>(msg.Obj, 0));
        if (newData == null)
            return;

        // Only Times is copied onto the matching entry. An unknown WantedID is not inserted, and
        // listeners are notified either way.
        WantedHistory target = LocalCache.Gamer.WantedData.HistoryList.Find(h => h.WantedID == newData.WantedID);
        
        if (target != null)
        {
            target.Times = newData.Times;
        }

        var gameEvent = new GameEvent();
        MessageHelper.NotifyAll(msg, gameEvent);
    }
}
