/*
 * Derives and checks reward state for the local player held in LocalCache. RenewSignReward fills a
 * seven-day sign-in list with consecutive dates from the server date and with default rewards.
 * ValidateReward, IsRewardGetted and IsRewardCanGet compare a reward ID against the gamer's
 * history and pending reward lists. RenewRewardHistory zeroes the daily counts that
 * ValidateReward's daily limit reads. The ToReward overloads wrap game values or items as
 * ItemReward, and GetHallPresentList filters rewards for the hall.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Destiny.Framework;
using Destiny.Game;

public static class RewardHelper
{
    public static void RenewSignReward(this List<DailySignReward> listDailyReward)
    {
        // The loop reads indexes 0 to 6, so the list must hold at least seven entries or the
        // indexer throws.
        int signCount = 7;

        DateTime serverDate = LocalCache.ServerDateTime;
        int count = listDailyReward.Count;

        for (int i = 0; i < signCount; i++)
        {
            DailySignReward dailySignReward = listDailyReward[i];
            // A date is filled only when any part is zero, and existing dates are kept. serverDate
            // still advances on every pass, so entry i gets the server date plus i days. For
            // example, with a server date of 30 June, an empty third entry gets 2 July.
            if (dailySignReward.Year == 0 || dailySignReward.Month == 0 || dailySignReward.Day == 0)
            {
                dailySignReward.Year = serverDate.Year;
                dailySignReward.Month = serverDate.Month;
                dailySignReward.Day = serverDate.Day;
            }
            List<SignReward> rewardList = dailySignReward.RewardList;
            // A null or empty list is replaced by three identical default rewards.
            if (rewardList == null || rewardList.Count == 0)
            {
                List<SignReward> signRewardList = new List<SignReward>();
                signRewardList.Add(new SignReward
                {
                    Type = SignRewardType.GameValue,
                    ID = 2,
                    Number = 10
                });
                signRewardList.Add(new SignReward
                {
                    Type = SignRewardType.GameValue,
                    ID = 2,
                    Number = 10
                });
                signRewardList.Add(new SignReward
                {
                    Type = SignRewardType.GameValue,
                    ID = 2,
                    Number = 10
                });
                rewardList = signRewardList;                    
            }
            else
            {
                // Otherwise only the first three slots are repaired: a null slot is replaced in
                // place and a missing slot is appended. For example, [A, null] becomes [A,
                // default, default], and entries past the third are left as they are.
                for (int j = 0; j < 3; j++)
                {
                    if (j < rewardList.Count && rewardList[j] == null)
                    {
                        rewardList[j] = new SignReward
                        {
                            Type = SignRewardType.GameValue,
                            ID = 2,
                            Number = 10
                        };
                    }

                    if (j >= rewardList.Count)
                    {
                        rewardList.Add(new SignReward
                        {
                            Type = SignRewardType.GameValue,
                            ID = 2,
                            Number = 10
                        });
                    }
                }
            }
            // The assignment matters for the null-or-empty case, where rewardList is a new list.
            listDailyReward[i].RewardList = rewardList;
            serverDate = serverDate.AddDays(1);
        }
    } 

    #region 领奖

    //检查是否可以领取奖励
    public static bool ValidateReward(this RewardSource rewardSource, bool validateHistory = true)
    {
        if (rewardSource == null)
        {
            return false;
        }

        if (validateHistory)
        {
            // With no history entry the reward has never been claimed, so neither limit applies.
            RewardHistory rewardHistory = LocalCache.Gamer.RewardHistoryList.Find(rh => { return rh.RewardID == rewardSource.RewardID; });

            if (rewardHistory != null)
            {
                // A limit of zero or less means unlimited. For example, with MaxDailyNumber 3 and
                // DailyNumber 3 the claim is refused.
                if (rewardSource.MaxDailyNumber > 0 && rewardHistory.DailyNumber >= rewardSource.MaxDailyNumber)
                {
                    return false;
                }

                if (rewardSource.MaxTotalNumber > 0 && rewardHistory.TotalNumber >= rewardSource.MaxTotalNumber)
                {
                    return false;
                }
            }
        }
        return true;
    }

    /// <summary>
    /// 指定奖励是否已获得
    /// </summary>
    /// <param name="rewardID"></param>
    /// <returns></returns>
    public static bool IsRewardGetted(int rewardID)
    {
        // True only when a history entry exists and the reward is no longer pending in RewardList.
        return LocalCache.Gamer.RewardHistoryList.Has(t => t.RewardID == rewardID) && !IsRewardCanGet(rewardID);
    }

    /// <summary>
    /// 指定奖励是否可领取
    /// </summary>
    /// <param name="rewardID"></param>
    /// <returns></returns>
    public static bool IsRewardCanGet(int rewardID)
    {
        return LocalCache.Gamer.RewardList.Has(t => t.RewardID == rewardID);
    }

    #endregion 领奖

    /// <summary>
    /// 转换为Reward
    /// </summary>
    /// <param name="value"></param>
    /// <returns></returns>
    public static ItemReward ToReward(this GameValue value)
    {
        if (value == null)
        {
            return null;
        }
        // Only ValueType and Number are set, so ItemID keeps its default.
        return new ItemReward { ValueType = value.Type, Number = value.Value };
    }

    /// <summary>
    /// 转换为Reward
    /// </summary>
    /// <param name="item"></param>
    /// <returns></returns>
    public static ItemReward ToReward(this Item item)
    {
        if (item == null)
        {
            return null;
        }
        return new ItemReward { ItemID = item.ItemID, Number = item.Number };
    }

    /// <summary>
    /// 获取大厅奖励（没有过期，不是直降礼包，非累登，充值领钻）
    /// </summary>
    /// <param name="rewardList"></param>
    /// <param name="type">0=全部、1=类型不是好友赠礼、2=类型为好友赠礼</param>
    /// <returns></returns>
    public static List<Reward> GetHallPresentList(this List<Reward> rewardList, int type = 0)
    {
        // Rewards with null Data pass the type checks, so they stay in the list.
        List<Reward> ret = rewardList.Where(t => !t.HasExpired && !t.IsDirect_SpecialActivity && (t.Data == null || (t.Data.Type != RewardType.TotalSign && t.Data.Type != RewardType.ChargeRMB))).ToList();
        // A type of 1 keeps everything except FriendGift, including null Data, and 2 keeps only
        // FriendGift. Any other value returns the whole filtered list.
        if (type == 1)
        {
            //不是好友赠礼
            return ret.Where(t => t.Data == null || t.Data.Type != RewardType.FriendGift).ToList();
        }
        else if (type == 2)
        {
            //是好友赠礼
            return ret.Where(t => t.Data != null && t.Data.Type == RewardType.FriendGift).ToList();
        }

        return ret;
    }

    /// <summary>
    /// 刷新当日领取次数
    /// </summary>
    /// <param name="gamer"></param>
    public static void RenewRewardHistory(this LocalGamer gamer)
    {
        List<RewardHistory> list = gamer.RewardHistoryList.ToList();
        for (int i = 0, count = list.Count; i < count; i++)
        {
            RewardHistory rewardData = list.Get(i);
            if (rewardData != null)
            {
                // Only the daily count is reset, so TotalNumber limits in ValidateReward still
                // hold.
                rewardData.DailyNumber = 0;
            }
        }
    }
}
