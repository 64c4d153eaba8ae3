using System;
using System.Collections.Generic;
using Destiny.Framework;
using Destiny.Game;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Changes scenes behind a loading screen: LoadScene puts up the screen, the screen's view calls
/// ExecuteLoading once it is in, the new scene reports progress, and 100 (or the scene itself)
/// takes the screen down again. A window to open in the new scene is handed to WindowManager.
/// </summary>
public static class LoadManager
{
    private const string WindowRootPath = "UI/Loading/LoadingRoot";
    private const string PKRootPath = "UI/Loading/LoadingPKRoot";
    private const string GuildPointRootPath = "UI/Loading/LoadingGuildPointRoot";

    public static LoadingRoot WindowRoot;
    public static LoadingRoot PKRoot;
    public static LoadingRoot GuildPointRoot;

    /// <summary>
    /// The scene that was current before the last load.
    /// </summary>
    public static string LastScene = string.Empty;

    /// <summary>
    /// The scene being loaded, or the last one loaded.
    /// </summary>
    public static string LoadSceneName = string.Empty;

    private static bool _isLoading;

    public static LoadingRoot LoadRoot
    {
        get { return WindowRoot; }
    }

    public static LoadingRoot LoadGuildPointRoot
    {
        get { return GuildPointRoot; }
    }

    public static bool IsLoading
    {
        get { return _isLoading; }
    }

    public static bool HasLoadingProgress
    {
        get { return _isLoading || LoadingRoot.IsInLoading; }
    }

    public static bool IsPKLoading
    {
        get { return PKRoot != null; }
    }

    public static string loadedLevelName
    {
        get { return SceneManager.GetActiveScene().name; }
    }

    public static bool IsBattleScene
    {
        get { return loadedLevelName.Contains(SceneType.Battle.ToString()); }
    }

    public static bool IsZoneScene
    {
        get { return loadedLevelName == SceneType.Zone.ToString(); }
    }

    public static void LoadScene(SceneType sceneType, WindowType windowType = WindowType.None, params object[] vars)
    {
        LoadSceneByName(sceneType.ToString(), windowType, vars);
    }

    /// <summary>
    /// Does nothing while another load runs.
    /// </summary>
    public static void LoadSceneByName(string sceneName, WindowType windowType = WindowType.None, params object[] vars)
    {
        if (_isLoading)
        {
            return;
        }
        StartLoading(sceneName, windowType, vars);
    }

    public static void LoadSceneNoJudgeLoading(SceneType sceneType)
    {
        StartLoading(sceneType.ToString(), WindowType.None, null);
    }

    public static void LoadSceneIgnoreLock(SceneType sceneType)
    {
        StartLoading(sceneType.ToString(), WindowType.None, null);
    }

    /// <summary>
    /// Drops a loading screen still up, then loads.
    /// </summary>
    public static void LoadSceneForce(SceneType sceneType)
    {
        DestroyLoading();
        StartLoading(sceneType.ToString(), WindowType.None, null);
    }

    /// <summary>
    /// Loads the zone scene for zoneID (0 keeps the zone cached); without the loading screen
    /// when showLoading is false.
    /// </summary>
    public static void LoadZoneMap(int zoneID = 0, bool showLoading = true)
    {
        if (zoneID > 0)
        {
            LocalCache.CacheZoneID = zoneID;
        }
        if (showLoading)
        {
            LoadScene(SceneType.Zone);
        }
        else
        {
            LoadSceneName = SceneType.Zone.ToString();
            ExecuteLoading();
        }
    }

    private static void StartLoading(string sceneName, WindowType windowType, object[] vars)
    {
        _isLoading = true;
        _currentTip = null;
        LoadSceneName = sceneName;
        if (windowType != WindowType.None)
        {
            WindowManager.WillOpenWindow = windowType;
            WindowManager.WillOpenParams = vars;
        }
        LoadingRoot root = CreateRootFor(sceneName);
        // The PK and guild point screens play in without loading (their battle shows them, PlayInNoLoad): the scene loads
        // at once, and the screen tells the load (IsPKLoading, LoadingRoot.IsInLoading) until the battle takes it down.
        if (root == null || root == PKRoot || root == GuildPointRoot)
        {
            ExecuteLoading();
            _isLoading = root == null;
            return;
        }
        root.PlayIn();
    }

    /// <summary>
    /// A battle of several players loads behind the PK screen, a guild point attack behind the guild
    /// point screen (its two sides), the rest behind the window screen.
    /// </summary>
    private static LoadingRoot CreateRootFor(string sceneName)
    {
        DestroyLoading();
        _isLoading = true;
        if (sceneName.Contains(SceneType.Battle.ToString()) && LocalCache.BattleMode == BattleModeEnum.Multiple)
        {
            PKRoot = CreateRoot(PKRootPath);
            return PKRoot;
        }
        if (sceneName.Contains(SceneType.Battle.ToString()) && BattleCache.GetInstance().BattleInfo.Type == BattleType.GuildPoint)
        {
            GuildPointRoot = CreateRoot(GuildPointRootPath);
            return GuildPointRoot;
        }
        WindowRoot = CreateRoot(WindowRootPath);
        return WindowRoot;
    }

    private static LoadingRoot CreateRoot(string path)
    {
        GameObject root = AssetBundleLoader.getInstance().CreateGameObject(path);
        return root == null ? null : root.GetComponent<LoadingRoot>();
    }

    /// <summary>
    /// Called by the loading screen once it is in: loads the scene.
    /// </summary>
    public static void ExecuteLoading()
    {
        _isLoading = true;
        LastScene = loadedLevelName;
        // A crawl's controller is kept across loads, hidden through its battles (GameControl.HideOrDestroyMijingPrefab):
        // it goes with the load that leaves the crawl, or that brings the crawl's scene back with a controller of its own.
        Destiny.Mijing.MijingCache mijing = Destiny.Mijing.MijingCache.Instance;
        if ((mijing.Leaving || LoadSceneName == SceneType.MijingScene.ToString()) && mijing.MijingPrefab != null)
        {
            UnityEngine.Object.Destroy(mijing.MijingPrefab);
            mijing.MijingPrefab = null;
        }
        SceneManager.LoadScene(LoadSceneName);
    }

    /// <summary>
    /// Shows progress (0 to 100) on the screen; 100 takes the screen down.
    /// </summary>
    public static void SetProgress(int progress)
    {
        LoadingRoot root = WindowRoot != null ? WindowRoot : GuildPointRoot;
        if (root != null)
        {
            root.SetProgress(progress);
        }
        if (progress >= 100)
        {
            if (root != null)
            {
                root.PlayOut();
            }
            else
            {
                DestroyLoading();
            }
        }
    }

    public static void DestroyLoading()
    {
        _isLoading = false;
        LoadingRoot.Destroy();
        foreach (LoadingRoot root in new LoadingRoot[] { WindowRoot, PKRoot, GuildPointRoot })
        {
            if (root != null)
            {
                UnityEngine.Object.DestroyImmediate(root.gameObject);
            }
        }
        WindowRoot = null;
        PKRoot = null;
        GuildPointRoot = null;
    }

    private static LoadingTipSource _currentTip;

    private static SystemType _firstSystemType = SystemType.None;

    /// <summary>
    /// A system just opened: the next load of the zone map shows the tip kept for it.
    /// </summary>
    public static void SetFirstSystemType(SystemType type)
    {
        _firstSystemType = type;
    }

    private static int _firstBattleID;

    /// <summary>
    /// A battle is about to load: its load shows the tip kept for that battle's first time, if any.
    /// </summary>
    public static void SetFirstBattleID(int battleID)
    {
        _firstBattleID = battleID;
    }

    /// <summary>
    /// The tip of the current load: one at random among those the gamer has unlocked, leaving out
    /// the tips kept for a first visit.
    /// </summary>
    public static LoadingTipSource GetCurrentLoadingHeroData()
    {
        if (_currentTip == null && _firstSystemType != SystemType.None && LoadSceneName == SceneType.Zone.ToString())
        {
            _currentTip = SourceCache<LoadingTipSource>.GetSourceList().Find(tip => tip.ShowFirstTimeFuncionOpen == _firstSystemType);
            _firstSystemType = SystemType.None;
        }
        if (_currentTip == null && _firstBattleID != 0)
        {
            _currentTip = SourceCache<LoadingTipSource>.GetSourceList().Find(tip => tip.ShowFirstTimeBattleID == _firstBattleID);
            _firstBattleID = 0;
        }
        if (_currentTip == null)
        {
            List<LoadingTipSource> tips = SourceCache<LoadingTipSource>.GetSourceList().FindAll(tip =>
                tip.ShowFirstTimeBattleID == 0 && tip.ShowFirstTimeZoneID == 0 && tip.ShowFirstTimeFuncionOpen == SystemType.None
                && (tip.UnlockQuest == 0 || QuestHelper.HasRewardedQuest(tip.UnlockQuest))
                && (tip.UnlockCampaign == 0 || LocalCache.Gamer.CampaignHistoryList.Exists(history => history.CampaignID == tip.UnlockCampaign)));
            _currentTip = tips.Count == 0 ? null : tips[UnityEngine.Random.Range(0, tips.Count)];
        }
        return _currentTip;
    }

    public static string GetCurrentLoadingImg()
    {
        LoadingTipSource tip = GetCurrentLoadingHeroData();
        return tip == null || string.IsNullOrEmpty(tip.ImgName) ? "Load_1" : tip.ImgName;
    }

    public static string GetCurrentLoadingTip()
    {
        LoadingTipSource tip = GetCurrentLoadingHeroData();
        return tip == null ? string.Empty : tip.Tip;
    }

    /// <summary>
    /// The art of the tip's fashion, else of its hero.
    /// </summary>
    public static string GetLoadingHeroOrFashionImg(LoadingTipSource tip)
    {
        if (tip != null && tip.FashionData != null)
        {
            return "WikiImg/Fashion/" + tip.FashionData.Img + "_Wiki";
        }
        if (tip != null && tip.HeroData != null && tip.HeroData.MobData != null)
        {
            return "WikiImg/" + tip.HeroData.MobData.Icon + "_Wiki";
        }
        return string.Empty;
    }
}
