/*
 * Controls the arena window. It sends the arena and arena-shop requests to the server and, through
 * Observer methods bound in Start, has ArenaChallengeContent refresh the matching part of the
 * screen when server events arrive. Prepare requests arena, rank and shop data when either cached
 * arena record is missing, and otherwise redraws from the cache. Initialize can open the shop
 * directly and starts the coroutine that shows enemy items. The daily-win chest panel is created
 * under ContentRoot the first time it is needed and kept for later openings.
 */
using Destiny.Framework;
using Destiny.Game;
using UnityEngine;

/// <summary>
/// 竞技场窗体控制器
/// </summary>
public class ArenaWindowController : WindowBase
{
    public ArenaChallengeContent ArenaChallengeContent;///<summary>竞技场攻略界面</summary>
    public Transform ContentRoot;    
    /// <summary>
    /// Holds the coroutine started in Initialize so OnDestroy can stop it.
    /// </summary>
    Coroutine mCoroutine;
    /// <summary>
    /// Backing field for the ArenaDailyWinChestContent property; null until the chest panel is
    /// first requested.
    /// </summary>
    ArenaDailyWinChestContent _arenaDailyWinChestContent;

    public void Start()
    {
        // The Observer methods below receive events only after this bind, and OnDestroy unbinds
        // them.
        ClientNotifier.GetInstance().Bind(this);
        OnReturn = ReturnClickEvent;
        ArenaChallengeContent.SetController(this);
    }

    void OnDestroy()
    {
        ClientNotifier.GetInstance().Unbind(this);
        ArenaUIHelper.ResetRankStatus(-1);
        if(mCoroutine != null)
            StopCoroutine(mCoroutine);
    }
    #region 窗体基础生命周期
    public override System.Collections.IEnumerator Prepare(params object[] vars)
    {
        // Either missing record triggers a full query: the arena state, rank groups 0 and 1, and
        // the arena shop; the replies then drive the redraw through the observers below.
        if (LocalCache.Gamer.ArenaShadowData == null || LocalCache.Gamer.ArenaData == null) //当有一个为空的时候
        {
            ClientHelper.SendRequest(this, GameRequestType.ArenaQuery);
            ClientHelper.SendRequest(this, GameRequestType.ArenaRankQuery, 0);
            ClientHelper.SendRequest(this, GameRequestType.ArenaRankQuery, 1);

            ShopSource source = SourceCache<ShopSource>.GetSourceList().Find(s => s.Type == ShopType.Arena);
            int shopID = source != null ? source.ShopID : 0;
            ClientHelper.SendRequest(this, GameRequestType.ShopQuery, shopID);
            //C-S-MESSAGE
        }
        else
            this.ArenaChallengeContent.RenewData(true);
        // Yields one frame, so Prepare completes as a coroutine without waiting for the replies.
        yield return null;
    }

    public override void Initialize(params object[] vars)
    {//额外参数为是否直接进入兑换符范围
        // The argument is optional; with none, typ is 0 and the challenge view stays, while
        // opening the window with 1 opens the shop first.
        int typ = vars.Length <= 0 ? 0 : (int)vars.Get(0);
        if (typ == 1)
            ArenaChallengeContent.OpenShop();
        // Started after the optional shop opening, and its handle is kept for OnDestroy.
        mCoroutine = StartCoroutine(ArenaChallengeContent.StartShowEnemyItems());
    }
    #endregion

    #region send messages
    
    public void QueryArenaInfo()
    {
        ClientHelper.SendRequest(this, GameRequestType.ArenaQuery);
    }

    public void QueryArenaRank(int groupID)
    {
        ClientHelper.SendRequest(this, GameRequestType.ArenaRankQuery, groupID);
    }

    public void Challenge(int index, string targetID)
    {
        ClientHelper.SendRequest(this, GameRequestType.ArenaChallenge, index);
    }

    public void RefreshList()
    {
        ClientHelper.SendRequest(this, GameRequestType.ArenaRefreshList);
    }

    public void CleanCooldown()
    {
        ClientHelper.SendRequest(this, GameRequestType.ArenaCleanCooldown);
    }

    public void ResetTimes()
    {
        ClientHelper.SendRequest(this, GameRequestType.ArenaResetTimes);
    }

    /// <summary>刷新商店</summary>
    /// <remarks>
    /// 用于打开商店界面后,刷新一下数据
    /// </remarks>
    public void QueryShop(int shopID)
    {
        ClientHelper.SendRequest(this, GameRequestType.ShopQuery, shopID);
    }

    ///<summary>普通购买商品</summary>
    public void Buy(int shopID, int itemIndex)
    {
        ClientHelper.SendRequest(this, GameRequestType.ShopBuy, shopID, itemIndex);
    }

    ///<summary>刷新商店</summary>
    ///<remarks>这里的刷新指强制刷新</remarks>
    public void Refresh(int shopID)
    {
        ClientHelper.SendRequest(this, GameRequestType.ShopRefresh, shopID);
    }

    ///<summary>获取每日挑战奖励</summary>
    public void GetDailyReward(int rewardID)
    {
        ClientHelper.SendRequest(this, GameRequestType.ArenaGetDailyWinReward, rewardID);
    }
    #endregion

    #region receive messages
    [Observer(GameLogType.ArenaQuery)]
    public void OnArenaQuery(GameEvent evt)
    {//获得竞技场基本信息
        this.ArenaChallengeContent.RenewData(true);
        // A full arena reply redraws with true and plays the enemy items coroutine again.
        StartCoroutine(ArenaChallengeContent.StartShowEnemyItems());
    }
    [Observer(GameLogType.ArenaQueryRank)]
    public void OnArenaRankData(GameEvent evt)
    {
    }
    [Observer(GameLogType.ArenaDefenceChange)]
    public void OnArenaDefenceChange(GameEvent evt)
    {
        ArenaChallengeContent.RenewDefence();
    }

    [Observer(GameLogType.ArenaChallenge)]
    public void OnArenaChallenge(GameEvent evt)
    {//挑战 数据为挑战对手的排名
        // Redraws with false and, unlike the full query handlers, starts no enemy items coroutine.
        this.ArenaChallengeContent.RenewData(false);
    }

    [Observer(GameLogType.ArenaCleanCooldown)]
    public void OnArenaCDClean(GameEvent evt)
    {//清除挑战未充值
        this.ArenaChallengeContent.RenewData(true);
        StartCoroutine(ArenaChallengeContent.StartShowEnemyItems());
    }

    [Observer(GameLogType.ArenaReset)]
    public void OnArenaReset(GameEvent evt)
    {
        this.ArenaChallengeContent.RenewData(true);//重置挑战时间
        // The redraw always happens, but the enemy items coroutine starts only while the challenge
        // content is active and enabled.
        if (ArenaChallengeContent.isActiveAndEnabled)
            StartCoroutine(ArenaChallengeContent.StartShowEnemyItems());//这个要做打开状态的判断
    }
    [Observer(GameLogType.ArenaFinishChallenge)]
    public void OnArenaFinishChallenge(GameEvent evt)
    {
        this.ArenaChallengeContent.RenewData(false);
    }
    [Observer(GameLogType.ArenaGamerBestRankRenew)]
    public void OnArenaGamerBestRankRenew(GameEvent evt)
    {
        this.ArenaChallengeContent.RenewData(false);
    }

    [Observer(GameLogType.ArenaBuffRenew)]
    public void OnArenaBuffRenew(GameEvent evt)
    {
        this.ArenaChallengeContent.RenewData(false);
    }
    [Observer(GameLogType.DepositPay)]
    [Observer(GameLogType.DepositGain)]
    public void OnDepositGain(GameEvent evt)
    {
        this.ArenaChallengeContent.RenewCoin();
    }

    [Observer(GameLogType.RewardHistoryAdd)]
    public void OnRewardHistoryAdd(GameEvent evt)
    {//服务端认为未完成今日的挑战,客户端发出了请求刷新 或是玩家主动发出了请求
        // Checking the field avoids creating the chest panel through the property just to refresh
        // it, so the panel is refreshed only if it already exists and is active.
        if (_arenaDailyWinChestContent != null && ArenaDailyWinChestContent.isActiveAndEnabled)
            ArenaDailyWinChestContent.RenewData();
        // The daily reward count on the challenge view is refreshed in every case.
        this.ArenaChallengeContent.RenewDailyRewardNum();
    }

    [Observer(GameLogType.GamerDailyRenew)]
    public void OnDailyRenew(GameEvent evt)
    {//只有打开窗体的时候才能触发。可以适当的刷新每日奖励
        this.ArenaChallengeContent.RenewData(true);
    }

    [Observer(GameLogType.ArenaBeChallenged)]
    public void OnBeChallenged(GameEvent evt)
    {//被挑战后刷新当前排名
        ArenaChallengeContent.RenewCurRank();
    }
    #endregion

    public void ReturnClickEvent(GameObject go)
    {
        WindowManager.CloseWindow(windowType, true, true, true);
    }

    public ArenaDailyWinChestContent ArenaDailyWinChestContent
    {
        get
        {
            // Created once under ContentRoot and given this controller; later calls return the
            // same instance.
            if (_arenaDailyWinChestContent == null)
            {
                _arenaDailyWinChestContent = UnityHelper.CreateContent<ArenaDailyWinChestContent>(this, "UI/Components/Arena/ArenaDailyWinChestContent", ContentRoot);
                _arenaDailyWinChestContent.SetController(this);
            }
            return _arenaDailyWinChestContent;
        }
    }
    public void OpenDailyWinChestContent(bool isOpen)
    {
        // Closing a panel that was never created does nothing, so calling this with false before
        // any opening creates nothing; opening creates the panel if needed and then refreshes its
        // data.
        if (isOpen || _arenaDailyWinChestContent != null)
            NGUITools.SetActive(ArenaDailyWinChestContent.gameObject, isOpen);
        if (isOpen)
            ArenaDailyWinChestContent.RenewData();
    }
}
