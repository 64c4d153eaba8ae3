/*
 * Runs an activity hall window: a scrolling row of tab buttons plus one content panel for the
 * checked tab. _refreshTabStatus reads cached gamer data and global switches to decide which tab
 * codes show and in what order. It creates or reuses buttons in dicCacheTab and hides any button
 * or panel whose code is no longer listed. Checking a button goes through OnTabChange to
 * _renewTabData, whose lazy panel properties build each panel on first use, link it to its button
 * and record it in dicChildTabObj. The Observer methods receive server events after Start binds
 * the window to ClientNotifier; they refresh only panels that already exist and the red points on
 * buttons.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Destiny.Framework;
using Destiny.Game;
using UnityEngine;
using Random = System.Random;

/// <summary>
/// A tab code is an int whose last three digits are an ActivityTabType value. Fashion skin codes
/// carry extra digits above those, which _renewTabData decodes.
/// </summary>
public class ActivityHallContent : WindowBase
{
    /// <summary>
    /// Parent of every tab button. fixTabInScreen reads its children in order, so every child must
    /// carry a TabButtonBase component.
    /// </summary>
    public UIGrid gridTabOuter;

    /// <summary>
    /// Reset after each rebuild of the tab row, then positioned by fixTabInScreen through its
    /// horizontal scroll bar value.
    /// </summary>
    public UIScrollView tabScroller;

    //分页tab内容
    public Transform tranContent;
    /// <summary>
    /// Maps tab code to button. Entries are only hidden, never removed. Each lazy panel property
    /// looks up its button here, so the button for a code must exist before that panel is first
    /// requested.
    /// </summary>
    public Dictionary<int, ActivityTabButton> dicCacheTab = new Dictionary<int, ActivityTabButton>();
    /// <summary>
    /// Code of the tab last checked through OnTabChange; OnActivityListQuery renews this tab's
    /// panel. It stays 0 until a tab is checked.
    /// </summary>
    private int mTab = 0;
    /// <summary>
    /// Tab the caller asked for through the first window argument; -1 means none, and then the
    /// first shown code is checked instead.
    /// </summary>
    private int wantTab = -1;

    /// <summary>
    /// Panel instances stay null until their property is first read. Event handlers test these
    /// fields instead of the properties, so an event never builds a panel the player has not
    /// opened.
    /// </summary>
    private RechargeDailyTab _tabDailyRechage;
    private VIPRewardTab _tabVipReward;
    private RechargeSumTab _tabSumRecharge;
    private VIPCardTab _tabVIPCard;
    private LoginSumTab _tabSumSign;
    private BindMobileTab _tabMobileBind;
    private InvestmentTab _tabInvestment;
    private SpecialShopTab _tabSpecialShop;
    private PopPromotionTab _tabPopPrpmotion;
    private AchievementTab _tabAchievPoint;
    private LoopRewardTab _tabLoopReward;
    private RechargeDailyTab _tabDailyChargeChristmas;
    private OnlyShowTab _tabOnlyShowChristmas;
    private OnceRMBGiftTab _tabOnceRMBGift;

    private ActLotteryTab _lotteryTab;

    private FestivalNoticeTab _festivalNoticeTab;

    private CatchMoneyTab _catchMoneyTab;

    private NewInformationTab _newInformationTab;

    private ValRechargeDailyTab _valRechargeTab;

    private OnlyShowTabValentin _valentineShowTab;

    private GlobalAdventureTab _globalAdventureTab;

    private ActivityFashionTab _fashionSkinTab;

    private ShareEveryWeekTab _shareEveryWeek;

    private InviteFriendsTab _inviteFriendTab;

    /// <summary>
    /// Codes shown by the latest refresh, in the order they were added; rebuilt from scratch by
    /// each _refreshTabStatus call.
    /// </summary>
    private List<int> showTabs = new List<int>();

    /// <summary>
    /// Maps tab code to the panel object it shows, so panels of codes that drop out of showTabs can
    /// be hidden. All fashion skin codes point at the one shared fashion panel.
    /// </summary>
    private Dictionary<int, GameObject> dicChildTabObj = new Dictionary<int, GameObject>();
    
    /// <summary>
    /// Binding registers this window with ClientNotifier so the Observer methods below get events;
    /// OnDestroy undoes the binding. The return action closes this window by its own type.
    /// </summary>
    private void Start()
    {
        ClientNotifier.GetInstance().Bind(this);
        OnReturn = (o => { WindowManager.CloseWindow(windowType); });
    }

    private void OnDestroy()
    {
        ClientNotifier.GetInstance().Unbind(this);
    }

    /// <summary>
    /// Builds the tab row before the window is shown and sends the share data query to the server.
    /// A present vars[0] must be a boxed int, or the cast throws.
    /// </summary>
    public override IEnumerator Prepare(params object[] vars)
    {
        QueryBuyVIPItemList();
        // This must be set before _refreshTabStatus, which checks this tab instead of the first
        // one when its button exists.
        wantTab = vars.Length <= 0 ? -1 : (int) vars[0];
        _refreshTabStatus();
        ClientHelper.SendRequest(this, GameRequestType.QueryMyShareData);
        return base.Prepare(vars);
    }

    /// <summary>
    /// Renews the panels already built and all red points, then checks the wanted tab again. With
    /// no argument, the selection made in Prepare stays.
    /// </summary>
    public override void Initialize(params object[] vars)
    {
        base.Initialize(vars);
        _refreshData();
        wantTab = vars.Length <= 0 ? -1 : (int) vars[0];
        if (wantTab < 0) return;
        if (dicCacheTab.Get(wantTab) != null)
        {
            dicCacheTab.Get(wantTab).Checked = true;
        }
    }

    /// <summary>
    /// Reuses an open window with new arguments. After the wanted tab is checked, vars[1] (0 when
    /// absent) is passed on to the special shop or one-time gift panel.
    /// </summary>
    public override void RenewWindow(params object[] vars)
    {
        base.RenewWindow(vars);
        wantTab = vars.Length <= 0 ? -1 : (int) vars[0];
        if (wantTab < 0) return;
        if (dicCacheTab.Get(wantTab) != null)
        {
            dicCacheTab.Get(wantTab).Checked = true;
        }
        if (wantTab == (int)ActivityTabType.SpecialShop)
        {
            // Example: vars of { (int)ActivityTabType.SpecialShop, 12 } checks the shop tab and
            // then opens item detail for id 12; the property builds the shop panel if needed.
            var gid = vars.Length <= 1 ? 0 : (int)vars[1];
            TabSpecialShop.OpenItemDetail(gid);
        }
        else if (wantTab == (int)ActivityTabType.OnceRMBGift)
        {
            var j = vars.Length <= 1 ? 0 : (int)vars[1];
            TabOnceRMBGift.RenewData(j);
        }
    }

    /// <summary>
    /// Every button created by _getTabBtn routes here. A button that is not checked returns early,
    /// so only the checked one renews its panel and is scrolled into view.
    /// </summary>
    public void OnTabChange(TabButtonBase tab)
    {
        if (!tab.Checked)
            return;
        mTab = tab.Value;
        _renewTabData(mTab);
        fixTabInScreen(tab.Value);
    }

    /// <summary>
    /// Renews the panel for a tab code and builds it through its property the first time. Only the
    /// last three digits choose the case.
    /// </summary>
    private void _renewTabData(int tab)
    {
        var tabType = tab % 1000;
        // The fashion panel is not linked to any button through SetActivateObject, so it is hidden
        // on every switch; only the fashion cases below use it again.
        if(_fashionSkinTab != null)
            _fashionSkinTab.SetGOActive(false);
        switch (tabType)
        {
            case (int) ActivityTabType.DailyRecharge:
                TabDailyRecharge.RenewData();
                break;
            case (int) ActivityTabType.VIPReward:
                break;
            case (int) ActivityTabType.SumRecharge:
                TabSumRecharge.RenewData();
                break;
            case (int) ActivityTabType.VIPCard:
                TabVIPCard.RenewData();
                break;
            case (int) ActivityTabType.LoginSum:
                tabSumSign.RenewData();
                break;
            case (int) ActivityTabType.MobileBind:
                TabMobileBind.RenewData();
                break;
            case (int) ActivityTabType.Invest:
                TabInvestment.RenewData();
                break;
            case (int) ActivityTabType.SpecialShop:
                TabSpecialShop.RenewData();
                break;
            case (int) ActivityTabType.ActPop:
                TabPopPrpmotion.RenewData();
                break;
            case (int)ActivityTabType.Achievement:
                TabAchievPoint.RenewData();
                break;
            case (int)ActivityTabType.TopUp:
                TabLoopReward.RenewData();
                break;
            case (int)ActivityTabType.DailyCharge2:
                TabDailyChargeChristmas.RenewData();
                break;
            case (int)ActivityTabType.OnlyShow2:
                TabOnlyShowChristmas.RenewData();
                break;
            case (int)ActivityTabType.OnceRMBGift:
                TabOnceRMBGift.RenewData();
                break;
            case (int)ActivityTabType.Lottery:
                LotteryTab.RenewData();
                break;
            case (int)ActivityTabType.FestivalNotice:
                FestivalNoticeTab.RenewData();
                break;
            case (int)ActivityTabType.CatchMoney:
                CatchMoneyTab.RenewData();
                break;
            case (int)ActivityTabType.Information:
                NewInfomation.RenewData();
                break;
            case (int)ActivityTabType.ValRecharge:
                ValRechargeTab.RenewData();
                break;
            case (int)ActivityTabType.Valentine:
                ValentineShowTab.RenewData();
                break;
            case (int)ActivityTabType.Adventure:
                TabGlobalAdventure.RenewData();
                break;
            case (int)ActivityTabType.FashionSkin:
            case (int)ActivityTabType.TimeFashionSkin:
                // Example: code 2003000 + T, with T the fashion type value below 1000, gives
                // tabType T, second_tab (3000 + T) / 1000 = 3 and fashion_type 2.
                var second_tab = (tab % 1000000) / 1000;
                var fashion_type = tab / 1000000;
                TabFashionSkin.RenewData(second_tab,fashion_type);
                // Records this exact code against the shared fashion panel, so _refreshTabStatus
                // can hide it once the code is no longer shown.
                dicChildTabObj.Renew(tab,_fashionSkinTab.gameObject);
                break;
            case (int) ActivityTabType.InviteShare:
                shareEveryWeek.RenewData();
                break;
            case (int) ActivityTabType.InviteFriends:
                InviteFriendTab.RenewData();
                break;
        }
    }

    /// <summary>
    /// Renews only the recharge, sign-in, achievement and Valentine recharge panels that already
    /// exist, then recomputes red points. A null field means the panel was never opened; it is
    /// skipped, not built.
    /// </summary>
    private void _refreshData()
    {
        if (_tabDailyRechage != null)
        {
            _tabDailyRechage.RenewData();
        }

        if (_tabDailyChargeChristmas != null)
        {
            _tabDailyChargeChristmas.RenewData();
        }

        if (_tabSumRecharge != null)
        {
            _tabSumRecharge.RenewData();
        }

        if (_tabSumSign != null)
        {
            _tabSumSign.RenewData();
        }

        if (_tabAchievPoint != null)
        {
            _tabAchievPoint.RenewData();
        }

        if (_valRechargeTab != null)
        {
            _valRechargeTab.RenewData();
        }

        _refreshRedPoint();
    }

    /// <summary>
    /// Each block computes one flag and sets the point on the button paired with it, skipping codes
    /// that have no button yet. For activity groups the flag is true when any entry has Finish
    /// status. The group-to-button pairing is fixed per block, so change both sides together.
    /// </summary>
    private void _refreshRedPoint()
    {
        //更新红点状态
        //每日登录
        var activityGroups =
            ActivityUIHelper.GetSpecialActivityGroup(SpecialActivityType.DailyLogin);
        var hasReward = activityGroups.Has(t => t.Status == (int)SpecialActivityStatus.Finish);
        var tab = dicCacheTab.Get((int)ActivityTabType.LoginSum);
        if (tab != null)
            tab.RefreshPoint(hasReward);
        //累计充值
        activityGroups = ActivityUIHelper.GetSpecialActivityGroup(SpecialActivityType.TotalCharge);
        hasReward = activityGroups.Has(t => t.Status == (int)SpecialActivityStatus.Finish);
        tab = dicCacheTab.Get((int)ActivityTabType.SumRecharge);
        if (tab != null)
            tab.RefreshPoint(hasReward);
        //成长计划
        activityGroups = ActivityUIHelper.GetSpecialActivityGroup(SpecialActivityType.AchievementPiont);
        hasReward = activityGroups.Has(t => t.Status == (int) SpecialActivityStatus.Finish);
        tab = dicCacheTab.Get((int) ActivityTabType.DailyRecharge);
        if (tab != null)
            tab.RefreshPoint(hasReward);
        //龙筹启航
        activityGroups = ActivityUIHelper.GetSpecialActivityGroup(SpecialActivityType.DragonTrain);
        hasReward = activityGroups.Has(t => t.Status == (int) SpecialActivityStatus.Finish);
        tab = dicCacheTab.Get((int) ActivityTabType.DailyCharge2);
        if (tab != null)
            tab.RefreshPoint(hasReward);
        //每日充值
        activityGroups = ActivityUIHelper.GetSpecialActivityGroup(SpecialActivityType.DailyCharge);
        hasReward = activityGroups.Has(t => t.Status == (int) SpecialActivityStatus.Finish);
        tab = dicCacheTab.Get((int) ActivityTabType.VIPReward);
        if (tab != null)
            tab.RefreshPoint(hasReward);
        //嘉年华会卡//vip省钱罐
        hasReward = LocalCache.Gamer.VIPData.IsMonthVIP && LocalCache.Gamer.VIPData.SavingPot.ValueList.Count > 0;
        tab = dicCacheTab.Get((int)ActivityTabType.VIPCard);
        if (tab != null)
            tab.RefreshPoint(hasReward);
        //投资活动
        hasReward = ActivityUIHelper.HasInvestReward();
        tab = dicCacheTab.Get((int)ActivityTabType.Invest);
        if (tab != null)
            tab.RefreshPoint(hasReward);
        //转盘拼手速
        hasReward = ActivityUIHelper.HasLoopRewardCanGet(11);
        tab = dicCacheTab.Get((int)ActivityTabType.TopUp);
        if (tab != null)
            tab.RefreshPoint(hasReward);
        //极地冒险
        hasReward = ActivityUIHelper.HasGlobalAdvetureFree();
        tab = dicCacheTab.Get((int)ActivityTabType.Adventure);
        if (tab != null)
            tab.RefreshPoint(hasReward);
        //每周分享
        hasReward = ActivityUIHelper.HasShareReward();
        tab = dicCacheTab.Get((int)ActivityTabType.InviteShare);
        if (tab != null)
            tab.RefreshPoint(hasReward);
        hasReward = ActivityUIHelper.HasInviteReward();
        tab = dicCacheTab.Get((int)ActivityTabType.InviteFriends);
        if (tab != null)
            tab.RefreshPoint(hasReward);
    }



    /// <summary>
    /// Recomputes which tab codes show, syncs buttons and panels to that list, checks a tab and
    /// scrolls it into view. The order of the Add calls sets the order of showTabs, so it decides
    /// which tab is checked when no wanted tab applies.
    /// </summary>
    private void _refreshTabStatus()
    {
        showTabs = new List<int>();
        //特别活动
        var actList = LocalCache.Gamer.SpecialActivityList.Where(t => !t.Data.IsFromCollection).ToList();

        //一次性大礼包
        var hasOnce = GlobalVar.IsChargeOpen > 0 && ActivityUIHelper.HasOnceRMBGift();
        if (hasOnce)
            showTabs.Add((int) ActivityTabType.OnceRMBGift);

        //VIP特惠 特惠礼包
        var hasSpecial = LocalCache.Gamer.SpecialShopList.Count > 0 && GlobalVar.IsChargeOpen == 1;
        if (hasSpecial)
            showTabs.Add((int) ActivityTabType.SpecialShop);

        //按优先级分页
        var effectActs = actList.OrderByDescending(s => s.Priority).ToList();
        var specialTab = ActivityUIHelper.GetSpecialActivityTabList(effectActs.ToList());
        showTabs.AddRange(specialTab);

        //购买会员卡
        var vipActive = GlobalVar.IsChargeOpen == 1;
        if (vipActive)
            showTabs.Add((int) ActivityTabType.VIPCard);
        
        //新增极地冒险
        var adventureActive = LocalCache.Gamer.LotteryData.DisplayList.Has(t => t.Type == LotteryType.Level2);
        if(adventureActive)
            showTabs.Add((int)ActivityTabType.Adventure);
        
        //新增皮肤活动
        var fassionSkinList = ActivityUIHelper.GetFashionSkinTabList(effectActs);
        showTabs.AddRange(fassionSkinList);
        
        //绑定手机
        var bindMobileOpen = GlobalVar.IsBindMobileOpen == 1;
        if (bindMobileOpen)
            showTabs.Add((int)ActivityTabType.MobileBind);
        //投资基金
        var investOpen = GlobalVar.ActivityInvest;
        if (investOpen)
            showTabs.Add((int) ActivityTabType.Invest);
        //限时弹窗
        var popOpen = false;
        if (popOpen)
            showTabs.Add((int) ActivityTabType.ActPop);
        //每周分享
        if (GlobalVar.IsShareOpen == 1)
            showTabs.Add((int) ActivityTabType.InviteShare);
        
        if(GlobalVar.EnableShareCode)
            showTabs.Add((int)ActivityTabType.InviteFriends);
        // Hiding runs before buttons are fetched, because _getTabBtn reactivates every code that
        // is still shown.
        foreach (var item in dicChildTabObj)
        {
            if (showTabs.IndexOf(item.Key) == -1)
            {
                item.Value.SetGOActive(false);
            }
        }
        foreach (var item in dicCacheTab)
        {
            if (showTabs.IndexOf(item.Key) == -1)
            {
                item.Value.SetGOActive(false);
            }
        }
        // Each shown code gets a button, created on its first appearance. The button's Value is
        // set to the code, so OnTabChange and fixTabInScreen read the code back from it.
        var len = showTabs.Count;
        for (var i = 0; i < len; i++)
        {
            var tabType = showTabs.Get(i);
            var tab = _getTabBtn(tabType);
            tab.Value = tabType;
        }

        // Grid layout and scroll position are redone because buttons were just shown or hidden.
        gridTabOuter.Reposition();
        tabScroller.ResetPosition();
        var tb = 0;
         // The wanted tab wins only when a button exists for it; otherwise the first code in
         // showTabs is checked.
         if (wantTab >= 0 && dicCacheTab.Get(wantTab) != null)
        {
            dicCacheTab.Get(wantTab).Checked = true;
            tb = wantTab;
        }
        else
        {
            tb = showTabs.FirstOrDefault();
            dicCacheTab.Get(tb).Checked = true;
        }
        fixTabInScreen(tb);
    }



    /// <summary>
    /// 调整位置
    /// </summary>
    /// <param name="showTab"></param>
    private void fixTabInScreen(int showTab)
    {
        var actTabList = new List<int>();
        // Hidden buttons remain grid children, so the loop keeps only codes present in showTabs,
        // in child order.
        var len = gridTabOuter.transform.childCount;
        for (var i = 0; i < len; i++)
        {
            var tran = gridTabOuter.transform.GetChild(i);
            var tabButton = tran.GetComponent<TabButtonBase>();
            if(showTabs.IndexOf(tabButton.Value)>=0)
                actTabList.Add(tabButton.Value);
        }
        //如果没超过5个，不管
        if (actTabList.Count < 5) return;
        //如果超过5个开始调整
        //选中的位置
        var index = actTabList.IndexOf(showTab);
        //默认调整到第一个位置
        var value = 0f;
        if(index > 0)
        {
            value = (index + 1) * 1f / actTabList.Count;
        }
        tabScroller.horizontalScrollBar.value = value;
    }
    /// <summary>
    /// 领取特别活动奖励
    /// </summary>
    /// <param name="spUniqueID"></param>
    /// <param name="group"></param>
    public void GetSpecialActivityReward(Guid spUniqueID, int group)
    {
        ClientHelper.SendRequest(this, GameRequestType.GetSpecialActivityReward, spUniqueID, group);
    }

    /// <summary>
    /// 获取vip礼包购买列表
    /// </summary>
    public void QueryBuyVIPItemList()
    {
    }

    /// <summary>
    /// 购买VIP限定活动
    /// </summary>
    /// <param name="rewardID"></param>
    public void BuyActivityVIPItem(int rewardID)
    {
    }

    /// <summary>
    /// 领取跳转转盘活动的奖励
    /// </summary>
    public void GetLoopReward(Guid activityID)
    {
        // Sends the claim request for one loop reward activity by its id.
        ClientHelper.SendRequest(this, GameRequestType.LoopRewardGet, activityID);
    }

    /// <summary>
    /// 查询跳转转盘活动
    /// </summary>
    public void LoopRewardQuery()
    {
        // Asks the server for loop reward data; OnLoopRewardQuery renews the panel when that event
        // arrives.
        ClientHelper.SendRequest(this, GameRequestType.LoopRewardQuery);
    }

    /// <summary>
    /// 购买一次性大礼包
    /// </summary>
    /// <param name="giftID"></param>
    public void BuyOnceGiftReward(int giftID)
    {
        // Sends the purchase request for one one-time gift by its id.
        ClientHelper.SendRequest(this, GameRequestType.BuyOnceGiftRMB, giftID);
    }

    #region EventResponse

    /// <summary>
    /// 特殊活动状态刷新
    /// </summary>
    [Observer(GameLogType.SpecialActivityDataQuery)]
    [Observer(GameLogType.SpecialActivityListQuery)]
    public void OnActivityListQuery(GameEvent evt)
    {
        // A new activity list can add or drop tabs, so the row is rebuilt before the current tab's
        // panel is renewed.
        _refreshTabStatus();
        _renewTabData(mTab);
    }

    /// <summary>
    /// LoopRewardGet is also observed by OnLoopReward, so both handlers are registered for that
    /// event.
    /// </summary>
    [Observer(GameLogType.RewardRemove_UniqueID)]
    [Observer(GameLogType.LoopRewardCD_Client)]
    [Observer(GameLogType.LoopRewardGet)]
    [Observer(GameLogType.RewardAdd)]
    [Observer(GameLogType.RewardRemove)]
    public void OnRewardNotify(GameEvent evt)
    {
        _refreshData();
    }

    /// <summary>
    /// 特殊活动进度刷新
    /// </summary>
    /// <param name="evt"></param>
    [Observer(GameLogType.ObjectiveRenew)]
    public void OnObjectiveRenew(GameEvent evt)
    {
        // Event argument 1 must be a ProgressType. Only special activity progress leads to a
        // refresh; other objective updates are ignored.
        var progressType = (ProgressType) evt.getArgs()[1];
        if (progressType != ProgressType.SpecialActivity)
            return;
        _refreshData();
    }

    /// <summary>
    /// 特殊活动领取奖励
    /// </summary>
    /// <param name="evt"></param>
    [Observer(GameLogType.RewardHistoryAdd)]
    public void OnGamerGainReward(GameEvent evt)
    {
        _refreshData();
    }

    /// <summary>
    /// VIP活动刷新
    /// </summary>
    [Observer(GameLogType.GamerVIPBuyHistoryQuery)]
    [Observer(GameLogType.GamerGainVIPExp)]
    public void OnBuyVIPItemResponse(GameEvent evt)
    {
        // Skipped while the VIP reward panel has not been built.
        if (_tabVipReward != null)
            _tabVipReward.RenewData();
    }

    /// <summary>
    /// 购买VIP会员
    /// </summary>
    /// <param name="evt"></param>
    [Observer(GameLogType.GamerVIPCardBuy)]
    public void OnVIPMonthCardBuy(GameEvent evt)
    {
        // Only the card panel's status is renewed, and only if the panel exists.
        if (_tabVIPCard != null)
        {
            _tabVIPCard.RenewStatus();
        }
    }

    /// <summary>
    /// VIP月卡续费
    /// </summary>
    /// <param name="evt"></param>
    [Observer(GameLogType.GamerVIPMonthCardRenew)]
    public void OnVIPCardRenew(GameEvent evt)
    {
        if (_tabVIPCard != null)
        {
            _tabVIPCard.RenewStatus();
        }
    }

    /// <summary>
    /// 嘉年华会在VIP月卡状态不更新，需要补上
    /// </summary>
    /// <param name="evt"></param>
    [Observer(GameLogType.GamerVIPSavingPotRenew)]
    public void OnVIPSavingPotRenew(GameEvent evt)
    {
        // Renews the card panel and recomputes every red point, because the VIP card point depends
        // on the saving pot.
        if (_tabVIPCard != null)
        {
            _tabVIPCard.RenewStatus();
        }
        _refreshRedPoint();
    }

    /// <summary>
    /// VIP月卡Buff更新
    /// </summary>
    /// <param name="evt"></param>
    [Observer(GameLogType.GamerVIPCardBuffRenew)]
    public void OnVIPCardBuffRenew(GameEvent evt)
    {
        if (_tabVIPCard != null)
        {
            _tabVIPCard.RenewBuffData();
        }
    }

    /// <summary>
    /// 跳转转盘
    /// </summary>
    /// <param name="evt"></param>
    [Observer(GameLogType.LoopRewardGet)]
    public void OnLoopReward(GameEvent evt)
    {
        if (_tabLoopReward != null)
        {
            _tabLoopReward.RenewData();
        }
    }

    /// <summary>
    /// 跳转转盘活动的数据查询
    /// </summary>
    /// <param name="evt"></param>
    [Observer(GameLogType.LoopRewardQuery)]
    public void OnLoopRewardQuery(GameEvent evt)
    {
        if (_tabLoopReward != null)
        {
            _tabLoopReward.RenewData();
        }
    }

    [Observer(GameLogType.GamerBuyOnceRMBGift)]
    public void OnBuyOnceRMBGift(GameEvent evt)
    {
        if (_tabOnceRMBGift != null)
        {
            _tabOnceRMBGift.RenewData();
        }

        // The tab row is rebuilt because the one-time gift tab is listed only while HasOnceRMBGift
        // holds, so a purchase can remove it.
        _refreshTabStatus();
    }

    [Observer(GameLogType.LotteryDraw)]
    public void OnLotteryDraw(GameEvent evt)
    {
        // Only the adventure button's point is recomputed after a draw; other points are left as
        // they were.
        var hasReward = ActivityUIHelper.HasGlobalAdvetureFree();
        var tab = dicCacheTab.Get((int)ActivityTabType.Adventure);
        if (tab != null)
            tab.RefreshPoint(hasReward);
    }

    [Observer(GameLogType.ShareDataRenew)]
    public void OnShareDataRenew(GameEvent evt)
    {
        // Only the weekly share button's point is recomputed when share data changes.
        var hasReward = ActivityUIHelper.HasShareReward();
        var tab = dicCacheTab.Get((int)ActivityTabType.InviteShare);
        if (tab != null)
            tab.RefreshPoint(hasReward);
    }

    [Observer(GameLogType.SocialShareCodeQuery)]
    public void OnSocialShareCodeQuery(GameEvent evt)
    {
        // A share code query recomputes all red points, which includes the invite friends button.
        _refreshRedPoint();
    }

    [Observer(GameLogType.LevelInvestmentBought)]
    [Observer(GameLogType.LevelInvestmentGetReward)]
    public void OnLevelInvestmentBought(GameEvent evt)
    {
        // Buying an investment and claiming its reward both recompute only the invest button's
        // point.
        var hasReward = ActivityUIHelper.HasInvestReward();
        var tab = dicCacheTab.Get((int)ActivityTabType.Invest);
        if (tab != null)
            tab.RefreshPoint(hasReward);
    }
    #endregion

    #region TabCache

    /// <summary>
    /// Returns the button for a code, creating it under the grid on first use. A new button routes
    /// its change events to OnTabChange. The button is made active, as a cached one may have been
    /// hidden by an earlier refresh.
    /// </summary>
    private ActivityTabButton _getTabBtn(int indexValue)
    {

        var tabBtn = dicCacheTab.Get(indexValue);
        if (tabBtn == null)
        {
            tabBtn =
                UnityHelper.CreateContent<ActivityTabButton>(this,
                    "UI/Components/Activity/Components/ActivityTabButton",gridTabOuter.transform);
            // The code becomes the dictionary key, so later refreshes reuse this instance instead
            // of creating another.
            dicCacheTab.Add(indexValue, tabBtn);
            tabBtn.tabButton.TabChangeAction = OnTabChange;
        }
        tabBtn.SetGOActive(true);
        return tabBtn;
    }
    /// <summary>
    /// Every panel property from here on follows the same first-read steps: instantiate the prefab
    /// under tranContent, pass this window to panels that take a controller, link the panel to the
    /// button for its code, show it and record it in dicChildTabObj. The button lookup needs
    /// _refreshTabStatus to have created that code's button already.
    /// </summary>
    public RechargeDailyTab TabDailyRecharge
    {
        get
        {
            if (_tabDailyRechage == null)
            {
                _tabDailyRechage =
                    UnityHelper.CreateContent<RechargeDailyTab>(this,
                        "UI/Components/Activity/TabContent/RechargeDailyTab",
                        tranContent);
                _tabDailyRechage.SetController(this);
                // Links this panel object to the button for its code through SetActivateObject.
                dicCacheTab.Get((int) ActivityTabType.DailyRecharge).SetActivateObject(_tabDailyRechage.gameObject);
                _tabDailyRechage.SetGOActive(true);
                // The Add runs once per panel, because the null check above guards it.
                dicChildTabObj.Add((int) ActivityTabType.DailyRecharge, _tabDailyRechage.gameObject);
            }

            return _tabDailyRechage;
        }
    }

    public VIPRewardTab TabVIPReward
    {
        get
        {
            if (_tabVipReward == null)
            {
                _tabVipReward =
                    UnityHelper.CreateContent<VIPRewardTab>(this, "UI/Components/Activity/TabContent/VIPRewardTab",
                        tranContent);
                dicCacheTab.Get((int) ActivityTabType.VIPReward).SetActivateObject(_tabVipReward.gameObject);
                _tabVipReward.SetGOActive(true);
                dicChildTabObj.Add((int) ActivityTabType.VIPReward, _tabVipReward.gameObject);
            }

            return _tabVipReward;
        }
    }

    public RechargeSumTab TabSumRecharge
    {
        get
        {
            if (_tabSumRecharge == null)
            {
                _tabSumRecharge =
                    UnityHelper.CreateContent<RechargeSumTab>(this, "UI/Components/Activity/TabContent/RechargeSumTab",
                        tranContent);
                dicCacheTab.Get((int) ActivityTabType.SumRecharge).SetActivateObject(_tabSumRecharge.gameObject);
                _tabSumRecharge.SetGOActive(true);
                dicChildTabObj.Add((int) ActivityTabType.SumRecharge, _tabSumRecharge.gameObject);
            }

            return _tabSumRecharge;
        }
    }

    public VIPCardTab TabVIPCard
    {
        get
        {
            if (_tabVIPCard == null)
            {
                _tabVIPCard =
                    UnityHelper.CreateContent<VIPCardTab>(this, "UI/Components/Activity/TabContent/VIPCardTab",
                        tranContent);
                dicCacheTab.Get((int) ActivityTabType.VIPCard).SetActivateObject(_tabVIPCard.gameObject);
                _tabVIPCard.SetGOActive(true);
                dicChildTabObj.Add((int) ActivityTabType.VIPCard, _tabVIPCard.gameObject);
            }

            return _tabVIPCard;
        }
    }

    public LoginSumTab tabSumSign
    {
        get
        {
            if (_tabSumSign == null)
            {
                _tabSumSign =
                    UnityHelper.CreateContent<LoginSumTab>(this, "UI/Components/Activity/TabContent/LoginSumTab",
                        tranContent);
                dicCacheTab.Get((int) ActivityTabType.LoginSum).SetActivateObject(_tabSumSign.gameObject);
                _tabSumSign.SetGOActive(true);
                dicChildTabObj.Add((int) ActivityTabType.LoginSum, _tabSumSign.gameObject);
            }

            return _tabSumSign;
        }
    }

    public BindMobileTab TabMobileBind
    {
        get
        {
            if (_tabMobileBind == null)
            {
                _tabMobileBind =
                    UnityHelper.CreateContent<BindMobileTab>(this, "UI/Components/Activity/TabContent/BindMobileTab",
                        tranContent);
                dicCacheTab.Get((int) ActivityTabType.MobileBind).SetActivateObject(_tabMobileBind.gameObject);
                _tabMobileBind.SetGOActive(true);
                dicChildTabObj.Add((int) ActivityTabType.MobileBind, _tabMobileBind.gameObject);
            }

            return _tabMobileBind;
        }
    }

    public InvestmentTab TabInvestment
    {
        get
        {
            if (_tabInvestment == null)
            {
                _tabInvestment =
                    UnityHelper.CreateContent<InvestmentTab>(this, "UI/Components/Activity/TabContent/InvestmentTab",
                        tranContent);
                dicCacheTab.Get((int) ActivityTabType.Invest).SetActivateObject(_tabInvestment.gameObject);
                _tabInvestment.SetGOActive(true);
                dicChildTabObj.Add((int) ActivityTabType.Invest, _tabInvestment.gameObject);
            }

            return _tabInvestment;
        }
    }

    public SpecialShopTab TabSpecialShop
    {
        get
        {
            if (_tabSpecialShop == null)
            {
                _tabSpecialShop =
                    UnityHelper.CreateContent<SpecialShopTab>(this, "UI/Components/Activity/TabContent/SpecialShopTab",
                        tranContent);
                dicCacheTab.Get((int) ActivityTabType.SpecialShop).SetActivateObject(_tabSpecialShop.gameObject);
                _tabSpecialShop.SetGOActive(true);
                dicChildTabObj.Add((int) ActivityTabType.SpecialShop, _tabSpecialShop.gameObject);
            }

            return _tabSpecialShop;
        }
    }

    public PopPromotionTab TabPopPrpmotion
    {
        get
        {
            if (_tabPopPrpmotion == null)
            {
                _tabPopPrpmotion =
                    UnityHelper.CreateContent<PopPromotionTab>(this,
                        "UI/Components/Activity/TabContent/PopPromotionTab", tranContent);
                dicCacheTab.Get((int) ActivityTabType.ActPop).SetActivateObject(_tabPopPrpmotion.gameObject);
                _tabPopPrpmotion.SetGOActive(true);
                dicChildTabObj.Add((int) ActivityTabType.ActPop, _tabPopPrpmotion.gameObject);
            }

            return _tabPopPrpmotion;
        }
    }

    public AchievementTab TabAchievPoint
    {
        get
        {
            if (_tabAchievPoint == null)
            {
                _tabAchievPoint =
                    UnityHelper.CreateContent<AchievementTab>(this,
                        "UI/Components/Activity/TabContent/AchievementTab", tranContent);
                dicCacheTab.Get((int)ActivityTabType.Achievement).SetActivateObject(_tabAchievPoint.gameObject);
                _tabAchievPoint.SetGOActive(true);
                dicChildTabObj.Add((int) ActivityTabType.Achievement, _tabAchievPoint.gameObject);
            }

            return _tabAchievPoint;
        }
    }

    public LoopRewardTab TabLoopReward
    {
        get
        {
            if (_tabLoopReward == null)
            {
                _tabLoopReward =
                    UnityHelper.CreateContent<LoopRewardTab>(this, "UI/Components/Activity/TabContent/LoopRewardTab",
                        tranContent);
                _tabLoopReward.SetController(this);
                dicCacheTab.Get((int) ActivityTabType.TopUp).SetActivateObject(_tabLoopReward.gameObject);
                _tabLoopReward.SetGOActive(true);
                dicChildTabObj.Add((int) ActivityTabType.TopUp, _tabLoopReward.gameObject);
            }

            return _tabLoopReward;
        }
    }

    /// <summary>
    /// Same panel type as TabDailyRecharge built from a different prefab. It is kept in its own
    /// field and linked to the DailyCharge2 button.
    /// </summary>
    public RechargeDailyTab TabDailyChargeChristmas
    {
        get
        {
            if (_tabDailyChargeChristmas == null)
            {
                _tabDailyChargeChristmas =
                    UnityHelper.CreateContent<RechargeDailyTab>(this,
                        "UI/Components/Activity/TabContent/TotalDailyChargeContentChristmas", tranContent);
                _tabDailyChargeChristmas.SetController(this);
                dicCacheTab.Get((int) ActivityTabType.DailyCharge2).SetActivateObject(_tabDailyChargeChristmas.gameObject);
                _tabDailyChargeChristmas.SetGOActive(true);
                dicChildTabObj.Add((int) ActivityTabType.DailyCharge2, _tabDailyChargeChristmas.gameObject);
            }

            return _tabDailyChargeChristmas;
        }
    }

    public OnlyShowTab TabOnlyShowChristmas
    {
        get
        {
            if (_tabOnlyShowChristmas == null)
            {
                _tabOnlyShowChristmas =
                    UnityHelper.CreateContent<OnlyShowTab>(this,
                        "UI/Components/Activity/TabContent/OnlyShowTabChristmas", tranContent);
                _tabOnlyShowChristmas.SetController(this);

                dicCacheTab.Get((int) ActivityTabType.OnlyShow2).SetActivateObject(_tabOnlyShowChristmas.gameObject);

                _tabOnlyShowChristmas.SetGOActive(true);
                dicChildTabObj.Add((int) ActivityTabType.OnlyShow2, _tabOnlyShowChristmas.gameObject);
            }

            return _tabOnlyShowChristmas;
        }
    }

    /// <summary>
    /// 一次性大礼包
    /// </summary>
    public OnceRMBGiftTab TabOnceRMBGift
    {
        // Also used by RenewWindow, which passes vars[1] into this panel's RenewData.
        get
        {
            if (_tabOnceRMBGift == null)
            {
                _tabOnceRMBGift =
                    UnityHelper.CreateContent<OnceRMBGiftTab>(this,
                        "UI/Components/Activity/TabContent/OnceRMBGiftTab", tranContent);
                _tabOnceRMBGift.SetController(this);
                dicCacheTab.Get((int)ActivityTabType.OnceRMBGift).SetActivateObject(_tabOnceRMBGift.gameObject);
                _tabOnceRMBGift.SetGOActive(true);
                dicChildTabObj.Add((int) ActivityTabType.OnceRMBGift, _tabOnceRMBGift.gameObject);
            }

            return _tabOnceRMBGift;
        }
    }

    /// <summary>
    /// 幸运转盘活动
    /// </summary>
    public ActLotteryTab LotteryTab
    {
        get
        {
            if (_lotteryTab == null)
            {
                _lotteryTab =
                    UnityHelper.CreateContent<ActLotteryTab>(
                        this, "UI/Components/Activity/TabContent/ActLotteryTab",
                        tranContent);
                dicCacheTab.Get((int)ActivityTabType.Lottery).SetActivateObject(_lotteryTab.gameObject);
                _lotteryTab.SetGOActive(true);
                dicChildTabObj.Add((int)ActivityTabType.Lottery, _lotteryTab.gameObject);
            }

            return _lotteryTab;
        }
    }

    public FestivalNoticeTab FestivalNoticeTab
    {
        get
        {
            if (_festivalNoticeTab == null)
            {
                _festivalNoticeTab =
                    UnityHelper.CreateContent<FestivalNoticeTab>(
                        this, "UI/Components/Activity/TabContent/FestivalNoticeTab",
                        tranContent);
                dicCacheTab.Get((int)ActivityTabType.FestivalNotice).SetActivateObject(_festivalNoticeTab.gameObject);
                _festivalNoticeTab.SetGOActive(true);
                dicChildTabObj.Add((int)ActivityTabType.FestivalNotice, _festivalNoticeTab.gameObject);
            }

            return _festivalNoticeTab;
        }
    }

    public CatchMoneyTab CatchMoneyTab
    {
        get
        {
            if (_catchMoneyTab == null)
            {
                _catchMoneyTab =
                    UnityHelper.CreateContent<CatchMoneyTab>(
                        this, "UI/Components/Activity/TabContent/CatchMoneyTab",
                        tranContent);
                dicCacheTab.Get((int)ActivityTabType.CatchMoney).SetActivateObject(_catchMoneyTab.gameObject);
                _catchMoneyTab.SetGOActive(true);
                dicChildTabObj.Add((int)ActivityTabType.CatchMoney, _catchMoneyTab.gameObject);
            }

            return _catchMoneyTab;
        }
    }

    public NewInformationTab NewInfomation
    {
        get
        {
            if (_newInformationTab== null)
            {
                _newInformationTab =
                    UnityHelper.CreateContent<NewInformationTab>(
                        this, "UI/Components/Activity/TabContent/NewInformationTab",
                        tranContent);
                dicCacheTab.Get((int)ActivityTabType.Information).SetActivateObject(_newInformationTab.gameObject);
                _newInformationTab.SetGOActive(true);
                dicChildTabObj.Add((int)ActivityTabType.Information, _newInformationTab.gameObject);
            }

            return _newInformationTab;
        }
    }

    public ValRechargeDailyTab ValRechargeTab
    {
        get
        {
            if (_valRechargeTab == null)
            {
                _valRechargeTab =
                    UnityHelper.CreateContent<ValRechargeDailyTab>(
                        this, "UI/Components/Activity/TabContent/ValRechargeDailyTab",
                        tranContent);
                dicCacheTab.Get((int)ActivityTabType.ValRecharge).SetActivateObject(_valRechargeTab.gameObject);
                _valRechargeTab.SetController(this);
                _valRechargeTab.SetGOActive(true);
                dicChildTabObj.Add((int)ActivityTabType.ValRecharge, _valRechargeTab.gameObject);
            }

            return _valRechargeTab;
        }
    }

    public OnlyShowTabValentin ValentineShowTab
    {
        get
        {
            if (_valentineShowTab == null)
            {
                _valentineShowTab =
                    UnityHelper.CreateContent<OnlyShowTabValentin>(
                        this, "UI/Components/Activity/TabContent/OnlyShowTabValentin",
                        tranContent);
                dicCacheTab.Get((int)ActivityTabType.Valentine).SetActivateObject(_valentineShowTab.gameObject);
                _valentineShowTab.SetGOActive(true);
                dicChildTabObj.Add((int)ActivityTabType.Valentine, _valentineShowTab.gameObject);
            }

            return _valentineShowTab;
        }
    }

    public GlobalAdventureTab TabGlobalAdventure
    {
        get
        {
            if (_globalAdventureTab == null)
            {
                _globalAdventureTab =
                    UnityHelper.CreateContent<GlobalAdventureTab>(
                        this, "UI/Components/Activity/TabContent/GlobalAdventureTab",tranContent);
                dicCacheTab.Get((int)ActivityTabType.Adventure).SetActivateObject(_globalAdventureTab.gameObject);
                _globalAdventureTab.SetGOActive(true);
                dicChildTabObj.Add((int)ActivityTabType.Adventure,_globalAdventureTab.gameObject);
            }
            return _globalAdventureTab;
        }
    }

    /// <summary>
    /// Unlike the other panels, it is neither linked to one button nor recorded here, because
    /// several fashion codes share it. _renewTabData records each code and hides the panel on every
    /// switch.
    /// </summary>
    public ActivityFashionTab TabFashionSkin
    {
        get
        {
            if (_fashionSkinTab == null)
            {
                _fashionSkinTab =
                    UnityHelper.CreateContent<ActivityFashionTab>(
                        this, "UI/Components/Activity/TabContent/ActivityFashionTab",tranContent);
                _fashionSkinTab.SetGOActive(true);
            }
            return _fashionSkinTab;
        }
    }

    /// <summary>
    /// Built on the first read of the weekly share tab and linked to the InviteShare button.
    /// </summary>
    public ShareEveryWeekTab shareEveryWeek
    {
        get
        {
            if (_shareEveryWeek == null)
            {
                _shareEveryWeek =
                    UnityHelper.CreateContent<ShareEveryWeekTab>(this,
                        "UI/Components/Activity/TabContent/ShareEveryWeekTab", tranContent);
                UnityEngine.Debug.Log(_shareEveryWeek);
                dicCacheTab.Get((int) ActivityTabType.InviteShare).SetActivateObject(_shareEveryWeek.gameObject);
                _shareEveryWeek.SetGOActive(true);
                dicChildTabObj.Add((int) ActivityTabType.InviteShare, _shareEveryWeek.gameObject);
            }

            return _shareEveryWeek;
        }
    }

    /// <summary>
    /// Built on the first read of the invite friends tab. That tab is listed only while
    /// EnableShareCode is set.
    /// </summary>
    public InviteFriendsTab InviteFriendTab
    {
        get
        {
            if (_inviteFriendTab == null)
            {
                _inviteFriendTab =
                    UnityHelper.CreateContent<InviteFriendsTab>(this,
                        "UI/Components/Activity/TabContent/InviteFriendsTab", tranContent);
                dicCacheTab.Get((int)ActivityTabType.InviteFriends).SetActivateObject(_inviteFriendTab.gameObject);
                _inviteFriendTab.SetGOActive(true);
                dicChildTabObj.Add((int)ActivityTabType.InviteFriends, _inviteFriendTab.gameObject);
            }

            return _inviteFriendTab;
        }
    }
    #endregion
}
