/*
 * Keeps the client's cached game data and its red-point notification bubbles current by reacting
 * to game events, and pulls data from the server after login, daily renewal and app resume. Start
 * binds the component to ClientNotifier, and its Observer-tagged methods then handle events. After
 * gamer info arrives, coroutines send many queries spread over successive frames, and each query
 * is skipped while SystemLockHelper reports its system locked. A level-up sends only the queries
 * for systems that became unlocked between the old and new level. The check methods for smithy,
 * shop, lottery, academy and canteen read loaded data, or fall back to the server RedPointTable.
 * When an item is still running they arm a TimerManager timeout to check again once it finishes.
 * The pauseTime field links pause, resume and OnRefreshServerTime, which decides between a full
 * daily renew and a lighter refresh.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Destiny;
using Destiny.Framework;
using Destiny.Game;
using Destiny.Mijing;

/// <summary>
/// Holds only two pieces of its own state; all other data lives in LocalCache and the cache
/// singletons it updates.
/// </summary>
public class DataListener : MonoBehaviour 
{
	/// <summary>
	/// DateTime.MinValue means no pause has been recorded yet, and the resume path then skips the
	/// server-time query. OnApplicationPause sets the field, and OnRefreshServerTime moves it
	/// forward to the current time.
	/// </summary>
	DateTime pauseTime = DateTime.MinValue;

    /// <summary>
    /// Counts GamerInfoDataNotify events. The first event runs only the required-data batch; every
    /// later one also runs the longer DelayToQuery batch.
    /// </summary>
    int receiveGamerTimes = 0;

	void Start () 
	{
		// Registers this object so its Observer methods receive notifier events; OnDestroy undoes
		// it with Unbind.
		ClientNotifier.GetInstance().Bind(this);
		// Schedules UIManager.RefreshNotice as a timer task with an interval argument of 60.
		TimerManager.AddTask(60, UIManager.RefreshNotice);
	}

	void OnDestroy() 
	{
		ClientNotifier.GetInstance().Unbind(this);
        // Stops the online-time counter that OnGamerRefresh registers.
        TimerManager.RemoveTask(OnLoginTimeRefresh);
	}

    void OnApplicationFocus(bool isFocus)
    {
    }

    void OnApplicationPause(bool isPause)
    {
        // Only the pause moment is recorded here; all elapsed-time decisions happen later in
        // OnRefreshServerTime.
        if (isPause)
        {
            Logger.Log("游戏暂停 一切停止");
            pauseTime = TimeHelper.Now;
        }
        else
        {
            Logger.Log("游戏开始  万物生机");
            // On resume, no request is sent when there is no real gamer: an empty ID, the all-zero
            // GUID string, or no earlier pause.
            if (string.IsNullOrEmpty(LocalCache.Gamer.GamerID)) return;
            if (LocalCache.Gamer.GamerID == "00000000-0000-0000-0000-000000000000") return;
            if (pauseTime == DateTime.MinValue) return;

            //回来将时间复原
            ClientHelper.SendRequest(this, GameRequestType.QueryServerTime);
        }
    }

	[Observer((int)GameLogType.ReloginSuccess)]
	public void OnReloginSuccess(GameEvent evt)
	{
		// After a relogin the server time is queried again, so that the time-based checks work
		// from a fresh clock.
		if(LocalCache.Gamer.GamerID != string.Empty)
		{
			ClientHelper.SendRequest(this,GameRequestType.QueryServerTime);
		}
	}

	[Observer((int)GameLogType.GamerInfoDataNotify)]
	public void OnGamerRefresh(GameEvent evt)
	{
        // The first gamer-info notification only loads the required data; later ones (for example
        // after a reconnect) also reload every room and system.
        if (receiveGamerTimes > 0)
        {
            StartCoroutine(DelayToQuery());
            StartCoroutine(yieldToQueryRequireData());
        }
        else
        {
            StartCoroutine(yieldToQueryRequireData());
        }
        receiveGamerTimes++;
        // The per-second task adds one to RewardOnlineTime on each tick through
        // OnLoginTimeRefresh.
        TimerManager.AddTask((int)Interval.EverySecond, OnLoginTimeRefresh);
        // Cached chat messages are dropped here, and the batch that follows queries the world
        // channel again.
        ChatCache.Instance.Clear();
	}

    /// <summary>
    /// Each "yield return 0" in a Unity coroutine resumes on the next frame, so the requests go out
    /// over about eight frames rather than in one burst. Each gated request is skipped while its
    /// system is locked.
    /// </summary>
    IEnumerator yieldToQueryRequireData()
    {
        ClientHelper.SendRequest(this,GameRequestType.QueryRedPoint);
        yield return 0;
        ClientHelper.SendRequest(this,GameRequestType.QueryNoviceQuest);

        yield return 0;
        ClientHelper.SendRequest(this, GameRequestType.QuerySpecialActivityList);
        ClientHelper.SendRequest(this, GameRequestType.QueryRedPacketList);

        yield return 0;
        if (!SystemLockHelper.IsSystemLock(SystemType.ChatCheck,false))
        {
            ClientHelper.SendRequest(this,GameRequestType.ChatQueryMessage,GlobalVar.ChannelWorld);
        }

        yield return 0;
        if (!SystemLockHelper.IsSystemLock(SystemType.MiJing, false))
        {
            ClientHelper.SendRequest(this, GameRequestType.MiJingQuery);
        }
        yield return 0;
        if (!SystemLockHelper.IsSystemLock(SystemType.RankingGame, false))
        {
            ClientHelper.SendRequest(this, GameRequestType.QueryRankingMatch);
        }
        yield return 0;
        if (!SystemLockHelper.IsSystemLock(SystemType.DailyActivity, false))
        {
            ClientHelper.SendRequest(this, GameRequestType.QueryDailyActivity);
        }

        yield return 0;
        // Only the first ID in CurrentSpecialActivityCollectionIDList is queried; an empty list
        // sends nothing.
        if (!SystemLockHelper.IsSystemLock(SystemType.ThemeActivity, false) && LocalCache.Gamer.CurrentSpecialActivityCollectionIDList.Count>0)
        {
            int collectionID = LocalCache.Gamer.CurrentSpecialActivityCollectionIDList.Get(0);
            ClientHelper.SendRequest(this, GameRequestType.QuerySpecialActivityCollection, collectionID);
        }
    }

    /// <summary>
    /// A shorter batch used after resume: world chat, then guild events and guild chat. It runs
    /// only when the guild ID is not Guid.Empty.
    /// </summary>
    IEnumerator yieldToQueryImmData()
    {
        yield return 0;
        if (!SystemLockHelper.IsSystemLock(SystemType.ChatCheck, false))
        {
            ClientHelper.SendRequest(this, GameRequestType.ChatQueryMessage, GlobalVar.ChannelWorld);
        }

        yield return 0;
        if (!SystemLockHelper.IsSystemLock(SystemType.Guild, false) && LocalCache.Gamer.GuildData.GuildID!=new Guid())
        {
            // DateTime.MinValue is passed as the starting time of the guild event list query.
            ClientHelper.SendRequest(this, GameRequestType.GuildQueryEventList, DateTime.MinValue);
            ClientHelper.SendRequest(this, GameRequestType.ChatQueryMessage, GuildCache.Instance.ChatTag);
        }
    }

    /// <summary>
    /// A long staggered reload of every room and system, run on later gamer-info notifications and
    /// on daily renewal. LocalCache.HasQueryData becomes true only after the last step. If the
    /// coroutine stops early, for example because the component is destroyed, the flag is not set.
    /// </summary>
    public IEnumerator DelayToQuery()
    {
        yield return 0;
        if (!SystemLockHelper.IsSystemLock(SystemType.Copy, false))
        {
            ClientHelper.SendRequest(this, GameRequestType.CopyQuery);
        }
        yield return 0;
        if (!SystemLockHelper.IsSystemLock(SystemType.Arena, false))
        {
            ClientHelper.SendRequest(this, GameRequestType.ArenaQuery);

            //请求该类型第一个商店的数据
            ShopSource memShopSource = SourceCache<ShopSource>.GetSourceList().Find(s => s.Type == ShopType.Arena);
            int memShopID = memShopSource != null ? memShopSource.ShopID : 0;
            ClientHelper.SendRequest(this, GameRequestType.ShopQuery, memShopID);
        }

        yield return 0;
        if (!SystemLockHelper.IsSystemLock(SystemType.VoidTest, false))
        {
            VoidTestCache.Instance.Init(this);
        }
        yield return 0;
        if (!SystemLockHelper.IsSystemLock(SystemType.Treasuremap, false))
        {
            ClientHelper.SendRequest(this, GameRequestType.TreasuremapListQuery);
        }
        yield return 0;
        if (!SystemLockHelper.IsSystemLock(SystemType.RoomAcademy, false))
        {
            ClientHelper.SendRequest(this, GameRequestType.QueryTechnologyList);
        }
        yield return 0;
        if (!SystemLockHelper.IsSystemLock(SystemType.RoomSmithy, false))
        {
            // Sends the smithy query, then refreshes the forge and refine bubbles from the heroes'
            // current data.
            QuerySmithy();
            refreshSmithyForgin();
            refreshSmithyRefine();
        }
        yield return 0;
        if (!SystemLockHelper.IsSystemLock(SystemType.RoomCanteen, false))
        {
            // OnCanteenRefresh has an empty body; RefreshBuffList arms the timer for the next buff
            // expiry.
            QueryCanteenData();
            OnCanteenRefresh();
            RefreshBuffList();
        }
        yield return 0;
        if (!SystemLockHelper.IsSystemLock(SystemType.Lottery, false))
        {
            ClientHelper.SendRequest(this, GameRequestType.QueryLottery);
        }
        yield return 0;
        if (!SystemLockHelper.IsSystemLock(SystemType.Wanted, false))
        {
            ClientHelper.SendRequest(this, GameRequestType.QueryWanted);
        }
        yield return 0;
        if (!SystemLockHelper.IsSystemLock(SystemType.Guild, false) && LocalCache.Gamer.GuildData.GuildID != new Guid())
        {
            ClientHelper.SendRequest(this, GameRequestType.GuildQuery, LocalCache.Gamer.GuildData.GuildID);
            string g = ";";
            List<string> list = new List<string>();
            list.Add(LocalCache.Gamer.GamerID);
            // With a single entry the join adds no separator, so idList is just the gamer's own
            // ID, e.g. "abc" gives "abc".
            string idList = string.Join(g, list.ToArray());
            ClientHelper.SendRequest(this, GameRequestType.GuildQueryGamerDisplay, LocalCache.Gamer.GuildData.GuildID, idList);
            ClientHelper.SendRequest(this, GameRequestType.GuildQueryEventList, DateTime.MinValue);
            ClientHelper.SendRequest(this, GameRequestType.ChatQueryMessage, GuildCache.Instance.ChatTag);
        }
        // This step has no system lock check. It depends only on the cached guild detail level
        // reaching GlobalVar.GuildBossRequireGuildLevel.
        if (GuildCache.Instance.MyGuildDetail != null && GuildCache.Instance.MyGuildDetail.Level >= GlobalVar.GuildBossRequireGuildLevel)
        {
            ClientHelper.SendRequest(this, GameRequestType.QueryMultipleMiJingList);
        }

        
        yield return 0;
        if (!SystemLockHelper.IsSystemLock(SystemType.HeroHire, false))
        {
            // The false argument is passed as the request parameter of QueryMyShadowHero.
            ClientHelper.SendRequest(this, GameRequestType.QueryMyShadowHero, false);
        }

        if (!SystemLockHelper.IsSystemLock(SystemType.Social, false))
        {
            ClientHelper.SendRequest(this, GameRequestType.SocialFriendQuery);
        }
        yield return 0;
        if (!SystemLockHelper.IsSystemLock(SystemType.Reputation, false))
        {
            ClientHelper.SendRequest(this, GameRequestType.ReputationQuery);
        }
        
        if (!SystemLockHelper.IsSystemLock(SystemType.RoomShop, false))
        {
            //请求该类型第一个商店的数据
            ShopSource memShopSource = SourceCache<ShopSource>.GetSourceList().Find(s => s.Type == ShopType.Normal);
            int memShopID = memShopSource != null ? memShopSource.ShopID : 0;
            ClientHelper.SendRequest(this, GameRequestType.ShopQuery, memShopID);
        }
        yield return 0;
        
        // Mail and present bubbles are rebuilt from the local cache here, and no request is sent
        // for them.
        RefreshMailList();
        RefreshPresent();

        if (!SystemLockHelper.IsSystemLock(SystemType.SignDaily, false))
        {
            ClientHelper.SendRequest(this, GameRequestType.QuerySign);
        }
        yield return 0;
        if (!SystemLockHelper.IsSystemLock(SystemType.Rank, false))
        {
            RankCache.Instance.Init(this);
        }
        yield return 0;
        if (!SystemLockHelper.IsSystemLock(SystemType.WorldQuest, false))
        {
            ClientHelper.SendRequest(this, GameRequestType.QueryWorldQuestList);
        }
        // Sent on every run, with no system lock or HasCreated check.
        ClientHelper.SendRequest(this,GameRequestType.QuerySpecialShop);

        //查询自己有没有伙伴
        yield return 0;
        // Follower, share and comment queries apply only to a gamer whose character has been
        // created.
        if (LocalCache.Gamer.HasCreated)
            ClientHelper.SendRequest(this, GameRequestType.QueryFollower);
        //查询自己有没有上传信息
        if (LocalCache.Gamer.HasCreated)
            ClientHelper.SendRequest(this, GameRequestType.QueryMyShareData);
        yield return 0;
        //查询自己评论的信息
        if (LocalCache.Gamer.HasCreated)
            ClientHelper.SendRequest(this, GameRequestType.QueryMyCommentData);
        LocalCache.HasQueryData = true;
    }

    /// <summary>
    /// Every GamerDailyRenew event reruns the full reload, including the one that
    /// OnRefreshServerTime raises itself.
    /// </summary>
    [Observer((int)GameLogType.GamerDailyRenew)]
    public void OnDailyRenew(GameEvent evt)
    {
        StartCoroutine(DelayToQuery());
    }

    /// <summary>
    /// Argument 0 is the old level, argument 1 the experience gained and argument 5 the new level.
    /// An event with zero experience gained is ignored. Each system is queried only when
    /// IsSystemJustUnlock reports it for this level change, so a system that was already open is
    /// not queried again.
    /// </summary>
    [Observer((int)GameLogType.GamerGainExp)]
    public void OnDataNotify(GameEvent evt)
	{
		int oldLevel = evt.GetInt(0);
		int gainExp = evt.GetInt(1);
		if (gainExp == 0)
		{
			return;
		}
        int newLevel = evt.GetInt(5);
        if (SystemLockHelper.IsSystemJustUnlock(SystemType.SignDaily, oldLevel, newLevel))
        {
            ClientHelper.SendRequest(this, GameRequestType.QuerySign);
        }
        if (SystemLockHelper.IsSystemJustUnlock(SystemType.RoomSmithy, oldLevel, newLevel))
        {
            QuerySmithy();
            refreshSmithyForgin();
            refreshSmithyRefine();
        }
        if (SystemLockHelper.IsSystemJustUnlock(SystemType.RoomCanteen, oldLevel, newLevel))
        {
            QueryCanteenData();
            OnCanteenRefresh();
            RefreshBuffList();
        }
        if (SystemLockHelper.IsSystemJustUnlock(SystemType.RoomAcademy, oldLevel, newLevel))
        {
            //学院可操作
            QueryTechnology();
        }
        if (SystemLockHelper.IsSystemJustUnlock(SystemType.Social, oldLevel, newLevel))
        {
            ClientHelper.SendRequest(this, GameRequestType.SocialFriendQuery);
        }
        if (SystemLockHelper.IsSystemJustUnlock(SystemType.Copy, oldLevel, newLevel))
        {
            //冒险可操作
            ClientHelper.SendRequest(this, GameRequestType.CopyQuery);
        }
        if (SystemLockHelper.IsSystemJustUnlock(SystemType.ChatCheck, oldLevel, newLevel))
        {
            ClientHelper.SendRequest(this, GameRequestType.ChatQueryMessage, GlobalVar.ChannelWorld);
        }
        if (SystemLockHelper.IsSystemJustUnlock(SystemType.Treasuremap, oldLevel, newLevel))
        {
            //藏宝图可操作
            ClientHelper.SendRequest(this, GameRequestType.TreasuremapListQuery);
        }

        if (SystemLockHelper.IsSystemJustUnlock(SystemType.Rank, oldLevel, newLevel))
        {
            RankCache.Instance.Init(this);
        }
        if (SystemLockHelper.IsSystemJustUnlock(SystemType.Arena, oldLevel, newLevel))
        {
            //竞技场阵型可操作
            ClientHelper.SendRequest(this, GameRequestType.ArenaQuery);
            // A newly unlocked arena also queries both ladder kinds, Arena and Deep, plus the
            // first configured Arena shop.
            ClientHelper.SendRequest(this, GameRequestType.ArenaRankQuery, (int)ArenaWeiType.Arena);
            ClientHelper.SendRequest(this, GameRequestType.ArenaRankQuery, (int)ArenaWeiType.Deep);

            //更新联赛商店信息
            ShopSource memSource = SourceCache<ShopSource>.GetSourceList().Find(s => s.Type == ShopType.Arena);
            int memShopID = memSource != null ? memSource.ShopID : 0;
            ClientHelper.SendRequest(this, GameRequestType.ShopQuery, memShopID);
        }
        if (SystemLockHelper.IsSystemJustUnlock(SystemType.VoidTest, oldLevel, newLevel))
        {
            VoidTestCache.Instance.Init(this);
        }
        if (SystemLockHelper.IsSystemJustUnlock(SystemType.Guild, oldLevel, newLevel))
        {
            // A newly unlocked guild system only queries the guild ladder. The guild data itself
            // is loaded in DelayToQuery once a guild ID exists.
            ClientHelper.SendRequest(this, GameRequestType.QueryLadder, LadderType.Guild.ToInt());
        }

        if (SystemLockHelper.IsSystemJustUnlock(SystemType.WorldQuest, oldLevel, newLevel))
        {
            ClientHelper.SendRequest(this, GameRequestType.QueryWorldQuestList);
        }
        if (SystemLockHelper.IsSystemJustUnlock(SystemType.MiJing, oldLevel, newLevel))
        {
            ClientHelper.SendRequest(this, GameRequestType.MiJingQuery);
        }

        if (SystemLockHelper.IsSystemJustUnlock(SystemType.Wanted, oldLevel, newLevel))
        {
            ClientHelper.SendRequest(this,GameRequestType.QueryWanted);
        }
        if (SystemLockHelper.IsSystemJustUnlock(SystemType.DailyActivity, oldLevel, newLevel))
        {
            ClientHelper.SendRequest(this, GameRequestType.QueryDailyActivity);
        }

        if (SystemLockHelper.IsSystemJustUnlock(SystemType.ThemeActivity, oldLevel, newLevel))
        {
            // Only the first current collection ID is queried, and only when the list is not
            // empty.
            if (LocalCache.Gamer.CurrentSpecialActivityCollectionIDList.Count > 0)
            {
                int collectionID = LocalCache.Gamer.CurrentSpecialActivityCollectionIDList.Get(0);
                ClientHelper.SendRequest(this, GameRequestType.QuerySpecialActivityCollection, collectionID);
            }
            
        }
	}

    [Observer((int)GameLogType.QuestComplete)]
    public void OnQuestComplete(GameEvent evt)
    {
        int systemType = (int)evt.getArgs().Get(0);
    }

    /// <summary>
    /// When the server answers the red-point query, every bubble check runs again. Checks whose
    /// data is not loaded yet fall back to the RedPointTable values.
    /// </summary>
    [Observer((int)GameLogType.GamerRedPointQuery)]
	public void OnRedpointQuery(GameEvent evt)
	{
        checkSmithyReserveCompleted();
        checkKitchenStatus();
        CheckReputation();
        checkShopHasRefreshed();
        CheckReputation();

        checkLottery();
        RefreshMailList();
        RefreshPresent();
    }

    #region --------------------------铁匠铺--------------------------
    public void QuerySmithy()
    {
        // No request is sent while GameClient reports the connection closed.
        if (GameClient.Instance().IsClosed)
        {
            return;
        }
        ClientHelper.SendRequest(this, GameRequestType.QuerySmithy);
    }

    public void GetSmithyReward(int index)
    {
        // The index selects which reserve slot the reward is collected from.
        ClientHelper.SendRequest(this, GameRequestType.GetReserveItem, index);
    }

    /// <summary>
    /// Any smithy reserve change reruns the completion check, which may also re-arm or cancel its
    /// timeout.
    /// </summary>
    [Observer((int)GameLogType.SmithyGetReserveItem)]
    [Observer((int)GameLogType.SmithyReserve)]
    [Observer((int)GameLogType.SmithyCompleteReserve)]
    [Observer((int)GameLogType.SmithyQuery)]
    public void OnSmithyQuery(GameEvent evt)
    {
        checkSmithyReserveCompleted();
    }

    /// <summary>
    /// Shows the smithy reserve bubble when a reserve is ready, and otherwise arms a timeout for
    /// the earliest one still working. Without loaded smithy data, the bubble comes only from the
    /// server red-point flag. It is dispatched when that flag is true, and no bubble is removed in
    /// that case.
    /// </summary>
    void checkSmithyReserveCompleted()
    {
        if (!LocalCache.Gamer.HasCreated)
        {
            return;
        }
        if (!LocalCache.Gamer.SmithyData.HasData)
        {
            bool isDot = LocalCache.Gamer.RedPointTable.Get(RedPointSystemType.Smithy, false);
            if (isDot)
            {
                //有数据
                NotifyManager.Instance.DispatchAction(NotifyType.Smithy_Reserve, isDot);
            }
            return;
        }
        //寻找最快完成的预约栏位
        SmithyReserve find = null;
        List<SmithyReserve> reserveList = LocalCache.Gamer.SmithyData.ReserveList;
        for (int index = reserveList.Count, i = 0; i < index; ++i)
        {
            SmithyReserve reserve = reserveList[i];
            // Because && binds tighter than ||, a complete reserve is always picked. A working one
            // is picked only when no pick exists yet or it finishes before the current pick.
            if (reserve.IsComplete || reserve.IsWorking && (find == null || reserve.CompleteTime < find.CompleteTime))
            {
                find = reserve;
            }
        }
        if (find != null)
        {
            // Example: a reserve ending 90.7 s from now gives waitSecond 90. The method schedules
            // itself to run again after that delay and hides the bubble until then.
            int waitSecond = (int)TimeHelper.GetRemainTime(find.CompleteTime);
            if (waitSecond > 0)
            {
                TimerManager.AddTimeOutDo(waitSecond, checkSmithyReserveCompleted);
                NotifyManager.Instance.DispatchAction(NotifyType.Remove_Bubble, NotifyType.Smithy_Reserve);
            }
            else
            {
                // The reserve is ready, so any pending recheck is cancelled and the slot index
                // goes out with the bubble. That happens only when the smithy is unlocked.
                TimerManager.RemoveTimeOutDo(checkSmithyReserveCompleted);
			    if(!SystemLockHelper.IsSystemLock(SystemType.RoomSmithy,false))
                	NotifyManager.Instance.DispatchAction(NotifyType.Smithy_Reserve, find.Index);
            }
        }
        else
        {
            //没有自动换新的预约栏位
            TimerManager.RemoveTimeOutDo(checkSmithyReserveCompleted);
            NotifyManager.Instance.DispatchAction(NotifyType.Remove_Bubble, NotifyType.Smithy_Reserve);
        }
    }

    /// <summary>
    /// Shows the forge bubble when any hero has an equipment red point. Once isShow is true, ||
    /// short-circuits and skips the helper for the remaining heroes.
    /// </summary>
    void refreshSmithyForgin()
    {
        if (!LocalCache.Gamer.HasCreated)
        {
            return;
        }
        List<Hero> heroList = LocalCache.Gamer.HeroList;
        bool isShow = false;
        for (int i = 0; i < heroList.Count; i++)
        {
            isShow = isShow || SmithyUIHelper.IsHeroHasEquipRedPoint(heroList.Get(i));
        }
        // While SystemType.Tower is locked, neither the show nor the remove is dispatched, so the
        // bubble keeps its previous state.
        if (SystemLockHelper.IsSystemLock(SystemType.Tower, false))
        {
            return;
        }
        if (isShow)
        {
            // A forge bubble that BubbleManager already shows is not dispatched a second time.
            if (BubbleManager.Instance.CheckNotify(NotifyType.Smithy_Forgin)) return;

            NotifyManager.Instance.DispatchAction(NotifyType.Smithy_Forgin, null);
        }
        else
        {
            NotifyManager.Instance.DispatchAction(NotifyType.Remove_Bubble, NotifyType.Smithy_Forgin);
        }
    }


    /// <summary>
    /// Currency changes and equipment upgrades can change whether a hero has an equipment red
    /// point, so the forge bubble is rechecked.
    /// </summary>
    [Observer((int)GameLogType.DepositPay)]
    [Observer((int)GameLogType.DepositGain)]
    [Observer((int)GameLogType.HeroEquipUpgrade)]
    public void HeroPositionUpgrade(GameEvent evt)
    {
        refreshSmithyForgin();
    }

    /// <summary>
    /// Uses the same hero scan and Tower lock check as refreshSmithyForgin, but drives the
    /// Smithy_Refine bubble.
    /// </summary>
    void refreshSmithyRefine()
    {
        if (!LocalCache.Gamer.HasCreated)
        {
            return;
        }
        List<Hero> heroList = LocalCache.Gamer.HeroList;
        bool isShow = false;
        for (int i = 0; i < heroList.Count; i++)
        {
            isShow = isShow || SmithyUIHelper.IsHeroHasEquipRedPoint(heroList.Get(i));
        }
        if (SystemLockHelper.IsSystemLock(SystemType.Tower, false))
        {
            return;
        }
        if (isShow)
        {
            if (BubbleManager.Instance.CheckNotify(NotifyType.Smithy_Refine)) return;

            NotifyManager.Instance.DispatchAction(NotifyType.Smithy_Refine, null);
        }
        else
        {
            NotifyManager.Instance.DispatchAction(NotifyType.Remove_Bubble, NotifyType.Smithy_Refine);
        }
    }


    /// <summary>
    /// Currency changes, refines and breakthroughs recheck the refine bubble.
    /// </summary>
    [Observer((int)GameLogType.DepositGain)]
    [Observer((int)GameLogType.DepositPay)]
    [Observer((int)GameLogType.SmithyRefine)]
	[Observer((int)GameLogType.SmithyBreakthrough)]
    public void OnEquipRefine(GameEvent evt)
    {
        refreshSmithyRefine();
    }

    #endregion

    #region --------------------------矿点--------------------------

    /// <summary>
    /// Buying or querying a shop re-arms the normal-shop refresh timer.
    /// </summary>
    [Observer((int)GameLogType.ShopBuyItem)]
    [Observer((int)GameLogType.ShopQuery)]
    public void ShopQuery(GameEvent evt)
    {
        checkShopHasRefreshed();
    }

    /// <summary>
    /// Only the Normal shop is watched. This method never removes the Shop_Refresh bubble; it only
    /// dispatches it from the red-point flag or schedules it.
    /// </summary>
    void checkShopHasRefreshed()
    {
        if (!LocalCache.Gamer.HasCreated)
        {
            return;
        }
        Shop find = LocalCache.Gamer.ShopList.Find(t => t.Data.Type == ShopType.Normal);
        if (find == null)
        {
            bool isDot = LocalCache.Gamer.RedPointTable.Get(RedPointSystemType.NormalShop, false);
            if (isDot)
            {
                //有数据
                NotifyManager.Instance.DispatchAction(NotifyType.Shop_Refresh, isDot);
            }
            return;
        }
        DateTime nextRefreshTime = find.NextRefreshTime;
        // The +1 makes the timer fire just after the refresh moment. Example: 30.4 s remaining
        // becomes (int)30.4 + 1 = 31 s. A delay that works out to 0 or less schedules nothing.
        int delay = (int)TimeHelper.GetRemainTime(nextRefreshTime)+1;
        if (delay > 0)
        {
            TimerManager.AddTimeOutDo(delay, notifyShopRefresh);
        }
    }

    void notifyShopRefresh()
    {
        // Dispatched by the timeout armed in checkShopHasRefreshed.
        NotifyManager.Instance.DispatchAction(NotifyType.Shop_Refresh, null);
    }

    #endregion

    #region --------------------------军械库--------------------------

    [Observer((int)GameLogType.LotteryQuery)]
    [Observer((int)GameLogType.LotteryDraw)]
    [Observer((int)GameLogType.DepositPay)]
    [Observer((int)GameLogType.DepositGain)]
    public void OnLotteryMsg(GameEvent evt)
    {
        checkLottery();
    }

    /// <summary>
    /// A parameterless wrapper that TimerManager can call back when the next free draw becomes due.
    /// </summary>
    void _refreshLottery()
    {
        checkLottery();
    }

    //检查招募的按钮
    void checkLottery()
    {
        if (!LocalCache.Gamer.LotteryData.HasData)
        {
            bool isDot = LocalCache.Gamer.RedPointTable.Get(RedPointSystemType.Lottery,false);
            if(isDot)
            {
                NotifyManager.Instance.DispatchAction(NotifyType.Shop_NormalLottery, isDot);
            }
            return;
        }
        // DateTime.MaxValue stands for no free draw at all. The loop lowers it to the earliest
        // next free draw time among lotteries that still have daily free draws left.
        DateTime nextFreeTime = DateTime.MaxValue;

        List<LotteryDisplay> list = LocalCache.Gamer.LotteryData.DisplayList;
        for (int i = 0; i < list.Count; i++)
        {
            LotteryDisplay display = list.Get(i);
            //每日可免费，则可免费抽卡
            int dailyLeftTimes = display.Data.DailyFreeTimes<=0 ? 0 :display.Data.DailyFreeTimes - LotteryHelper.GetDailyFreeTimes(display.LotteryID);
            if (dailyLeftTimes > 0)
            {
                DateTime freeTime = LotteryHelper.GetNextFreeDrawTime(display.LotteryID,1);
                // The >= comparison means a tie also assigns; the result is the same either way.
                if (nextFreeTime >= freeTime)
                {
                    nextFreeTime = freeTime;
                }
            }
        }
        // No lottery has free draws left, so the bubble is removed. This branch returns before
        // LotteryRedPointNotify_Client is sent.
        if (nextFreeTime == DateTime.MaxValue)
        {
            NotifyManager.Instance.DispatchAction(NotifyType.Remove_Bubble, NotifyType.Shop_NormalLottery);
            return;
        }
        else if (nextFreeTime == default(DateTime))
        {
            NotifyManager.Instance.DispatchAction(NotifyType.Shop_NormalLottery, null);
        }
        else 
        {
            //判断时间间隔
            int second = (int)TimeHelper.GetRemainTime(nextFreeTime);
            if (second > 0)
            {
                TimerManager.AddTimeOutDo(second, _refreshLottery);
                NotifyManager.Instance.DispatchAction(NotifyType.Remove_Bubble, NotifyType.Shop_NormalLottery);
            }
            else
            {
                //有免费的次数
                NotifyManager.Instance.DispatchAction(NotifyType.Shop_NormalLottery, null);
            }
        }
        // Reached only when lottery data is loaded and at least one lottery has free draws left.
        ClientNotifier.GetInstance().NotifyAll(GameLogType.LotteryRedPointNotify_Client, null);
    }
    #endregion

    #region --------------------------邮件--------------------------------
    /// <summary>
    /// 刷新邮件提示
    /// </summary>
    public void RefreshMailList()
    {
        // Shows the hall mail bubble while MailHelper reports unread mail, and removes it
        // otherwise.
        if (!LocalCache.Gamer.HasCreated)
        {
            return;
        }
        bool isShow = MailHelper.HasUnReadMail();
        if (isShow)
        {
            NotifyManager.Instance.DispatchAction(NotifyType.Hall_Mail, null);
        }
        else
        {
            NotifyManager.Instance.DispatchAction(NotifyType.Remove_Bubble, NotifyType.Hall_Mail);
        }
    }

    /// <summary>
    /// Every change to the mail list or to read or reward state rebuilds the mail bubble.
    /// </summary>
    [Observer((int)GameLogType.MailListAdd)]
	[Observer((int)GameLogType.MailListDelete)]
	[Observer((int)GameLogType.MailListQuery)]
	[Observer((int)GameLogType.MailRead)]
	[Observer((int)GameLogType.MailReceiveAll)]
	[Observer((int)GameLogType.MailGetReward)]
	public void OnMailRefresh(GameEvent evt)
	{
        if (!LocalCache.Gamer.HasCreated)
        {
            return;
        }
		RefreshMailList();
	}
    #endregion

    #region -----------------------------奖励--------------------------
    /// <summary>
    /// 刷新奖励提示
    /// </summary>
    public void RefreshPresent()
    {
        if (!LocalCache.Gamer.HasCreated)
        {
            return;
        }
        // The hall present bubble shows while RewardHelper returns at least one entry from the
        // gamer's reward list.
        List<Reward> rewardList = RewardHelper.GetHallPresentList(LocalCache.Gamer.RewardList, 1);
        if (rewardList.Count > 0)
        {
            NotifyManager.Instance.DispatchAction(NotifyType.Hall_Present, null);
        }
        else
        {
            NotifyManager.Instance.DispatchAction(NotifyType.Remove_Bubble, NotifyType.Hall_Present);
        }
    }

	/// <summary>
	/// Adding or removing rewards rebuilds the present bubble.
	/// </summary>
	[Observer((int)GameLogType.RewardAdd)]
	[Observer((int)GameLogType.RewardRemove)]
	[Observer((int)GameLogType.RewardRemove_UniqueID)]
	public void OnPresentRefresh(GameEvent evt)
	{
		RefreshPresent();
	}
    #endregion

    #region --------------------------试验室--------------------------
    public void QueryTechnology()
    {
        // No lock check here; OnDataNotify calls it only when the academy has just unlocked.
        ClientHelper.SendRequest(this, GameRequestType.QueryTechnologyList);
    }

    /// <summary>
    /// Querying technology or collecting and renewing production lines reruns the academy check.
    /// </summary>
    [Observer((int)GameLogType.TechQuery)]
    [Observer((int)GameLogType.TechProductLineReward)]
    [Observer((int)GameLogType.TechProductLineRenew)]
    public void OnAcademyQuest(GameEvent evt)
    {
        checkTechnology();
    }

    /// <summary>
    /// Works like the smithy check for academy production lines, with the red-point flag as the
    /// fallback when technology data is not loaded.
    /// </summary>
    void checkTechnology()
    {
        if (!LocalCache.Gamer.TechData.HasData)
        {
            bool isDot = LocalCache.Gamer.RedPointTable.Get(RedPointSystemType.Technology, false);
            if (isDot)
            {
                //有数据
                NotifyManager.Instance.DispatchAction(NotifyType.Academy_Technology, isDot);
            }
            return;
        }
        // Busy lines are sorted by CompleteTime, so the first one finishes earliest. The code
        // treats null from Get(0) as meaning no line is busy.
        List<TechnologyProductLine> list = LocalCache.Gamer.TechData.ProductLineList.Where(t => t.IsBusy).OrderBy(t => t.CompleteTime).ToList();
        TechnologyProductLine lineFind = list.Get(0);
        if (lineFind != null && lineFind.IsComplete)
        {
            TimerManager.RemoveTimeOutDo(OnProductComplete);
            NotifyManager.Instance.DispatchAction(NotifyType.Academy_Technology, null);
        }
        else if (lineFind != null)
        {
            // Example: 12.5 s left gives (int)12.5 + 1 = 13 s, so OnProductComplete runs just
            // after completion.
            int time = (int)TimeHelper.GetRemainTime(lineFind.CompleteTime) + 1;
            TimerManager.AddTimeOutDo(time, OnProductComplete);
            NotifyManager.Instance.DispatchAction(NotifyType.Remove_Bubble, NotifyType.Academy_Technology);
        }
        else
        {
            NotifyManager.Instance.DispatchAction(NotifyType.Remove_Bubble, NotifyType.Academy_Technology);
        }
    }

    /// <summary>
    /// Runs from the timeout and shows the academy bubble directly, without checking production
    /// line data again.
    /// </summary>
    void OnProductComplete()
    {
        TimerManager.RemoveTimeOutDo(OnProductComplete);
        NotifyManager.Instance.DispatchAction(NotifyType.Academy_Technology, null);
    }

    public void QuestAcademyShop()
    {
        //请求该类型第一个商店的数据
        ShopSource memShopSource = SourceCache<ShopSource>.GetSourceList().Find(s => s.Type == ShopType.Academy);
        int memShopID = memShopSource != null ? memShopSource.ShopID : 0;
        ClientHelper.SendRequest(this, GameRequestType.ShopQuery, memShopID);
    }

    [Observer((int)GameLogType.ShopQuery)]
    public void OnAcademyShopRefresh(GameEvent evt)
    {
    }

    void OnAcademyShopRefresh()
    {
    }

    #endregion


    #region --------------------------食堂-------------------------



    /// <summary>
    /// 查询食堂所有数据
    /// </summary>
    public void QueryCanteenData()
    {
        // CanteenQuery returns all canteen data; OnBuffExpired sends the same request.
        ClientHelper.SendRequest(this, GameRequestType.CanteenQuery);
    }

    /// <summary>
    /// Any change to hearths or the meal queue reruns the kitchen check.
    /// </summary>
    [Observer((int)GameLogType.CanteenQuery)]
    [Observer((int)GameLogType.CanteenExpandQueue)]
    [Observer((int)GameLogType.CanteenHearthRenew)]
    [Observer((int)GameLogType.CanteenHearthComplete)]
    [Observer((int)GameLogType.CanteenMakeMeal)]
    public void OnKitchenQuery(GameEvent evt)
    {
        checkKitchenStatus();
    }

    /// <summary>
    /// Mirrors checkSmithyReserveCompleted for canteen hearths. The difference is that a finished
    /// hearth's bubble is dispatched without any lock check.
    /// </summary>
    void checkKitchenStatus()
    {
        //没有数据
        if (!LocalCache.Gamer.CanteenData.HasData)
        {
            bool isDot = LocalCache.Gamer.RedPointTable.Get(RedPointSystemType.Canteen,false);
            if (isDot)
            {
                //有数据
                NotifyManager.Instance.DispatchAction(NotifyType.Canteen_Kitchen, isDot);
            }
            return;
        }

        List<CanteenHearth> list = LocalCache.Gamer.CanteenData.HearthList;

        CanteenHearth find = null;
        //寻找最快完成的预约栏位
        for (int index = list.Count, i = 0; i < index; ++i)
        {
            CanteenHearth hearth = list[i];
            // By operator precedence a finished hearth is always picked, while a busy one must
            // finish earlier than the current pick.
            if (hearth.IsFinished || hearth.IsBusy && (find == null || hearth.FinishTime < find.FinishTime))
            {
                find = hearth;
            }
        }
        if (find != null)
        {
            // Example: finishing 45.2 s from now gives a 45 s recheck, and the bubble stays hidden
            // until then.
            int waitSecond = (int)TimeHelper.GetRemainTime(find.FinishTime);
            if (waitSecond > 0)
            {
                TimerManager.AddTimeOutDo(waitSecond, checkKitchenStatus);
                NotifyManager.Instance.DispatchAction(NotifyType.Remove_Bubble, NotifyType.Canteen_Kitchen);
            }
            else
            {
                TimerManager.RemoveTimeOutDo(checkKitchenStatus);
				NotifyManager.Instance.DispatchAction(NotifyType.Canteen_Kitchen, find.Index);
            }
        }
        else
        {
            //没有自动换新的预约栏位
            TimerManager.RemoveTimeOutDo(checkKitchenStatus);
            NotifyManager.Instance.DispatchAction(NotifyType.Remove_Bubble, NotifyType.Canteen_Kitchen);
        }

    }

    /// <summary>
    /// Meals, recipes and currency changes call OnCanteenRefresh.
    /// </summary>
    [Observer((int)GameLogType.CanteenQuery)]
    [Observer((int)GameLogType.MealEat)]
    [Observer((int)GameLogType.MealActive)]
    [Observer((int)GameLogType.CanteenRecipeAdd)]
    [Observer((int)GameLogType.DepositGain)]
    public void OnCanteenDataChange(GameEvent evt)
    {
        OnCanteenRefresh();
    }

    public void OnCanteenRefresh()
    {
    }

    /// <summary>
    /// 刷新食堂的Buff列表索引
    /// </summary>
    public void RefreshBuffList()
    {
        // When any buff has already expired, no timer is armed here.
        MealBuff findExpiredBuff = LocalCache.Gamer.CanteenData.BuffList.Find(t => t.HasExpired);
        if (findExpiredBuff != null)
        {
        }
        else
        {
            // Buffs are sorted by ExpiredTime, so the first one expires soonest. The timer is set
            // one second past its expiry, e.g. 59.6 s left becomes 60 s.
            List<MealBuff> tempBuffList = LocalCache.Gamer.CanteenData.BuffList.OrderBy(t => t.ExpiredTime).ToList();
            MealBuff activeBuff = tempBuffList.Get(0);
            if (activeBuff != null)
            {
                int waitSecond = (int)TimeHelper.GetRemainTime(activeBuff.ExpiredTime)+1;
                if (waitSecond > 0)
                {
                    TimerManager.AddTimeOutDo(waitSecond, OnBuffExpired);
                }
                else
                {
                    // The earliest buff's wait comes out as 0 or less, so any pending expiry timer
                    // is cancelled.
                    TimerManager.RemoveTimeOutDo(OnBuffExpired);
                }
            }
        }
    }

    void OnBuffExpired()
    {
        // Rather than editing the buff list locally, the whole canteen is queried again, and the
        // response refreshes the cached buffs.
        TimerManager.RemoveTimeOutDo(OnBuffExpired);
        //重新查询食堂数据
        ClientHelper.SendRequest(this, GameRequestType.CanteenQuery);
    }

    #endregion

    #region -------------------------瑞神社或大灯塔--------------------------

    /// <summary>
    /// Reputation queries, crown changes and reward claims recheck the reputation reward bubble.
    /// </summary>
    [Observer((int)GameLogType.ReputationQuery)]
    [Observer((int)GameLogType.ReputationCrownUnlock)]
    [Observer((int)GameLogType.ReputationCrownChange)]
    [Observer((int)GameLogType.ReputationGainReward)]
    public void RenewReputation(GameEvent evt)
    {
        CheckReputation(false);
    }

	[Observer((int)GameLogType.ReputationGainExp)]
	public void OnReputationGainExp(GameEvent evt)
	{
		// Argument 1 is the experience gained; whether it is above zero is passed on.
		int gainExp = evt.GetInt(1);
		CheckReputation(gainExp>0);
	}


    /// <summary>
    /// Without reputation data, falls back to the server red-point flag. Otherwise every configured
    /// reputation source goes through ReputationUIHelper, and the bubble shows if any of them has a
    /// reward available.
    /// </summary>
    void CheckReputation(bool isIncrease=false)
    {
        if (!LocalCache.Gamer.ReputationData.HasData)
        {
            bool isDot = LocalCache.Gamer.RedPointTable.Get(RedPointSystemType.Reputation,false);
            if (isDot)
            {
                //有数据
                NotifyManager.Instance.DispatchAction(NotifyType.Prestige_Reward, isDot);
            }
            return;
        }

        bool hasReputation = false;

        List<ReputationSource> memSourceList = SourceCache<ReputationSource>.GetSourceList().ToList();

        List<PrestigeData_UI> memDataList = ReputationUIHelper.GetPrestigeUIDataList(memSourceList);
        for (int i = 0; i < memDataList.Count; i++)
        {
            ReputationSource source = memDataList.Get(i).Source;

            bool isAble = ReputationUIHelper.HasReputationReward(source.ReputationID);
            hasReputation = hasReputation || isAble;
        }
        if (hasReputation)
        {
            NotifyManager.Instance.DispatchAction(NotifyType.Prestige_Reward, true);
        }
        else
        {
            NotifyManager.Instance.DispatchAction(NotifyType.Remove_Bubble, NotifyType.Prestige_Reward);
        }
    }

    #endregion

    #region --------------------------通用------------------------
    [Observer((int)GameLogType.TeamCreate)]
    public void OnTeamCreate(GameEvent evt)
    {
        // Argument 0 is the created team. The team formation window opens with its source ID and
        // the MiJing team type.
        Team team = evt.GetObj<Team>(0);
        WindowManager.OpenWindow(WindowType.Formation, false, (int)FormationType.Team, team.SourceID,
            TeamType.MiJing, team);
    }

    [Observer((int)GameLogType.TeamMemberInvite)]
    public void OnTeamMemberInvite(GameEvent evt)
    {
        // Argument 0 is the invited gamer's ID and argument 1 the inviter's name. Only an invite
        // addressed to this gamer, with a current team in LocalCache, opens the dialog.
        string gamerID = evt.GetString(0);
        string gamerName = evt.GetString(1);
        if (LocalCache.Team == null)
        {
            return;
        }
        if (gamerID == LocalCache.Gamer.GamerID)
        {
            // No invite dialog is shown while the novice guide is running.
            if (NoviceManager.InNovice())
            {
                return;
            }
            Confirm.Show(TranslationHelper.Translate("Msg_ZDYQ"),
                string.Format("{0}" + TranslationHelper.Translate("Msg_XNFCLZDYQ"), gamerName), delegate
                {
                    // The dialog may be answered after the team is gone, so each callback checks
                    // LocalCache.Team again. The first callback sends 1 and the second sends 2.
                    if (LocalCache.Team == null)
                        return;
                    ClientHelper.SendRequest(this, GameRequestType.TeamResponseInvite, LocalCache.Team.TeamID, 1);
                }, delegate()
                {
                    if (LocalCache.Team == null)
                        return;
                    ClientHelper.SendRequest(this, GameRequestType.TeamResponseInvite, LocalCache.Team.TeamID, 2);
                });

            SoundManager.Instance.PlaySoundReturnUniqueByType(SoundTriggerType.ReceiveTeamInvite, false, "");
        }
    }

    [Observer((int)GameLogType.TeamMemberChange)]
    public void OnTeamMemberChange(GameEvent evt)
    {
        Team team = evt.GetObj<Team>(0);
        // When the formation window is already open, nothing happens. Otherwise all windows and
        // the tower build view close, and the formation window opens for the changed team.
        if (!WindowManager.IsWindowOpened(WindowType.Formation))
        {
            WindowManager.CloseAllWindow(false);
            TowerManager.CloseBuild();
			WindowManager.OpenWindow(WindowType.Formation, true, (int)FormationType.Team, team.SourceID,
				team.Type, team);
        }
    }

    [Observer((int)GameLogType.MiJingEnter)]
    public void OnMijingEnter(GameEvent evt)
    {
        MiJing mijing = evt.GetObj<MiJing>(0);
        // Each gamer's Index is set to its position in the list, 0 to count-1, before the instance
        // is cached.
        for(int i = 0, count = mijing.GamerList.Count; i < count; i++)
        {
            mijing.GamerList[i].Index = i;
        }
        MijingCache.Instance.MijingInfo = mijing;
        MijingCache.Instance.MijingID = mijing.MiJingID;
        MijingCache.Instance.fromFirstLoad = true;
        // The current scene name is saved before the scene load at the end, so the MiJing scene
        // can tell which scene it came from.
        MijingCache.Instance.LastScene = LoadManager.loadedLevelName;
        // The source town comes from the slot whose running activity has the same UniqueID.
        // Without a match the town ID is 0.
        MiJingSlotInfo minfo = LocalCache.Gamer.MiJingData.SlotList.Find(s => s.MiJingActivity != null && s.MiJingActivity.UniqueID == mijing.UniqueID);
        if (minfo != null)
        {
            MijingCache.Instance.FromTownID = minfo.TownID;
        }
        else
        {
            MijingCache.Instance.FromTownID = 0;
        }
		

        LoadManager.LoadScene(SceneType.MijingScene);
    }

    [Observer((int)GameLogType.SocialFriendAdd)]
	public void OnFriendAdd(GameEvent evt)
    {
        // Argument 0 is the success flag and argument 2 tells whether a new request was sent. When
        // argument 2 is false, the player is told not to apply again rather than shown the success
        // message.
        bool isSucess = (bool)evt.getArgs()[0];
        if (isSucess)
        {
            string gamerID = (string)evt.getArgs()[1];
            bool sendRequest = (bool)evt.getArgs()[2];
            if (!sendRequest)
            {
                UIManager.ShowTransMessage(this, "Msg_DoNotReApplyFrient", false);
            }
            else
            {
                UIManager.ShowTransMessage(this, "Msg_ApplySuccess", false);
            }
        }
    }

    /// <summary>
    /// The per-second task registered in OnGamerRefresh calls this method, so RewardOnlineTime
    /// grows by one on each tick.
    /// </summary>
    public void OnLoginTimeRefresh()
    {
        LocalCache.Gamer.RewardOnlineTime++;
    }

    [Observer((int)GameLogType.PetStoneAutoEquip)]
    public void OnStoneAutoEquip(GameEvent evt)
    {
        // The first argument is cast to int and stored as LocalCache.AutoEquipPetStoneID.
        int hasEquip = (int)evt.getArgs()[0];
        LocalCache.AutoEquipPetStoneID = hasEquip;
    }

    [Observer((int)GameLogType.RedPacketListQuery)]
    public void OnRedPacketListQuery(GameEvent evt)
    {
        // The current red packet is cached even when it is null. Full contents are queried only
        // for a packet that is already open.
        RedPacketDisplay curPacketDisplay = ActivityUIHelper.GetCurrentRedPacket();
        LocalCache.Gamer.CuRedPacketDisplay = curPacketDisplay;
        //如果是已开封的红包需要查询红包具体内容
        if (curPacketDisplay != null && curPacketDisplay.HasOpened)
        {
            ClientHelper.SendRequest(this, GameRequestType.QueryRedPacket, curPacketDisplay.UniqueID);
        }
    }

    [Observer(GameLogType.ArenaBeChallenged)]
    public void OnArenaBeChallenged(GameEvent evt)
    {
        // Argument 0 is this gamer's value and argument 1 the challenger's. Example: 100 against
        // 150 notifies, 100 against 80 does not. LocalCache.HasNotifyArenaChallenged limits this
        // to one notification until something clears that flag.
        int myWeiqi = evt.GetInt(0);
        int otherWeiqi = evt.GetInt(1);

        //对方威望更高，才触发
        if (otherWeiqi > myWeiqi && !LocalCache.HasNotifyArenaChallenged)
        {
            LocalCache.HasNotifyArenaChallenged = true;
            NotifyManager.Instance.DispatchAction(NotifyType.Arena_BeChallenged, true);
        }
    }

    [Observer(GameLogType.RefreshServerTime)]
    public void OnRefreshServerTime(GameEvent evt)
    {
        // Days are counted between midnights, not between exact times. A pause at 23:50 followed
        // by a resume at 00:10 gives 1 day, so a 20-minute pause still takes the daily-renew
        // branch.
        TimeSpan todayMinus = (DateTimeHelper.GetTodayZero(TimeHelper.Now) - DateTimeHelper.GetTodayZero(pauseTime));
        double days = todayMinus.TotalDays;
        if(days >= 1)
        {
            Logger.Log("DailyRenew!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
            bool monthChange = false;
            bool weekChange = false;
            bool voidTestRest = false;
            // Week and month changes are worked out between the pause time and now, and passed on
            // so that DailyRenew can reset the matching data.
            if(DateTimeHelper.WeekOfMonth(pauseTime) != DateTimeHelper.WeekOfMonth(TimeHelper.Now))
            {
                weekChange = true;
            }
            if(pauseTime.Month != TimeHelper.Now.Month || pauseTime.Year != TimeHelper.Now.Year)
            {
                monthChange = true;
            }
            // A void test reset is flagged when the start of the current week differs from the
            // last reset time stored in the cache.
            if(LocalCache.Gamer.VoidTestData != null &&  DateTimeHelper.GetWeekZero(TimeHelper.Today) != LocalCache.Gamer.VoidTestData.LastResetTime)
            {
                voidTestRest = true;
            }
            FixDataManager.DailyRenew(LocalCache.Gamer, null, voidTestRest, monthChange, weekChange);
            StartCoroutine(yieldToQueryRequireData());
            StartCoroutine(yieldToQueryImmData());
            // pauseTime moves forward to now, so the next resume measures from this refresh. The
            // GamerDailyRenew notification that follows also starts DelayToQuery through
            // OnDailyRenew.
            pauseTime = TimeHelper.Now;
            ClientNotifier.GetInstance().NotifyAll(GameLogType.GameCutIn_Client, null);
            ClientNotifier.GetInstance().NotifyAll(GameLogType.GamerDailyRenew, null);
        }
        else
        {
            // pauseTime is updated before the early return, so each short absence is measured on
            // its own and short absences do not add up.
            double passMinutes = (TimeHelper.Now - pauseTime).TotalMinutes;
            pauseTime = TimeHelper.Now;
            // Absences shorter than GlobalVar.AppPauseDelayMinutes skip the reload completely.
            if(passMinutes < GlobalVar.AppPauseDelayMinutes)
            {
                return;
            }
            StartCoroutine(yieldToQueryRequireData());
            StartCoroutine(yieldToQueryImmData());
            ClientNotifier.GetInstance().NotifyAll(GameLogType.GameCutIn_Client, null);
        }
    }

    [Observer(GameLogType.SpecialActivityDataQuery)]
    public void OnSpecialDataQuery(GameEvent evt)
    {
        // A special activity data query triggers a follower query, sent without checking
        // HasCreated.
        ClientHelper.SendRequest(this, GameRequestType.QueryFollower);
    }
    #endregion
}
