/*
 * Handles account and shop replies: mobile binding results, level investment state, and special
 * shop data and purchase history. Each handler updates LocalCache.Gamer, except the verify message
 * and the buy result, and then notifies listeners. Special shop history is replaced in full by
 * SpecialShopQuery and patched per record by SpecialShopHistoryRenew.
 */
using System.Collections.Generic;
using Destiny.Framework;
using Destiny.Game;

public static class VeldeLioDispatcher
{
    public static void MobileBindGetVerifySuccess(Destiny.Framework.Message msg)
    {
        // Shows the translated text for this key before listeners are notified.
        UIManager.ShowMessage(TranslationHelper.Translate("Msg_YZMYCGFS"), false);
        MessageHelper.NotifyAll(msg);
    }

    public static void MobileBindSuccess(Destiny.Framework.Message msg)
    {
        // Stores msg.Bool[0] directly, so a false value marks the mobile as not bound.
        bool bindSucc = CollectionHelper.Get<bool>(msg.Bool, 0);
        LocalCache.Gamer.HasBindMobile = bindSucc;
        MessageHelper.NotifyAll(msg);
    }

    public static void LevelInvestmentBought(Destiny.Framework.Message msg)
    {
        bool bought = CollectionHelper.Get<bool>(msg.Bool, 0);
        LocalCache.Gamer.VIPData.HasBoughtInvestLevel = bought;
        MessageHelper.NotifyAll(msg);
    }

    /// <summary>
    /// Replaces the whole investment history with the list received in msg.Obj[0].
    /// </summary>
    public static void LevelInvestmentGetReward(Destiny.Framework.Message msg)
    {
        List<int> list = SerializationHelper.Deserialize<List<int>>(CollectionHelper.Get<byte[]>(msg.Obj, 0));
        LocalCache.Gamer.VIPData.InvestmentHistoryList = list;
        MessageHelper.NotifyAll(msg);
    }

    /// <summary>
    /// Shop list is at Obj[0] and history at Obj[1]. Both replace the cached lists.
    /// </summary>
    public static void SpecialShopQuery(Destiny.Framework.Message msg)
    {
        List<SpecialShop> shops = SerializationHelper.Deserialize<List<SpecialShop>>(CollectionHelper.Get<byte[]>(msg.Obj, 0));
        List<SpecialShopHistory> histories = SerializationHelper.Deserialize<List<SpecialShopHistory>>(CollectionHelper.Get<byte[]>(msg.Obj, 1));
        LocalCache.Gamer.SpecialShopList = shops;
        LocalCache.Gamer.SpecialActivityData.SpecialShopHistoryList = histories;
        MessageHelper.NotifyAll(msg);
    }

    public static void SpecialShopHistoryRenew(Destiny.Framework.Message msg)
    {
        SpecialShopHistory history = SerializationHelper.Deserialize<SpecialShopHistory>(CollectionHelper.Get<byte[]>(msg.Obj, 0));
        // A null history returns early, so listeners are not notified in that case.
        if (history == null)
            return;

        // A record is matched on both SpecialShopID and RecordTime. A match only gets its BuyTimes
        // updated; otherwise the record is appended.
        SpecialShopHistory originHis = LocalCache.Gamer.SpecialActivityData.SpecialShopHistoryList.Find(h => h.SpecialShopID == history.SpecialShopID && h.RecordTime == history.RecordTime);
        if (originHis == null)
            LocalCache.Gamer.SpecialActivityData.SpecialShopHistoryList.Add(history);
        else
            originHis.BuyTimes = history.BuyTimes;

        GameEvent ev = new GameEvent();
        ev.addArgs(history);
        MessageHelper.NotifyAll(msg, ev);
    }

    /// <summary>
    /// Nothing is cached here. The game values and items are only passed on in the event.
    /// </summary>
    public static void SpecialShopBuySuccess(Destiny.Framework.Message msg)
    {
        List<GameValue> gameValueList = SerializationHelper.Deserialize<List<GameValue>>(CollectionHelper.Get<byte[]>(msg.Obj, 0));
        List<Item> itemList = SerializationHelper.Deserialize<List<Item>>(CollectionHelper.Get<byte[]>(msg.Obj, 1));

        GameEvent ev = new GameEvent();
        ev.addArgs(gameValueList);
        ev.addArgs(itemList);
        MessageHelper.NotifyAll(msg, ev);
    }
   
}
