/*
 * Handles secret land replies. SecretLandQuery filters the server's list against locally loaded
 * SecretLandSource data and caches the result. SecretLandEnter decrypts when
 * GlobalVar.EnableEncrypt is set, deserializes the battle info, and records it as the current
 * battle. SecretLandRenewHistory keeps one history entry per land and unique ID. SecretLandAuto
 * only forwards auto-run results to listeners without touching the cache.
 */
using System.Collections.Generic;
using System.Linq;
using Destiny.Framework;
using Destiny.Game;

public static class SecretLandDispatcher
{
    public static void SecretLandQuery(Message msg)
    {
        List<SecretLand> secretlandList = SerializationHelper.Deserialize<List<SecretLand>>(CollectionHelper.Get<byte[]>(msg.Obj, 0));
        List<SecretLandSource> source = SourceCache<SecretLandSource>.GetSourceList().ToList<SecretLandSource>();
        // A null list counts as zero entries, which leaves an empty filtered list.
        int SecretLandCnt = (null == secretlandList) ? 0 : (secretlandList).Count;
        List<SecretLand> secretLandCheck = new List<SecretLand>();
        for (int i = 0; i < SecretLandCnt; ++i)
        {
            // Keeps only lands with a matching SecretLandSource ID. For example, server IDs [1, 2,
            // 9] with sources for 1 and 2 keep [1, 2].
            if (!(CollectionHelper.Has<SecretLandSource>(source, t => t.SecretLandID == CollectionHelper.Get<SecretLand>(secretlandList, i).SecretLandID)))
                continue;
            secretLandCheck.Add(CollectionHelper.Get<SecretLand>(secretlandList, i));
        }
        LocalCache.ServerSecretLandList = secretLandCheck; 
        MessageHelper.NotifyAll(msg);
    }

    public static void SecretLandEnter(Message msg)
    {
        // With EnableEncrypt on, Obj[0] is AES-decrypted using two LocalCache values before
        // deserializing. With it off, the bytes are deserialized directly.
        BattleInfo battleInfo = SerializationHelper.Deserialize<BattleInfo>(
            GlobalVar.EnableEncrypt ? EncryptHelper.AESDecrypt(CollectionHelper.Get<byte[]>(msg.Obj, 0), LocalCache.EIXU_wno, LocalCache.MOE_howyCT) : CollectionHelper.Get<byte[]>(msg.Obj, 0));
        GameEvent evt =  new GameEvent();
        evt.addArgs(battleInfo);
        MessageHelper.NotifyAll(msg, evt);
        // Set after NotifyAll, so listeners handling this message still see the previous
        // CurrentBattleID.
        LocalCache.CurrentBattleID = battleInfo.UniqueID;
    }

    public static void SecretLandRenewHistory(Message msg)
    {
        SecretLandHistory history = SerializationHelper.Deserialize<SecretLandHistory>(CollectionHelper.Get<byte[]>(msg.Obj, 0));
        // Removes any entry with the same land ID and unique ID before adding, so each pair has
        // one entry and the newest sits at the end.
        LocalCache.Gamer.SecretLandData.SecretLandHistoryList.RemoveAll(h => h.SecretLandID == history.SecretLandID && h.SecretLandUniqueID == history.SecretLandUniqueID );
        LocalCache.Gamer.SecretLandData.SecretLandHistoryList.Add(history);

        GameEvent evt = new GameEvent();
        evt.addArgs(history);
        MessageHelper.NotifyAll(msg, evt);
    }
    public static void SecretLandAuto(Message msg)
    {
        List<CopyAutoDrop> reward = SerializationHelper.Deserialize<List<CopyAutoDrop>>(CollectionHelper.Get<byte[]>(msg.Obj, 0));
        // The history is deserialized here only so its SecretLandID can be forwarded. It is not
        // stored.
        SecretLandHistory history = SerializationHelper.Deserialize<SecretLandHistory>(CollectionHelper.Get<byte[]>(msg.Obj, 1));
        int round = CollectionHelper.Get<int>(msg.Int, 0);
        int time = CollectionHelper.Get<int>(msg.Int, 1);
        int gold = CollectionHelper.Get<int>(msg.Int, 2);
        int exp = CollectionHelper.Get<int>(msg.Int, 3);

        GameEvent ev = new GameEvent();
        ev.addArgs(reward);
        ev.addArgs(history.SecretLandID);
        ev.addArgs(round);
        ev.addArgs(time);
        ev.addArgs(gold);
        ev.addArgs(exp);
        MessageHelper.NotifyAll(msg, ev); 
        
    }
}
