/*
 * Controls the secret-land mini map. LoadMap instantiates the map prefab named by the secret
 * land's source and hands it to the minimised or maximised board according to CurrentStatus.
 * Maximize, Minimize and HideAll then move the map between the two boards. While the window exists
 * it is bound to ClientNotifier, so its Observer methods receive room, event, chest, mine, door
 * and leave notifications and pass them to the map once it is loaded. Transport asks the server
 * for a room move, using the UniqueID stored by LoadMap.
 */
using Destiny.Framework;
using Destiny.Game;
using System.Collections.Generic;
using UnityEngine;
using System;

public class MJMiniMapWindow : MonoBehaviour {

    public MJMiniMapMaximumBoard MaximumBoard;
    public MJMiniMapMinimumBoard MinimumBoard;

    public Destiny.Game.MiJingMiniMapStatus CurrentStatus;

    public MJMiniMap MiniMap;

    public int MijingID;

    public Guid UniqueID;

    /// <summary>
    /// The boards get their controller first; binding to ClientNotifier lets the Observer methods
    /// receive game events until OnDestroy unbinds.
    /// </summary>
    private void Awake()
    {
        MaximumBoard.SetController(this);
        MinimumBoard.SetController(this);

        ClientNotifier.GetInstance().Bind(this);
    }

    private void OnDestroy()
    {
        ClientNotifier.GetInstance().Unbind(this);
    }

    /// <summary>
    /// If the asset at the path cannot be loaded, the method returns early and leaves MiniMap as it
    /// was (null on a first load), so the event handlers then ignore notifications.
    /// </summary>
    public void LoadMap(int mijingID, Guid uniqueID)
    {
        MijingID = mijingID;

        UniqueID = uniqueID;

        var mijingSource = Destiny.Framework.SourceCache<Destiny.Game.MiJingSource>.GetSource(mijingID);
        string path = "Region2/Mijing/MiniMap/" + mijingSource.MiniMapName;
        UnityEngine.Object go = AssetBundleLoader.getInstance().GetLoadGameObject(path, null);
        if (go == null)
            return;
        GameObject mapPrefab = AssetBundleLoader.getInstance().CreateGameObject(path, 0, 0, 0);

        MiniMap = mapPrefab.GetComponent<MJMiniMap>();
        // UIDragScrollView passes drags on to the enclosing scroll view, and NGUI sends those
        // events only to objects with a collider, so the 10000-unit box lets the whole map be
        // dragged.
        mapPrefab.AddComponent<UIDragScrollView>();
        var box = mapPrefab.AddComponent<BoxCollider>();
        box.size = new Vector3(10000f, 10000f);

        MiniMap.SetController(this);

        // Hidden also binds to the minimum board, which fits HideAll keeping that board active and
        // only sliding it left.
        switch (CurrentStatus)
        {
            case Destiny.Game.MiJingMiniMapStatus.Hidden:
            case Destiny.Game.MiJingMiniMapStatus.Minimum:
                MinimumBoard.BindMap(MiniMap);
                break;
            case Destiny.Game.MiJingMiniMapStatus.Maximum:
                MaximumBoard.BindMap(MiniMap);
                break;
        }

        // Both boards receive the data whichever one holds the map, so a later switch only needs
        // BindMap.
        MinimumBoard.InitializeData(mijingID);
        MaximumBoard.InitializeData(mijingID);
    }

    [ContextMenu("Maximize")]
    public void Maximize()
    {
        CurrentStatus = Destiny.Game.MiJingMiniMapStatus.Maximum;
        MaximumBoard.BindMap(MiniMap);
        NGUITools.SetActive(MaximumBoard.gameObject, true);
        NGUITools.SetActive(MinimumBoard.gameObject, false);

        MaximumBoard.SetCenter();
    }

    [ContextMenu("Minimize")]
    public void Minimize()
    {
        CurrentStatus = Destiny.Game.MiJingMiniMapStatus.Minimum;
        MinimumBoard.BindMap(MiniMap);

        // Each board's active state is changed only when it differs from the target state.
        if (NGUITools.GetActive(MaximumBoard.gameObject))
            NGUITools.SetActive(MaximumBoard.gameObject, false);

        if (!NGUITools.GetActive(MinimumBoard.gameObject))
            NGUITools.SetActive(MinimumBoard.gameObject, true);

        MinimumBoard.SlideRight();
        MinimumBoard.SetCenter();
    }

    [ContextMenu("Hide")]
    public void HideAll()
    {
        CurrentStatus = Destiny.Game.MiJingMiniMapStatus.Hidden;

        if (NGUITools.GetActive(MaximumBoard.gameObject))
            NGUITools.SetActive(MaximumBoard.gameObject, false);

        if (!NGUITools.GetActive(MinimumBoard.gameObject))
            NGUITools.SetActive(MinimumBoard.gameObject, true);

        MinimumBoard.SlideLeft();
    }

    public void Transport(int roomID)
    {
        // Uses the UniqueID stored by LoadMap, so LoadMap must have run first.
        ClientHelper.SendRequest(this, GameRequestType.MiJingTransport, UniqueID, roomID);
    }

    [Observer(GameLogType.MiJingEnterRoom)]
    public void OnEnterRoom(GameEvent evt)
    {
        // Argument 0 is the member ID and argument 1 the room ID; the room is unlocked before the
        // member is placed in it.
        var memberID = evt.GetString(0);
        var roomID = evt.GetInt(1);

        if (MiniMap == null)
            return;

        MiniMap.UnlockRoom(roomID);
        MiniMap.MemberEnterRoom(memberID, roomID);

        // Only the local gamer's own move recenters both boards; moves by other members only
        // update the map.
        if (memberID == LocalCache.Gamer.GamerID)
        {
            MaximumBoard.SetCenter();
            MinimumBoard.SetCenter();
        }
    }

    [Observer(GameLogType.MiJingEventRemove)]
    public void OnEventRemove(GameEvent evt)
    {
        int roomID = evt.GetInt(0);
        var type = (MiJingEventType)evt.GetInt(1);
        var tag = evt.GetString(2);

        if (MiniMap != null)
            MiniMap.RemoveEvent(roomID, type, tag);
    }

    [Observer(GameLogType.MiJingEventAdd)]
    public void OnEventAdd(GameEvent evt)
    {
        int roomID = evt.GetInt(0);
        // Argument 1 is cast directly to List<string>, so this event must carry that type at index
        // 1.
        var events = (List<string>)evt.getArgs()[1];

        if (MiniMap != null)
            MiniMap.AddEvent(roomID, events);
    }

    [Observer(GameLogType.MiJingPickChest)]
    public void OnChestPicked(GameEvent evt)
    {
        // Chest pick events carry the tag at index 0 and the room ID at index 3, whereas mine digs
        // and door opens carry the room ID at index 2.
        var tag = evt.GetString(0);
        var roomID = evt.GetInt(3);
        if (MiniMap != null)
            MiniMap.RemoveEvent(roomID, Destiny.Game.MiJingEventType.Chest, tag);
    }

    [Observer(GameLogType.MiJingDigMine)]
    public void OnMineDig(GameEvent evt)
    {
        var tag = evt.GetString(0);
        var roomID = evt.GetInt(2);

        if (MiniMap != null)
            MiniMap.RemoveEvent(roomID, Destiny.Game.MiJingEventType.Mine, tag);
    }

    [Observer(GameLogType.MiJingDoorOpen)]
    public void OnDoorOpen(GameEvent evt)
    {
        int roomID = evt.GetInt(2);
        var tag = evt.GetString(0);

        if (MiniMap != null)
            MiniMap.DoorOpen(roomID, tag);
    }

    [Observer(GameLogType.MiJingLeave)]
    public void OnMiJingLeave(GameEvent evt)
    {
        // Members who leave are removed from the map only once it has been loaded.
        var gamerID = evt.GetString(0);

        if (MiniMap == null)
            return;

        MiniMap.MemberRemove(gamerID);
    }
}
