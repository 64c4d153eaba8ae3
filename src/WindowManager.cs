/*
 * Keeps a stack of open UI windows and decides which windows show, hide or close as others open
 * and close. The list of open windows and the cache of reusable window instances live in
 * CacheManager, so every method here reads and writes that shared state. OpenWindow checks whether
 * the window is allowed, throttles repeat opens, closes or hides the other windows, loads or
 * reuses an instance under a lazily created window root, and then finishes the window in a
 * coroutine. CloseWindow removes a window and redraws the one below it, and CloseWindowRoot
 * destroys the root once nothing is left. The gamer head display and the bottom button bar are
 * shown or hidden to match whether any window, or any full-screen window, is open.
 */
using Destiny;
using Destiny.Framework;
using Destiny.Game;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class WindowManager
{
    /// <summary>
    /// Raised with true once an open has started, before the window's coroutine finishes preparing
    /// it, and with false after a close.
    /// </summary>
    public static Action<WindowType, bool> OnWindowOpenOrClose;
    /// <summary>
    /// A window queued to open later through OpenWillOpenWindow; None means nothing is queued.
    /// </summary>
    public static WindowType WillOpenWindow = WindowType.None;
    public static object[] WillOpenParams;
    /// <summary>
    /// Holds the last time each window type was allowed to open, which IsWindowOpenTooOpfen uses to
    /// drop repeated opens.
    /// </summary>
    private static Dictionary<WindowType, DateTime> _openTimeTable = new Dictionary<WindowType, DateTime>();
    private static GamerInfoContent _GamerInfoContent;
    private static SystemButtonContent _BottomButtonContent;
    private static GamerChatContent _GamerChatCtx;
    /// <summary>
    /// Open windows in the order they were added; the last entry is treated as the top window and
    /// is the one redrawn after a close.
    /// </summary>
    public static List<WindowBase> listOpenedWindows
    {
        get
        {
            return CacheManager.WindowManager_listOpenedWindows;
        }
        set
        {
            CacheManager.WindowManager_listOpenedWindows = value;
        }
    }
    /// <summary>
    /// Reusable instances by type; OpenWindow takes a non-null entry from here instead of creating
    /// a new one from its prefab.
    /// </summary>
    private static Dictionary<WindowType, WindowBase> windowCache
    {
        get
        {
            return CacheManager.WindowManager_windowCache;
        }
        set
        {
            CacheManager.WindowManager_windowCache = value;
        }
    }
    /// <summary>
    /// Returns true only when a new open actually starts. It returns false when the system is
    /// locked, when it is closed by GM, when the window is already open (the window is renewed with
    /// vars instead), or when the same type was opened less than 500 ms ago.
    /// </summary>
    public static bool OpenWindow(WindowType windowType, bool isNoDependent = false, params object[] vars)
    {
        if (IsWindowClosed(windowType)) return false;

        if (IsWindowClosedByGM(windowType))
        {
            UIManager.ShowTransMessage("Msg_SystemShutDown", false);
            return false;
        }

        // 检测该窗口是否已经打开了
        if (IsWindowOpened(windowType))
        {
            WindowBase win = _GetOpenedWindow(windowType);
            if (win != null)
            {
                win.RenewWindow(vars);
                return false;
            }
        }

        // The throttle runs after the already-open check, so an open window is always renewed
        // whatever the timing. The time is stored before loading begins, so a later call within
        // 500 ms is dropped even if this one fails.
        if (IsWindowOpenTooOpfen(windowType))
        {
            return false;
        }
        RecordWindowOpen(windowType);

        // 如果窗口打开后不需要依赖其它窗口，则先把之前打开的窗口先关闭了
        if (isNoDependent)
        {
            // Closes from the top down. CloseWindow removes each entry from the list, so the loop
            // ends. A null entry cannot be closed by type and is removed directly, because
            // otherwise the loop would never end.
            while (listOpenedWindows.Count > 0)
            {
                WindowBase opened = listOpenedWindows.LastOrDefault();
                if (opened != null)
                {
                    // The closed window's own isNoDependent flag is passed as hasEffect, and sound
                    // is off.
                    CloseWindow(opened.windowType, opened.isNoDependent, true, false);
                }
                else
                {
                    listOpenedWindows.Remove(opened);
                }
            }
        }

        WindowBase windowbase = _GetOpenedWindow(windowType);
        // The loading indicator stays up until LoadWindow has finished Prepare.
        UIManager.ShowLoading(string.Empty);
        if (windowbase == null)
        {
            // 首先需要检测 windowCache，因为有些窗口是需要缓存的
            if (windowCache.ContainsKey(windowType) && windowCache[windowType] != null)
            {
                windowbase = windowCache[windowType];
            }
            else
            {
                string windowPath = _GetWindowPrefabPath(windowType);
                GameObject go = AssetBundleLoader.getInstance().CreateGameObject(windowPath, 0, 0, 0);
                windowbase = go.GetWindowBase();
                windowbase.windowType = windowType;
            }

            // A cached instance may have been deactivated, so the instance is activated again and
            // re-parented under the window root. Reading WindowRoot creates that root if none
            // exists.
            windowbase.SetGOActive(true);
            windowbase.transform.parent = WindowRoot;
            windowbase.transform.localPosition = Vector3.zero;
            windowbase.transform.localScale = Vector3.one;

            listOpenedWindows.Add(windowbase);
        }
        else
        {
            // An instance for this type is already in the list, so it is redrawn and not added a
            // second time.
            windowbase.Redraw();
        }
        windowbase.isNoDependent = isNoDependent;
        _AfterOpenWindow(windowbase, isNoDependent);

        // The coroutine runs on the window itself. Prepare and Open therefore happen after
        // OpenWindow has returned and after the open event has been raised.
        windowbase.StartCoroutine(LoadWindow(windowbase, vars));

        if (OnWindowOpenOrClose != null)
        {
            OnWindowOpenOrClose(windowType, true);
        }
        return true;
    }

    /// <summary>
    /// Waits for the window's Prepare coroutine to finish, then hides the loading indicator, opens
    /// the window with the same vars, and reports the open to the novice tutorial controller when
    /// one exists.
    /// </summary>
    private static IEnumerator LoadWindow(WindowBase windowbase, params object[] vars)
    {
        yield return windowbase.StartCoroutine(windowbase.Prepare(vars));

        UIManager.HideLoading();

        windowbase.Open(vars);

        if (NoviceManager.Controller != null)
        {
            NoviceManager.Controller.NoviceTrigger(NoviceTriggerType.OpenWindow, windowbase.windowType.EnumToString());
        }
    }
    // 在窗口打开后处理，主要是关闭不需要的窗口
    // @isNoDependent是否是独立的、主窗口
    private static void _AfterOpenWindow(WindowBase windowbase, bool isNoDependent)
    {
        if (windowbase == null) return;

        // The count is read once before the loop, while CloseWindow removes entries from the same
        // list during the loop.
        for (int i = 0, count = listOpenedWindows.Count; i < count; i++)
        {
            WindowBase win = listOpenedWindows.Get(i);
            if (win == null) continue;
            if (win == windowbase) continue;

            if (isNoDependent)
            {
                // 主窗口关闭其它窗口，不播放声音
                CloseWindow(win.windowType, win.isNoDependent, true, false);
            }
            else
            {
                // 从窗口关闭其它窗口，不带效果
                win.Close(false);
            }
        }

        // The bottom buttons are hidden for a full-screen window. For other windows
        // HideButtonContent(false) may still keep them hidden when a full-screen window is open.
        HideButtonContent(windowbase.IsFullScreen);

        if (GamerInfoContent != null)
            GamerInfoContent.DisplayHead(false);
    }

    /// <summary>
    /// Does nothing if no window of this type is in the list. triggerEvent false skips the redraw
    /// of the window below, which callers that close several windows in a row use.
    /// </summary>
    public static void CloseWindow(WindowType windowType, bool hasEffect = true, bool triggerEvent = true,
                                   bool playSound = true)
    {
        WindowBase windowbase = _GetOpenedWindow(windowType);
        if (windowbase == null) return;

        windowbase.isNoDependent = true;    // 防止出现递归调用的问题
        listOpenedWindows.Remove(windowbase);
        windowbase.Close(hasEffect);

        // 在窗口关闭之后，由于该窗口过半透明或全透明，所以该窗口下面还有窗口并显示出来
        if (triggerEvent) _AfterCloseWindow(windowType, hasEffect);

        if (OnWindowOpenOrClose != null)
        {
            OnWindowOpenOrClose(windowType, false);
        }

        //清理NGUI lable材质球的引用
        TextureLoadManager.ClearCache();
    }
    // 在窗口关闭后进行的处理，主要是处理关闭后的显示问题
    // @type关闭的窗口类型
    // @hasEffect用户是否触发了关闭事件
    private static void _AfterCloseWindow(WindowType type, bool hasEffect)
    {
        // When any window is left, the top one is redrawn and returns early. The head, buttons and
        // sound reset below only happen when the list is empty or its last entry is null.
        WindowBase win = _GetOpenedWindow(type);
        // 后续界面操作，需要重新显示前一界面
        if (listOpenedWindows.Count > 0)
        {
            WindowBase toWin = listOpenedWindows.LastOrDefault();
            if (toWin != null)
            {
                toWin.Redraw();

                // 设置底部按钮是否可见
                HideButtonContent(toWin.IsFullScreen);
                return;
            }
        }

        // 这里要注意关闭的是子界面还的支线界面
        if (hasEffect)
        {
            // 还要恢复玩家的身份标识显示
            if (!TowerManager.HasRoomOpen)
            {
                HideButtonContent(false);
                if (GamerInfoContent != null)
                    GamerInfoContent.DisplayHead(true);
            }

            SoundManager.Instance.FadeForUniqueSoundAll();
            SoundManager.Instance.FadeForUniqueMusic();
        }
    }
    /// <summary>
    /// Hiding is always applied. Showing is skipped while a tower room is open, hero details are
    /// displayed, or any non-null window is listed.
    /// </summary>
    public static void ShowGamerInfoContent(bool isShow)
    {
        if (GamerInfoContent == null)
            return;

        // 只有在打开一个窗口的情况下，才隐藏全部，即全部关闭的情况下，不隐藏
        if (isShow)
        {
            if (TowerManager.HasRoomOpen || HeroDetailContent.IsDisplay || HasOpenedWindow)
                return;
        }

        GamerInfoContent.DisplayHead(isShow);
    }
    /// <summary>
    /// Hiding is always applied. Showing is skipped while a tower room is open, hero details are
    /// displayed, or an active full-screen window is listed.
    /// </summary>
    public static void HideButtonContent(bool isHide)
    {
        if (BottomButtonContent == null)
            return;

        if (!isHide)
        {
            if (TowerManager.HasRoomOpen || HeroDetailContent.IsDisplay || HasFullScreenWindow)
                return;
        }

        BottomButtonContent.HideButtonGroups(isHide);
    }
    // 当NGUI打开一个新界面则打开，当NGUI的开一个界面则关闭
    public static void RecheckWindow(WindowType type)
    {
        WindowBase windowbase = _GetOpenedWindow(type);
        if (windowbase != null)
        {
            listOpenedWindows.Remove(windowbase);
        }

        listOpenedWindows.RemoveAll(t => t == null);
        CloseWindowRoot();
    }
    // 关闭窗体的根
    public static void CloseWindowRoot()
    {
        if (listOpenedWindows.Count > 0)
            return;

        if (_windowRoot != null)
        {
            // _windowRoot is non-null here, so the WindowRoot getter returns the existing root and
            // does not create one.
            UnityEngine.Object.Destroy(WindowRoot.gameObject);
            WindowRoot = null;

            ShowGamerInfoContent(true);
        }
    }
    // 打开将要打开的窗口
    public static void OpenWillOpenWindow()
    {
        if (WillOpenWindow == WindowType.None)
            return;

        // MoJingManager is opened with its own argument list built from the gamer's heroes: the
        // first hero (or null when there are none), 0, Normal, and the full list. WillOpenParams
        // is ignored for this type.
        if (WillOpenWindow == WindowType.MoJingManager)
        {
            List<Hero_UI> heroes = LocalCache.Gamer.HeroList.ToHeroListUI();
            OpenWindow(WillOpenWindow, false, new object[] { heroes.FirstOrDefault(), 0, MoJingConfigType.Normal, heroes });
        }
        else
        {
            OpenWindow(WillOpenWindow, false, WillOpenParams);
        }

        // The queue is cleared even when OpenWindow refused to open, so a queued window is tried
        // only once.
        WillOpenWindow = WindowType.None;

        BattleCache.GetInstance().PreBattleType = BattleType.Unknown;
    }

    // 关闭所有窗口 @closeReturn是否带关闭效果
    public static void CloseAllWindow(bool closeReturn = false)
    {
        while (listOpenedWindows.Count > 0)
        {
            WindowBase win = listOpenedWindows.LastOrDefault();
            if (win != null)
            {
                CloseWindow(win.windowType, closeReturn);
            }
            else
            {
                listOpenedWindows.Remove(win);
            }

        }

        GameObject returnButton = ReturnButton;
        if (returnButton != null)
        {
            // Scaling to zero hides the return button while keeping its object active.
            returnButton.transform.localScale = Vector3.zero;
            HideBottomSceneBtn(false);
        }
        HideButtonContent(false);

        ShowGamerInfoContent(true);
    }

    /// <summary>
    /// Toggles a window. An open one is closed with effect. A closed one is opened after every
    /// other window is closed, and as a main window by default.
    /// </summary>
    public static void OpenOrCloseWindow(WindowType type, bool isNoDependent = true, params object[] vars)
    {
        if (IsWindowOpened(type))
        {
            CloseWindow(type);
        }
        else
        {
            CloseAllWindow();
            OpenWindow(type, isNoDependent, vars);
        }
    }

    #region WindowManager对GameObject的扩展
    /// <summary>
    /// Prefers a WindowBase on the object itself, then falls back to the first one found in its
    /// children, which covers prefabs whose root has no WindowBase.
    /// </summary>
    private static WindowBase GetWindowBase(this GameObject go)
    {
        if (go.GetComponent<WindowBase>() != null)
        {
            return go.GetComponent<WindowBase>();
        }

        return go.GetComponentInChildren<WindowBase>();
    }

    #endregion

    /// <summary>
    /// Returns the first non-null window whose type matches. It uses the same match rule as
    /// IsWindowOpened, so both agree on whether a type is open.
    /// </summary>
    public static WindowBase _GetOpenedWindow(WindowType type)
    {
        for (int i = listOpenedWindows.Count, j = 0; j < i; j++)
        {
            WindowBase win = listOpenedWindows.Get(j);
            if (win != null && win.windowType == type)
            {
                return listOpenedWindows.Get(j);
            }
        }

        return null;
    }
    // 查寻用户是否是否被GM锁定打开本窗口
    public static bool IsWindowClosedByGM(WindowType type)
    {
        for (int i = LocalCache.ClosedWindowList.Count, j = 0; j < i; j++)
        {
            int id = LocalCache.ClosedWindowList.Get(j);
            if (id == (int)type)
            {
                return true;
            }
        }

        return false;
    }
    // 窗口是否打开过于频繁
    private static bool IsWindowOpenTooOpfen(WindowType type)
    {
        if (!_openTimeTable.ContainsKey(type))
        {
            return false;
        }

        DateTime lastOpenTime = _openTimeTable[type];
        if ((DateTime.Now - lastOpenTime).TotalMilliseconds > 500)
        {
            return false;
        }

        return true;
    }
    // 记录窗体的打开时间
    private static void RecordWindowOpen(WindowType type)
    {
        _openTimeTable.Renew(type, DateTime.Now);
    }
    // 判断当前窗口是否已关闭
    private static bool IsWindowClosed(WindowType type)
    {
        // 判断是否关闭系统
        SystemType systemType = SystemType.None;
        switch (type)
        {
            case WindowType.Sign:
                systemType = SystemType.SignDaily;
                break;
            case WindowType.Copy:
            case WindowType.CopyTreasure:
            case WindowType.CopyDetail:
                systemType = SystemType.Copy;
                break;
            case WindowType.Wiki:
                systemType = SystemType.Wiki;
                break;
            case WindowType.Lottery:
                systemType = SystemType.Lottery;
                break;
            case WindowType.Social:
                systemType = SystemType.Social;
                break;
            case WindowType.Arena:
                systemType = SystemType.Arena;
                break;
            case WindowType.Pet:
                systemType = SystemType.PetWindow;
                break;
            case WindowType.WantedList:
                systemType = SystemType.Wanted;
                break;
            case WindowType.MoJingManager:
                systemType = SystemType.HeroMojing;
                break;
            case WindowType.QuestDaily:
                systemType = SystemType.QuestWindow;
                break;
            case WindowType.RankingGame:
                systemType = SystemType.RankingGame;
                break;
            case WindowType.SecretLand:
                systemType = SystemType.MiJing;
                break;
            default:
                break;
        }
        // 系统未开启，不能打开
        bool result = systemType.IsSystemLock(false);
        if (result)
        {
            systemType.ShowUnlockCondition();
        }
        return result;
    }
    public static bool IsWindowOpened(WindowType type)
    {
        for (int i = listOpenedWindows.Count, j = 0; j < i; j++)
        {
            WindowBase win = listOpenedWindows.Get(j);
            if (win != null && win.windowType == type)
            {
                return true;
            }
        }

        return false;
    }
    public static bool HasOpenedWindow
    {
        get
        {
            int count = listOpenedWindows.Count(t => t != null);
            if (count > 0)
                return true;
            return false;
        }
    }
    /// <summary>
    /// Only clears the list and forgets the root reference. Nothing is closed or destroyed, and the
    /// cached instances are kept.
    /// </summary>
    public static void ClearAllWindow()
    {
        listOpenedWindows.Clear();
        _windowRoot = null;
    }

    /// <summary>
    /// Activity secret lands open the SecretLand list and Always ones open Dungeons, each with the
    /// town id and type. Any other type opens nothing.
    /// </summary>
    public static void OpenDungeion(int townID, SecretLandType type)
    {
        if (type == SecretLandType.Activity)
        {
            OpenWindow(WindowType.SecretLand, false, new object[] { townID, type });
        }
        else
        {
            if (type == SecretLandType.Always)
            {
                OpenWindow(WindowType.Dungeons, false, new object[] { townID, type });
            }
        }
    }

    // 如果要打开的窗口是全屏界面，则不显示底部按钮
    public static bool HasFullScreenWindow
    {
        get
        {
            if (listOpenedWindows.Count == 0)
            {
                return false;
            }

            for (int i = 0; i < listOpenedWindows.Count; i++)
            {
                WindowBase win = listOpenedWindows.Get(i);
                if (win == null)
                    continue;

                if (!win.isActiveAndEnabled)
                    continue;

                if (win.IsFullScreen)
                {
                    return true;
                }
            }

            return false;
        }
    }
    /// <summary>
    /// Maps a window type to the path of its prefab for AssetBundleLoader. Some types load
    /// component prefabs instead of window prefabs. Types without a case get string.Empty.
    /// </summary>
    private static string _GetWindowPrefabPath(WindowType type)
    {
        var path = string.Empty;
        switch (type)
        {
            case WindowType.Package:
                path = "UI/Window/PackageWindow";
                break;
            case WindowType.Hero:
                path = "UI/Window/HeroWindow";
                break;
            case WindowType.Achievement:
                path = "UI/Window/AchievmentWindow";
                break;
            case WindowType.Formation:
                path = "UI/Window/FormationWindow";
                break;
            case WindowType.Arena:
                path = "UI/Window/ArenaWindow";
                break;
            case WindowType.Copy:
                path = "UI/Window/CopyWindow";
                break;
            case WindowType.Pet:
                path = "UI/Window/GodWindow";
                break;
            case WindowType.Setting:
                path = "UI/Window/SettingWindow";
                break;
            case WindowType.AdventureGuide:
                path = "UI/Window/AdventureWindow";
                break;
            case WindowType.CopyTreasure:
                path = "UI/Components/Copy/CopyTreasureContent";
                break;
            case WindowType.Sign:
                path = "UI/Window/SignWindow";
                break;
            case WindowType.Social:
                path = "UI/Window/SocialWindow";
                break;
            case WindowType.Dungeons:
                path = "UI/Window/DungeonWindow";
                break;
            case WindowType.CanteenBuffList:
                path = "UI/Components/Canteen/CanteenBuffContent";
                break;
            case WindowType.VentureLicence:
                path = "UI/Window/VentureLicenceWindow";
                break;
            case WindowType.DramaQuest:
                path = "UI/Window/DramaQuestWindow";
                break;
            case WindowType.ChangeName:
                path = "UI/Window/ChangeNameWindow";
                break;
            case WindowType.Rank:
                path = "UI/Window/RankWindow";
                break;
            case WindowType.SecretLand:
                path = "UI/Window/MiJingListWindow";
                break;
            case WindowType.SecretLandDetail:
                path = "UI/Window/SecretLandDetailWindowNew";
                break;
            case WindowType.DungeonDetail:
                path = "UI/Components/Dungeon/DungeonDetailContent";
                break;
            case WindowType.VIP:
                path = "UI/Components/Activity/VIPWelfareContent";
                break;
            case WindowType.FirstCharge:
                path = "UI/Components/Activity/RechargeFirstContent";
                break;
            case WindowType.NoviceReward:
                path = "UI/Components/Activity/NoviceRewardContent";
                break;
            case WindowType.Treasure:
                path = "UI/Window/TreasureWindow";
                break;
            case WindowType.TreasureMapDetail:
                path = "UI/Components/Treasure/TreasureMapDetailContent";
                break;
            case WindowType.ActivityHall:
                path = "UI/Components/Activity/ActivityHallContent";
                break;
            case WindowType.NPCShop:
                path = "UI/Components/NPCShop/ReputationShopContent";
                break;
            case WindowType.Quest:
                path = "UI/Components/Quest/QuestContent";
                break;
            case WindowType.Worldmap:
                path = "UI/Window/WorldmapWindow";
                break;
            case WindowType.QuestDaily:
                path = "UI/Components/ThemeActivity/DailyActivityWindow";
                break;
            case WindowType.VoidWindow:
                path = "UI/Window/VoidWindow";
                break;
            case WindowType.Association:
                path = "UI/Window/AssociationWindow";
                break;
            case WindowType.FightWindow:
                path = "UI/Window/FightWindow";
                break;
            case WindowType.OnlineWindow:
                path = "UI/Window/OnlineWindow";
                break;
            case WindowType.ReputationNPC:
                path = "UI/Components/NPCShop/ReputationNPCContent";
                break;
            case WindowType.SecretlandUseKey:
                path = "UI/Components/SecretLand/SecretLandKeyContent";
                break;
            case WindowType.MailWindow:
                path = "UI/Window/MailWindow";
                break;
            case WindowType.Lottery:
                path = "UI/Window/LotteryWindow";
                break;
            case WindowType.RedPacket:
                path = "UI/Window/RedPacketWindow";
                break;
            case WindowType.RankingGame:
                path = "UI/Window/RankingGameWindow";
                break;
            case WindowType.WantedList:
                path = "UI/Components/Wanted/WantedListContent";
                break;
            case WindowType.WantedDetail:
                path = "UI/Components/Wanted/WantedDetailContent";
                break;
            case WindowType.MoJingManager:
                path = "UI/Components/Hero/MoJing/MoJingManageContent";
                break;
            case WindowType.ThemeActivity:
                path = "UI/Components/ThemeActivity/ThemeActivityWindow";
                break;
            case WindowType.Wiki:
                path = "UI/Window/WikiWindow";
                break;
            case WindowType.Chat:
                path = "UI/Components/Chat2/ChatWindow";
                break;
            case WindowType.GuildPointWindow:
                path = "UI/Components/GuildPoint/GuildPointWindow";
                break;
            case WindowType.GoodsShop:
                path = "UI/Components/Shop/GoodsShopContent";
                break;
            case WindowType.NoticeActivity:
                path = "UI/Window/NoticeActivityWindow";
                break;
            default:
                break;
        }
        return path;
    }

    /// <summary>
    /// Takes the NGUIRoot object from PreLoadControl, sets its height to y, and parents the gamer
    /// info, system button and chat components under it at zero position and unit scale on the NGUI
    /// layer. It returns the root's NGUIRoot component.
    /// </summary>
    public static NGUIRoot CreateNUUIRoot(int y = 0)
    {
        GameObject prefabRoot = PreLoadControl.Instance.GetUI("UI/NGUIRoot");
        Transform nguiRoot = prefabRoot.transform;
        nguiRoot.transform.localPosition = new Vector3(0, y, 0);

        GameObject GamerInfoContentPrefab = PreLoadControl.Instance.GetUI("UI/Components/Common/GamerInfoContent");
        GamerInfoContentPrefab.transform.parent = nguiRoot;
        GamerInfoContentPrefab.transform.localPosition = Vector3.zero;
        GamerInfoContentPrefab.transform.localScale = Vector3.one;

        GamerInfoContentPrefab.layer = Layer.NGUI;

        GameObject SystemButtonContentPrefab = PreLoadControl.Instance.GetUI("UI/Components/Common/SystemButtonContent");
        SystemButtonContentPrefab.transform.parent = nguiRoot;
        SystemButtonContentPrefab.transform.localPosition = Vector3.zero;
        SystemButtonContentPrefab.transform.localScale = Vector3.one;
        SystemButtonContentPrefab.layer = Layer.NGUI;

        GameObject chatContent = PreLoadControl.Instance.GetUI("UI/Components/Common/GamerChatContent");
        chatContent.transform.SetParent(nguiRoot);
        chatContent.transform.localPosition = Vector3.zero;
        chatContent.transform.localScale = Vector3.one;
        chatContent.layer = Layer.NGUI;

        return nguiRoot.GetComponent<NGUIRoot>();
    }
    public static void OpenFormationWindow(WindowType windowType, bool isNoDependent, params object[] vars)
    {
        // Uses the first argument as the formation type, or 0 when no arguments are given. The
        // first argument must be a boxed FormationType for the cast to succeed.
        var type = vars.Length > 0 ? (FormationType)vars[0] : 0;

        // Only campaign formations can get the fight-begin prompt; every other formation opens at
        // once.
        if (type != FormationType.Campaign)
        {
            OpenWindow(windowType, isNoDependent, vars);
            return;
        }
        BattleMode battleType = vars.GetFormationBattleMode();
        if (battleType == BattleMode.None || battleType == BattleMode.KillFinalBoss || battleType == BattleMode.KillCopyBoss)
        {
            OpenWindow(windowType, isNoDependent, vars);
            return;
        }

        // Other campaign battle modes show the prompt first and pass it the window type, flag and
        // arguments for the open.
        FightBeginPrompt prompt = FightBeginPromt;
        prompt.SetData(windowType, isNoDependent, vars);
        Notify.Show(prompt);
    }

    public static void HideBottomSceneBtn(bool isHide)
    {
        if (BottomButtonContent != null && BottomButtonContent.BtnReturnScene != null)
        {
            BottomButtonContent.BtnReturnScene.SetGOActive(!isHide);
        }
    }

    #region 对象属性
    public static GamerInfoContent GamerInfoContent
    {
        get
        {
            return _GamerInfoContent;
        }
        set
        {
            _GamerInfoContent = value;
        }
    }

    public static SystemButtonContent BottomButtonContent
    {
        get
        {
            return _BottomButtonContent;
        }
        set
        {
            _BottomButtonContent = value;
        }
    }

    public static GamerChatContent GamerChatCtx
    {
        get
        {
            return _GamerChatCtx;
        }
        set
        {
            _GamerChatCtx = value;
        }
    }

    /// <summary>
    /// Searches every UIRoot in the scene on each read and returns the first one on the NGUI layer,
    /// or null when there is none.
    /// </summary>
    public static Transform WindowParent
    {
        get
        {
            var nguiList = UnityEngine.Object.FindObjectsOfType<UIRoot>().ToList();
            UIRoot nguiRoot = nguiList.Find((UIRoot a) => a.gameObject.layer == Layer.NGUI); // 寻找NGUI的UIROOT
            if (nguiRoot != null)
            {
                return nguiRoot.transform;
            }
            return null;
        }
    }

    public static GameObject ReturnButton
    {
        get
        {
            return CacheManager.WindowUIManager_ReturnButton; ;
        }
        set
        {
            CacheManager.WindowUIManager_ReturnButton = value;
        }
    }

    private static Transform _windowRoot
    {
        get
        {
            return CacheManager.WindowUIManager_windowRoot;
        }
        set
        {
            CacheManager.WindowUIManager_windowRoot = value;
        }
    }

    /// <summary>
    /// The getter creates the root from its prefab under WindowParent on first use or after the
    /// root was cleared.
    /// </summary>
    public static Transform WindowRoot
    {
        set
        {
            _windowRoot = value;
        }
        get
        {
            if (_windowRoot == null)
            {
                GameObject windowRoot = AssetBundleLoader.getInstance().CreateGameObject("UI/Window/WindowRoot");
                windowRoot.transform.parent = WindowParent;
                windowRoot.transform.localPosition = Vector3.zero;
                windowRoot.transform.localScale = Vector3.one;
                _windowRoot = windowRoot.transform;
            }

            return _windowRoot;
        }
    }
    /// <summary>
    /// Unlike WindowRoot, this never creates a root. It returns null when none exists.
    /// </summary>
    public static WindowRoot WinRoot
    {
        get
        {
            if (_windowRoot != null)
            {
                return _windowRoot.GetComponent<WindowRoot>();
            }
            return null;
        }
    }

    /// <summary>
    /// Each read creates a new prompt object from its prefab, so callers should read it once and
    /// keep the result.
    /// </summary>
    public static FightBeginPrompt FightBeginPromt
    {
        get
        {
            GameObject obj = AssetBundleLoader.getInstance().CreateGameObject("UI/Components/Prompt/FightBeginPrompt");
            return obj.GetComponent<FightBeginPrompt>();
        }
    }
    #endregion
}
