/*
 * Drives the bottom button bar. Awake registers this component and the return button with
 * WindowManager. Start wires the click handlers, picks which scene-switch buttons show, applies
 * lock and gray states and sets translated captions. A slide-out board of extra buttons is tracked
 * by _extraShow and driven through CloseExtraButtons. It is collapsed whenever WindowManager
 * reports any window opening or closing. Quest and experience events recompute lock states through
 * RefreshBtnState, and guild events refresh only the guild button.
 */
using Destiny.Game;
using System.Collections;
using System.Linq;
using UnityEngine;

public class SystemButtonContent : MonoBehaviour
{
    public ButtonBase BtnExplore;
    public ButtonBase BtnHome;
    public ButtonBase BtnPub;
    public ButtonBase BtnReturn;
    public ButtonBase BtnReturnScene;
    public ButtonBase BtnFight;//战斗

    public ButtonBase BtnGod;
    public ButtonBase BtnHero;

    public ButtonBase BtnGuild;
    public SystemBoard systemBoard;
    public Transform BtnSwithArrow;
    public TweenPosition transContent;

    public ButtonBase BtnPackage;
    public ButtonBase BtnSocial;
    public ButtonBase BtnRank;
    public ButtonBase BtnWiki;
    public ButtonBase BtnSetting;
    public ButtonBase BtnHelp;
    public ButtonBase BtnAchievement;
    public ButtonBase BtnBoat;
    public ButtonBase btnMoJing;
    public UIGrid GridBtnOuter;
    /// <summary>
    /// Static, so one value is shared by every instance; RefreshBtnState grays the Pub button while
    /// it is false.
    /// </summary>
    public static bool BtnPubEnable = true;
    /// <summary>
    /// Clicking this object collapses the extra-button board via CloseBoardClick.
    /// </summary>
    public GameObject btnBoardCollider;

    BattleMessageControl battleMessageControl;
    /// <summary>
    /// True while the extra-button board is meant to be open; OnSwitchClick toggles it, and the
    /// board collider, window events and HideButtonGroups reset it to false.
    /// </summary>
    private bool _extraShow = false;
    public bool ExtraShow { get { return _extraShow; } }

    private UIPanel mPanel;
    /// <summary>
    /// Depth captured in Awake, 500 when there is no UIPanel; ResetDepth restores it after
    /// RenewToTop.
    /// </summary>
    private int defaultDepth;

    void Awake()
    {
        mPanel = GetComponent<UIPanel>();
        defaultDepth = mPanel == null ? 500 : mPanel.depth;
        // Registered in Awake, ahead of any Start; OnDestroy sets BottomButtonContent back to
        // null.
        WindowManager.BottomButtonContent = this;
        WindowManager.ReturnButton = BtnReturn.gameObject;
    }

    void Start()
    {
        // EnterTown sends through this field, so it only works once Start has run.
        battleMessageControl = BattleMessageControl.GetInstance();
        // Paired with the unsubscribe in OnDestroy, so a destroyed bar stops receiving window
        // events.
        WindowManager.OnWindowOpenOrClose += OnWindowOpenOrClose;

        UIEventListener.Get(BtnFight.gameObject).onClick = onFightClick;
        UIEventListener.Get(BtnGod.gameObject).onClick = OpenGodWindow;
        UIEventListener.Get(BtnHero.gameObject).onClick = OpenHeroWindow;
        UIEventListener.Get(BtnGuild.gameObject).onClick = OnGuildClick;
        UIEventListener.Get(BtnPackage.gameObject).onClick = OpenPackage;
        UIEventListener.Get(BtnSocial.gameObject).onClick = OpenSocialWindow;
        UIEventListener.Get(BtnRank.gameObject).onClick = OpenRankWindow;
        UIEventListener.Get(BtnSetting.gameObject).onClick = OpenSettingWindow;
        UIEventListener.Get(BtnWiki.gameObject).onClick = OnWikiClick;
        UIEventListener.Get(BtnBoat.gameObject).onClick = onBoatClick;
        UIEventListener.Get(BtnHelp.gameObject).onClick = onHelpClick;
        UIEventListener.Get(BtnAchievement.gameObject).onClick = onAchievementClick;
        UIEventListener.Get(btnMoJing.gameObject).onClick = onMoJingClick;
        UIEventListener.Get(btnBoardCollider).onClick = CloseBoardClick;
        // A novice trigger that fires consumes the click, and the zone map is not loaded.
        UIEventListener.Get(BtnReturnScene.gameObject).onClick = (go) =>
        {
            if (NoviceManager.Controller.NoviceTrigger(NoviceTriggerType.OnClickMapInTown, string.Empty))
                return;

            GotoArea(go);
        };

        // Scene-dependent visibility is set first, then the lock and gray states are applied to
        // the buttons.
        refreshSwithBtns();
        RefreshBtnState(true);
        AddBubbleNPC();
        AddQuestTastContent();
        // Bind pairs with Unbind in OnDestroy; the [Observer] methods below are the handlers for
        // this instance.
        ClientNotifier.GetInstance().Bind(this);

        SystemLockHelper.DisplayUnlockGuide(0);

        // The Help button is only visible when Is_DisplayAllButtons is set.
        UnityHelper.SetGOActive(BtnHelp, LocalCache.Is_DisplayAllButtons);

        BtnPackage.Text = TranslationHelper.Translate("Msg_BB");
        BtnSocial.Text = TranslationHelper.Translate("Msg_HYn");
        BtnRank.Text = TranslationHelper.Translate("Msg_PHB");
        BtnSetting.Text = TranslationHelper.Translate("Msg_SZ");
        BtnWiki.Text = TranslationHelper.Translate("Msg_TJn");
        BtnBoat.Text = TranslationHelper.Translate("Msg_FT");
        BtnHelp.Text = TranslationHelper.Translate("Msg_BZ");
        BtnAchievement.Text = TranslationHelper.Translate("Msg_CJnnn");
        BtnReturn.Text = TranslationHelper.Translate("Msg_FH");
        BtnReturnScene.Text = TranslationHelper.Translate("Msg_FHDT");
    }

    void OnDestroy()
    {
        WindowManager.OnWindowOpenOrClose -= OnWindowOpenOrClose;
        ClientNotifier.GetInstance().Unbind(this);
        WindowManager.BottomButtonContent = null;
    }


    /// <summary>
    /// Hides Explore, Home, Pub and the return-scene button. It then re-enables them from the
    /// current and previous scene names. For example, coming from a zone into the Tower scene shows
    /// Explore. Coming from a town battle into Tower shows Pub instead. In any scene other than
    /// Tower, neither Explore nor Pub is shown.
    /// </summary>
    private void refreshSwithBtns()
    {
        var curLevel = LoadManager.loadedLevelName;
        var lastLevel = LoadManager.LastScene;

        UnityHelper.SetGOActive(BtnExplore, false);
        UnityHelper.SetGOActive(BtnHome, false);
        UnityHelper.SetGOActive(BtnPub, false);
        // The return-scene button is hidden by scaling to zero rather than deactivating, and is
        // scaled back to one only in scenes whose name contains Battle.
        BtnReturnScene.transform.localScale = Vector3.zero;

        // WinType is reset to None on every call and set to ReturnMap only for battle scenes.
        LocalCache.WinType = InterfaceType.None;

        if (curLevel.IndexOf("Battle") >= 0)
        {
            LocalCache.WinType = InterfaceType.ReturnMap;
            BtnReturnScene.transform.localScale = Vector3.one;
        }

        // Home shows in any scene whose name contains Battle or Zone.
        UnityHelper.SetGOActive(BtnHome, curLevel.IndexOf("Battle") >= 0 || curLevel.IndexOf("Zone") >= 0);

        if (lastLevel.IndexOf("Zone") >= 0)
        {
            UnityHelper.SetGOActive(BtnExplore, curLevel == SceneType.Tower.EnumToString());
        }
        else if (lastLevel.IndexOf("Battle") >= 0 && BattleCache.GetInstance().PreBattleType == BattleType.Town)
        {
            UnityHelper.SetGOActive(BtnPub, curLevel == SceneType.Tower.EnumToString());
        }
        else
        {
            UnityHelper.SetGOActive(BtnExplore, curLevel == SceneType.Tower.EnumToString());
        }
    }

    /// <summary>
    /// Recomputes gray and lock states from SystemLockHelper, then refreshes the guild icon and
    /// caption. It is called from Start, shortly after the board opens, and on quest and experience
    /// events.
    /// </summary>
    public void RefreshBtnState(bool immediatly = false)
    {
        BtnGod.GetComponent<GrayPower>().IsGray = SystemLockHelper.IsSystemLock(SystemType.PetWindow);

        // True when at least one of Copy, Arena, Treasuremap or VoidTest is unlocked. If only
        // Arena is unlocked, Fight is still enabled. It is disabled only when all four are locked.
        var isNoOpen = !SystemLockHelper.IsSystemLock(SystemType.Copy) ||
                       !SystemLockHelper.IsSystemLock(SystemType.Arena) ||
                       !SystemLockHelper.IsSystemLock(SystemType.Treasuremap) || 
                       !SystemLockHelper.IsSystemLock(SystemType.VoidTest);
        BtnFight.SetButtonEnable(isNoOpen);

        BtnHome.GetComponent<GrayPower>().IsGray = SystemLockHelper.IsSystemLock(SystemType.Tower);
        BtnPub.GetComponent<GrayPower>().IsGray = !BtnPubEnable;

        // Social stays locked both while its system is locked and until the gamer has been
        // created.
        BtnSocial.GetComponent<BottomBoardButton>().SetLock(SystemLockHelper.IsSystemLock(SystemType.Social) || !LocalCache.Gamer.HasCreated);
        BtnAchievement.GetComponent<BottomBoardButton>().SetLock(SystemLockHelper.IsSystemLock(SystemType.QuestTabAchievement));
        BtnBoat.GetComponent<BottomBoardButton>().SetLock(SystemLockHelper.IsSystemLock(SystemType.WorldMap));
        BtnWiki.GetComponent<BottomBoardButton>().SetLock(SystemLockHelper.IsSystemLock(SystemType.Wiki));
        BtnRank.GetComponent<BottomBoardButton>().SetLock(SystemLockHelper.IsSystemLock(SystemType.Rank));
        btnMoJing.GetComponent<BottomBoardButton>().SetLock(SystemLockHelper.IsSystemLock(SystemType.HeroMojing));

        refreshGuildBtn();
    }

    /// <summary>
    /// Swaps the guild icon and caption between two variants based on HasGuild; the icon is only
    /// set when a BottomButton with an SPIcon is present.
    /// </summary>
    private void refreshGuildBtn()
    {
        var hasGuild = LocalCache.Gamer.GuildData.HasGuild;
        var iconName = hasGuild ? "button_system_4" : "button_system_3";
        var bottomBtn = BtnGuild.GetComponent<BottomButton>();
        if (bottomBtn != null && bottomBtn.SPIcon != null)
            bottomBtn.SPIcon.spriteName = iconName;

        BtnGuild.Text = TranslationHelper.Translate(hasGuild ? "Msg_GHn" : "Msg_XHn");
    }

    /// <summary>
    /// WaitForSeconds follows the scaled time, unlike the tweens here that set ignoreTimeScale.
    /// </summary>
    IEnumerator YieldRefreshBtnState()
    {
        yield return new WaitForSeconds(0.1f);
        RefreshBtnState(true);
    }

    /// <summary>
    /// isHide true collapses the board and slides the grid to y -780 over 0.2s while shrinking
    /// transContent to zero. False slides it back to -667 and restores the scale. The tweens ignore
    /// time scale, so they still run while the game is paused.
    /// </summary>
    public void HideButtonGroups(bool isHide)
    {
        Transform grid = transform.GetChild(0);
        if (isHide)
        {
            _extraShow = false;
            CloseExtraButtons(isClose: true);
            TweenPosition position = TweenPosition.Begin(grid.gameObject, 0.2f, new Vector3(0, -780, 0));
            position.ignoreTimeScale = true;

            TweenScale scale = TweenScale.Begin(transContent.gameObject, 0.01f, Vector3.zero);
            scale.ignoreTimeScale = true;
        }
        else
        {
            TweenPosition position = TweenPosition.Begin(grid.gameObject, 0.2f, new Vector3(0, -667, 0));
            position.ignoreTimeScale = true;

            TweenScale scale = TweenScale.Begin(transContent.gameObject, 0.01f, Vector3.one);
            scale.ignoreTimeScale = true;
        }
    }

    /// <summary>
    /// 底部按钮区域展开状态
    /// </summary>
    public bool IsBottomShow
    {
        // Only an exact y of -667 counts as shown, so the -780 and -1000 positions used by the
        // hide methods, or any point mid-tween, read as false.
        get
        {
            Transform grid = this.transform.GetChild(0);
            return grid.localPosition.y == -667;
        }
    }

    /// <summary>
    /// Does nothing, not even flipping the arrow, when systemBoard is null. With isClose false it
    /// activates the board, plays it in and refreshes button states after 0.1s. With isClose true
    /// it plays the board out only if the board is currently active and enabled.
    /// </summary>
    public void CloseExtraButtons(bool isClose)
    {
        if (systemBoard == null)
            return;

        if (!isClose)
        {
            systemBoard.Active = true;
            systemBoard.PlayIn();
            StartCoroutine(YieldRefreshBtnState());
        }
        else if (systemBoard.isActiveAndEnabled)
        {
            // Active is set to true before PlayOut, the same as on the opening path.
            systemBoard.Active = true;
            systemBoard.PlayOut();
        }

        if (BtnSwithArrow != null)
        {
            // A y scale of -1 flips the arrow while the board is open; 1 restores it when closed.
            BtnSwithArrow.localScale = new Vector3(1, isClose ? 1 : -1, 1);
        }
    }

    /// <summary>
    /// Any window opening or closing collapses the board. For Pet, Hero and Package windows, the
    /// matching bottom button's state is also set to the open flag. Other types change no button.
    /// </summary>
    private void OnWindowOpenOrClose(WindowType type, bool isOpen)
    {
        _extraShow = false;
        CloseExtraButtons(true);

        BottomButton bottomButton = null;
        switch (type)
        {
            case WindowType.Pet: bottomButton = BtnGod.GetComponent<BottomButton>(); break;
            case WindowType.Hero: bottomButton = BtnHero.GetComponent<BottomButton>(); break;
            case WindowType.Package: bottomButton = BtnPackage.GetComponent<BottomButton>(); break;
            default: break;
        }

        if (bottomButton != null)
            bottomButton.SetState(isOpen);
    }

    /// <summary>
    /// showHide true moves the grid down to y -1000 and fades its first child to alpha 0. False
    /// returns it to -667 and alpha 1. doMove picks a 0.3s tween over setting the values at once.
    /// The instant path needs a UISprite on that first child.
    /// </summary>
    public void ShowHideSystemButtons(bool showHide, bool doMove)
    {
        Transform grid = this.transform.GetChild(0);
        Transform btnSwith = grid.GetChild(0);
        if (doMove)
        {
            if (showHide)
            {
                TweenPosition position = TweenPosition.Begin(grid.gameObject, 0.3f, new Vector3(0, -1000, 0));
                position.ignoreTimeScale = true;

                TweenAlpha tween = TweenAlpha.Begin(btnSwith.gameObject, 0.2f, 0);
                tween.ignoreTimeScale = true;
            }
            else
            {
                TweenPosition position = TweenPosition.Begin(grid.gameObject, 0.3f, new Vector3(0, -667, 0));
                position.ignoreTimeScale = true;

                TweenAlpha tween = TweenAlpha.Begin(btnSwith.gameObject, 0.2f, 1);
                tween.ignoreTimeScale = true;
            }
        }
        else
        {
            grid.localPosition = new Vector3(0, showHide ? -1000 : -667, 0);
            btnSwith.GetComponent<UISprite>().alpha = showHide ? 0f : 1f;
        }
    }

    /// <summary>
    /// Each click flips _extraShow and opens or closes the board to match, then shows the unlock
    /// guide again.
    /// </summary>
    public void OnSwitchClick(GameObject go)
    {
        _extraShow = !_extraShow;

        CloseExtraButtons(!_extraShow);

        SystemLockHelper.DisplayUnlockGuide(0);
    }

    void OpenHeroWindow(GameObject go)
    {
        WindowManager.OpenOrCloseWindow(WindowType.Hero);
    }

    void OpenPackage(GameObject go)
    {
        WindowManager.OpenOrCloseWindow(WindowType.Package);
    }

    /// <summary>
    /// Uses the same four-system test as RefreshBtnState. When all four are locked it runs the Copy
    /// lock check with the true flag and stops, without opening the fight window.
    /// </summary>
    void onFightClick(GameObject go)
    {
        var isNoOpen = !SystemLockHelper.IsSystemLock(SystemType.Copy) ||
                       !SystemLockHelper.IsSystemLock(SystemType.Arena) ||
                       !SystemLockHelper.IsSystemLock(SystemType.Treasuremap)|| 
                       !SystemLockHelper.IsSystemLock(SystemType.VoidTest);        
        if (!isNoOpen)
        {
            SystemLockHelper.IsSystemLock(SystemType.Copy, true);
            return;
        }
        WindowManager.OpenOrCloseWindow(WindowType.FightWindow);
    }

    void OpenGodWindow(GameObject go)
    {
        WindowManager.OpenOrCloseWindow(WindowType.Pet);
    }

    void OpenSocialWindow(GameObject go)
    {
        if (SystemLockHelper.IsSystemLock(SystemType.Social, true))
            return;

        WindowManager.OpenOrCloseWindow(WindowType.Social);
    }

    void OpenRankWindow(GameObject go)
    {
        if (SystemLockHelper.IsSystemLock(SystemType.Rank, true))
            return;

        WindowManager.OpenOrCloseWindow(WindowType.Rank);
    }

    void OpenSettingWindow(GameObject go)
    {
        WindowManager.OpenOrCloseWindow(WindowType.Setting);
    }

    void onAchievementClick(GameObject go)
    {
        if (SystemLockHelper.IsSystemLock(SystemType.QuestTabAchievement, true))
            return;

        WindowManager.OpenOrCloseWindow(WindowType.Achievement);
    }

    void onHelpClick(GameObject go)
    {
        UIManager.ShowTransMessage(this, "Msg_NotOpen");
    }

    /// <summary>
    /// The hero list comes from the gamer's heroes. The window opens on its first entry, which is
    /// null for an empty list, and receives the whole list.
    /// </summary>
    void onMoJingClick(GameObject go)
    {
        if (SystemLockHelper.IsSystemLock(SystemType.HeroMojing, true))
            return;

        var heroList = HeroUIHelper.ToHeroListUI(LocalCache.Gamer.HeroList);
        WindowManager.OpenWindow(WindowType.MoJingManager, false, heroList.FirstOrDefault(), 0, MoJingConfigType.Normal, heroList);
    }

    /// <summary>
    /// Checks the lock without the true flag and shows its own translated message instead.
    /// </summary>
    void onBoatClick(GameObject go)
    {
        if (SystemLockHelper.IsSystemLock(SystemType.WorldMap))
        {
            UIManager.ShowTransMessage(this, "Msg_PlaneUnLock");
            return;
        }

        WindowManager.OpenWindow(WindowType.Worldmap);
    }

    /// <summary>
    /// Does nothing unless the battle cache allows leaving town. The town is exited before the
    /// novice check, so a novice trigger that fires leaves the player out of town with no zone
    /// load. The switch sound plays only when leaving the Tower scene.
    /// </summary>
    public void GotoArea(GameObject go)
    {
        if (!BattleCache.GetInstance().CanLeaveTown)
            return;

        TownManager.ExitTown();

        if (NoviceManager.Controller.NoviceTrigger(NoviceTriggerType.EnterZone, string.Empty))
            return;

        if (LoadManager.loadedLevelName == SceneType.Tower.EnumToString())
            SoundManager.Instance.PlaySoundReturnUniqueByType(SoundTriggerType.TowerAreaSwith, false);

        LoadManager.LoadZoneMap(LocalCache.Gamer.ZoneID);
    }

    /// <summary>
    /// A cached town ID of zero or less falls back to loading the gamer's zone map. Otherwise it
    /// marks a return to town, sends the enter request and clears LastTownID.
    /// </summary>
    public void EnterTown()
    {
        if (LocalCache.CacheLastTownID <= 0)
        {
            LoadManager.LoadZoneMap(LocalCache.Gamer.ZoneID);
            return;
        }

        BattleCache.GetInstance().ReturnTown = true;
        battleMessageControl.SendEnterTown(LocalCache.CacheLastTownID);
        BattleCache.GetInstance().LastTownID = 0;
    }

    /// <summary>
    /// Unlike GotoArea, this has no CanLeaveTown check; it always exits the town, plays the switch
    /// sound and loads the Tower scene.
    /// </summary>
    public void OnHomeClick(GameObject go)
    {
        TownManager.ExitTown();
        SoundManager.Instance.PlaySoundReturnUniqueByType(SoundTriggerType.TowerAreaSwith, false);
        LoadManager.LoadScene(SceneType.Tower);
    }

    /// <summary>
    /// Opens or closes the SecretLand window unless the MiJing system is locked.
    /// </summary>
    void OnSecretlandClick(GameObject go)
    {
        if (SystemLockHelper.IsSystemLock(SystemType.MiJing, true))
            return;

        WindowManager.OpenOrCloseWindow(WindowType.SecretLand);
    }

    /// <summary>
    /// Opens the guild window without a lock check.
    /// </summary>
    void OnGuildClick(GameObject go)
    {
        WindowManager.OpenWindow(WindowType.Association);
    }

    public void OnWikiClick(GameObject go)
    {
        if (SystemLockHelper.IsSystemLock(SystemType.Wiki, true))
            return;

        WindowManager.OpenWindow(WindowType.Wiki);
    }

    #region BoardCollider
    void CloseBoardClick(GameObject go)
    {
        _extraShow = false;
        CloseExtraButtons(true);
    }
    #endregion

    #region 气泡对话框

    /// <summary>
    /// Created under this transform on first access and cached afterwards.
    /// </summary>
    BubbleNPC _npcBubble;
    public BubbleNPC NPCBubble
    {
        get
        {
            if (_npcBubble == null)
                _npcBubble = this.CreateContent<BubbleNPC>("UI/Components/Common/BubbleNPC", transform);

            return _npcBubble;
        }
    }

    BubbleNPCPrompt _npcBubblePrompt;
    public BubbleNPCPrompt NPCBubblePrompt
    {
        get
        {
            if (_npcBubblePrompt == null)
                _npcBubblePrompt = this.CreateContent<BubbleNPCPrompt>("UI/Components/Common/BubbleNPCPrompt", transform);

            return _npcBubblePrompt;
        }
    }

    /// <summary>
    /// The prompt bubble is only set up in scenes whose name contains Zone, and only once the Tower
    /// system is unlocked.
    /// </summary>
    void AddBubbleNPC()
    {
        if (!LoadManager.loadedLevelName.Contains("Zone"))
            return;

        if (!SystemLockHelper.IsSystemLock(SystemType.Tower))
            NPCBubblePrompt.InitData();
    }
    #endregion

    #region 底部队列对话框
    MapQuestContent _questTaskContent;
    /// <summary>
    /// Skipped in battle scenes whose BattleMode is 0 and that are not flagged isNoBattleMode.
    /// Every other scene displays the quest content, creating it on first use.
    /// </summary>
    void AddQuestTastContent()
    {
        if (LoadManager.loadedLevelName.Contains("Battle") && BattleCache.GetInstance().BattleMode == 0 && !BattleCache.GetInstance().isNoBattleMode)
            return;

        this.MapQuestContent.Display();
    }

    public MapQuestContent MapQuestContent
    {
        get
        {
            if (_questTaskContent == null)
                _questTaskContent = this.CreateContent<MapQuestContent>("UI/Components/Quest/MapQuestContent", transform);

            return _questTaskContent;
        }
    }

    #endregion

    #region Observers
    /// <summary>
    /// Quest completion re-shows the unlock guide before refreshing, since completed quests can
    /// change which systems are locked.
    /// </summary>
    [Observer(GameLogType.QuestComplete)]
    public void OnQuestComplete(GameEvent evt)
    {
        SystemLockHelper.DisplayUnlockGuide(0);
        RefreshBtnState();
    }

    [Observer(GameLogType.QuestAccept)]
    public void OnQuestAccept(GameEvent evt)
    {
        RefreshBtnState();
    }

    [Observer(GameLogType.GamerGainExp)]
    public void OnGainExp(GameEvent evt)
    {
        RefreshBtnState();
    }

    /// <summary>
    /// Guild changes only touch the guild icon and caption, not the other lock states.
    /// </summary>
    [Observer(GameLogType.GuildGamerQuit)]
    [Observer(GameLogType.GuildDissolve)]
    [Observer(GameLogType.GamerGuildDataUpdate)]
    [Observer(GameLogType.GuildCreate)]
    [Observer(GameLogType.GamerGuildDataUpdate)]
    public void OnGuildRenew(GameEvent evt)
    {
        refreshGuildBtn();
    }

    #endregion



    /// <summary>
    /// Raises the panel to the given depth, 999 by default; ResetDepth returns it to the Awake
    /// value, and both do nothing without a UIPanel.
    /// </summary>
    public void RenewToTop(int depth = 999)
    {
        if (mPanel != null)
            mPanel.depth = depth;
    }

    public void ResetDepth()
    {
        if (mPanel != null && mPanel.depth != this.defaultDepth)
            mPanel.depth = defaultDepth;
    }
}
