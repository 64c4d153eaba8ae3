/*
 * Handles copy messages: caches copy history and chapter order, turns battle payloads into
 * BattleInfo, merges history updates through CopyHelper.RenewHistory and records claimed chests.
 * Each message is rebroadcast with MessageHelper.NotifyAll.
 */
using System.Collections.Generic;
using UnityEngine;
using Destiny.Framework;
using Destiny.Game;

public static class CopyDispatcher 
{
    public static void CopyHistoryQuery(Message msg)
    {
        List<CopyHistory> history = CollectionHelper.Get<byte[]>(msg.Obj, 0).Deserialize<List<CopyHistory>>();
        int chapterOrder = CollectionHelper.Get<int>(msg.Int, 1);
        LocalCache.Gamer.ChapterOrder = chapterOrder;
        LocalCache.Gamer.CopyHistoryList = history;
        MessageHelper.NotifyAll(msg);
    }
    public static void CopyEnter(Message msg)
    {
        byte[] rawData = CollectionHelper.Get<byte[]>(msg.Obj, 0);
        // When GlobalVar.EnableEncrypt is on, the payload is AES-decrypted with two values held in
        // LocalCache before it is deserialized; otherwise the raw bytes are used.
        byte[] data = GlobalVar.EnableEncrypt ? EncryptHelper.AESDecrypt(rawData, LocalCache.EIXU_wno, LocalCache.MOE_howyCT) : rawData;
        BattleInfo battle = data.Deserialize<BattleInfo>();
        GameEvent e = new GameEvent();
        e.addArgs(battle);
        MessageHelper.NotifyAll(msg, e);
        // The battle ID is stored only after NotifyAll returns, so a listener that runs inside
        // that call still sees the previous ID.
        LocalCache.CurrentBattleID = battle.UniqueID;
    }
    public static void CopyHistoryRenew(Message msg)
    {
        bool gain = CollectionHelper.Get<bool>(msg.Bool, 0);
        CopyHistory history = CollectionHelper.Get<byte[]>(msg.Obj, 0).Deserialize<CopyHistory>();
        CopyHelper.RenewHistory(history);
        GameEvent e = new GameEvent();
        e.addArgs(history.CopyID);
        MessageHelper.NotifyAll(msg, e);
        // A second, synthetic DepositGain message follows only for gain replies with DailyTimes
        // above zero. For example, DailyTimes 3 yields the arguments ChallengeTimes, 3, an empty
        // item list and DepositType.Unknown.
        if (gain && history.Data.DailyTimes > 0)
        {//如果是挑战，通知获取物品
            Message m = new Message(GameLogType.DepositGain);
            GameEvent gainEvent = new GameEvent();
            gainEvent.addArgs(GameValueType.ChallengeTimes);
            gainEvent.addArgs(history.Data.DailyTimes);
            gainEvent.addArgs(new List<Item>());
            gainEvent.addArgs(DepositType.Unknown);
            MessageHelper.NotifyAll(m, gainEvent);
        }
    }
    public static void CopyAuto(Message msg)
    {
        List<CopyAutoDrop> list = CollectionHelper.Get<byte[]>(msg.Obj, 0).Deserialize<List<CopyAutoDrop>>();
        // Obj 0 holds the drop list and Obj 1 holds the updated history.
        CopyHistory history = CollectionHelper.Get<byte[]>(msg.Obj, 1).Deserialize<CopyHistory>();
        CopyHelper.RenewHistory(history);
        GameEvent e = new GameEvent();
        e.addArgs(list);
        e.addArgs(history.CopyID);
        MessageHelper.NotifyAll(msg, e);
    }
    public static void GetChestReward(Message msg)
    {
        int copyID = CollectionHelper.Get<int>(msg.Int, 0);
        int chestID = CollectionHelper.Get<int>(msg.Int, 1);
        CopySource copy = SourceCache<CopySource>.GetSource(copyID);
        // The chest is recorded on the history of the copy's RootID. An unknown copy or a missing
        // history skips the update, but the event is still raised.
        CopyHistory history = copy != null ? CopyHelper.GetCopyHistory(copy.RootID) : null;
        if (history != null)
        {
            history.ChestList.Add(chestID);
            CopyHelper.RenewHistory(history);
        }

        GameEvent e = new GameEvent();
        e.addArgs(copyID);
        e.addArgs(chestID);
        MessageHelper.NotifyAll(msg, e);
    }
}
