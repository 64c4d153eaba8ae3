using System;
using Destiny.Framework;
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
        LoadSceneName = sceneName;
        if (windowType != WindowType.None)
        {
            WindowManager.WillOpenWindow = windowType;
            WindowManager.WillOpenParams = vars;
        }
        LoadingRoot root = CreateRootFor(sceneName);
        if (root == null)
        {
            ExecuteLoading();
            return;
        }
        root.PlayIn();
    }

    /// <summary>
    /// A battle of several players loads behind the PK screen, the rest behind the window screen.
    /// (The guild point screen comes with the battle part, which knows a battle's type.)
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
}
