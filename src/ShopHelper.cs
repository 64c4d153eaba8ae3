/*
 * Looks up and maintains the player's shops in LocalCache.Gamer.ShopList and derives shop display
 * and purchase values. GetShopIDList merges the player's shops, the server shop list and the
 * ShopSource table into one ordered ID list. The remaining methods compute refresh cost, a special
 * shop's next refresh time and how many units of a sale the player can afford.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Destiny.Framework;
using Destiny.Game;

public static class ShopHelper
{
    public static Shop GetShop(int shopID)
    {
        // Linear scan that returns the first shop with the ID, or null.
        for (int i = 0, count = LocalCache.Gamer.ShopList.Count; i < count; i++)
        {
            Shop shop = LocalCache.Gamer.ShopList[i];

            if (shop.ShopID == shopID)
            {
                return shop;
            }
        }

        return null;
    }

    /// <summary>
    /// 获取商品数据
    /// </summary>
    /// <param name="shop"></param>
    /// <param name="index"></param>
    /// <returns></returns>
    public static ShopSale GetSale(this Shop shop, int index)
    {
        for (int i = 0, count = shop.SaleList.Count; i < count; i++)
        {
            // Matches the sale's Index field, not its position in SaleList.
            if (shop.SaleList[i].Index == index)
            {
                return shop.SaleList[i];
            }
        }

        return null;
    }

    /// <summary>
    /// 更新CusShopList
    /// </summary>
    /// <param name="shop"></param>
    public static void UpdateShopList(Shop shop)
    {
        List<Shop> list = LocalCache.Gamer.ShopList;
        int count = list.Count;
        // Every shop with the same ID is removed before the append, so the updated shop replaces
        // them and moves to the end of the list.
        list.RemoveAll(s => s.ShopID == shop.ShopID);

        list.Add(shop);
    }

    /// <summary>
    /// 货架ID数组
    /// </summary>
    /// <returns></returns>
    public static List<int> GetShopIDList()
    {
        List<int> shopIDList = new List<int>();    
        List<int> gamerShopIDList = new List<int>();
        List<int> serverShopIDList = new List<int>();

        List<ShopSource> shopSource = SourceCache<ShopSource>.GetSourceList().Where(s => s.SourceVersion >= 0).ToList();

        int count = 0;
        int customCount = LocalCache.Gamer.ShopList.Count;
        int sourceCount = shopSource.Count;
        int serverCount = LocalCache.ServerShopList.Count;
        for (count = 0; count < customCount; count++)
        {
            Shop shop = LocalCache.Gamer.ShopList[count];

            if (shop.Data.DisplayType == ShopDisplayType.Always)
            {
                //显示
                if ((shop.Data.StartTime == 0 && shop.Data.EndTime == 0) || DateTimeHelper.IsBetween(TimeHelper.GetServerTime(), shop.Data.StartTime, shop.Data.EndTime))
                {
                    shopIDList.Add(shop.ShopID);
                }
            }
            else if (shop.Data.DisplayType == ShopDisplayType.GamerRandom)
            {
                //玩家随机商店
                if (shop.ExpireTime > TimeHelper.Now)
                {
                    gamerShopIDList.Add(shop.ShopID);
                }
            }
            else if (shop.Data.DisplayType == ShopDisplayType.Server)
            {
                //服务器随机商店
                if (shop.ExpireTime > TimeHelper.Now)
                {
                    serverShopIDList.Add(shop.ShopID);
                }
            }
        }


        for (count = 0; count < serverCount; count++)
        {
            ServerShop server = LocalCache.ServerShopList[count];
            if (server.EndTime > TimeHelper.Now)
            {
                // The IndexOf check keeps a server shop from being listed twice when the player's
                // list already holds it.
                if (serverShopIDList.IndexOf(server.ShopID) < 0)
                {
                    serverShopIDList.Add(server.ShopID);
                }
            }
        }


        for (count = 0; count < sourceCount; count++)
        {
            ShopSource shop = shopSource[count];
            if (shop.DisplayType != ShopDisplayType.Always)
            {
                continue;
            }

            // The source table adds always-displayed shops the player's list lacks, under the same
            // time-window rule.
            if (shopIDList.IndexOf(shop.ShopID) < 0)
            {
                //显示
                if ((shop.StartTime == 0 && shop.EndTime == 0) || DateTimeHelper.IsBetween(TimeHelper.GetServerTime(), shop.StartTime, shop.EndTime))
                {
                    shopIDList.Add(shop.ShopID);
                }
            }
        }

        // The order of the result is player random shops, then server shops, then always-displayed
        // shops.
        List<int> ret = new List<int>();
        ret = ret.Concat(gamerShopIDList).ToList();
        ret = ret.Concat(serverShopIDList).ToList();
        ret = ret.Concat(shopIDList).ToList();

        return ret;
    }

    /// <summary>
    /// 获取当前刷新商店消耗
    /// </summary>
    /// <param name="list"></param>
    /// <param name="refreshTimes"></param>
    /// <returns></returns>
    public static int GetRefreshCost(List<int> list, int refreshTimes)
    {
        if (list.Count == 0)
        {
            // -1 signals that no cost table is configured.
            return -1;
        }

        // Refresh counts past the table reuse its last price. For example, with [10, 20, 50],
        // refreshTimes 1 gives 20 and 5 gives 50.
        if (refreshTimes >= list.Count)
        {
            return list.LastOrDefault();
        }
        return list[refreshTimes];
    }

    /// <summary>
    /// 获取服务器商店更新日期
    /// </summary>
    /// <param name="shop"></param>
    /// <returns></returns>
    public static DateTime GetSpecialShopEndTime(SpecialShop shop)
    {
        // DateTime.MaxValue is returned for refresh types that no case handles.
        DateTime ret = DateTime.MaxValue;
                
        switch(shop.Data.RefreshType)
        {
            case SpecialShopRefreshType.DayOfWeek:
                DateTime endTime = DateTime.MaxValue;
                for(int i = 0; i < shop.Data.RefreshValue.Count; i++)
                {
                    // The earliest of the configured weekdays is kept.
                    endTime = TimeHelper.Now.GetWeekDay((DayOfWeek)shop.Data.RefreshValue.Get(i), 1, false);
                    if (ret > endTime)
                    {
                        ret = endTime;
                    }
                }
                break;
            case SpecialShopRefreshType.Interval:
                int days = 1;
                // If the first value cannot be converted, the interval stays one day. For example,
                // a value of 3 gives HistoryRenewDate plus 3 days.
                try { days = Convert.ToInt32(shop.Data.RefreshValue.Get(0)); }
                catch { }
                ret = shop.HistoryRenewDate.AddDays(days);
                break;
            case SpecialShopRefreshType.Daily:
            case SpecialShopRefreshType.LimitAndRefreshDaily:
            case SpecialShopRefreshType.Scheduled:
                // These types renew at the next midnight.
                ret = TimeHelper.Now.AddDays(1).GetTodayZero();
                break;
            case SpecialShopRefreshType.DayOfMonth:
                DateTime endTime2 = DateTime.MaxValue;
                for (int i = 0; i < shop.Data.RefreshValue.Count; i++)
                {
                    endTime2 = TimeHelper.Now.GetNextMonthDay(shop.Data.RefreshValue.Get(i));
                    if (ret > endTime2)
                    {
                        ret = endTime2;
                    }
                }
                break;

        }

        return ret;
    }

    /// <summary>
    /// 获取可买数量
    /// </summary>
    /// <param name="saleData"></param>
    /// <returns></returns>
    public static int GetBuyMaxNumber(this ShopSale saleData)
    {
        if (saleData == null)
        {
            return 0;
        }
        int number = 0;
        // The cost is paid either in a game value or in an exchange item.
        if (saleData.CostType != GameValueType.ExchangeItem)
        {
            number = LocalCache.Gamer.GetGameValue(saleData.CostType);
        }
        else
        {
            number = LocalCache.Gamer.ItemList.GetItemNumber(saleData.ItemID);
        }

        // The division is in floating point and then floored. For example, holding 25 with a cost
        // of 10 gives 2.
        return (int)Math.Floor(number * 1f / saleData.CostValue);
    }
}
