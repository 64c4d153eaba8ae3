/*
 * Reads the cached lottery state of the local gamer: free counts, next free-draw times, daily paid
 * draws, item totals and scores. Each lookup returns 0, or a default DateTime, when no record
 * matches. The two cost methods pick item payments the player can afford from ItemList, then price
 * a currency cost from DrawConfig. The PayOffOne or PayOffTen discount applies only while
 * GetDailyPayTimes shows no paid draw for that lottery and draw count. IsLotteryInFree combines
 * LotterySource settings with GetNextFreeDrawTime.
 */
using System;
using Destiny.Game;
using Destiny.Framework;
using System.Collections.Generic;

public static class LotteryHelper
{
    /// <summary>
    /// 获取抽奖券每日免费次数
    /// </summary>
    public static int GetDailyFreeTimes(int lotteryID)
    {
        // Reads LocalCache.Gamer directly rather than taking a gamer argument.
        List<LotteryTimes> dailyFreeTimeList = LocalCache.Gamer.LotteryData.DailyFreeTimes;
        LotteryTimes lotteryTime = dailyFreeTimeList.Find(d => d.LotteryID == lotteryID);
        return lotteryTime != null ? lotteryTime.Times : 0;
    }

    /// <summary>
    /// 获取下次免费抽奖时间
    /// </summary>
    public static DateTime GetNextFreeDrawTime(int lotteryID, int drawTimes = 1)
    {
        List<LotteryFreeDrawTime> freeTimeList = LocalCache.Gamer.LotteryData.NextFreeDrawTime;
        LotteryFreeDrawTime freeTime = freeTimeList.Find(d => d.LotteryID == lotteryID && d.DrawTimes == drawTimes);
        // A missing record gives DateTime.MinValue, which is earlier than any current time.
        return freeTime != null ? freeTime.Date : new DateTime();
    }

    /// <summary>
    /// 获取终身制活动免费次数
    /// </summary>
    public static int GetLifeFreeTimes(int lotteryID, int drawTimes)
    {
        List<LotteryTimes> freeTimeList = LocalCache.Gamer.LotteryData.LifeFreeTimes;
        LotteryTimes freeTime = freeTimeList.Find(d => d.LotteryID == lotteryID && d.DrawTimes == drawTimes);
        return freeTime != null ? freeTime.Times : 0;
    }

    /// <summary>
    /// 获取每日抽奖物品获得数量
    /// </summary>
    public static int GetDailyLotteryItemNumber(this LocalGamer gamer, int lotteryID)
    {
        LotteryTimes lotteryItem = gamer.LotteryData.DailyLotteryItems.Find(d => d.LotteryID == lotteryID);
        return lotteryItem != null ? lotteryItem.Times : 0;
    }

    /// <summary>
    /// 获取抽奖价格（物品,钻石）
    /// </summary>
    public static void GetDrawLotteryCost(this LocalGamer gamer, LotteryDisplay lottery, DrawConfig drawConfig, ref Item _payItem, ref GameValue _payValue)
    {
        // A null config leaves both ref outputs as the caller set them.
        if (drawConfig == null)
        {
            return;
        }

        //使用物品
        if (drawConfig.ItemList.Count > 0)
        {
            //找到了第一个
            foreach (MaterialItem materialItem in drawConfig.ItemList)
            {
                int needNum = materialItem.Number;
                // The first configured item the player owns enough of becomes the payment, and the
                // method returns with no currency cost.
                int haveNum = ItemHelper.GetItemNumber(gamer.ItemList, materialItem.ItemID);
                if (haveNum < needNum)
                {
                    continue;
                }
                _payItem = new Item(materialItem.ItemID, needNum);
                return;
            }
        }

        // With no currency cost type, only the item path can set an output.
        if (drawConfig.CostType == GameValueType.Unknown)
        {
            return;
        }

        //优惠倍率
        double rate = 1;

        if ((lottery.PayOffOne > 0 && drawConfig.Times == 1) || (lottery.PayOffTen > 0 && drawConfig.Times > 1))
        {
            //优惠次数
            int todayDiscountTimes = gamer.GetDailyPayTimes(lottery.LotteryID, drawConfig.Times);
            // Without a paid draw today, the rate is 1 - PayOff. For example, PayOffTen 0.2 on a
            // CostValue of 2680 gives 2144. Math.Round rounds halves to even.
            rate = todayDiscountTimes <= 0 ? 1 - (drawConfig.Times == 1 ? lottery.PayOffOne : lottery.PayOffTen) : 1;
        }
        _payValue = new GameValue(drawConfig.CostType, (int)Math.Round(drawConfig.CostValue * rate));
    }

    /// <summary>
    /// 获取抽奖价格（物品列表,钻石）
    /// </summary>
    public static void GetAllDrawLotteryCost(this LocalGamer gamer, LotteryDisplay lottery, DrawConfig drawConfig, ref List<Item> _payItemList, ref GameValue _payValue)
    {
        if (drawConfig == null)
        {
            return;
        }

        //使用物品
        if (drawConfig.ItemList.Count > 0)
        {
            // Unlike GetDrawLotteryCost, every affordable item is added and the currency cost is
            // still computed. Each item is checked against stock on its own, and _payItemList must
            // already exist.
            foreach (MaterialItem materialItem in drawConfig.ItemList)
            {
                int needNum = materialItem.Number;
                int haveNum = ItemHelper.GetItemNumber(gamer.ItemList, materialItem.ItemID);
                if (haveNum < needNum)
                {
                    continue;
                }
                _payItemList.Add(new Item(materialItem.ItemID, needNum));
            }
        }

        if (drawConfig.CostType == GameValueType.Unknown)
        {
            return;
        }

        //优惠倍率
        double rate = 1;

        if ((lottery.PayOffOne > 0 && drawConfig.Times == 1) || (lottery.PayOffTen > 0 && drawConfig.Times > 1))
        {
            //优惠次数
            int todayDiscountTimes = gamer.GetDailyPayTimes(lottery.LotteryID, drawConfig.Times);
            rate = todayDiscountTimes <= 0 ? 1 - (drawConfig.Times == 1 ? lottery.PayOffOne : lottery.PayOffTen) : 1;
        }
        _payValue = new GameValue(drawConfig.CostType, (int)Math.Round(drawConfig.CostValue * rate));
    }

    /// <summary>
    /// 获取每日是否可用优惠抽奖
    /// </summary>
    public static int GetDailyPayTimes(this LocalGamer gamer, int lotteryID, int drawTimes)
    {
        // The record is matched on both lottery ID and draw count, so single and ten draws are
        // counted apart.
        LotteryTimes lotteryTimes = gamer.LotteryData.DailyPayTimes.Find(d => d.LotteryID == lotteryID && d.DrawTimes == drawTimes);
        return lotteryTimes != null ? lotteryTimes.Times : 0;
    }

    /// <summary>
    /// 获取大抽奖所用的活动积分
    /// </summary>
    public static int GetLotteryScore(this GamerLotteryData lotteryData, int lotteryID)
    {
        BigLotteryScore lotteryScore = lotteryData.BigLotteryScoreList.Find(t => t.LotteryID == lotteryID);
        return lotteryScore == null ? 0 : lotteryScore.Score;
    }

    /// <summary>
    /// 查询某个奖池是否存在免费抽取
    /// </summary>
    public static bool IsLotteryInFree(this LocalGamer gamer, int lotteryID, int times)
    {
        LotterySource lotteryConfig = SourceCache<LotterySource>.GetSource(lotteryID);

        //只有抽取1次可以有免费
        if (times > 1)
        {
            return false;
        }

        // A lottery with no daily free draws, no cooldown and no daily reset is never free.
        if (lotteryConfig.DailyFreeTimes == 0 && lotteryConfig.FreeCD == 0 && !lotteryConfig.DailyResetFreeCD)
        {
            return false;
        }

        DateTime nextFreeDate = GetNextFreeDrawTime(lotteryID, times);
        // Compared with local DateTime.Now, so a missing time record counts as free once the
        // config allows free draws.
        return nextFreeDate <= DateTime.Now;
    }

    public static int GetTotalLotteryItemNumber(this LocalGamer gamer, int lotteryID)
    {
        // Same lookup as GetDailyLotteryItemNumber, but on TotalLotteryItems; returns 0 when
        // absent.
        LotteryTimes lotteryItem = gamer.LotteryData.TotalLotteryItems.Find(d => d.LotteryID == lotteryID);
        return lotteryItem != null ? lotteryItem.Times : 0;
    }
}
