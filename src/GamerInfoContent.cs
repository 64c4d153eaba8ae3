/*
 * Keeps the player's head-up panel in sync with the local gamer cache: avatar, VIP level, level,
 * combat power, currency sprites, the experience bar, and a column of shortcut buttons with counts
 * and red points. Awake registers the instance with WindowManager. Start wires click handlers,
 * subscribes to window and notify events, binds to ClientNotifier and draws each section once.
 * After that, the Observer-tagged methods call only the refresh routines their event affects. The
 * ranking-game button runs its own countdown through a one-second TimerManager task, and OnDestroy
 * removes what Start and Awake registered.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using Destiny.Core;
using Destiny;
using Destiny.Game;
using Destiny.Framework;
	
public class GamerInfoContent : MonoBehaviour 
{
    #region Button

    public UISprite AvtarSprite;
    public UISprite AvtarAuraSprite;
    public UILabel LevelTxt;

    public ProgressBar pbGamerExp;

    public UILabel txtVipLevel;
    public UILabel txtFighting;

    public UITable ValueListParent;

    /// <summary>
    /// One sprite per currency type; every lookup by Type below uses the first sprite whose Type
    /// matches.
    /// </summary>
    public List<GameValueSprite> ValueList;

    public Transform transHead;
    public Transform transButtons;
    public ButtonBase BtnBuff;
    public ButtonBase BtnMiJing;
    public ButtonBase BtnQuest;
    public ButtonBase btnWanted;
    public ButtonBase btnRankingGame;
    public ButtonBase btnFollow;
    public ButtonBase BtnDailyQuest;

    public GamerLeftActivityContent leftBtnContent;
    public GamerSystemMessage systemMessage;
    
    public GameObject headEffectObj;

    public TextShowComponent bubbleObj;
    public TweenScale tsBubble;
    public UILabel txtBubble;
    /// <summary>
    /// Static, so every instance shares it; it is the last argument passed to
    /// TextShowComponent.SetText when a follower tip bubble is shown.
    /// </summary>
    public static int BubbleTime = 3;

    #endregion

    #region Private Fileds

    /// <summary>
    /// Captured in Start; RenewToTop and ResetDepth do nothing if the GameObject has no UIPanel.
    /// </summary>
    UIPanel mPanel;
    /// <summary>
    /// The panel depth read in Start, which ResetDepth restores; it is 220 when there is no panel.
    /// </summary>
    int defaultDepth;

    /// <summary>
    /// The VIP badge is hidden by scaling this to zero, not by deactivating it.
    /// </summary>
    Transform vipParent;

    #endregion

    #region MonoBehaviourMessages

    void Awake()
    {
        // Cleared again in OnDestroy, so other code only sees this reference while the panel
        // exists.
        WindowManager.GamerInfoContent = this;

        NoticeManager.NotifyUI();//监听UI通知

        // If the label has no parent, vipParent stays null and RefreshGamerInfo skips the VIP
        // show/hide step.
        if (txtVipLevel.parent != null)
        {
            vipParent = txtVipLevel.parent.transform;
        }
    } 
 
	void Start () 
    {
        mPanel = GetComponent<UIPanel>();
        defaultDepth = mPanel != null ? mPanel.depth : 220;

        // Assigning with = replaces any click handler already on these buttons rather than adding
        // to it.
        UIEventListener.Get(BtnBuff.gameObject).onClick = onBuffClick;
        UIEventListener.Get(BtnMiJing.gameObject).onClick = onMiJingClick;
        UIEventListener.Get(BtnQuest.gameObject).onClick = onQuestClick;
        UIEventListener.Get(btnWanted.gameObject).onClick = onWantedClick;
        UIEventListener.Get(btnRankingGame.gameObject).onClick = onRankingGameClick;
        UIEventListener.Get(BtnDailyQuest.gameObject).onClick = DailyQuestClick;

        UIEventListener.Get(btnFollow.gameObject).onClick = onFollowClick;

        // OnWindowOpenOrClose is static, so OnDestroy must unsubscribe; otherwise the destroyed
        // component would stay referenced and keep being called.
        WindowManager.OnWindowOpenOrClose += this.OnWindowOpenOrClose;

        for (int i = 0; i < ValueList.Count; i++)
        {
            // Routes every currency sprite's plus button to OnAddClickHandler, which picks the
            // action from the currency type.
            ValueList.Get(i).OnAddClick = OnAddClickHandler;
        }

		RefreshGamerInfo ();
        refreshBuff();

        refreshWanted();
        refreshFollow();

        renewBtnStatus();

        // Paired with Unbind in OnDestroy; the methods tagged with Observer below are written as
        // game-event handlers for this object.
        ClientNotifier.GetInstance().Bind(this);

        // The notify actions are only registered when a NotifyManager instance exists at Start.
        if (NotifyManager.Instance != null)
        {
            NotifyManager.Instance.AddAction(NotifyType.Prestige_Reward, onNotifyHandler);

            NotifyManager.Instance.AddAction(NotifyType.Remove_Bubble, onRemoveNotify);
        }

        refreshMiJing();
        renewReputation();
        refreshDailyQuest();
	}

    void OnDestroy()
    {
        ClientNotifier.GetInstance().Unbind(this);
        WindowManager.GamerInfoContent = null;

        NotifyManager.Instance.RemoveAction(NotifyType.Prestige_Reward, onNotifyHandler);
        NotifyManager.Instance.RemoveAction(NotifyType.Remove_Bubble, onRemoveNotify);

        // Stops the ranking-game countdown tick so it cannot run after this object is gone.
        TimerManager.RemoveTask(onRankingGameTimeRefresh);
        WindowManager.OnWindowOpenOrClose -= this.OnWindowOpenOrClose;
    }

    #endregion

    #region Public Method

    //刷新玩家信息
    public void RefreshGamerInfo()
    {
        // Redraws the whole head block from LocalCache.Gamer; most event handlers below call this
        // for any change to the base info.
        int avatar = LocalCache.Gamer.Avatar;
        UIHelper.SetGamerHead(AvtarSprite, avatar);

        UIHelper.SetGamerAvtarLua(AvtarAuraSprite, LocalCache.Gamer.AvatarAura);

		int vipLevel = LocalCache.Gamer.VIPData.Level;
        if (vipParent != null)
        {
            // At VIP level 0 the badge is scaled to zero but stays active, and the label text is
            // still written.
            vipParent.localScale = (vipLevel != 0) ? Vector3.one : Vector3.zero;
        }
        txtVipLevel.text = vipLevel.ToString ();

        if (LevelTxt != null)
        {
            LevelTxt.text = LocalCache.Gamer.Level.ToString();
        }

        if (txtFighting != null)
        {
            txtFighting.text = LocalCache.Gamer.Fighting.ToString();
        }

        for (int i = 0; i < ValueList.Count; i++)
        {
            // Each sprite reads its own current value.
            ValueList[i].Refresh();
        }

        int level = LocalCache.Gamer.Level;
        int useExp = LocalCache.Gamer.Exp;
        LevelExpData levelData = new LevelExpData(level, ExpType.Gamer, useExp);
        // A negative LevelExp marks max level, and the bar then shows "MAX" full. Otherwise, with
        // LevelExp 350 and LevelExpMax 1000, the bar gets 0.35 and "350/1000". The 1F forces float
        // division; integer division would give 0.
        bool isMaxLev = levelData.LevelExp < 0;
        float v = 0;
        if (!isMaxLev)
        {
            v = levelData.LevelExp * 1F / levelData.LevelExpMax;
            pbGamerExp.SetText(levelData.LevelExp + "/" + levelData.LevelExpMax, v);
        }
        else
            pbGamerExp.SetText("MAX", 1);
    }

    void refreshBuff()
    {
        List<MealBuff> buffList = LocalCache.Gamer.CanteenData.BuffList;
        // Only buffs that have not expired are counted on the button.
        var list = buffList.Where(t => !t.HasExpired).ToList();
        BtnBuff.txtNum.text = list.Count.ToString();
    }

    void refreshMiJing()
    {
        List<MiJingSlotInfo> list = LocalCache.Gamer.MiJingData.SlotList;
        // && binds tighter than ||, so a slot counts if it is a single-activity slot that is Open,
        // or any ReOpen slot, or an Open slot whose start time has passed and whose TownID is
        // non-zero.
        var mijingList = list.Where(t => (t.SlotType == MiJingSlotType.SingleActivity && t.Status == MiJingDoorInfoStatus.Open ||
            t.Status == MiJingDoorInfoStatus.ReOpen || (t.Status == MiJingDoorInfoStatus.Open && TimeHelper.GetRemainTime(t.StartTime) <= 0 && t.TownID != 0))).ToList();
  
        // The badge adds the display-list entries to the matching slots, e.g. 2 slots plus 1
        // display entry shows 3.
        BtnMiJing.txtNum.text = (mijingList.Count + LocalCache.Gamer.MiJingDisplayList.Count).ToString();

        // The red point reflects whether a MiJing invite is pending.
        BtnMiJing.RefreshPoint(LocalCache.Gamer.HasMiJingInvite, true);
    }

    void refreshDailyQuest()
    {
        // If the button has no red-point sprite, or that sprite has no RedPointControl, the point
        // is left as it is.
        var point = BtnDailyQuest.spRedpoint != null ? BtnDailyQuest.spRedpoint.GetComponent<RedPointControl>() : null;
        if (point != null)
        {
            BtnDailyQuest.RefreshPoint(point.RefreshQuestDaily());
        }
    }

    public void renewBtnStatus()
    {
        // Forces the button column to full scale before the individual buttons are toggled.
        transButtons.localScale = Vector3.one;

        // The buff button needs the canteen room to be opened and the canteen system to be
        // unlocked.
        bool isBuffOpen = TowerManager.IsRoomOpened(TowerRoomType.Canteen) && !SystemLockHelper.IsSystemLock(SystemType.RoomCanteen);
        UnityHelper.SetGOActive(BtnBuff, isBuffOpen);

        bool isQuestOpen = !SystemLockHelper.IsSystemLock(SystemType.QuestWindow);
        UnityHelper.SetGOActive(BtnQuest, isQuestOpen);

        bool isMiJingOpen = !SystemLockHelper.IsSystemLock(SystemType.MiJing);
        UnityHelper.SetGOActive(BtnMiJing, isMiJingOpen);

        bool isDailyActivityOpen = !SystemLockHelper.IsSystemLock(SystemType.DailyActivity);
        UnityHelper.SetGOActive(BtnDailyQuest, isDailyActivityOpen);

        bool isWantedOpen = !SystemLockHelper.IsSystemLock(SystemType.Wanted);
        UnityHelper.SetGOActive(btnWanted, isWantedOpen);

		// The ranking-game button is shown or hidden by time of day as well as by lock, so it has
		// its own routine.
		refreshRankingGameTime ();

        // Re-lays out the table after the buttons above are shown or hidden.
        UnityHelper.RepositionUITable(transButtons.gameObject);
    }

    void refreshWanted()
    {
        List<WantedNpcGroup> groupList = LocalCache.Gamer.WantedData.GroupList;
        // Totals NPCs across all groups, e.g. groups of 2 and 3 NPCs show 5.
        btnWanted.txtNum.text = groupList.Sum(t => t.NpcList.Count).ToString();    
    }

    void refreshFollow()
    {
        List<int> followerList = LocalCache.Gamer.FollowerData.FollowerList;
        
        // The follow button is hidden when the player has no followers.
        UnityHelper.SetGOActive(btnFollow, followerList.Count > 0);
        UnityHelper.RepositionUITable(transButtons.gameObject);
        // Only the follower at index 0 drives the button; an ID of zero or below skips the name
        // and icon update.
        int followerID = followerList.Get(0);
        if (followerID > 0)
        {
            var sour = SourceCache<FollowerSource>.GetSource(followerID);
            // An ID missing from the source cache leaves an empty name and the old icon.
            btnFollow.Text = sour == null ? string.Empty : sour.Name;
            if (sour != null)
            {
                btnFollow.SetSprite(sour.Icon);
            }
        }
    }

    void refreshRankingGameTime()
    {
        // When the system is unlocked, this either marks an open window or computes the countdown
        // to the nearest upcoming start. In both cases it re-arms the one-second tick.
        bool isSystemLock = SystemLockHelper.IsSystemLock(SystemType.RankingGame);
        if (isSystemLock == false)
        {
            var timeList = RankingGameHelper.GetOpenTime();
            DateTime nowDate = TimeHelper.GetServerTime();
            // A window containing the current server time means the game is open now: the button
            // is shown with its red point.
            var timespan = timeList.Find(t => nowDate.IsBetween(t.StartMinute, t.EndMinute));

            if (timespan == null)
            {
                // Large starting values so the first candidate window always replaces them.
                int remainTime1 = 99999999;
                int remainTime2 = 99999999;
                for (int i = 0; i < timeList.Count; i++)
                {
                    // Windows that start later today are measured from now. Windows that started
                    // earlier today are measured to the same time tomorrow. At 10:00, windows at
                    // 12:00 and 08:00 give 7200 s and 79200 s, so 7200 s is kept and remainTime2
                    // is the end of the 12:00 window.
                    if (TimeHelper.Today.AddMinutes(timeList[i].StartMinute) > nowDate)
                    {
                        int remainTime = (int)(TimeHelper.Today.AddMinutes(timeList[i].StartMinute) - nowDate).TotalSeconds;
                        if (remainTime < remainTime1)
                        {
                            remainTime1 = remainTime;
                            remainTime2 = (int)(TimeHelper.Today.AddMinutes(timeList[i].EndMinute) - nowDate).TotalSeconds;
                        }
                    }
                    else
                    {
                        int remainTime = (int)(TimeHelper.Today.AddMinutes(timeList[i].StartMinute).AddDays(1) - nowDate).TotalSeconds;
                        if (remainTime < remainTime1)
                        {
                            remainTime1 = remainTime;
                            remainTime2 = (int)(TimeHelper.Today.AddMinutes(timeList[i].EndMinute).AddDays(1) - nowDate).TotalSeconds;
                        }
                    }
                }

                btnRankingGame.txtNum.text = TimeHelper.GetRemainTimeStr3(remainTime1);
                // Stored as realtimeSinceStartup targets, so the tick can count down without
                // reading server time each second.
                rankingGameStartTime = remainTime1 + Time.realtimeSinceStartup;
                rankingGameEndTime = remainTime2 + Time.realtimeSinceStartup;

                // Schedules a notification for the moment the next window starts.
                NotificationMananger.AddNotification(NotificationType.RANKINGGAME, TimeHelper.Now.AddSeconds(remainTime1));

                // The button only appears in the last 1800 seconds (30 minutes) before a start.
                if (remainTime1 <= 1800)
                {
					UnityHelper.SetGOActive(btnRankingGame, true);
                }
                else
                {
					UnityHelper.SetGOActive(btnRankingGame, false);
                }
                btnRankingGame.RefreshPoint(false, true);
            }
            else
            {
                UnityHelper.SetGOActive(btnRankingGame, true);
                btnRankingGame.RefreshPoint(true, true);
            }
            
            // Removing the task before adding it keeps a single tick registered, however often
            // this routine runs.
            TimerManager.RemoveTask(onRankingGameTimeRefresh);
            TimerManager.AddTask(1, onRankingGameTimeRefresh);
        }
        else
        {
            UnityHelper.SetGOActive(btnRankingGame, false);
            btnRankingGame.RefreshPoint(false, true);
        }
    }

    /// <summary>
    /// Absolute realtimeSinceStartup seconds for the next start and its end; both stay 0 until
    /// refreshRankingGameTime computes them.
    /// </summary>
    float rankingGameStartTime = 0;
    float rankingGameEndTime = 0;
    void onRankingGameTimeRefresh()
    {
        int timeRemain = (int)(rankingGameStartTime - Time.realtimeSinceStartup);
        // While the button is hidden, the tick only watches for the 30-minute threshold. The
        // 1795–1800 range tolerates ticks that do not land on an exact second, and the recompute
        // shows the button.
        if (btnRankingGame.isActiveAndEnabled == false)
        {
            if (timeRemain <= 1800 && timeRemain >= 1795)
            {
                refreshRankingGameTime();
            }

            return;
        }

        // Before the start, the label shows the remaining seconds formatted as a countdown.
        if (timeRemain >= 0)//倒计时时间
        {
            btnRankingGame.txtNum.text = TimeHelper.GetRemainTimeStr3(timeRemain);
        }
        else //排名有效时间
        {
            btnRankingGame.txtNum.text = string.Empty;
            // Within 5 seconds after the start, recompute so the open-window state with its red
            // point replaces the countdown.
            if (timeRemain > -5)
            {
                refreshRankingGameTime();
            }

            int timeEnd = (int)(rankingGameEndTime - Time.realtimeSinceStartup);
            // Within 5 seconds after the window ends, recompute so the countdown to the next
            // window begins.
            if (timeEnd < 0 && timeEnd > -5)
            {
                refreshRankingGameTime();
            }
        }
    }

    void onNotifyHandler(NotifyType type, object arg)
    {
        // The same handler receives other notify types, which are ignored.
        if (type != NotifyType.Prestige_Reward)
        {
            return;
        }

        renewReputation();
    }

    void renewReputation()
    {
        // The head effect is active while BubbleManager still holds a pending prestige-reward
        // notify.
        var hasReputation = BubbleManager.Instance.CheckNotify(NotifyType.Prestige_Reward);

        if (headEffectObj != null)
            UnityHelper.SetGOActive(headEffectObj, hasReputation);
    }

    void onRemoveNotify(NotifyType type, object arg)
    {
        if (type != NotifyType.Prestige_Reward)
        {
            return;
        }

        renewReputation();
    }

    void OnWindowOpenOrClose(WindowType type, bool isOpen)
    {
        // Opening or closing any window hides the follower talk bubble.
        UnityHelper.SetGOActive(bubbleObj, false);
    }

    //点击增加
    public void OnAddClickHandler(GameValueType type)
    {
        if(GameControl.Instance != null)
        {
            // Plus buttons do nothing while the game is in story state.
            if (GameControl.Instance.state == GameState.Story)
            {
                return;
            }
        }

        // Types with an empty case, and any type not listed, do nothing.
        switch (type)
        {
            case GameValueType.Money://金币
                UIManager.OpenBuyGold();
     
                break;
            case GameValueType.RMB://元宝
                UIManager.OpenRMBShop();

                break;
            case GameValueType.Energy://行动力
                UIManager.OpenBuyEnergy();
                break;
            case GameValueType.PvPToken:
                break;
            case GameValueType.GuildCoin://贡献币
                UIManager.OpenDonateContent();
                break;
            case GameValueType.GodFood://培养元素
                {
                    ItemSource source = PetHelper.NormalGodFood;
                    // Opens the source list for a single unit of the normal god-food item.
                    UIManager.OpenMaterialFromList(new Item(source.ItemID, 1));
                }
                break;
            case GameValueType.ReputationCoin://声望币
                {
                    GameValue gameValue = new GameValue();
                    gameValue.Type = GameValueType.ReputationCoin;

                    // Reputation coin has no item, so a GameValue of that type is passed with the
                    // Treasuremap redirection.
                    UIManager.OpenMaterialFromList(gameValue, RedirectionType.Treasuremap);
                }
                break;
            case GameValueType.VoidTestCoin:
                break;
            case GameValueType.LotteryTicket:
                break;
            case GameValueType.AchievementPoint:
                break;
            case GameValueType.RankingPoint:
                break;
            case GameValueType.OmnesFragment:
                break;
            case GameValueType.PowerSource:
                break;
            case GameValueType.FashionCoin:
                break;
            case GameValueType.TechModule:
                break;
            case GameValueType.ChallengeTimes:
                break;
            case GameValueType.AbilityPoint:
                break;
        }
    }

    //创角
    public void ShowRoleEditContent()
    {
        // Returns without feedback when locked; it uses the one-argument lock check, not the
        // (type, true) form the click handlers use.
        if (SystemLockHelper.IsSystemLock(SystemType.VentureLicence))
        {
            return;
        }

        WindowManager.OpenWindow(WindowType.VentureLicence);
    }

    #endregion

    #region ButtonClickMethod 

    #region ButtonClickHandGT

    void onBuffClick(GameObject go)
    {
        // OpenOrCloseWindow toggles, so a second click closes the window; the daily quest button
        // below only opens its window.
        WindowManager.OpenOrCloseWindow(WindowType.CanteenBuffList);
    }

    void onQuestClick(GameObject go)//任务
    {
        WindowManager.OpenOrCloseWindow(WindowType.Quest);
    }

    void onMiJingClick(GameObject go)
    {
        if (SystemLockHelper.IsSystemLock(SystemType.MiJing, true))
        {
            return;
        }

        WindowManager.OpenOrCloseWindow(WindowType.SecretLand);
    }
    
    void onWantedClick(GameObject go)
    {
        if (SystemLockHelper.IsSystemLock(SystemType.Wanted, true))
        {
            return;
        }

        WindowManager.OpenOrCloseWindow(WindowType.WantedList);
    }

    void onRankingGameClick(GameObject go)
    {
        if (SystemLockHelper.IsSystemLock(SystemType.RankingGame, true))
        {
            return;
        }

        WindowManager.OpenOrCloseWindow(WindowType.RankingGame);
    }

    void DailyQuestClick(GameObject go)
    {
        WindowManager.OpenWindow(WindowType.QuestDaily);
    }

    void onFollowClick(GameObject go)
    {
        // A click while the bubble is showing only closes it.
        if (bubbleObj.isActiveAndEnabled)
        {
            UnityHelper.SetGOActive(bubbleObj, false);
            return;
        }
        
        List<int> followerList = LocalCache.Gamer.FollowerData.FollowerList;
        
        // Repeats refreshFollow's visibility step so the button state matches the current follower
        // list before a tip is picked.
        UnityHelper.SetGOActive(btnFollow, followerList.Count > 0);
        UnityHelper.RepositionUITable(transButtons.gameObject);
        int followerID = followerList.Get(0);
        if (followerID > 0)
        {
            var sour = SourceCache<FollowerSource>.GetSource(followerID);
            // Only talk lines triggered by the icon qualify; one is picked at random, and nothing
            // is shown if there are none.
            var tipList = sour.TalkList.Where(t => t.TriggerType == FollowerTriggerType.IconTip).ToList();
            if (tipList.Count > 0)
            {
                UnityHelper.SetGOActive(bubbleObj, true);
                // Enabling the tween plays the bubble's scale animation when it appears.
                tsBubble.enabled = true;
                bubbleObj.SetText(tipList.Random().Talk, txtBubble, false, true, BubbleTime);
            }
        }
    }
    #endregion 

    #endregion

    #region EventHandle

    [Observer(GameLogType.DepositPay)]
    [Observer(GameLogType.DepositGain)]
	public void DepositReceive(GameEvent evt)
    {
		// Deposit paid or gained events redraw the head block, which includes the currency
		// sprites.
		RefreshGamerInfo ();
	}

    [Observer(GameLogType.GamerChangeEnergy)]
    [Observer(GameLogType.GamerGainVIPExp)]
    [Observer(GameLogType.GamerChangeName)]
    [Observer(GameLogType.GamerChangeAvtar)]
    [Observer(GameLogType.GamerChangeAvtarAura)]
    public void RenewBaseInfo(GameEvent evt)
    {
        RefreshGamerInfo();
    }

    [Observer(GameLogType.GamerGainExp)]
	public void GamerExpChange(GameEvent evt)
    {
        RefreshGamerInfo();

        // Experience can change the level, and renewBtnStatus re-checks the system locks that
        // control which buttons are shown.
        renewBtnStatus();
    }
    
    [Observer(GameLogType.MealEat)]
    [Observer(GameLogType.CanteenQuery)]
    [Observer(GameLogType.CanteenRecipeAdd)]
    [Observer(GameLogType.MealActive)]
    public void OnBuffChange(GameEvent evt)
    {
        // Any canteen or meal event recounts the active buffs.
        refreshBuff();
    }
    
    [Observer(GameLogType.GamerEnergyRestore)]
    public void OnEnergyRestroe(GameEvent evt)
    {
        RefreshGamerInfo();
    }

    [Observer(GameLogType.GamerFightingChange)]
    public void OnGamerFightingChange(GameEvent evt)
    {
        RefreshGamerInfo();
    }

    [Observer(GameLogType.MiJingMultipleQuery)]
    [Observer(GameLogType.MiJingGuildDisplayRenew)]
    [Observer(GameLogType.MiJingQuery)]
    [Observer(GameLogType.MiJingSlotDataRenew)]
    public void OnMiJingSlotDataRenew(GameEvent evt)
    {
        // Any MiJing query or slot change recounts the MiJing button.
        refreshMiJing();
    }

    [Observer(GameLogType.MiJingMultipleOpen)]
    [Observer(GameLogType.MiJingInvite)]
	[Observer(GameLogType.MiJingGuildOpen)]
    [Observer(GameLogType.Guild_BossRenew)]
    public void OnMiJingInvite(GameEvent e)
    {
        // Sends a query instead of redrawing; the count is redrawn by OnMiJingSlotDataRenew when a
        // MiJing query or renew event arrives.
        ClientHelper.SendRequest(this, GameRequestType.QueryMultipleMiJingList);
    }

    [Observer(GameLogType.WantedAdd)]
    [Observer(GameLogType.WantedQuery)]
    [Observer(GameLogType.WantedRemove)]
    public void OnWantedRenew(GameEvent evt)
    {
        refreshWanted();
    }
    
    [Observer(GameLogType.FollowerInvite)]
    [Observer(GameLogType.FollowerQuery)]
    public void OnFollowMsgRespose(GameEvent evt)
    {
        refreshFollow();
    }

    [Observer(GameLogType.GameCutIn_Client)]
    public void OnGameCutIn_Client(GameEvent evt)
    {
        // After a cut-in, button visibility, wanted count, follower button and MiJing count are
        // all redrawn.
        renewBtnStatus();
        refreshWanted();
        refreshFollow();
        refreshMiJing();
    }

    [Observer(GameLogType.DailyActivityRewardRenew)]
    [Observer(GameLogType.DailyActivityQuery)]
    [Observer(GameLogType.DailyActivityQuestComplete)]
    [Observer(GameLogType.ObjectiveRenew)]
    [Observer(GameLogType.QuestComplete)]
    public void OnObjectiveRenew(GameEvent evt)
    {
        // Quest and daily-activity changes can change the daily quest red point.
        refreshDailyQuest();
    }

    #endregion
 
    #region Property

    private AchmentAchievedBoard _achievBoard;
    public bool IsAchieventBoardDisplay
    {
        // False until the board is first created through AchievBoard, and false while it is
        // inactive.
        get { return _achievBoard != null && _achievBoard.isActiveAndEnabled; }
    }

    public AchmentAchievedBoard AchievBoard
    {
        get
        {
            if (_achievBoard == null)
            {
                // Created from the prefab path under this transform on first access; later reads
                // return the same instance.
                _achievBoard = UnityHelper.CreateContent<AchmentAchievedBoard>(this, "UI/Components/Quest/AchmentAchievedBoard", transform);
            }

            return _achievBoard;
        }
    }
    #endregion

    //刷新货币
    public void RefreshGameValue(GameValueType type)
    {
        // Updates only the first sprite of that type; does nothing if there is none.
        GameValueSprite sprite = ValueList.Find(t => t.Type == type);

        if (sprite != null)
        {
            sprite.Refresh();
        }
    }

    #region 显示与隐藏最前数据

    public void DisplayHead(bool isShow)
    {
        if (!isShow)
        {
            // Extra left-side buttons are collapsed only when hiding.
            leftBtnContent.HideExtraBtns();
        }

        // The system message is hidden by scaling it, not by deactivating it.
        systemMessage.transform.localScale = isShow ? UnityEngine.Vector3.one : UnityEngine.Vector3.zero;

        NGUITools.SetActive(transButtons.gameObject, isShow);

        NGUITools.SetActive(transHead.gameObject, isShow);

        bool showChatCtx = !SystemLockHelper.IsSystemLock(SystemType.ChatCheck);
        if (WindowManager.GamerChatCtx != null)
        {
            // The chat context shows only when the head is shown and the chat system is unlocked.
            UnityHelper.SetGOActive(WindowManager.GamerChatCtx, isShow ? showChatCtx : false);
        }

        // Redraws the button states and counts after the show or hide.
        renewBtnStatus();

        renewReputation();
        refreshBuff();
        refreshWanted();
        refreshFollow();
    }
    #endregion

    #region 显示与隐藏货币

    public void ShowValueSprite(GameValueType type, bool isShow = true)
    {
        for (int i = 0; i < ValueList.Count; i++)
        {
            GameValueSprite sprite = ValueList.Get(i);
			// Stops at the first sprite of the type, matching the Find lookups elsewhere.
			if (sprite != null && sprite.Type == type)
			{
				NGUITools.SetActive (sprite.gameObject, isShow);
				break;
			}
        }

        if (ValueListParent != null)
        {
            // Repositions the table so a hidden sprite does not leave a gap.
            ValueListParent.Reposition();
        }
    }
    #endregion

    #region 设置货币
    public void SetValueSprite(GameValueType type, int current, int max, Action AddClick = null)
    {
        GameValueSprite sprite = ValueList.Find(t => t.Type == type);

        if (sprite != null)
        {
            // Shows caller-supplied values directly instead of cache values, with an optional
            // action for the plus button.
            sprite.RefreshValue(current, max, AddClick);
        }
    }

    public void SetAddAction(GameValueType type, Action addClick)
    {
        GameValueSprite sprite = ValueList.Find(t => t.Type == type);

        if (sprite != null)
        {
            sprite.AddClickAction(addClick);
        }
    }
    #endregion

    #region 调整Depth
    public void RenewToTop(int depth = 999)
    {
        if (mPanel != null)
        {
            // Raises the panel, 999 by default; ResetDepth returns it to the depth captured in
            // Start.
            mPanel.depth = depth;
        }
    }

    public void ResetDepth()
    {
        if (mPanel != null)
        {
            // Depth is written only when it differs from the captured default.
            if (mPanel.depth != defaultDepth)
            {
                mPanel.depth = defaultDepth;
            }
        }
    }
    #endregion
}
