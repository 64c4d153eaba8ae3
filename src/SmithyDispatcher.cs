/*
 * Keeps the gamer's cached smithy state in step with server replies. The query reply replaces
 * SmithyData wholesale and sets HasData, and the other handlers patch its sale list, refresh
 * counters or reserve slots. Refine, reset and breakthrough replies instead update one equip on a
 * hero found by ID, and the first two recompute hero attributes afterwards. SellReagent only
 * forwards its four integers without touching the cache. The patching handlers other than
 * BuySmithyItem read SmithyData without a null check, so they rely on the query reply having run
 * first.
 */
#region Using directives

using System;
using System.Collections.Generic;

using Destiny;
using Destiny.Framework;

using Destiny.Game;

#endregion

public static class SmithyDispatcher
{
    #region 请求锻造屋界面返回
    public static void SmithyQuery(Message msg)
    {
        LocalCache.Gamer.SmithyData = SerializationHelper.Deserialize<Smithy>(CollectionHelper.Get<byte[]>(msg.Obj, 0));
        // The flag is set after deserializing, so it is true on the cached object from here on,
        // whatever the reply carried.
        LocalCache.Gamer.SmithyData.HasData = true;

        GameEvent param = new GameEvent();

        param.addArgs(LocalCache.Gamer.SmithyData);

        MessageHelper.NotifyAll(msg, param);
    }
    #endregion

    #region 请求锻造屋刷新商品返回
    public static void RefreshShop(Message msg)
    {
        // This reply spreads across three slot lists: the sale list in Obj, the next refresh time
        // in Dat and the day's refresh count in Int.
        List<SmithySale> saleList = SerializationHelper.Deserialize<List<SmithySale>>(CollectionHelper.Get<byte[]>(msg.Obj, 0));
        DateTime nextRefreshTime = CollectionHelper.Get<DateTime>(msg.Dat, 0);
        int dailyRefreshTimes = CollectionHelper.Get<int>(msg.Int, 0);
        
        LocalCache.Gamer.SmithyData.SaleList = saleList;
        LocalCache.Gamer.SmithyData.NextRefreshTime = nextRefreshTime;
        LocalCache.Gamer.SmithyData.DailyRefreshTimes = dailyRefreshTimes;

        GameEvent param = new GameEvent();

        param.addArgs(saleList);
        param.addArgs(nextRefreshTime);
        param.addArgs(dailyRefreshTimes);

        MessageHelper.NotifyAll(msg, param);
    }
    #endregion

    #region 请求锻造屋购买物品返回
    public static void BuySmithyItem(Message msg)
    {
        SmithySale sale = SerializationHelper.Deserialize<SmithySale>(CollectionHelper.Get<byte[]>(msg.Obj, 0));

        // A missing sale or an uncached smithy ends the handler early, and then no notification is
        // sent at all.
        if(null == sale)
        {
            return;
        }

        Smithy smithy = LocalCache.Gamer.SmithyData;

        if(null == smithy)
        {
            return;
        }

        // Sales are matched by ItemID and only the first match is replaced. If none matches, the
        // list is left unchanged but listeners are still notified.
        for(int i = 0 ; i < smithy.SaleList.Count ; i++)
        {
            if(smithy.SaleList[i].ItemID == sale.ItemID)
            {
                smithy.SaleList[i] = sale;
                break;
            }
        }

        GameEvent param = new GameEvent();

        param.addArgs(sale);

        MessageHelper.NotifyAll(msg, param);
    }
    #endregion

    #region 请求静置返回
    public static void Reserve(Message msg)
    {
        int itemID = CollectionHelper.Get<int>(msg.Int, 0);
        int totalReserveTimes = CollectionHelper.Get<int>(msg.Int, 1);
        SmithyReserve reserveItem = SerializationHelper.Deserialize<SmithyReserve>(CollectionHelper.Get<byte[]>(msg.Obj, 0));

        reserveItem.CompleteTime.AddSeconds(1);
        LocalCache.Gamer.SmithyData.TotalReserveTimes = totalReserveTimes;

        // Slots are matched by Index and every match is swapped for the received item, and the
        // same list object is then assigned back to ReserveList.
        List<SmithyReserve> reserveList = LocalCache.Gamer.SmithyData.ReserveList;

        int count = reserveList.Count;

        for (int i = 0; i < count; i++)
        {
            if (reserveList[i].Index == reserveItem.Index)
            {
                reserveList[i] = reserveItem;
            }
        }

        LocalCache.Gamer.SmithyData.ReserveList = reserveList;
        GameEvent param = new GameEvent();

        param.addArgs(itemID);
        param.addArgs(reserveItem);

        MessageHelper.NotifyAll(msg, param);
    }
    #endregion

    #region 请求扩充静置格子数量返回
    public static void ExpandReserve(Message msg)
    {
        SmithyReserve reserveItem = SerializationHelper.Deserialize<SmithyReserve>(CollectionHelper.Get<byte[]>(msg.Obj, 0));

        // The new slot is appended to the end, so the list grows by one entry per reply.
        LocalCache.Gamer.SmithyData.ReserveList.Add(reserveItem);

        GameEvent param = new GameEvent();

        param.addArgs(reserveItem);

        MessageHelper.NotifyAll(msg, param);
    }
    #endregion

    #region 请求获取静置道具返回
    public static void GetReserveItem(Message msg)
    {
        List<Item> itemList = SerializationHelper.Deserialize<List<Item>>(CollectionHelper.Get<byte[]>(msg.Obj, 0));

        List<SmithyReserve> reserveList = SerializationHelper.Deserialize<List<SmithyReserve>>(CollectionHelper.Get<byte[]>(msg.Obj, 1));

        // Unlike Reserve, this reply replaces the whole reserve list. The received items are
        // passed to listeners and are not added to the cache here.
        LocalCache.Gamer.SmithyData.ReserveList = reserveList;

        GameEvent param = new GameEvent();

        param.addArgs(itemList);
        param.addArgs(reserveList);

        MessageHelper.NotifyAll(msg, param);
    }
    #endregion

    #region 请求贩卖杂质返回
    public static void SellReagent(Message msg)
    {
        // The Int slots hold result, item type, grade and money in that order, and listeners get
        // them in the same order.
        int result = CollectionHelper.Get<int>(msg.Int, 0);
        int itemType = CollectionHelper.Get<int>(msg.Int, 1);
        int itemGrade = CollectionHelper.Get<int>(msg.Int, 2);
        int transMoney = CollectionHelper.Get<int>(msg.Int, 3);

        GameEvent param = new GameEvent();

        param.addArgs(result);
        param.addArgs(itemType);
        param.addArgs(itemGrade);
        param.addArgs(transMoney);

        MessageHelper.NotifyAll(msg, param);
    }
    #endregion

    #region 请求静置完成返回
    public static void CompleteReserve(Message msg)
    {
        SmithyReserve reserve = SerializationHelper.Deserialize<SmithyReserve>(CollectionHelper.Get<byte[]>(msg.Obj, 0));
        int totalFastTimes = CollectionHelper.Get<int>(msg.Int, 0);

        // Only CompleteTime is copied, and it is set one hour earlier than received, so 12:00 is
        // stored as 11:00. The event still carries the reply's object with the unshifted time.
        SmithyReserve current = LocalCache.Gamer.SmithyData.ReserveList.Find(t => t.Index == reserve.Index);

        if(null != current)
        {
            current.CompleteTime = reserve.CompleteTime.AddHours(-1);
        }

        LocalCache.Gamer.SmithyData.TotalFastTimes = totalFastTimes;

        GameEvent param = new GameEvent();

        param.addArgs(reserve);

        MessageHelper.NotifyAll(msg, param);
    }
    #endregion

    #region 请求精炼装备返回
    public static void Refine(Message msg)
    {
        // The equip is only written into the hero when this flag is true; either way the hero and
        // the received equip are sent on.
        bool excuteFlag = CollectionHelper.Get<bool>(msg.Bool, 0);
        int heroID = CollectionHelper.Get<int>(msg.Int, 0);              
        Equip equip = SerializationHelper.Deserialize<Equip>(CollectionHelper.Get<byte[]>(msg.Obj, 0));

        Hero hero = HeroHelper.GetHero(LocalCache.Gamer, heroID, false);

        if (excuteFlag)
        {
            for (int i = 0; i < hero.EquipList.Count; ++i)
            {
                Equip tmp = hero.EquipList[i];

                // An equip matches only when both Position and ItemID agree, and just the first
                // match is replaced before attributes are recomputed from the new list.
                if (tmp.Position == equip.Position && tmp.ItemID == equip.ItemID)
                {
                    hero.EquipList[i] = equip;
                    break;
                }
            }

            HeroHelper.RenewAttribute(hero);
        }

        GameEvent param = new GameEvent();

        param.addArgs(hero);
        param.addArgs(equip);

        MessageHelper.NotifyAll(msg, param);
    }
    #endregion

    #region 请求重置精炼装备属性返回
    public static void ResetRefine(Message msg)
    {
        int heroID = CollectionHelper.Get<int>(msg.Int, 0);
        Equip equip = SerializationHelper.Deserialize<Equip>(CollectionHelper.Get<byte[]>(msg.Obj, 0));

        Hero hero = HeroHelper.GetHero(LocalCache.Gamer, heroID, false);
            
        for (int i = 0; i < hero.EquipList.Count; ++i)
        {
            Equip tmp = hero.EquipList[i];
            
            if (tmp.Position == equip.Position && tmp.ItemID == equip.ItemID)
            {
                hero.EquipList[i] = equip;
                break;
            }
        }
        
        HeroHelper.RenewAttribute(hero);
        
        GameEvent param = new GameEvent();

        param.addArgs(hero);

        MessageHelper.NotifyAll(msg, param);
    }
    #endregion

    #region 请求装备强化突破返回
    public static void SmithyBreakthrough(Message msg)
    {
        int heroID = CollectionHelper.Get<int>(msg.Int, 0);
        Equip dbEquip = SerializationHelper.Deserialize<Equip>(CollectionHelper.Get<byte[]>(msg.Obj, 0));

        Hero hero = HeroHelper.GetHero(LocalCache.Gamer, heroID, false);
        
        if (null != hero && null != dbEquip)
        {
            // Here the match is by Position alone and only BreakthroughTimes is copied, so the
            // hero's other equip fields stay as cached and no attribute recompute follows.
            Equip current = hero.EquipList.Find(t=>t.Position==dbEquip.Position);

            if(null != current)
            {
                current.BreakthroughTimes = dbEquip.BreakthroughTimes;
            }
        }
        
        // The transient message is shown on every reply, even when the hero or equip was not
        // found.
        UIManager.ShowTransMessage("Msg_QHTPCG",false);

        GameEvent param = new GameEvent();

        param.addArgs(hero);

        MessageHelper.NotifyAll(msg, param);
    }
    #endregion
}
