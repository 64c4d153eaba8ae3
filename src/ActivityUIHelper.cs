/*
 * Static helpers that answer UI questions about activities, sign-in, shops, VIP cards, red
 * packets, lotteries and rewards by reading the player's cached state in LocalCache.Gamer, the
 * config tables in SourceCache and switches in GlobalVar. Most methods are read-only queries that
 * scan a list and return a flag, an item or a filtered list; the only state kept here is the
 * lazily built sign-time list. Several queries build on each other: group lists call the status
 * and progress helpers, and the fashion tab list calls the shop purchase check. Many small parsers
 * read tagged or delimited text out of activity descriptions and variable tables.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Destiny.Framework;
using Destiny.Game;

/// <summary>
/// Many methods are extension methods on cached player lists and config records, so they can be
/// called directly on those objects.
/// </summary>
public static class ActivityUIHelper
{
    //加载页面有限，初始化检查是否有活动
    public static bool HasActivityOpen()
    {
        bool flag = false;

        var activities = LocalCache.Gamer.SpecialActivityList ;
        // An activity counts only while StartTime <= now <= RemoveTime, both ends inclusive, and
        // only when it does not come from a collection.
        for ( int i = 0, iMax = activities.Count ; i < iMax ; i++ )
        {
            var current = activities[ i ];
            if ( TimeHelper.Now < current.StartTime ) continue;
            if ( TimeHelper.Now > current.RemoveTime ) continue;
            if ( current.Data.IsFromCollection ) continue;
            // The per-instance Icon takes priority over the config Data.Icon; the icon text must
            // parse to a non-negative tab number, and SafeToInt returns -1 on failure.
            if ( !string.IsNullOrEmpty( current.Icon ) )
            {
                int iconValue = current.Icon.SafeToInt( -1 );
                flag = iconValue >= 0;
            }
            else if ( !string.IsNullOrEmpty( current.Data.Icon ) )
            {
                int iconValue = current.Data.Icon.SafeToInt( -1 );
                flag = iconValue >= 0;
            }
        }

#region 头像框首冲
        //首冲
        bool hasFirstCharge = false;
        flag |= hasFirstCharge ;
#endregion

        //手机绑定
        bool hasBindMobile = GlobalVar.IsBindMobileOpen == 1;
        flag |= hasBindMobile ;
        //投资
        bool hasInvest = GlobalVar.ActivityInvest;
        flag |= hasInvest ;

        //成就点
        bool hasAchPoint = false;
        flag |= hasAchPoint ;

        bool hasOnceGift = false;
        flag |= hasOnceGift ;

        // Because this is true and combined with OR, the method returns true whatever the checks
        // before and after it find.
        bool alwaysOpen = true;
        flag |= alwaysOpen ;

        // Gold lottery counts as open when any displayed lottery entry has type Level2.
        bool goldLottery = CollectionHelper.Has( LocalCache.Gamer.LotteryData.DisplayList , t => t.Type == LotteryType.Level2 ) ;

        flag |= goldLottery ;


        bool hasShare = GlobalVar.IsShareOpen == 1;
        flag |= hasShare;

        bool hasCode = GlobalVar.EnableShareCode;
        flag |= hasCode;

        return flag ;
    }

    /// <summary>
    /// 通过列表获取标签活动类型
    /// </summary>
    /// <param name="specialActivityList"></param>
    /// <returns></returns>
    public static List<int> GetSpecialActivityTabList( List<SpecialActivity> specialActivityList )
    {
        List<int> list = new List<int>( );
        for ( int i = 0, iMax = specialActivityList.Count ; i < iMax ; i++ )
        {
            var current = specialActivityList[ i ];
            if ( TimeHelper.Now < current.StartTime ) continue;
            if ( TimeHelper.Now > current.RemoveTime ) continue;
            if ( !string.IsNullOrEmpty( current.Icon ) )
            {
                list.Add( current.Icon.SafeToInt( -1 ) );
            }
            else if ( !string.IsNullOrEmpty( current.Data.Icon ) )
            {
                list.Add( current.Data.Icon.SafeToInt( -1 ) );
            }
        }
        // Icons that failed to parse become -1 and are dropped here; fashion skin tabs are also
        // removed because GetFashionSkinTabList builds them separately with extra packed data.
        list.RemoveAll(l => l < 0);
        //时装商店处理
        list.RemoveAll(l => l == (int)ActivityTabType.FashionSkin);
        list.RemoveAll(l => l == (int)ActivityTabType.TimeFashionSkin);

        return list;
    }

    /// <summary>
    /// 通过列表获取标签活动类型
    /// </summary>
    /// <param name="specialActivityList"></param>
    /// <returns></returns>
    public static List<int> GetFashionSkinTabList( List<SpecialActivity> specialActivityList )
    {
        List<int> list = new List<int>( );
        for ( int i = 0, iMax = specialActivityList.Count ; i < iMax ; i++ )
        {
            var current = specialActivityList[ i ];
            if ( TimeHelper.Now < current.StartTime ) continue;
            if ( TimeHelper.Now > current.RemoveTime ) continue;
            // tab starts at 0 so an activity with no icon on either level never matches a fashion
            // tab.
            int tab = 0;
            if ( !string.IsNullOrEmpty( current.Icon ) )
            {
                tab = current.Icon.SafeToInt( -1 );
            }
            else if ( !string.IsNullOrEmpty( current.Data.Icon ) )
            {
                tab = current.Data.Icon.SafeToInt( -1 );
            }
            if (tab == (int)ActivityTabType.FashionSkin || tab == (int)ActivityTabType.TimeFashionSkin)
            {
                int extraID = getSpecialActivityExtraID(current);
                int shopID = getSpecialActivityShopID(current);
                // A shop that is sold out, or whose once-gift was already bought, hides its tab.
                if (IsSpecialShopHasBought(shopID) == true) continue;
                // Packs three values into one int: tab + extraID*1000 + shopID*1000000. For
                // example tab 7, extra 3 and shop 12 give 12003007. The fields can only be
                // separated again while tab and extraID stay below 1000.
                list.Add(tab + extraID * 1000 + shopID * 1000000);
            }

        }

        return list;
    }

    /// <summary>
    /// Reads the integer placed between [Extra] and [/Extra] in the config description. For example
    /// "...[Extra]25[/Extra]" gives 25. Without the opening tag the result is 0.
    /// </summary>
    private static int getSpecialActivityExtraID(SpecialActivity sp)
    {
        if (sp.Data.Description.IndexOf("[Extra]") == -1) return 0;
        int indexBegin = sp.Data.Description.IndexOf("[Extra]");
        int indexEnd = sp.Data.Description.IndexOf("[/Extra]");
        // The 7 is the length of "[Extra]", so the substring starts right after the opening tag
        // and ends just before the closing tag.
        string str = sp.Data.Description.Substring(indexBegin + 7, indexEnd - indexBegin - 7);
        int intVal;
        try
        {
            intVal = Int32.Parse(str);
        }
        catch
        {
            intVal = 0;
        }
        return intVal;
    }
    /// <summary>
    /// Same tag reader as getSpecialActivityExtraID, but for [ShopID]...[/ShopID]; 8 is the length
    /// of "[ShopID]". A missing tag or an unparsable value gives 0.
    /// </summary>
    private static int getSpecialActivityShopID(SpecialActivity sp)
    {
        if (sp.Data.Description.IndexOf("[ShopID]") == -1) return 0;
        int indexBegin = sp.Data.Description.IndexOf("[ShopID]");
        int indexEnd = sp.Data.Description.IndexOf("[/ShopID]");
        string str = sp.Data.Description.Substring(indexBegin + 8, indexEnd - indexBegin - 8);
        int intVal;
        try
        {
            intVal = Int32.Parse(str);
        }
        catch
        {
            intVal = 0;
        }
        return intVal;
    }
    /// <summary>
    /// 某活动是否开启
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public static bool IsSpecialActivityOpen(SpecialActivityType type)
    {
        return CollectionHelper.Has( LocalCache.Gamer.SpecialActivityList , s => s.Data.Type == type );
    }

    /// <summary>
    /// 某活动是否开启
    /// </summary>
    /// <param name="specialActivityID"></param>
    public static bool IsSpecialActivityOpen(int specialActivityID)
    {
        var sActivity = GetSpecialActivity(LocalCache.Gamer.SpecialActivityList, specialActivityID);
        if (sActivity == null) return false;
        return (sActivity.Status == ActivityStatus.Ongoing);
    }

    /// <summary>
    /// Maps the type to its config entry and then finds the player's instance by ID. The type is
    /// expected to have a SpecialActivitySource entry, because source is dereferenced without a
    /// check.
    /// </summary>
    public static SpecialActivity GetSpecialActivity(SpecialActivityType type)
    {
        var source = SourceCache<SpecialActivitySource>.GetSourceList().Find(t => t.Type == type);
        var sp = GetSpecialActivity(LocalCache.Gamer.SpecialActivityList, source.SpecialActivityID);
        return sp;
    }

    /// <summary>
    /// 获取活动组
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public static List<SpecialActivityGroup_UI> GetSpecialActivityGroup(SpecialActivityType type )
    {
        var source = SourceCache<SpecialActivitySource>.GetSourceList().Find(t => t.Type == type);
        return GetSpecialActivityGroupList(source);
    }

    public static List<SpecialActivityGroup_UI> GetSpecialActivityGroup(int specialdID)
    {
        var source = SourceCache< SpecialActivitySource >.GetSourceList().Find( t => t.SpecialActivityID == specialdID );
        return GetSpecialActivityGroupList( source );
    }

    #region 秘织珍宝


    /// <summary>
    /// 通过周几获取所有活动
    /// </summary>
    /// <param name="listActivity"></param>
    /// <param name="week"></param>
    /// <returns></returns>
    public static List<Activity_UI> GetListActivityByWeek(this List<SecretLand> listActivity, int week)
    {
        var secretList = new List<Activity_UI>();

        // A null list is treated as empty, so the result is an empty list instead of an exception.
        int count = listActivity?.Count ?? 0;
        for ( int i = 0; i < count; i++ )
        {
            var secretLand = listActivity.Get( i );
            if ( secretLand.IsAllDay )
            {
                secretList.Add(new Activity_UI
                {
                    Name = secretLand.Data.Name,
                    IsAllDay = true
                });
            }
            else
            {
                if (secretLand.OpenWeekDays.Count > 0 && !secretLand.OpenWeekDays.Contains(week)) continue;
                if ( secretLand.OpenTimeList.Count > 0 )
                {
                    for ( int j = 0; j < secretLand.OpenTimeList.Count; j++ )
                    {
                        secretList.Add(new Activity_UI {
                            Name = secretLand.Data.Name,
                            OpenTime = secretLand.OpenTimeList.Get( j )
                        });
                    }
                }
            }
        }
        return secretList;
    }
    #endregion

    #region 签到
    /// <summary>
    /// Cache for the parsed sign-in time windows; null until GetSignTime or RenewSignTime first
    /// runs.
    /// </summary>
    private static List<TimeDurationSpan> _signTime;

    /// <summary>
    /// 获取签到时间
    /// </summary>
    /// <returns></returns>
    public static List<TimeDurationSpan> GetSignTime()
    {
        if ( _signTime == null )
        {
            RenewSignTime( ) ;
        }

        return _signTime ;
    }

    /// <summary>
    /// Parses GlobalVar.SignTime, written as "start_end;start_end", into spans. For example
    /// "0_3600000;7200000_10800000" gives two spans.
    /// </summary>
    public static void RenewSignTime( )
    {
        List< TimeDurationSpan > times = new List< TimeDurationSpan >( ) ;
        try
        {
            string signTimeStr = GlobalVar.SignTime ;
            string[] signTimeList = StringHelper.SplitTrim( signTimeStr , ";" ) ;
            foreach ( string tStr in signTimeList )
            {
                string[] timeRange = StringHelper.SplitTrim( tStr , "_" ) ;
                times.Add(new TimeDurationSpan(timeRange.GetInt(0), timeRange.GetInt(1))); //毫秒
            }
        }
        catch ( Exception ex )
        {
            Logger.Log( ex ) ;
        }

        _signTime = times ;
    }

    //某一天签到的奖励
    public static SignReward GetSignReward(int year, int month, int day, int times)
    {
        if (times >= GlobalVar.MaxDailySignRewardTimes) return null;
        var signRewardInfo = LocalCache.Gamer.SignRewardList.Find(r => r.Year == year && r.Month == month && r.Day == day);

        if ( signRewardInfo == null || signRewardInfo.RewardList.Get( times ) == null)
        {
            SignReward x = new SignReward();
            x.Type = SignRewardType.GameValue;
            x.ID = 2;
            x.Number = 10;
            return x;
        }

        return signRewardInfo.RewardList.Get(times);
    }

    /// <summary>
    /// Picks the first unclaimed cumulative sign-in reward for the month, in ascending CompareValue
    /// order; null when every tier is claimed or none is configured.
    /// </summary>
    public static RewardSource GetTotalSignReward(int month)
    {
        var list = SourceCache<RewardSource>.GetSourceList().ToList().FindAll(t => t.Type == RewardType.TotalSign && t.RelatedValue == month).OrderBy(file => file.CompareValue).ToList();
        for ( int i = 0, iMax = list.Count ; i < iMax ; i++ )
        {
            var current = list.Get( i );
            if ( !RewardHelper.IsRewardGetted( current.RewardID ) )
            {
                return current;
            }
        }
        return null;
    }
    #endregion

    /// <summary>
    /// 首冲是否领取
    /// </summary>
    /// <returns></returns>
    public static bool IsFirstChargeRewardGetted( )
    {
        var list = SourceCache<RewardSource>.GetSourceList().ToList().Find(t => t.Type == RewardType.ChargeRMB);
        if ( list == null ) return true;
        return RewardHelper.IsRewardGetted(list.RewardID);
    }

    /// <summary>
    /// 首冲是否可领
    /// </summary>
    /// <returns></returns>
    public static bool IsFirstChargeRewardCanGet()
    {
        var list = SourceCache<RewardSource>.GetSourceList().ToList().Find(t => t.Type == RewardType.ChargeRMB);
        if ( list == null ) return false;
        return RewardHelper.IsRewardCanGet( list.RewardID ) ;
    }
    #region 全民招聘活动
    /// <summary>
    /// 通过活动获 取活动具体内容
    /// </summary>
    /// <param name="source"></param>
    /// <returns></returns>
    public static List<SpecialActivityGroup_UI> GetSpecialActivityGroupList(this SpecialActivitySource source , bool needSort = true )
    {
        List<SpecialActivityGroup_UI> listData = new List<SpecialActivityGroup_UI>();
        if (source.GroupList.Count == 0) return listData;
        for (int i = 0; i < source.GroupList.Count; i++)
        {
            var group_ui = new SpecialActivityGroup_UI();
            group_ui.Group = source.GroupList.Get( i );
            group_ui.Objective = source.ObjectiveList.Find(t => t.Group == group_ui.Group.Group);
            group_ui.SpecityActivityID = source.SpecialActivityID;
            group_ui.SpActivityUniqueID = getSpecialActivityUniqueID(source);
            group_ui.Status = getSpecialActivityStatus(source.SpecialActivityID, group_ui.Group.RewardID, group_ui.Group.Group);
            listData.Add(group_ui);
        }

        if ( needSort )
        {
            // OrderByDescending is stable, so rows keep their config order within each status:
            // claimable (1) first, then 0, then claimed (-1), then -2.
            listData = listData.OrderByDescending(t => t.Status).ToList();
        }

        return listData;
    }

    /// <summary>
    /// Returns the player's instance UniqueID, or Guid.Empty when the player has no instance of
    /// this activity.
    /// </summary>
    private static Guid getSpecialActivityUniqueID(SpecialActivitySource source)
    {
        var spActity = LocalCache.Gamer.SpecialActivityList.Find(t => t.SpecialActivityID == source.SpecialActivityID);
        if (spActity != null)
        {
            return spActity.UniqueID;
        }
        return new Guid();
    }

    /// <summary>
    /// Status codes: 1 means done and claimable, -1 means done and claimed, -2 means not done and
    /// the objective's day has already passed, and 0 covers everything else, including having no
    /// progress record.
    /// </summary>
    private static int getSpecialActivityStatus(int specialActID, int rewardID, int group)
    {
        var currentData = GetSpecialProgress(LocalCache.Gamer.SpecialActivityData, specialActID, group);
        if (currentData == null) return 0;
        if (IsSpecialActivityProgressDone(currentData))
        {
            if (RewardHelper.IsRewardCanGet(rewardID)) return 1;
            if (RewardHelper.IsRewardGetted(rewardID)) return -1;
        }
        else
        {
            var activityData = SourceCache<SpecialActivitySource>.GetSource(specialActID);
            // maxValue is the 1-based day count since DailyChargeRMBStartDate. For example, a
            // start date three days before today gives 3 + 1 = 4, so a daily objective with
            // TriggerValue 2 is past (2 < 4) and returns -2.
            int maxValue = Convert.ToInt32((DateTimeHelper.GetTodayZero(TimeHelper.Now) - LocalCache.Gamer.SpecialActivityData.DailyChargeRMBStartDate).TotalDays) + 1;
            var obj = activityData.ObjectiveList.Find(t => t.Group == group);
            if (obj != null)
            {
                // Only daily-total and any-charge objectives are marked as past; other trigger
                // types stay at 0.
                if (obj.TriggerType == ObjectiveTriggerType.DailyTotalCharge || obj.TriggerType == ObjectiveTriggerType.ActivityChargeAny)
                {
                    if (obj.TriggerValue < maxValue)
                    {
                        return -2;
                    }
                }
            }
        }
        return 0;
    }
    #endregion

    #region 活动Helper

    /// <summary>
    /// 通过ID获取活动信息
    /// </summary>
    /// <param name="listActivity"></param>
    /// <param name="spActivityID"></param>
    /// <returns></returns>
    public static SpecialActivity GetSpecialActivity(this List<SpecialActivity> listActivity, int spActivityID)
    {
        // Returns the first instance with the ID, or null.
        return listActivity.Find(t => t.SpecialActivityID == spActivityID);
    }

    /// <summary>
    /// 根据活动活动类型获取活动信息
    /// </summary>
    /// <param name="listActivity"></param>
    /// <param name="spActType"></param>
    /// <returns></returns>
    public static SpecialActivity GetSpecialActivity(this List<SpecialActivity> listActivity, SpecialActivityType spActType)
    {
        // Matches on the config type, so when several instances share a type only the first is
        // returned.
        return listActivity.Find(t => t.Data.Type == spActType);
    }

    /// <summary>
    /// 获取数据进度
    /// </summary>
    /// <param name="activityID">活动ID</param>
    /// <param name="groupID">分页ID</param>
    /// <returns></returns>
    public static SpecialActivityProgress GetSpecialProgress(this GamerSpecialActivityData activityData, int activityID, int groupID)
    {
        return activityData.ProgressList.Find(t=>t.SourceID == activityID && t.Group == groupID) ;
    }

    /// <summary>
    /// 是否达到要求
    /// </summary>
    /// <param name="progress"></param>
    /// <returns></returns>
    public static bool IsSpecialActivityProgressDone(this SpecialActivityProgress progress)
    {
        if ( progress == null ) return false;
        return progress.ObjectiveList.All( t => t.IsComplete ) ;
    }

    /// <summary>
    /// 是否达到要求
    /// </summary>
    /// <param name="spActivityID"></param>
    /// <param name="group"></param>
    /// <returns></returns>
    public static bool IsSpecialActivityProgressDone(int spActivityID, int group)
    {
        var progress = GetSpecialProgress(LocalCache.Gamer.SpecialActivityData, spActivityID, group);
        return progress != null && progress.ObjectiveList.All(t => t.IsComplete);
    }

    /// <summary>
    /// 获取VIP特殊奖励list
    /// </summary>
    /// <param name="idList"></param>
    /// <returns></returns>
    public static List<VIPRewardSource> GetSpecialVIPRewardDataList(this List<int> idList)
    {
        List<VIPRewardSource> list = new List<VIPRewardSource>();
        list = idList.Select(id => SourceCache<VIPRewardSource>.GetSource(id)).ToList();
        return list;
    }

    /// <summary>
    /// Null when the player has no cards or none at that level.
    /// </summary>
    public static MonthCardData GetVIPCardByLevel(this GamerVIPData vipData, int level)
    {
        if ( vipData.CardList.Count == 0 ) return null;
        return vipData.CardList.Find(c=>c.CardLevel == level);
    }

    /// <summary>
    /// Merges buffs by type, adding values instead of creating duplicates. For example, adding
    /// (Attack, 5) to an existing (Attack, 3) leaves one entry with 8.
    /// </summary>
    public static void AddBuff(this List<VIPCardBuff> buffList, VIPBuffType type, int value)
    {
        var bb = buffList.Find(b => b.Type == type);
        if (bb == null)
        {
            buffList.Add(new VIPCardBuff(type, value));
        }
        else
        {
            bb.Value += value;
        }
    }

    /// <summary>
    /// Always returns two entries, TechCoin then RMB; a currency missing from the pot gets a new
    /// zero-valued entry that is not added to the pot itself.
    /// </summary>
    public static List<GameValue> GetSavingPotReward(this GamerVIPData vipData)
    {
        List<GameValue> list = new List<GameValue>();
        List<GameValueType> typeList = new List<GameValueType>() { GameValueType.TechCoin, GameValueType.RMB };
        for ( int i = 0, iMax = typeList.Count ; i < iMax ; i++ )
        {
            GameValueType type = typeList.Get( i ) ;
            var item = vipData.SavingPot.ValueList.Find(t => t.Type == type);
            if (item == null)
            {
                item = new GameValue { Type = type, Value = 0 };
            }
            list.Add(item);
        }
        return list;
    }
    #endregion

    #region 月卡功能
    public static bool HasVIPCard(this GamerVIPData vipData, int cardLevel)
    {
        return vipData.CardList.Has(t => t.CardLevel == cardLevel);
    }

    #endregion

    /// <summary> 判断是否有可领累积登陆奖励 </summary>
    public static bool HasOnlineRewardCanGet( )
    {
        List< OnlineRewardSource > list = SourceCache< OnlineRewardSource >.GetSourceList( ).OrderBy( t => t.Order ).ToList( );
        bool canGet = false ;

        for ( int i = 0 , iMax = list.Count ; i < iMax ; i++ )
        {
            var mConfig = list.Get( i ) ;
            bool getted = LocalCache.Gamer.OnlineRewardData.HistoryList.Has( t => t == mConfig.Order ) ;
            if ( getted )
            {
                //已经领过该次累积登陆奖励
                continue ;
            }

            int onlineTime = LocalCache.Gamer.RewardOnlineTime ;
            // OnlineTime is multiplied by 60 to match RewardOnlineTime; for example a tier with
            // OnlineTime 5 needs RewardOnlineTime >= 300.
            int targetTime = mConfig.OnlineTime * 60 ;

            if ( onlineTime >= targetTime )
            {
                //在线时间已足够领取累积登陆奖励
                canGet = true ;
            }
        }

        return canGet ;
    }

    /// <summary> 活动过程中是否还有奖励可领取 </summary>
    public static bool HasOnlineRewardActivity()
    {
        List<OnlineRewardSource> list = SourceCache<OnlineRewardSource>.GetSourceList().OrderBy(t => t.Order).ToList();
        bool hasActivity = false;

        for ( int i = 0, iMax = list.Count ; i < iMax ; i++ )
        {
            var mConfig = list.Get( i ) ;
            bool getted = LocalCache.Gamer.OnlineRewardData.HistoryList.Has(t => t == mConfig.Order);
            if (!getted)
            {
                hasActivity = true;
            }
        }
        return hasActivity;
    }

    /// <summary>
    /// 获取当前可重置累积登陆奖励
    /// </summary>
    /// <returns></returns>
    public static OnlineRewardSource GetCurrentOnlineReward()
    {
        var list = SourceCache<OnlineRewardSource>.GetSourceList().OrderBy(t => t.Order).ToList();

        for ( int i = 0, iMax = list.Count ; i < iMax ; i++ )
        {
            var data = list.Get( i ) ;
            bool has = LocalCache.Gamer.OnlineRewardData.HistoryList.Has( t => t == data.Order ) ;
            if ( !has )
            {
                return data;
            }
        }
        return null;
    }
    #region 特殊商店

    /// <summary>
    /// 获取特价购买记录
    /// </summary>
    /// <param name="shop"></param>
    /// <returns></returns>
    public static SpecialShopHistory GetSpecialShopHistory(SpecialShop shop)
    {
        if (shop == null) return null;

        var List = LocalCache.Gamer.SpecialActivityData.SpecialShopHistoryList;
        return List.Find(t => t.SpecialShopID == shop.SpecialShopID && t.RecordTime == shop.HistoryRenewDate);
    }

    /// <summary>
    /// 获取特价购买记录By特殊商店资源
    /// </summary>
    /// <param name="shop"></param>
    /// <returns></returns>
    public static SpecialShopHistory GetSpecialShopHistoryBySource(SpecialShopSource shop)
    {
        if (shop == null) return null;

        var List = LocalCache.Gamer.SpecialActivityData.SpecialShopHistoryList;
        return List.Find(t => t.SpecialShopID == shop.SpecialShopID );
    }

    /// <summary>
    /// IDs below 900 are regular special shops. Any other ID is a once-gift: 999 maps to gift type
    /// 3, 998 to 2, and the rest to 1, and that type is checked in the bought once-gift list.
    /// </summary>
    public static bool IsSpecialShopHasBought(int shopID)
    {
        if (shopID < 900)
        {
            var shop = LocalCache.Gamer.SpecialShopList.Find(t => t.SpecialShopID == shopID);
            if (shop == null) return false;

            var his = GetSpecialShopHistory(shop);

            // Despite its name, boughtTimes holds the purchases remaining. For example MaxTimes 3
            // with BuyTimes 3 gives 0, so the shop counts as sold out; an unknown shop counts as
            // not bought.
            int boughtTimes = his != null ? (shop.MaxTimes - his.BuyTimes) : shop.MaxTimes;
            return boughtTimes <= 0;
        }
        else
        {
            int type = 1;
            if (shopID == 999) type = 3;
            else if (shopID == 998) type = 2;
            return LocalCache.Gamer.VIPData.OnceGiftList.IndexOf(type) >= 0;
        }
    }


    /// <summary>
    /// 获取特价商店UI排序
    /// </summary>
    /// <returns></returns>
    public static List<SpecialShopGrid_UI> GetSpecialShopGridList()
    {
        List<SpecialShopGrid_UI> list = new List<SpecialShopGrid_UI>();
        List<SpecialShop> shopList = LocalCache.Gamer.SpecialShopList.Where(t => t.Order >= 0 && t.IsExpired == false && t.IsSpecialCollectionShop == false).ToList();
        for (int i = 0; i < shopList.Count; i++)
        {
            SpecialShop shop = CollectionHelper.Get<SpecialShop>(shopList, i);
            // The effective rank is the instance Rank when it is non-zero, otherwise the config
            // Rank; the same expression is used for lookup and for new grids so both agree.
            SpecialShopGrid_UI grid = list.Find(t => t.Rank == (shop.Rank != 0 ? shop.Rank : shop.Data.Rank));
            if (grid == null)
            {
                grid = new SpecialShopGrid_UI();
                grid.Rank = shop.Rank != 0 ? shop.Rank : shop.Data.Rank;
                list.Add(grid);
            }
            grid.ShopItemList.Add(shop);
        }

        list = list.OrderBy(t => t.Rank).ToList();
        return list;
    }
    #endregion

    #region 活动掉落
    /// <summary>
    /// 章节内是否有时时装掉
    /// </summary>
    /// <param name="chapter"></param>
    /// <returns></returns>
    public static bool HasCopyDropActivity(ChapterSource chapter)
    {
        bool flag = false;
        for ( int j = 0, jMax = chapter.CopyList.Count ; j < jMax ; j++ )
        {
            flag = HasCopyActivityDrop( chapter.CopyList.Get( j ).CopyID ) ? true : flag;
        }
        return flag;
    }

    /// <summary>
    /// 副本内是否有时装掉落
    /// </summary>
    /// <param name="copyID"></param>
    /// <returns></returns>
    public static bool HasCopyActivityDrop(int copyID = 0)
    {
        var activity = LocalCache.Gamer.SpecialActivityList.Find(t => t.Data != null && t.Data.Type == SpecialActivityType.CopyDropActivity);
        if ( copyID == 0 )
        {
            return activity != null ;
        }

        if ( activity == null ) return false;
        string varStr = activity.VarTable.Get(0);
        string[] dropList = varStr.SplitTrim("&");
        for (int i = 0; i < dropList.Length; i++)
        {
            string dropStr = dropList[i];
            try
            {
                string[] splitList = dropStr.SplitTrim("_");
                var idList = splitList.GetListInt(0);
                // Type and rate are parsed even though only the ids decide the match, so an entry
                // with an invalid type or rate throws and is skipped.
                var dropType = splitList.GetEnum<CopyDropActivityType>(1);
                var rate = splitList.GetInt(2);
                if (idList.Has(t => t == 0 || t == copyID))
                {
                    return true;
                }
            }
            catch ( Exception )
            {
                //抛出错误也继续走流程
            }
        }
        return false;
    }

    /// <summary>
    /// Parses the same "ids_type_rate&amp;..." table into drop records; malformed entries are
    /// skipped, and no activity gives an empty list.
    /// </summary>
    public static List<CopyDropActivity> GetCopyActivityDropList()
    {
        List<CopyDropActivity> list = new List<CopyDropActivity>();

        var activity = LocalCache.Gamer.SpecialActivityList.Find(t => t.Data != null && t.Data.Type == SpecialActivityType.CopyDropActivity);
        if (activity == null) return list;

        string varStr = activity.VarTable.Get(0);
        string[] dropList = varStr.SplitTrim("&");
        for (int i = 0; i < dropList.Length; i++)
        {
            string dropStr = dropList[i];
            try
            {
                string[] splitList = dropStr.SplitTrim("_");
                var idList = splitList.GetListInt(0);
                var dropType = splitList.GetEnum<CopyDropActivityType>(1);
                var rate = splitList.GetInt(2);
                list.Add(new CopyDropActivity(idList, dropType, rate));
            }
            catch ( Exception )
            {
                //抛出错误也继续走流程
            }
        }
        return list;
    }

    #endregion

    #region 成就点
    public static bool HasAchievmentPointReward()
    {
        // The sort puts unclaimed rewards first, then orders them by ascending CompareValue, so
        // the cheapest unclaimed tier is checked first.
        var rewardList = SourceCache<RewardSource>.GetSourceList().Where(t => t.SourceVersion >= 0 && t.Type == RewardType.Achievement)
                    .OrderBy(t => RewardHelper.IsRewardGetted(t.RewardID)).ThenBy(t => t.CompareValue).ToList();
        for ( int i = 0, iMax = rewardList.Count ; i < iMax ; i++ )
        {
            var reward = rewardList.Get( i ) ;
            if ( RewardHelper.IsRewardGetted( reward.RewardID ) )
            {
                continue;
            }

            // Any unclaimed tier whose CompareValue passes ValidateCost for achievement points
            // makes a reward available.
            if ( GamerValidateHelper.ValidateCost( LocalCache.Gamer , GameValueType.AchievementPoint , reward.CompareValue ) )
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 是否还可领循环奖励
    /// </summary>
    /// <param name="specialActivityID"></param>
    /// <returns></returns>
    public static bool HasLoopRewardCanGet(int specialActivityID)
    {
        var specialActivity = LocalCache.Gamer.SpecialActivityList.Find(s => s.SpecialActivityID == specialActivityID);
        if (specialActivity == null) return false;
        if (specialActivity.Status != ActivityStatus.Ongoing) return false;
        var loopReward = LocalCache.Gamer.SpecialActivityData.LoopRewardHistoryList.Find(his => his.ActivityID == specialActivityID);
        if (loopReward == null) return true;

        //下次刷新时间是否已到
        double remain = TimeHelper.GetRemainTime(loopReward.NextDrawTime);
        return remain <= 0;
    }


    /// <summary>
    /// 获取循环奖励
    /// </summary>
    /// <returns></returns>
    public static int GetLoopRewardSec(int specialActivityID)
    {
        var specialActivity = LocalCache.Gamer.SpecialActivityList.Find(s => s.SpecialActivityID == specialActivityID);
        if (specialActivity == null) return 24*3600000;
        if (specialActivity.Status != ActivityStatus.Ongoing) return 24 * 100 * 3600;
        var loopReward = LocalCache.Gamer.SpecialActivityData.LoopRewardHistoryList.Find(his => his.ActivityID == specialActivityID);
        if (loopReward == null) return 0;

        //下次刷新时间是否已到
        double remain = TimeHelper.GetRemainTime(loopReward.NextDrawTime);
        return (int)remain;
    }
    #endregion

    /// <summary>
    /// Pulls the first [t], [d], [b] and [i] sections out of the text. For example
    /// "[t]Pack[/t][i]101,102[/i]" sets Title to "Pack" and ItemIDList to {101, 102}. A missing tag
    /// leaves its field unset, and '.' does not cross line breaks, so a tag pair split over lines
    /// does not match.
    /// </summary>
    public static OnlyShowItem_UI GetOnlyShowItemData(string txt)
    {
        OnlyShowItem_UI showItemData = new OnlyShowItem_UI();
        string titlePattern = @"\[t\].*?\[/t\]";
        string des1Pattern = @"\[d\].*?\[/d\]";
        string itemIDsPattern = @"\[i\].*?\[/i\]";
        string des2Pattern = @"\[b\].*?\[/b\]";
        var titleMC = Regex.Matches(txt, titlePattern);
        var des1MC = Regex.Matches(txt, des1Pattern);
        var itemIDsMC = Regex.Matches(txt, itemIDsPattern);
        var des2MC = Regex.Matches(txt, des2Pattern);
        if (titleMC.Count > 0)
            showItemData.Title = titleMC[0].Value.Replace("[t]", string.Empty).Replace("[/t]", string.Empty);
        if (des1MC.Count > 0)
            showItemData.Description1 = des1MC[0].Value.Replace("[d]", string.Empty).Replace("[/d]", string.Empty) ;
        if (des2MC.Count > 0)
            showItemData.Description2 = des2MC[0].Value.Replace("[b]", string.Empty).Replace("[/b]", string.Empty);
        if (itemIDsMC.Count > 0)
            showItemData.ItemIDList = itemIDsMC[0].Value.Replace("[i]", string.Empty).Replace("[/i]", string.Empty).SplitTrim(",").Select(i => Convert.ToInt32(i)).ToList();

        return showItemData;
    }

    #region 一次性礼包
    //是否有未完成的一次性礼包   
    public static bool HasOnceRMBGift()
    {
        if ( !LocalCache.Gamer.HasCreated ) return false;
        var gifts = SourceCache<OnceRMBGiftSource>.GetSourceList().ToList();
        var boughtGifts = LocalCache.Gamer.VIPData.OnceGiftList;
        for ( int i = 0, iMax = gifts.Count ; i < iMax ; i++ )
        {
            if ( boughtGifts.IndexOf( gifts[ i ].OnceShopID ) < 0 )
            {
                return true;
            }
        }
        return false;
    }
    #endregion

    #region 红包

    /// <summary>
    /// Takes the earliest non-expired packet by StartTime and returns it only if it started no more
    /// than 3 calendar days ago, counted between midnights. For example a start three days back is
    /// kept and four days back gives null.
    /// </summary>
    public static RedPacketDisplay GetCurrentRedPacket()
    {
        List<RedPacketDisplay> unReceivedPacketList = LocalCache.Gamer.RedPacketList.Where(t=>t.HasExpired == false).OrderBy(t => t.StartTime).ToList();
        RedPacketDisplay unReceivedPacket = unReceivedPacketList.FirstOrDefault();
        if (unReceivedPacket!=null)
        {
            var now = DateTimeHelper.GetTodayZero(TimeHelper.Now);
            if ((now - DateTimeHelper.GetTodayZero(unReceivedPacket.StartTime)).Days <=3)
            {
                return unReceivedPacket;
            }
        }
        return null;
    }

    /// <summary>
    /// Earliest non-expired, unopened packet that has not been rewarded yet; null when none is
    /// left.
    /// </summary>
    public static RedPacketDisplay GetNextRedPacket()
    {
        List<RedPacketDisplay> unReceivedPacketList = LocalCache.Gamer.RedPacketList.Where(t => t.HasExpired == false && t.HasOpened == false).OrderBy(t => t.StartTime).ToList();
        for (int i = 0; i < unReceivedPacketList.Count; i++)
        {
            var data = unReceivedPacketList.Get( i ) ;
            if ( data.HasRewarded ) continue ;
            return data;
        }
        return null;
    }

    /// <summary>
    /// 是否领取过一次性红包
    /// </summary>
    /// <param name="uniqueid"></param>
    /// <returns></returns>
    public static bool HasGetCurRedPacket(Guid uniqueid)
    {
        var redPacket = LocalCache.Gamer.RedPacketList.Find(t => t.UniqueID == uniqueid);
        if (redPacket == null) return false;
        var hisData = LocalCache.Gamer.SpecialActivityData.RedPacketHistoryList.Find(t => t.RedPacketID == redPacket.UniqueID);
        return hisData != null;
    }

    #endregion

    #region 充值换钻

    /// <summary>
    /// 当前充值换钻的进度
    /// </summary>
    /// <returns></returns>
    public static RMBBuyRMBStep GetRMBBuyRMBStep()
    {
        var mActivity = LocalCache.Gamer.RmbBuyRmbActivity;
        if (mActivity == null || mActivity.UniqueID == Guid.Empty) return null;
        var steps = mActivity.StepList.OrderBy(step => step.Step).ToList();
        var history = GetRMBBuyHistory(mActivity.UniqueID);
        if (history == null)
        {
            return steps.FirstOrDefault();
        }
        for ( int i = 0, iMax = steps.Count ; i < iMax ; i++ )
        {
            var step = steps.Get( i ) ;
            if ( history.StepList.Has( t => t.ID == step.Step ) )
            {
                continue ;
            }
            return step;
        }
        return null;
    }

    /// <summary>
    /// 获取历史
    /// </summary>
    /// <param name="uniquieID"></param>
    /// <returns></returns>
    public static RMBBuyRMBHistory GetRMBBuyHistory(Guid uniquieID)
    {
        return LocalCache.Gamer.SpecialActivityData.RMBBuyRMBHistoryList.Find(t=>t.UniqueID == uniquieID);
    }

    #endregion

    #region 全球探险
    /// <summary>
    /// freeTimes is 1 minus today's used free draws. When nextTime is MaxValue or default there is
    /// no cooldown to wait for; otherwise the cooldown must also have run out.
    /// </summary>
    public static bool HasGlobalAdvetureFree()
    {
        var gamerData = LocalCache.Gamer.LotteryData;
        var data = gamerData.DisplayList.Find(t => t.LotteryID == GlobalVar.GlobalAdventureLotteryID);
        if (data == null) return false;
        int freeTimes = 1 - LotteryHelper.GetDailyFreeTimes(GlobalVar.GlobalAdventureLotteryID);
        var nextTime = LotteryHelper.GetNextFreeDrawTime(GlobalVar.GlobalAdventureLotteryID, 1);
        if (nextTime == DateTime.MaxValue || nextTime == default(DateTime))
        {
            return freeTimes > 0;
        }
        else
        {
            int downTime = (int)TimeHelper.GetRemainTime(nextTime);
            return downTime <= 0 && freeTimes > 0;
        }
    }

    /// <summary>
    /// Returns -1 when no free draw is left or the lottery is not displayed, 0 when a free draw has
    /// no cooldown, and otherwise the remaining cooldown from GetRemainTime.
    /// </summary>
    public static int GetGlobalAdventureFreeTime()
    {
        var gamerData = LocalCache.Gamer.LotteryData;
        var data = gamerData.DisplayList.Find(t => t.LotteryID == GlobalVar.GlobalAdventureLotteryID);
        if (data == null) return -1;
        int freeTimes = 1 - LotteryHelper.GetDailyFreeTimes(GlobalVar.GlobalAdventureLotteryID);
        var nextTime = LotteryHelper.GetNextFreeDrawTime(GlobalVar.GlobalAdventureLotteryID, 1);
        if (nextTime == DateTime.MaxValue || nextTime == default(DateTime))
        {
            return freeTimes <= 0 ? -1 : 0;
        }
        else
        {
            int downTime = (int)TimeHelper.GetRemainTime(nextTime);
            return freeTimes <= 0 ? -1 : downTime;
        }
    }
    #endregion


    #region 分享/邀请奖励
    /// <summary>
    /// Any positive ShareRewardID means a share reward is pending.
    /// </summary>
    public static bool HasShareReward()
    {
        if (LocalCache.Gamer.ShareRewardID > 0)
        {
            return true;
        }
        return false;
    }
    #endregion

    #region 投资
    /// <summary>
    /// Uses investment config 1. It is true when investment is enabled, the player bought it, and
    /// any unclaimed tier's Value is at or below the player's level; every tier is checked.
    /// </summary>
    public static bool HasInvestReward()
    {
        bool flag = false;
        if (!GlobalVar.ActivityInvest) return flag;
        var source = SourceCache<LevelInvestmentSource>.GetSource(1);
        if (source == null) return flag;
        var rewards = source.RewardList.ToList();
        for ( int i = 0 ; i < rewards.Count ; i++ )
        {
            flag = _checkInvestReward( rewards[ i ] ) ? true : flag;
        }

        return flag;
    }
    /// <summary>
    /// A tier is claimed when its Order is in InvestmentHistoryList; otherwise it needs the
    /// purchase and enough player level.
    /// </summary>
    private static bool _checkInvestReward(ValueRewardConfig config)
    {
        bool getted = LocalCache.Gamer.VIPData.InvestmentHistoryList.Has(t => t == config.Order);
        if (getted) return false;
        bool bought = LocalCache.Gamer.VIPData.HasBoughtInvestLevel;
        return bought && LocalCache.Gamer.Level >= config.Value;
    }
    #endregion

    #region 分享邀请

    /// <summary>
    /// True when any buddy level-up share-code reward passes ValidateShareReward.
    /// </summary>
    public static bool HasInviteReward()
    {
        bool flag = false;
        var rewards = SourceCache<RewardSource>.GetSourceList().Where(r => r.SourceVersion >= 0 && r.Type == RewardType.ShareCodeBuddyLevelUp).ToList();
        for ( int i = 0 ; i < rewards.Count ; i++ )
        {
            flag = ValidateShareReward( rewards[ i ] ) ?true : flag;
        }

        return flag;
    }

    /// <summary>
    /// All checks must pass: correct type, ValidateReward, enough invited players (RelatedValue
    /// &lt;= InviteNumber) and not yet claimed. For example RelatedValue 5 with InviteNumber 3
    /// fails.
    /// </summary>
    private static bool ValidateShareReward(RewardSource rewardData)
    {
        bool couldGet = true;
        if (rewardData == null || rewardData.Type != RewardType.ShareCodeBuddyLevelUp)
        {
            couldGet = false;
        }
        if (!RewardHelper.ValidateReward(rewardData, true))
        {
            couldGet = false;
        }

        if (rewardData.RelatedValue > LocalCache.Gamer.InviteNumber)
        {
            couldGet = false ;
        }

        bool gotted = RewardHelper.IsRewardGetted(rewardData.RewardID);
        return couldGet && !gotted;
    }
    #endregion
}
