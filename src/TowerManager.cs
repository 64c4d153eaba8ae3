/*
 * Acts as a static front for the tower scene, keeping the active TowerController and an NPC click
 * callback in CacheManager and forwarding requests to that controller. Most forwarding methods
 * return early when no controller is set. OpenRoom is the main path: it rejects locked rooms,
 * closes windows, and then either loads the tower scene or opens, refreshes or switches a room.
 * When the scene must load first, or another room is open, the requested type and tag wait in two
 * private fields until OpenWillOpenRoom replays them.
 */
using System;
using UnityEngine;
using XLua;
using Destiny.Framework;

///////////////////////////////////////////////////////////////////////////
/// <summary>
/// Desc:         塔楼管理 
/// CreationTime: 2015/7/10 14:15:40 
/// </summary>
////////////////////////////////////////////////////////////////////////////
[Hotfix]
public static class TowerManager
{
    /// <summary>
    /// Pending request, where None means nothing is waiting. OpenRoom sets it and OpenWillOpenRoom
    /// consumes and clears it.
    /// </summary>
    private static TowerRoomType willOpenRoom; // 即将打开的房间
    private static int willOpenRoomTag;

    /// <summary>
    /// Stored in CacheManager rather than in a field of this class, and set through SetTower.
    /// </summary>
    public static TowerController towerController
    {
        get
        {
            return CacheManager.TowerManager_towerController;
        }
        set
        {
            CacheManager.TowerManager_towerController = value;
        }
    }

    public static Action<TowerRoomType> OnNPCClick
    {
        get
        {
            return CacheManager.TowerManager_OnNPCClick;
        }
        set
        {
            CacheManager.TowerManager_OnNPCClick = value;
        }
    }
    
    ///////////////////////////////////////////////////
    /// <summary>
    /// Desc: 塔楼初始化 
    /// CreationTime: 2015/7/10 15:17:54 
    /// </summary>
    /// <param name="_tower"></param>
    ///////////////////////////////////////////////////
    public static void SetTower(TowerController _tower)
    {
        towerController = _tower;
    }
    
    //////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Desc: 关闭UI
    /// CreationTime: 2015/7/10 15:20:46 
    /// </summary>
    //////////////////////////////////////////////////////////////////////////
    public static void CloseBuild()
    {
        if (towerController != null)
        {
            towerController.CloseBuildUI();
        }
    }

    //////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Desc: UI 
    /// CreationTime: 2015/7/13 14:55:20 
    /// </summary>
    /// <param name="type"></param>
    /// <param name="UIParent"></param>
    /// <returns></returns>
    //////////////////////////////////////////////////////////////////////////
    public static BuildUIBase GetUIBuildPath(TowerRoomType type, Transform UIParent)
    {

        // Maps each supported room type to a prefab path. Any other type, such as None, leaves the
        // path empty and returns null before the parent is touched.
        string path = string.Empty;
        switch (type) {
            case TowerRoomType.Smithy:
                path = "UI/Building/SmithyBuilding";
                break;

            case TowerRoomType.MoneyHouse:
                path = "UI/Building/MoneyHouseBuilding";
                break;

            case TowerRoomType.Academy:
                path = "UI/Building/AcademyBuilding";
                break;

            case TowerRoomType.Hotel:
                path = "UI/Building/HotelBuilding";
                break;

            case TowerRoomType.Hall:
                path = "UI/Building/HallBuilding";
                break;

            case TowerRoomType.Canteen:
                path = "UI/Building/CanteenBuilding";
                break;

            case TowerRoomType.Headquater:
                path = "UI/Building/HQBuilding";
                break;

            case TowerRoomType.Shop:
                path = "UI/Building/ShopBuilding";
                break;

            case TowerRoomType.Airport:
                path = "UI/Building/AirportBuilding";
                break;
        }
        if (path == string.Empty) {
            return null;
        }
        // Old children are removed first so the parent holds only the new building UI, which is
        // then placed at the parent's origin with unit scale. GetComponent gives null if the
        // prefab lacks a BuildUIBase.
        UnityHelper.RemoveAllChildren(UIParent);
        GameObject UIBuild = AssetBundleLoader.getInstance().CreateGameObject(path);
        UIBuild.transform.parent = UIParent;
        UIBuild.transform.localPosition = Vector3.zero;
        UIBuild.transform.localScale = Vector3.one;
        return UIBuild.GetComponent<BuildUIBase>();
    }

    //////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Desc: 打开一个房间 
    /// CreationTime: 2015/7/10 15:21:00 
    /// </summary>
    /// <param name="type"></param>
    //////////////////////////////////////////////////////////////////////////
    public static void OpenRoom(TowerRoomType type, int tag = 0)
    {
               
        // Leaves when IsSystemLock reports the room's system as locked, before any window is
        // closed.
        var isRoomUnLock = SystemLockHelper.IsSystemLock(SystemLockHelper.GetRoomSystemType(type));
        if (isRoomUnLock) return;
        WindowManager.CloseAllWindow(false);
        
        // Outside the tower scene the request is only stored, and the room opens only when
        // OpenWillOpenRoom is later called.
        if (LoadManager.loadedLevelName != SceneType.Tower.EnumToString()) {
            LoadManager.LoadScene(SceneType.Tower);
            willOpenRoom = type;
            willOpenRoomTag = tag;
            return;
        }
        
        if (HasRoomOpen) {
            BuildUIBase UIBuild = towerController.OpenedUI;
            // Asking again for the room that is already open refreshes it with the new tag and
            // rebuilds the return button instead of reopening it.
            if (UIBuild.Type == type) {
                towerController.OpenedUI.RenewUI(new object[]{ tag});
                towerController.RemoveReturnButton();
                towerController.AddReturnButton();
                return;
            }
            TowerRoom roomToOpen = towerController.listRoom.Find(t => t.Type == type);
            // A missing or locked target leaves the current room open and stores nothing.
            if (roomToOpen != null && !roomToOpen.ISLock) {
                // The type and tag are remembered when switching between rooms, so the tag passed
                // here is carried over to the next room.
                willOpenRoom = type;
                willOpenRoomTag = tag;
                towerController.CloseBuildUI();
            }
        } else {
            TowerRoom roomToOpen = towerController.listRoom.Find(t => t.Type == type);
            // With no room open, the target opens directly through the controller, again only if
            // it exists and is unlocked.
            if (roomToOpen != null && !roomToOpen.ISLock) {
                towerController.OpenRoom(roomToOpen,tag);
            }
        }
    }
    
    public static void OpenWillOpenRoom()
    {
        // Replays the stored request through OpenRoom, so the lock and scene checks run again,
        // then resets the fields to None and 0.
        if (willOpenRoom != TowerRoomType.None) {
            OpenRoom(willOpenRoom, willOpenRoomTag);
            willOpenRoom = TowerRoomType.None;
            willOpenRoomTag = 0;
        }
    }
    
    public static void OnTowerNPCClick(RoomUnit unit)
    {
        if (towerController == null) {
            return;
        }
        // The controller switches to the unit's NPC before any OnNPCClick subscriber hears of it.
        towerController.SwitchNPC(unit.Type);
        if (OnNPCClick != null) {
            OnNPCClick(unit.Type);
        }
    }
    
    public static void SetTowerEnabled(bool isEnable)
    {
        if (towerController == null) {
            return;
        }
        towerController.towerDragCollider.enabled = isEnable;
        for (int i = 0, iMax = towerController.listRoom.Count; i < iMax; i++) {
            // Null entries in listRoom are skipped, while the drag collider is toggled regardless.
            if (towerController.listRoom[i] == null) continue;
            towerController.listRoom[i].SetEneable(isEnable);
        }
    }
    
    public static bool IsRoomOpened(TowerRoomType type)
    {
        // Checks the player's unlocked list, not whether a room UI is showing. A type counts as
        // opened when its int value appears in UnlockRoomList.
        return LocalCache.Gamer.UnlockRoomList.IndexOf((int)type) != -1;
    }
    
    public static void ShowNPCName(RoomUnit unit)
    {
        if (towerController == null) {
            return;
        }
        towerController.ShowNPCName(unit);
    }

    /// <summary>
    /// 获取UI坐标
    /// </summary>
    /// <param name="towerPos"></param>
    /// <returns></returns>
    public static Vector3 GetUIPos(Vector3 towerPos)
    {
        if (towerController == null)
        {
            return Vector3.zero;
        }

        // Projects a tower-space point to screen pixels with the tower camera, then back into
        // world space with the UI camera. The Vector3.zero returned without a controller looks the
        // same as a real origin.
        Vector3 seet = towerController.towerCamera.WorldToScreenPoint(towerPos);
        Vector3 UIpos = towerController.mUICamera.ScreenToWorldPoint(seet);
        return UIpos;
    }
    
    public static void HideTower(bool isHide)
    {
        if (towerController != null && towerController.tower != null) {
            // isHide is inverted because SetActive takes the active state.
            NGUITools.SetActive(towerController.tower.gameObject, !isHide);
        }
    }
    
    public static bool HasRoomOpen
    {
        get
        {
            return towerController != null && towerController.OpenedUI != null;
        }
    }
}
