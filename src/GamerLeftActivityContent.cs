/*
 * Drives the left-side activity button strip: it decides which activity buttons are visible, which
 * show a red dot, and whether the extra buttons are slid open or collapsed. Game events reach the
 * observer-attributed handlers, and nearly all of them funnel into renewBtnStatus (visibility,
 * icons, layout) and _refreshRedPoint (per-button dots plus the combined TopRedpoint).
 * TimerManager callbacks drive countdowns for the online reward, red packet start and end, the
 * next-day rollover, the Christmas loop reward and the global adventure cooldown, and OnDestroy
 * removes all six. The _extraShow flag is shared state: several dots appear only while the strip
 * is expanded, so every expand or collapse re-runs those dot refreshes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Destiny.Framework;
using Destiny.Game;

public class GamerLeftActivityContent : MonoBehaviour
{
    public UITable tableCtx;                        // 活动按钮table
    public UIGrid gridActBtnOuter;                  // 活动按钮外层grid
    public ButtonBase BtnNovice;                    // 新手活动按钮
    public ButtonBase btnThemeActivity_OutSide;      // 主题活动按钮
    public ButtonBase btnAdventureGuide;            // 冒险指引外部按钮
    public ButtonBase BtnChristmas;                 // 圣诞活动
    public ButtonBase btnRedPacket;                 // 红包
    public UILabel txtRedPacketTime;                // 红包间隔时间
    public ButtonBase btnGift;                      // 礼包
    public ButtonBase BtnSign;                      // 每日签到按钮
    public ButtonBase BtnFirstCharge;               // 首冲按钮
    public ButtonBase BtnActivity;                  // 活动按钮
    public ButtonBase btnThemeActivity_Inside;       // 主题活动按钮
    public ButtonBase btnAdventureGuide_Inside;     // 冒险指引内部按钮
    public ButtonBase btnOnlineReward;
    public ButtonBase btnWeeklyShare;
    public GameObject shareEffectObject;            // 周分享条特效
    public Transform spriteArrow;
    public TweenPosition TPListButton;              // 显示/隐藏活动按钮
    public TweenAlpha TAListButton;
    public Transform TopRedpoint;                   // 活动顶层红点
    public UILabel txtOnlineTime;
    
    /// <summary>
    /// Normal tween duration, captured in Awake before HideExtraBtns shortens it to 0.01 s, so that
    /// CloseExtraButtons can restore animated toggling.
    /// </summary>
    private float defaultDuration;
    /// <summary>
    /// Counts how often the red packet end countdown has run out. While it is zero,
    /// refreshRedPacket allows one pass into refreshRedPacketEndTime even when the end time has
    /// already passed; that pass raises it to 1, so a re-fetched, already-ended packet does not
    /// loop back here again.
    /// </summary>
    private int circleCount;                        // 红包轮播的次数

    /// <summary>
    /// Current online reward config; null means there is no online reward to count toward, and the
    /// countdown is not started.
    /// </summary>
    private OnlineRewardSource mOnlineData;         // 在线参数数据
    /// <summary>
    /// Required online seconds, OnlineTime converted from minutes, e.g. 5 gives 300.
    /// </summary>
    private int mRewardTime;                    // 奖励时间
    /// <summary>
    /// Decremented once per one-second tick by refreshRedpacketStartTime.
    /// </summary>
    private int redPacketStartRemainSec;            // 红包开启倒计时
    /// <summary>
    /// Decremented once per one-second tick by refreshRedPacketEndTime.
    /// </summary>
    private int redPacketEndRemainSec;              // 红包结束倒计时
    /// <summary>
    /// Counts onGlobalLotteryCDRefresh calls and is never reset; from the tenth call on, that timer
    /// no longer refreshes the dots.
    /// </summary>
    private int avoidGlobalRefreshTimes;            // 全民寻宝刷新次数
    /// <summary>
    /// Cache behind the btnThemeActivity property; OnFiveDaysQuery clears it so the inside or
    /// outside choice is made again.
    /// </summary>
    private ButtonBase _btnThemeActivity;           // 主题活动按钮

    /// <summary>
    /// True while the extra buttons are shown. It starts true so that HideExtraBtns, called from
    /// Awake, actually runs its collapse branch.
    /// </summary>
    private bool _extraShow = true;

    private void Awake()
    {
        // Must run before HideExtraBtns, which overwrites the duration with 0.01.
        defaultDuration = TPListButton.duration;
        // Collapses the strip almost instantly on load.
        HideExtraBtns();
    }

    void Start()
    {
        // Paired with the Unbind in OnDestroy.
        ClientNotifier.GetInstance().Bind<GamerLeftActivityContent>(this);
        // Any window opening or closing collapses the strip through OnWindowOpenOrClose.
        WindowManager.OnWindowOpenOrClose += OnWindowOpenOrClose;
        
        UIEventListener.Get(BtnSign.gameObject).onClick = SignClick;
        UIEventListener.Get(BtnFirstCharge.gameObject).onClick = FirstChargeClick;
        UIEventListener.Get(BtnNovice.gameObject).onClick = NoviceClick;
        UIEventListener.Get(BtnActivity.gameObject).onClick = ActivityClick;
        UIEventListener.Get(btnOnlineReward.gameObject).onClick = onOnLineRewardClick;
        UIEventListener.Get(BtnChristmas.gameObject).onClick = onChristmasClick;
        UIEventListener.Get(btnAdventureGuide.gameObject).onClick = onAdventureGuideClick;
        UIEventListener.Get(btnAdventureGuide_Inside.gameObject).onClick = onAdventureGuideClick;
        UIEventListener.Get(btnRedPacket.gameObject).onClick = onRedPacketClick;
        // Reads the property, which activates and caches either the inside or the outside theme
        // button based on novice expiry at this moment. The handler goes on that chosen button.
        UIEventListener.Get(btnThemeActivity.gameObject).onClick = onThemeActivityClick;
        UIEventListener.Get(btnWeeklyShare.gameObject).onClick = onWeeklyShareClick;
        UIEventListener.Get(btnGift.gameObject).onClick = onGiftClick;

        renewBtnStatus();
        // Recomputed only when the cached flag is already set, so Start can clear a stale true but
        // never turns the flag on.
        if (LocalCache.HasVIPReward)
        {
            LocalCache.HasVIPReward = _hasVIPReward();
        }
        _refreshRedPoint();
        // Schedules the refresh at the next server midnight.
        renewDailyData();

        renewOnlineReward();
    }

    private void OnDestroy()
    {
        ClientNotifier.GetInstance().Unbind<GamerLeftActivityContent>(this);
        WindowManager.OnWindowOpenOrClose -= OnWindowOpenOrClose;
        // Each callback ever registered with TimerManager is removed here, so none fires on a
        // destroyed component.
        TimerManager.RemoveTimeOutDo(_refreshDailyRenew);
        TimerManager.RemoveTask(onOnlineTimeRefresh);
        TimerManager.RemoveTimeOutDo(refreshChristmas);
        TimerManager.RemoveTask(refreshRedpacketStartTime);
        TimerManager.RemoveTask(refreshRedPacketEndTime);
        TimerManager.RemoveTask(onGlobalLotteryCDRefresh);
    }

    private void OnEnable()
    {
        renewBtnStatus();
        // Re-lays out the buttons whose visibility renewBtnStatus just changed.
        renewTablePosition();
    }

    private void OnDisable()
    {
        renewBtnStatus();
        // The online reward dot depends on _extraShow, so it is re-evaluated here.
        _refreshOnlinePoint();
    }

    #region 打开关闭活动列表
    public void OnListButtonClick()
    {
        // Toggles first, then passes the inverse because CloseExtraButtons takes an "is closing"
        // flag.
        _extraShow = !_extraShow;
        CloseExtraButtons(!_extraShow);
        if (_extraShow)
            SoundManager.Instance.PlaySoundReturnUniqueByType(SoundTriggerType.PopupOpen);
        else
            SoundManager.Instance.PlaySoundReturnUniqueByType(SoundTriggerType.PopupClose);
    }

    private void CloseExtraButtons(bool isClose)
    {
        // Restores the normal speed after HideExtraBtns set 0.01 s, so user-driven toggles
        // animate.
        if (TPListButton.duration != defaultDuration)
        {
            TPListButton.duration = defaultDuration;
            TAListButton.duration = defaultDuration;
        }
        if (!isClose)
        {
            // Reverse play expands the list; HideExtraBtns hides it by playing forward.
            TPListButton.PlayReverse();
            TAListButton.PlayReverse();
            // Buttons are refreshed only when expanding, so the revealed set is current.
            renewBtnStatus();
        }
        else
        {
            TPListButton.PlayForward();
            TAListButton.PlayForward();
        }
        // The arrow is flipped vertically (y = -1) while expanded and normal (y = 1) while
        // collapsed.
        spriteArrow.localScale = new Vector3(1, !isClose ? -1 : 1, 1);

        // The online, theme and share dots all read _extraShow, so they must re-run after every
        // toggle.
        _refreshOnlinePoint();
        refreshThemeActivity();

        _refreshShareRedPoint();
    }

    private void OnWindowOpenOrClose(WindowType type, bool isOpen)
    {
        // Ignores which window changed and whether it opened; while expanded, any window event
        // collapses the strip, and while collapsed it does nothing.
        if (!_extraShow)
            return;
        _extraShow = false;
        CloseExtraButtons(true);
    }

    public void HideExtraBtns()
    {
        if (_extraShow)
        {
            _extraShow = false;
            // A 0.01 s tween snaps the list hidden instead of animating it; CloseExtraButtons
            // restores the normal duration later.
            TPListButton.duration = 0.01f;
            TPListButton.PlayForward();
            TAListButton.duration = 0.01f;
            TAListButton.PlayForward();
            // The arrow is set to its collapsed orientation to match the hidden list.
            spriteArrow.localScale = new Vector3(1, 1, 1);
            _refreshOnlinePoint();
            refreshThemeActivity();

            _refreshShareRedPoint();
        }
    }
    #endregion

    public void SignClick(GameObject go)
    {
        WindowManager.OpenWindow(WindowType.Sign, true);
    }

    public void FirstChargeClick(GameObject go)
    {
        WindowManager.OpenWindow(WindowType.FirstCharge);
    }

    public void VIPClick(GameObject go)
    {
        WindowManager.OpenWindow(WindowType.VIP);
        LocalCache.HasVIPReward = false;
        _refreshRedPoint();
    }

    public void NoviceClick(GameObject go)
    {
        WindowManager.OpenWindow(WindowType.NoviceReward);
    }

    public void ActivityClick(GameObject go)
    {
        WindowManager.OpenWindow(WindowType.ActivityHall);
    }

    private void onOnLineRewardClick(GameObject go)
    {
        // Opens the window only when a reward is claimable; otherwise a translated message
        // explains that the online time is not yet enough.
        bool isGet = ActivityUIHelper.HasOnlineRewardCanGet();
        if (isGet)
        {
            WindowManager.OpenWindow(WindowType.OnlineWindow);
        }
        else
        {
            UIManager.ShowMessage(this, TranslationHelper.Translate("GameExceptionType_OnlineTimeNotEnough"), false);
        }
    }

    private void onChristmasClick(GameObject go)
    {
        // The tab is chosen by priority. The default is Christmas, ChristmasRoll replaces it when
        // a loop reward can be claimed, and ChristmasGet overrides both when any group of special
        // activity source 12 is WaitingForGet.
        int tab = (int) ActivitySecondTabType.Christmas;
        bool hasLoopCanGet = ActivityUIHelper.HasLoopRewardCanGet(11);
        if (hasLoopCanGet)
            tab = (int) ActivitySecondTabType.ChristmasRoll;
        bool isActivityActive = false;
        SpecialActivitySource source = SourceCache<SpecialActivitySource>.GetSource(12);
        SpecialActivity activity = ActivityUIHelper.GetSpecialActivity(LocalCache.Gamer.SpecialActivityList, source.SpecialActivityID);
        if (activity != null)
        {
            List<SpecialActivityGroup_UI> groupList = ActivityUIHelper.GetSpecialActivityGroupList(source, true);
            isActivityActive = groupList.Has(t => t.Status == (int)SpecialActivityGroupStatus.WaitingForGet);
        }
        if (isActivityActive)
            tab = (int) ActivitySecondTabType.ChristmasGet;
        // The chosen tab goes to ActivityHall as its third argument.
        WindowManager.OpenWindow(WindowType.ActivityHall, false, tab);
    }

    private void onAdventureGuideClick(GameObject go)
    {
        // A locked adventure guide stops the click here, before any window opens.
        if (SystemLockHelper.IsSystemLock(SystemType.AdventureGuide, true))
            return;
        WindowManager.OpenWindow(WindowType.AdventureGuide);
    }

    private void onRedPacketClick(GameObject go)
    {
        WindowManager.OpenWindow(WindowType.RedPacket);
    }

    private void onThemeActivityClick(GameObject go)
    {
        WindowManager.OpenWindow(WindowType.ThemeActivity);
    }

    private void onWeeklyShareClick(GameObject go)
    {
        WindowManager.OpenWindow(WindowType.ActivityHall, false, (int)ActivitySecondTabType.ShareSeriesReward);
    }

    private void onGiftClick(GameObject go)
    {
        WindowManager.OpenWindow(WindowType.ActivityHall, false, (int)ActivitySecondTabType.ExchangeGift);
    }

    [Observer(GameLogType.GamerGainExp)]
    public void GamerExpChange(GameEvent evt)
    {
        // Both visibility and dots are refreshed, since level-gated buttons can appear on
        // experience gain.
        renewBtnStatus();
        _refreshRedPoint();
    }

    [Observer(GameLogType.RewardRemove)]
    [Observer(GameLogType.RewardHistoryAdd)]
    [Observer(GameLogType.RewardRemove_UniqueID)]
    [Observer(GameLogType.RewardAdd)]
    public void OnRewardNotify(GameEvent evt)
    {
        renewBtnStatus();
        _refreshRedPoint();
    }

    [Observer(GameLogType.GamerGainVIPExp)]
    public void GamerVIPExpChange(GameEvent evt)
    {
        var vipExp = evt.GetInt((int)ParamType.VIPExp);
        // Only a positive VIP experience gain recomputes the VIP flag.
        if (vipExp > 0)
        {
            LocalCache.HasVIPReward = _hasVIPReward();
            _refreshRedPoint();
        }
    }

    [Observer(GameLogType.GamerSign)]
    public void OnSignReturn(GameEvent evt)
    {
        _refreshRedPoint();
    }

    [Observer(GameLogType.QuestComplete)]
    [Observer(GameLogType.ObjectiveRenew)]
    public void OnObjectiveRenew(GameEvent evt)
    {
        _refreshRedPoint();
    }

    [Observer(GameLogType.FiveDaysQuestReward)]
    [Observer(GameLogType.QuestComplete)]
    public void OnQuestReward(GameEvent evt)
    {
        _refreshRedPoint();
    }

    [Observer(GameLogType.SpecialActivityDataQuery)]
    [Observer(GameLogType.SpecialActivityListQuery)]
    public void OnSpecialActivityListQuery(GameEvent evt)
    {
        renewBtnStatus();
        _refreshRedPoint();
    }

    [Observer(GameLogType.GamerDailyRenew)]
    [Observer(GameLogType.GamerOnlineRewardGet)]
    public void OnGamerOnlineRewardGet(GameEvent evt)
    {
        renewBtnStatus();
        _refreshRedPoint();
        // Restarts the online countdown for the new day's or next reward. GamerDailyRenew is also
        // observed by OnDailyRenew, which makes the same three calls.
        renewOnlineReward();
    }

    [Observer(GameLogType.GamerVIPSavingPotRenew)]
    public void OnVIPSavingPotRenew(GameEvent evt)
    {
        _refreshRedPoint();
    }

    [Observer(GameLogType.DailyActivityQuestComplete)]
    [Observer(GameLogType.DailyActivityQuery)]
    [Observer(GameLogType.DailyActivityRewardRenew)]
    public void OnDailyQuestPointRenew(GameEvent evt)
    {
        renewBtnStatus();
        _refreshRedPoint();
    }

    [Observer(GameLogType.LoopRewardGet)]
    public void OnLoopRewardGetted(GameEvent evt)
    {
        _refreshRedPoint();

        bool isOpen = ActivityUIHelper.IsSpecialActivityOpen((int) ActivityType.Christmas);
        if (isOpen)
        {
            // When the next loop reward is still sec seconds away, any pending refreshChristmas is
            // removed and one is scheduled for sec + 1 seconds, e.g. 30 gives 31, so at most one
            // stays pending.
            int sec = ActivityUIHelper.GetLoopRewardSec((int) ActivityType.Christmas);
            Logger.Log(sec);
            if (sec > 0)
            {
                TimerManager.RemoveTimeOutDo(refreshChristmas);
                TimerManager.AddTimeOutDo(sec + 1, refreshChristmas);
            }
        }
    }

    [Observer(GameLogType.ObjectiveRenew)]
    [Observer(GameLogType.AdventureGuideHistoryRenew)]
    [Observer(GameLogType.AdventureGuideQuestFinish)]
    public void OnAdventureQuestRenew(GameEvent evt)
    {
        _refreshRedPoint();
    }

    [Observer(GameLogType.RedPacketListQuery)]
    public void OnRedPacketQuery(GameEvent evt)
    {
        // A red packet list change only affects the red packet button and its countdowns, which
        // renewBtnStatus handles.
        renewBtnStatus();
    }

    [Observer(GameLogType.GamerDailyRenew)]
    public void OnDailyRenew(GameEvent evt)
    {
        renewBtnStatus();
        _refreshRedPoint();
        renewOnlineReward();
    }

    [Observer(GameLogType.SpecialActivityCollectionOpen)]
    [Observer(GameLogType.SpecialActivityCollectionQuery)]
    [Observer(GameLogType.SpecialActivityCollectionClose)]
    public void OnSpecialActivityCollectionOpen(GameEvent evt)
    {
        renewBtnStatus();
        _refreshRedPoint();
        // Re-lays out the buttons half a second after the visibility changes above. Invoke finds
        // the method by its name string, so renaming renewTablePosition breaks this call.
        Invoke("renewTablePosition", 0.5f);
    }

    [Observer(GameLogType.LotteryDraw)]
    public void OnLotteryDraw(GameEvent evt)
    {
        _refreshRedPoint();
    }

    [Observer(GameLogType.FiveDaysQuestQuery)]
    public void OnFiveDaysQuery(GameEvent evt)
    {
        // Clearing the cache makes the next btnThemeActivity access choose the inside or outside
        // button again, since novice expiry may have changed.
        _btnThemeActivity = null;
        renewBtnStatus();
    }

    [Observer(GameLogType.GameCutIn_Client)]
    public void OnGameCutIn_Client(GameEvent evt)
    {
        // 不用考虑实际断线情况, 所有情况打开之都后刷新一下就OK了
        renewBtnStatus();
        _refreshRedPoint();
    }

    [Observer(GameLogType.ShareDataRenew)]
    public void ShareDataRenew(GameEvent evt)
    {
        _refreshShareRedPoint();
        _refreshRedPoint();
    }

    [Observer(GameLogType.SocialShareCodeQuery)]
    public void OnSocialShareCodeQuery(GameEvent evt)
    {
        _refreshRedPoint();
    }

    /// <summary>
    /// 刷新活动按钮的table
    /// </summary>
    private void renewTablePosition()
    {
        // Same two layout calls that renewBtnStatus makes at its end; used on enable and from the
        // delayed Invoke.
        gridActBtnOuter.Reposition();
        tableCtx.Reposition();
    }


    #region 活动按钮状态
    /// <summary>
    /// 是否新手任务已过期
    /// </summary>
    public bool IsNoviceQuestExpired
    {
        get { return GamerHelper.IsNoviceQuestExpired(LocalCache.Gamer); }
    }

    /// <summary>
    /// 主题活动按钮
    /// </summary>
    public ButtonBase btnThemeActivity
    {
        get
        {
            if (_btnThemeActivity == null)
            {
                // Exactly one of the two theme buttons stays active: the inside one while novice
                // quests run, the outside one after they expire.
                UnityHelper.SetGOActive(btnThemeActivity_Inside, !IsNoviceQuestExpired);
                UnityHelper.SetGOActive(btnThemeActivity_OutSide, IsNoviceQuestExpired);
                _btnThemeActivity = IsNoviceQuestExpired ? btnThemeActivity_OutSide : btnThemeActivity_Inside;
            }
            return _btnThemeActivity;
        }
    }

    private void renewBtnStatus()
    {
        // Before the gamer exists, the strip is scaled to zero. The GameObject stays active, so
        // observers and timers keep working.
        if (!LocalCache.Gamer.HasCreated)
        {
            transform.localScale = Vector3.zero;
            return;
        }
        transform.localScale = Vector3.one;

        bool signUnlocked = !SystemLockHelper.IsSystemLock(SystemType.SignDaily, false);
        UnityHelper.SetGOActive(BtnSign, signUnlocked);

        bool firstChargeRewardGot = ActivityUIHelper.IsFirstChargeRewardGetted();
        // Shown only while the first charge reward is unclaimed and IsChargeOpen is exactly 1.
        UnityHelper.SetGOActive(BtnFirstCharge, (!firstChargeRewardGot && GlobalVar.IsChargeOpen == 1));

        bool activityOpen = ActivityUIHelper.HasActivityOpen();
        UnityHelper.SetGOActive(BtnActivity, activityOpen);

        UnityHelper.SetGOActive(BtnNovice, !IsNoviceQuestExpired);

        bool onlineRewardActive = ActivityUIHelper.HasOnlineRewardActivity();
        UnityHelper.SetGOActive(btnOnlineReward, onlineRewardActive);
        bool christmasActive = ActivityUIHelper.IsSpecialActivityOpen((int) ActivityType.ChristmasActia2015);
        UnityHelper.SetGOActive(BtnChristmas, christmasActive);

        #region 冒险指引按钮状态
        AdventureGuideSource curGuide = AdventureGuideHelper.GetCurrentGuide();
        AdventureGuideHistory guideHistory = curGuide == null ? null :
            LocalCache.Gamer.AdventureGuideData.HistoryList.Find(t => t.GuideID == curGuide.AdventureGuideID);
        bool isRewarded = (guideHistory != null && guideHistory.HasRewarded);
        // The outside guide button needs the system unlocked, a current guide and no reward
        // claimed yet.
        UnityHelper.SetGOActive(btnAdventureGuide, 
            !SystemLockHelper.IsSystemLock(SystemType.AdventureGuide, false) && curGuide != null && !isRewarded);
        // The inside button needs the same unlock and guide but a claimed reward, so at most one
        // guide button is ever active and both hide when the system is locked or no guide exists.
        UnityHelper.SetGOActive(btnAdventureGuide_Inside,
            SystemLockHelper.IsSystemLock(SystemType.AdventureGuide, false) || curGuide == null ? false : isRewarded);
        #endregion

        // 红包
        RedPacketDisplay display = ActivityUIHelper.GetCurrentRedPacket();
        // Runs before the button is activated; a null display returns at once and the button is
        // then hidden.
        refreshRedPacket(display);
        UnityHelper.SetGOActive(btnRedPacket, display != null);
        // 主题活动
        if (!SystemLockHelper.IsSystemLock(SystemType.ThemeActivity, false)
            && LocalCache.Gamer.CurrentSpecialActivityCollectionIDList.Count > 0)
        {
            // Only the first collection ID supplies the icon and name. When its source is missing,
            // the button is still shown with whatever icon and text it already had.
            SpecialActivityCollectionSource cSource = SourceCache<SpecialActivityCollectionSource>
                .GetSource(LocalCache.Gamer.CurrentSpecialActivityCollectionIDList.Get(0));
            if (cSource != null)
            {
                btnThemeActivity.ReLoadSprite(cSource.Icon);
                btnThemeActivity.Text = cSource.Name;
            }
            UnityHelper.SetGOActive(btnThemeActivity, true);
        }
        else
        {            
            UnityHelper.SetGOActive(btnThemeActivity, false);
        }

        // 圣诞兑奖 - 找到下一个循环开启时间
        bool isOpen = ActivityUIHelper.IsSpecialActivityOpen((int)ActivityType.Christmas);
        // Same scheduling as OnLoopRewardGetted, so a status refresh also re-arms the Christmas
        // timer.
        if (isOpen)
        {
            int sec = ActivityUIHelper.GetLoopRewardSec((int)ActivityType.Christmas);
            Logger.Log(sec);
            if (sec > 0)
            {
                TimerManager.RemoveTimeOutDo(refreshChristmas);
                TimerManager.AddTimeOutDo(sec + 1, refreshChristmas);
            }
        }

        // A layout exception is logged rather than propagating into the event handler or lifecycle
        // method that called this.
        try
        {
            gridActBtnOuter.Reposition();
            tableCtx.Reposition();
        }
        catch (Exception e)
        {
            Logger.Log(e.ToString());
        }
    }
    #endregion

    #region 红点提示
    private void _refreshRedPoint()
    {
        // These three update only their own button's dot; their results are discarded, so
        // Christmas, the adventure guide and the novice quests never light TopRedpoint.
        _refreshChristmasRedPoint();
        _refrehsAdGuideRedPoint();
        _refreshNoviceRedPoint();

        // Returns the raw claimable state, whatever the value of _extraShow.
        bool hasThemeReward = refreshThemeActivity();

        bool hasSign = _refreshSignRedpint();
        hasSign = _refreshFristCharge() ? true : hasSign;
        hasSign = _refreshActivitPoint() ? true : hasSign;

        // After novice expiry the theme button sits outside the strip (see btnThemeActivity), so
        // its reward no longer feeds the strip's top dot.
        if (!IsNoviceQuestExpired)
        {
            hasSign = hasThemeReward ? true : hasSign;
        }
        hasSign = _refreshOnlinePoint() ? true : hasSign;
        hasSign = _refreshShareRedPoint() ? true : hasSign;

        // The top dot is hidden by scaling it to zero when no contributing button has a reward.
        TopRedpoint.localScale = !hasSign ? Vector3.zero : Vector3.one;
    }

    private bool _refreshVIPPoint()
    {
        // True only when IsChargeOpen is above 1 and the cached VIP reward flag is set.
        return GlobalVar.IsChargeOpen > 1 && LocalCache.HasVIPReward;
    }

    private bool _refreshFristCharge()
    {
        bool b = ActivityUIHelper.IsFirstChargeRewardCanGet();
        BtnFirstCharge.RefreshPoint(b);
        return b;
    }

    private bool _refreshActivitPoint()
    {
        // Checks run in a fixed order and stop at the first true: purchase-type groups, the month
        // VIP saving pot, invest reward, Christmas loop reward, free global adventure, share
        // reward, and invite reward.
        bool b = false;

        // 购买类
        List<SpecialActivityType> listType = new List<SpecialActivityType>();
        listType.Add(SpecialActivityType.DailyLogin);
        listType.Add(SpecialActivityType.TotalCharge);
        listType.Add(SpecialActivityType.TotalDailyCharge);

        b = false;

        // The !b condition and the inner break together end both loops once one claimable group is
        // found.
        for (int i = 0; i < listType.Count && !b; i++)
        {
            List<SpecialActivitySource> listSource = SourceCache<SpecialActivitySource>.GetSourceList()
                    .Where(t => t.Type == listType.Get(i)).ToList();
            for (int k = 0; k < listSource.Count; k++)
            {
                SpecialActivitySource aSource = listSource[k];
                SpecialActivity activity = ActivityUIHelper.GetSpecialActivity(LocalCache.Gamer.SpecialActivityList,
                    aSource.SpecialActivityID);
                if (activity == null)
                    continue;
                // Activities with no icon in either the activity or its Data are skipped and
                // cannot light the dot.
                if (string.IsNullOrEmpty(activity.Icon) && string.IsNullOrEmpty(activity.Data.Icon))
                    continue;
                List<SpecialActivityGroup_UI> groupList = ActivityUIHelper.GetSpecialActivityGroupList(aSource, true);
                b = groupList.Has(t => t.Status == (int) SpecialActivityGroupStatus.WaitingForGet);
                if (b)
                    break;
            }
        }

        if (!b)
        {
            bool vipSaveing = LocalCache.Gamer.VIPData.IsMonthVIP && LocalCache.Gamer.VIPData.SavingPot.ValueList.Count > 0;
            b = vipSaveing;
        }

        if (!b)
        {
            b = ActivityUIHelper.HasInvestReward();
        }

        if (!b)
        {
            b = ActivityUIHelper.HasLoopRewardCanGet((int)ActivityType.Christmas);
        }

        if (!b)
        {
            // Besides returning the state, this may schedule a cooldown timer when no free draw is
            // available.
            b = _refreshGlobalAdventurePoint();
        }
        if (!b)
        {
            // Updates the weekly share button as a side effect; _refreshRedPoint calls it again
            // afterwards.
            b = _refreshShareRedPoint();
        }

        if (!b)
        {
            b = ActivityUIHelper.HasInviteReward();
        }

        BtnActivity.RefreshPoint(b);

        return b;
    }

    private bool _refreshSignRedpint()
    {
        DateTime nowDate = TimeHelper.GetServerTime();
        int yearTag = nowDate.Year;
        int monthTag = nowDate.Month;
        int dayTag = nowDate.Day;
        List<TimeDurationSpan> signTimeList = ActivityUIHelper.GetSignTime();
        bool isCanSign = true;
        // Finds the sign time slot that contains the current server time, or -1 when none does.
        int nowSignIndex = signTimeList.FindIndex(t => DateTimeHelper.IsBetween(nowDate, t.StartMinute, t.EndMinute));

        // No active slot, or a slot that has already been signed, blocks signing.
        if (nowSignIndex < 0)
            isCanSign = false;
        else if (LocalCache.Gamer.SignData.SignIndexList.Has(idx => idx == nowSignIndex))
            isCanSign = false;
        // The reward lookup also runs when the index is -1; a null reward blocks signing as well.
        SignReward signReward = ActivityUIHelper.GetSignReward(yearTag, monthTag, dayTag, nowSignIndex);
        if (signReward == null)
            isCanSign = false;

        bool isCanSign2 = false;
        // The monthly cumulative sign reward counts on its own, independently of today's slot.
        RewardSource source = ActivityUIHelper.GetTotalSignReward(TimeHelper.Now.Month);
        isCanSign2 = source != null && RewardHelper.IsRewardCanGet(source.RewardID);


        // A locked sign system overrides both results, so the dot stays off.
        if (SystemLockHelper.IsSystemLock(SystemType.SignDaily, false))
        {
            isCanSign = false;
            isCanSign2 = false;
        }

        BtnSign.RefreshPoint(isCanSign ? true : isCanSign2);

        return isCanSign ? true : isCanSign2;
    }

    private bool _refreshNoviceRedPoint()
    {
        // Once novice quests have expired, this returns early and leaves BtnNovice's dot as it
        // was.
        int sec = (int)TimeHelper.GetRemainTime(LocalCache.Gamer.NoviceQuestExpireTime);
        if (sec <= 0)
        {
            return false;
        }
        int days = LocalCache.Gamer.NoviceRewardDays;

        // Only root quests whose Order falls within the unlocked reward days are checked.
        List<QuestSource> rootQuestList
            = NoviceQuestHelper.GetNoviceRootQuest().Where(t => t.Order <= days).ToList();

        bool noviceHint = false;

        for (int questIndex = 0;questIndex < rootQuestList.Count;questIndex++)
        {
            List<Quest_UI> newbieQids = NoviceQuestHelper.GetNoviceRewardQuest(rootQuestList.Get(questIndex).RootQuestID);

            for (int i = 0; i < newbieQids.Count; i++)
            {
                var fiveQuest = QuestHelper.GetFiveQuest(newbieQids.Get(i).QuestID);
                // Any completed five-day quest sets the hint; the loops keep running without
                // breaking.
                noviceHint = fiveQuest != null && fiveQuest.HasComplete ? true : noviceHint;
            }
        }

        // Counts history entries whose source exists and is a new-gamer quest.
        int hid = LocalCache.Gamer.QuestHistoryList.Count(qid => SourceCache<QuestSource>.GetSource(qid) != null && SourceCache<QuestSource>.GetSource(qid).Type == QuestType.NewGamerQuest);
        // The already-rewarded count is subtracted and the rest rounded down to a multiple of 10.
        // For example, 27 - 10 = 17 gives 10, so the hint is on; 19 - 10 = 9 gives 0; and 5 - 10 =
        // -5 also gives 0, because integer division truncates toward zero.
        int questNum = (hid - LocalCache.Gamer.SpecialActivityData.HasRewardedFiveDaysNum) / 10 * 10;
        noviceHint = noviceHint || (questNum / 10 > 0);
        BtnNovice.RefreshPoint(noviceHint);
        return noviceHint;
    }

    private bool _refreshChristmasRedPoint()
    {
        bool flag = false;
        SpecialActivitySource source = SourceCache<SpecialActivitySource>.GetSource(12);
        SpecialActivity activity = ActivityUIHelper.GetSpecialActivity(LocalCache.Gamer.SpecialActivityList, source.SpecialActivityID);
        if (activity != null)
        {
            List<SpecialActivityGroup_UI> groupList = ActivityUIHelper.GetSpecialActivityGroupList(source, true);
            // A WaitingForGet group in special activity source 12 lights the dot, and the loop
            // reward is checked only when no such group exists.
            flag = groupList.Has(t => t.Status == (int) SpecialActivityGroupStatus.WaitingForGet);
        }
        if (!flag)
        {
            flag = ActivityUIHelper.HasLoopRewardCanGet((int) ActivityType.Christmas);
        }

        // Unity's object truth test skips the dot when the button or its sprite is missing or
        // destroyed.
        if (BtnChristmas && BtnChristmas.spRedpoint)
        {
            NGUITools.SetActive(BtnChristmas.spRedpoint.gameObject, flag);
        }

        return flag;
    }

    private bool _refreshOnlinePoint()
    {
        bool b = ActivityUIHelper.HasOnlineRewardCanGet();
        // The dot shows only while expanded, but the raw result is returned, so TopRedpoint still
        // lights when the strip is collapsed.
        btnOnlineReward.RefreshPoint(b && _extraShow, true);
        return b;
    }

    private bool _refrehsAdGuideRedPoint()
    {
        bool hasReward = false;
        AdventureGuideSource curGuide = AdventureGuideHelper.GetCurrentGuide();
        if (curGuide == null)
        {
            hasReward = false;
        }
        else
        {
            List<AdventureGuideQuestConfig> configList = curGuide.ConfigList;
            // Any completed quest in the guide's config, or the whole guide complete, counts as a
            // reward.
            hasReward = configList.Has(t => AdventureGuideHelper.IsGuideQuestComplete(t.QuestID));
            hasReward = AdventureGuideHelper.IsGuideAllQuestComplete(curGuide.AdventureGuideID) ? true : hasReward;

            AdventureGuideHistory guideHistory =
            LocalCache.Gamer.AdventureGuideData.HistoryList.Find(t => t.GuideID == curGuide.AdventureGuideID);
            // An already-claimed guide reward overrides both checks and turns the dot off.
            if (guideHistory != null && guideHistory.HasRewarded)
            {
                hasReward = false;
            }
        }
        btnAdventureGuide.RefreshPoint(hasReward, true);
        return hasReward;
    }

    private bool _refreshShareRedPoint()
    {
        // Unless IsShareOpen is exactly 1, the share button is hidden and adds nothing to
        // TopRedpoint.
        if (GlobalVar.IsShareOpen != 1)
        {
            UnityHelper.SetGOActive(btnWeeklyShare, false);
            return false;
        }

        // The effect and the dot are reset first so that each branch below starts clean.
        shareEffectObject.SetActive(false);
        btnWeeklyShare.RefreshPoint(false);
        // While collapsed, the button's active state is left unchanged and false is returned, so
        // share never lights TopRedpoint then.
        if (!_extraShow)
            return false;

        // A pending share reward ID is the only case that shows the dot and returns true.
        if (LocalCache.Gamer.ShareRewardID > 0)
        {
            UnityHelper.SetGOActive(btnWeeklyShare, true);
            btnWeeklyShare.RefreshPoint(true);
            return true;
        }

        // Once the next share time has passed, the button shows its effect but no dot; before then
        // it is hidden.
        if (LocalCache.Gamer.NextShareRewardTime < TimeHelper.GetServerTime())
        {
            UnityHelper.SetGOActive(btnWeeklyShare, true);
            btnWeeklyShare.RefreshPoint(false);
            shareEffectObject.SetActive(true);
            return false;
        }
        else
        {
            btnWeeklyShare.RefreshPoint(false);
            UnityHelper.SetGOActive(btnWeeklyShare, false);
            return false;
        }
    }
    #endregion

    #region 刷新常驻数据
    /// <summary>
    /// 刷新常驻数据函数
    /// </summary>
    private void renewDailyData()
    {
        DateTime dt = TimeHelper.GetServerTime();
        // Seconds until the next server midnight plus one; at 23:59:30 that is 30 + 1 = 31. A
        // single timeout is registered.
        DateTime tomorrow = DateTimeHelper.GetTodayZero(dt).AddDays(1);
        int seconds = (int)TimeHelper.GetRemainTime(tomorrow) + 1;
        TimerManager.AddTimeOutDo(seconds, _refreshDailyRenew);           
    }

    /// <summary>
    /// 刷新常驻数据
    /// </summary>
    private void _refreshDailyRenew()
    {
        // Recomputes the VIP flag for the new day, since daily VIP rewards reset.
        LocalCache.HasVIPReward = _hasVIPReward();
        _refreshRedPoint();
    }
    #endregion

    #region 刷新圣诞活动
    private void refreshChristmas()
    {
        _refreshChristmasRedPoint();
        // _refreshRedPoint also calls _refreshChristmasRedPoint, so the Christmas dot is evaluated
        // twice here.
        _refreshRedPoint();
    }
    #endregion

    #region 刷新红包数据
    /// <summary>
    /// 刷新红包
    /// </summary>
    /// <param name="display"></param>
    private void refreshRedPacket(RedPacketDisplay display)
    {
        if (display == null)
            return;

        int val = 0;
        {
            DateTime now = TimeHelper.Now;
            DateTime startDay = DateTimeHelper.GetTodayZero(now);
            DateTime otherDay = DateTimeHelper.GetTodayZero(display.StartTime);
            // Difference in day of month between today and the packet's start day; today the 10th
            // and a start on the 8th give 2.
            val = startDay.Day - otherDay.Day;
        }
      
        // Beyond 3, nothing here changes; the dot and label keep their previous state.
        if (val > 3)
            return;

        if (display.HasOpened)
        {
            // When the packet is open, the countdown label is hidden and the dot is lit.
            UnityHelper.SetGOActive(txtRedPacketTime, false);
            btnRedPacket.RefreshPoint(true, true);

            redPacketEndRemainSec = (int)TimeHelper.GetRemainTime(display.EndTime);
            // Runs one end tick while time remains, or once with circleCount at zero, so an
            // already-ended packet still reaches the re-fetch in refreshRedPacketEndTime.
            if (redPacketEndRemainSec > 0 || circleCount == 0)
            {
                if (redPacketEndRemainSec > 0)
                    circleCount = 0;
                refreshRedPacketEndTime();
            }
            // The per-second end countdown is registered only while time remains.
            if (redPacketEndRemainSec > 0)
                TimerManager.AddTask(1, refreshRedPacketEndTime);
        }
        else
        {
            btnRedPacket.RefreshPoint(false, true);
            // A positive day difference shows the translated text formatted with that number.
            // Otherwise a per-second countdown to the start time runs.
            if (val > 0)
            {
                UnityHelper.SetGOActive(txtRedPacketTime, true);
                txtRedPacketTime.text = string.Format(TranslationHelper.Translate("Msg_JTHKQ"), val);
            }
            else
            {
                redPacketStartRemainSec = (int)TimeHelper.GetRemainTime(display.StartTime);
                refreshRedpacketStartTime();
                // The first tick runs immediately, and the one-second task is added only when time
                // is left.
                if (redPacketStartRemainSec > 0)
                    TimerManager.AddTask(1, refreshRedpacketStartTime);
            }
        }
    }
    #endregion

    #region 刷新主题活动
    private bool refreshThemeActivity()
    {
        bool b = false;
        // Always reads the first current collection ID; a collection that is not found leaves b
        // false.
        int collectionID = LocalCache.Gamer.CurrentSpecialActivityCollectionIDList.Get(0);
        SpecialActivityCollection collection = LocalCache.Gamer.SpecialActivityCollectionList.Find(t => t.CollectionID == collectionID);
        if (collection != null)
        {
            var progList = collection.ProgressList.Select(t => new ThemeActivityProgress_UI(collection, t)).ToList();
            b = progList.Has(t => ThemeActivityHelper.GetThemeSpecialActivityStatus(t) == (int)SpecialActivityGroupStatus.WaitingForGet);
        }
        // Before novice expiry the theme button sits inside the strip, so its dot also needs the
        // strip expanded; after expiry only the reward state counts.
        bool flag = !IsNoviceQuestExpired ? (b && _extraShow) : b;
        btnThemeActivity.RefreshPoint(flag, true);
        return b;
    }
    #endregion

    #region 检查VIP奖励是否可以领取
    private bool _hasVIPReward()
    {
        bool canGet = false;
        // Walks VIP levels 0 to MaxVIPLevel - 1 and stops at the first level with a claimable
        // one-time or daily reward.
        for (int i = 0; i < GlobalVar.MaxVIPLevel; i++)
        {
            canGet = _checkOnceReward(i);
            if (canGet)
                break;
            canGet = _checkDailyReward(i);
            if (canGet)
                break;
        }
        return canGet;
    }

    /// <summary>
    /// 是否有一次性VIP礼包
    /// </summary>
    /// <param name="vip">VIP等级</param>
    /// <returns></returns>
    private bool _checkOnceReward(int vip)
    {
        List<VIPRewardSource> list = SourceCache<VIPRewardSource>.GetSourceList().ToList();
        VIPRewardSource onceReward = list.Find(t => t.Type == VIPRewardType.Once && t.VIPLevel == vip);
        if (onceReward == null)
            return false;
        VIPBuyHistory his = LocalCache.Gamer.VIPData.BuyHistoryList
                .Find(t => t.VIPLevel == onceReward.VIPLevel && t.Type == onceReward.Type);
        if (his == null)
        {
            // A one-time reward is claimable only when no purchase history exists and its level is
            // at or below the player's VIP level.
            if (onceReward.VIPLevel <= LocalCache.Gamer.VIPData.Level)
                return true;
            else
                return false;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// 是否有每日一次的VIP礼包
    /// </summary>
    /// <param name="vip">VIP等级</param>
    /// <returns></returns>
    private bool _checkDailyReward(int vip)
    {
        List<VIPRewardSource> list = SourceCache<VIPRewardSource>.GetSourceList().ToList();
        VIPRewardSource dailyData = list.Find(t => t.Type == VIPRewardType.Daily && t.VIPLevel == vip);
        if (dailyData == null)
            return false;
        
        VIPBuyHistory his = LocalCache.Gamer.VIPData.BuyHistoryList
            .Find(t => t.VIPLevel == dailyData.VIPLevel && t.Type == dailyData.Type);

        // At the player's own level, a daily reward is claimable unless history shows it already
        // bought.
        if (dailyData.VIPLevel == LocalCache.Gamer.VIPData.Level)
        {
            if (his != null && his.HasBought)
                return false;
        }
        else
        {
            // At any other level, it is claimable only when a history entry exists and is not
            // marked bought.
            if (his == null)
                return false;
            else if (his.HasBought)
                return false;
        }
        return true;
    }
    #endregion

    #region 在线奖励
    private void renewOnlineReward()
    {
        // The label and dot are cleared first, so an absent reward leaves the button blank.
        txtOnlineTime.text = string.Empty;
        btnOnlineReward.RefreshPoint(false, true);

        mOnlineData = ActivityUIHelper.GetCurrentOnlineReward();
        if (mOnlineData == null)
            return;
        mRewardTime = mOnlineData.OnlineTime * 60;
        // When enough online time has already built up, the dot is set (only while expanded) and
        // no countdown starts.
        if (LocalCache.Gamer.RewardOnlineTime >= mRewardTime)
        {
            txtOnlineTime.text = string.Empty;
            btnOnlineReward.RefreshPoint(true && _extraShow, true);
            return;
        }
        // One immediate update, then a repeating one-second task.
        onOnlineTimeRefresh();
        TimerManager.AddTask(1, onOnlineTimeRefresh);
    }

    /// <summary>
    /// 刷新在线领取界面
    /// </summary>
    private void onOnlineTimeRefresh()
    {
        // The remaining time is recomputed from RewardOnlineTime on each tick, not decremented
        // locally.
        int sec = mRewardTime - LocalCache.Gamer.RewardOnlineTime;
        txtOnlineTime.text = TimeHelper.GetRemainTimeStr3(sec);
        // The task stops only once sec turns negative, so a tick at exactly 0 still shows the time
        // text.
        if (sec < 0)
        {
            TimerManager.RemoveTask(onOnlineTimeRefresh);
            txtOnlineTime.text = string.Empty;
            btnOnlineReward.RefreshPoint(true && _extraShow, true);   
        }
    }
    #endregion

    private void refreshRedpacketStartTime()
    {
        UnityHelper.SetGOActive(txtRedPacketTime, true);
        // Shows the value first, then decrements it. Starting at 3, the label shows 3, 2 and 1,
        // and is hidden on the tick that reaches -1.
        txtRedPacketTime.text = TimeHelper.GetRemainTimeStr3(redPacketStartRemainSec);
        redPacketStartRemainSec--;
        if (redPacketStartRemainSec < 0)
        {
            TimerManager.RemoveTask(refreshRedpacketStartTime);
            UnityHelper.SetGOActive(txtRedPacketTime, false);
            // The start time has passed, so the dot is lit.
            btnRedPacket.RefreshPoint(true, true);
        }
    }

    private void refreshRedPacketEndTime()
    {
        // Decrements without updating any label; only the expiry matters here.
        redPacketEndRemainSec--;
        if (redPacketEndRemainSec < 0)
        {
            TimerManager.RemoveTask(refreshRedPacketEndTime);
            circleCount++;
            // After expiry the current packet is fetched again: a packet re-enters
            // refreshRedPacket, and none makes renewBtnStatus hide the button.
            RedPacketDisplay display = ActivityUIHelper.GetCurrentRedPacket();
            if (display != null)
            {
                refreshRedPacket(display);
            }
            else
            {
                renewBtnStatus();
            }
        }
    }

    private bool _refreshGlobalAdventurePoint()
    {
        bool isGet = ActivityUIHelper.HasGlobalAdvetureFree();
        if (isGet)
            return true;

        // When no free draw is available, a refresh is scheduled for when the cooldown ends.
        int sec = ActivityUIHelper.GetGlobalAdventureFreeTime();
        if (sec > 0)
        {
            TimerManager.AddTask(sec, onGlobalLotteryCDRefresh);
        }
        return false;
    }

    private void onGlobalLotteryCDRefresh()
    {
        // Removing itself first makes this a one-shot callback, even though it was registered
        // through AddTask.
        TimerManager.RemoveTask(onGlobalLotteryCDRefresh);
        avoidGlobalRefreshTimes++;
        if (avoidGlobalRefreshTimes >= 10)
            return;
        _refreshRedPoint();
    }
}
