/*
 * Holds static state shared across the game: a path-keyed cache of loaded GameObjects and many
 * public static slots, most named after the type whose state they hold. One example is the
 * BubbleManager instance that BubbleManager._Instance reads and writes. Because these fields are
 * static, their values persist across component lifetimes and scene loads until they are
 * reassigned. Reference slots start as null, and collection slots start as empty, non-null
 * instances.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Destiny.Framework;
using Destiny.Game;

/// <summary>
/// 缓存管理器
/// </summary>
public static class CacheManager//录入所需的静态对象
{
    #region --资源缓存--
    /// <summary>
    /// 已缓存的物体池
    /// </summary>
    private static Dictionary<string, GameObject> DicCachedGO = new Dictionary<string, GameObject>();

    /// <summary>
    /// Loads a path on the first request and stores whatever results, including null when the
    /// loaded object is not a GameObject. Later calls for that path return the stored value without
    /// loading again.
    /// </summary>
    public static GameObject GetCache(string path)
    {
        if (DicCachedGO.ContainsKey(path))
        {
            return DicCachedGO[path];
        }
        else
        {
            DicCachedGO.Add(path, AssetBundleLoader.getInstance().GetLoadGameObject(path, null) as GameObject);
            return DicCachedGO[path];
        }
    }
    #endregion

    #region Notify
    public static NotifyPanel Notify__panel = null;
    public static Action Notify_CloseAction = null;
    #endregion

    #region Confirm
    public static ConfirmPanel Confirm__confirmPanel = null;
    #endregion

    #region Tip
    public static TipPanel Tip__tip = null;
    #endregion
    #region UIManager
    public static LoadingPanel UIManager_loadingPanel = null;
    public static Transform UIManager_root = null;
    public static Transform UIManager__NoticeLayer = null;
    #endregion

    #region WindowUIManager
    public static GameObject WindowUIManager_ReturnButton = null;
    public static Transform WindowUIManager_windowRoot = null;
    #endregion

    #region MessageManager
    public static List<FixedMessage> MessageManager_scrollMessageCache = new List<FixedMessage>();
    public static List<FixedMessage> MessageManager__autoMoveMessageCache = new List<FixedMessage>();
    #endregion

    #region WindowManager

    public static List<WindowBase> WindowManager_listOpenedWindows =
            new List<WindowBase>();

    /// <summary>
    /// Holds one window per WindowType; because Dictionary.Add throws on a duplicate key, a second
    /// window of the same type must be written by index.
    /// </summary>
    public static Dictionary<WindowType, WindowBase> WindowManager_windowCache = new Dictionary<WindowType, WindowBase>();

    #endregion

    #region CountdownConfirm
    public static ConfirmPanel CountdownConfirm_confirm = null;
    #endregion

    #region NoviceClickTag
    public static List<NoviceClickTag> NoviceClickTag_AllTagList = new List<NoviceClickTag>();
    #endregion
    #region NoviceSelectBorder
    public static List<GameObject> NoviceSelectBorder_BorderList = new List<GameObject>();
    #endregion

    #region BubbleManager

    /// <summary>
    /// Storage behind BubbleManager._Instance; it stays null until a BubbleManager runs Awake.
    /// </summary>
    public static BubbleManager BubbleManager__Instance = null;
    #endregion

    #region SystemLockHelper
    public static List<GameObject> SystemLockHelper_UnlockGuideObjectList = new List<GameObject>();
    #endregion
    #region LoadManager
    public static LoadingRoot LoadManager__loadingMjRoot = null;
    public static LoadingRoot LoadManager__loadingPKRoot = null;
    #endregion
    #region MessageManager

    public static ScrollMessage MessageManager__scrollMessage = null;
    #endregion

    #region TowerManager
    public static TowerController TowerManager_towerController = null;
    public static Action<TowerRoomType> TowerManager_OnNPCClick = null;
    #endregion

    #region GroupShowOne
    /// <summary>
    /// Lists of GroupShowOne keyed by an int; each key maps to its own list.
    /// </summary>
    public static Dictionary<int, List<GroupShowOne>> GroupShowOne_groupTable = new Dictionary<int, List<GroupShowOne>>();
    #endregion

    #region AirshipUIHelper
    /// <summary>
    /// 已缓存飞船UI
    /// </summary>
    public static Dictionary<int, GameObject> AirshipUIHelper_dicAirplane = new Dictionary<int, GameObject>();
    #endregion

    #region UIManager

    public static CopyDetailContent UIManager__copyDetail = null;
    public static RechargeContent UIManager__rechargeCtx = null;
    public static Chat UIManager__chatInstance = null;
    #endregion

    #region ShareManager
    public static ShareManager ShareManager__Instance = null;
    #endregion

    #region MijingHelper
    public static MiJingMessage MijingHelper__currentEvtMessage = null;
    #endregion

    #region MapUIFollowTarget

    public static MapUIFollowTarget MapUIFollowTarget_MapFollowTarget = null;
    #endregion

    #region MapHelper
    public static Camera MapHelper_worldCamera = null;
    public static Camera MapHelper_uiCamera = null;
    #endregion
    #region LoadingRoot

    public static LoadingRoot LoadingRoot_instance = null;
    #endregion
    
    #region GuildUI

    public static GuildContent GuildUI_Content = null;
    public static GuildUI GuildUI__instance = null;
    
    #endregion
    
    #region HeroWindowController

    public static HeroWindowController HeroWindowController__Instance = null;
    #endregion

    public static void ClearCache()
    {
        
    }

    public static void ClearWhenSwitchScene()
    {

    }
}
