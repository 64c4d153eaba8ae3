/*
 * Handles the VIP-related server messages. Each handler reads values by position from the
 * message's typed slots: Obj holds serialized byte arrays, while Dat and Int hold plain values. It
 * writes them into LocalCache.Gamer, mostly into its VIPData, and then calls
 * MessageHelper.NotifyAll with the message, so listeners can read the updated cache. Every write
 * replaces the cached value, except the once-gift handler, which appends.
 */
using Destiny.Framework;
using Destiny.Game;
using System;
using System.Collections.Generic;


public static class VIPDispatcher
{
    public static void OnChargeHistory(Message msg)
    {
        // Index 0 of msg.Obj holds the serialized charge list, and the cached ChargeBuyHistory is
        // replaced with it wholesale, not merged.
        List<int> histoies = SerializationHelper.Deserialize<List<int>>(CollectionHelper.Get<byte[]>(msg.Obj, 0));
        LocalCache.Gamer.VIPData.ChargeBuyHistory = histoies;
        MessageHelper.NotifyAll(msg);
    }

    public static void OnBuyVIPHistory(Message msg)
    {
        List<VIPBuyHistory> buyHistory = SerializationHelper.Deserialize<List<VIPBuyHistory>>(CollectionHelper.Get<byte[]>(msg.Obj, 0));
        DateTime nextBuyTime = CollectionHelper.Get<DateTime>(msg.Dat, 0);
        LocalCache.Gamer.VIPData.BuyHistoryList = buyHistory;
        // The next buy time is stored on Gamer itself, not on VIPData like the history list.
        LocalCache.Gamer.NextVIPBuyTime = nextBuyTime;
        MessageHelper.NotifyAll(msg);
    }

    /// <summary>
    /// This handler is empty, so the message changes no cache and NotifyAll is never called for it
    /// from here.
    /// </summary>
    public static void OnGainVIPExp(Message msg)
    {
    }

    public static void OnMonthVIPBuy(Message msg) //月卡购买
    {
        DateTime expireTime = CollectionHelper.Get<DateTime>(msg.Dat, 0);
        LocalCache.Gamer.VIPData.MonthCardExpireTime = expireTime;
        MessageHelper.NotifyAll(msg);
    }

    #region 月卡系列
    public static void GamerVIPMonthCardRenew(Message msg)
    {
        List<MonthCardData> cardList = SerializationHelper.Deserialize<List<MonthCardData>>(CollectionHelper.Get<byte[]>(msg.Obj, 0));
        DateTime date = CollectionHelper.Get<DateTime>(msg.Dat, 0);
        LocalCache.Gamer.VIPData.CardList = cardList;
        // OnMonthVIPBuy also writes MonthCardExpireTime, so whichever of the two messages arrives
        // last sets the value.
        LocalCache.Gamer.VIPData.MonthCardExpireTime = date;
        MessageHelper.NotifyAll(msg);
    }
    #endregion

    public static void GamerVIPSavingPotRenew(Message msg)
    {
        SavingPot saving = SerializationHelper.Deserialize<SavingPot>(CollectionHelper.Get<byte[]>(msg.Obj, 0));

        LocalCache.Gamer.VIPData.SavingPot = saving;
        MessageHelper.NotifyAll(msg);
    }

    public static void GamerVIPCardBuffRenew(Message msg)
    {
        List<VIPCardBuff> buffs = SerializationHelper.Deserialize<List<VIPCardBuff>>(CollectionHelper.Get<byte[]>(msg.Obj, 0));

        LocalCache.Gamer.VIPData.BuffList = buffs;
        MessageHelper.NotifyAll(msg);
    }

    public static void GamerBuyOnceRMBGift(Message msg)
    {
        int giftID = CollectionHelper.Get<int>(msg.Int, 0);
        // The ID is appended without a duplicate check, so a repeated message stores the same gift
        // ID twice. OnceGiftList must already exist.
        LocalCache.Gamer.VIPData.OnceGiftList.Add(giftID);
        MessageHelper.NotifyAll(msg);
    }

}
