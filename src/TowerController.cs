/*
 * Registers itself with TowerManager on Awake and clears that registration on destroy only if it
 * is still the registered one. Start builds the UI root and reopens any pending room and window.
 * OpenRoom asks TowerManager for the room's build UI, opens it and wires the shared return button.
 * CloseBuildUI undoes those steps in reverse and destroys the UI.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The town scene's root: the tower and its rooms, its cameras, the HUD, and the building interface of the open room.
/// </summary>
public class TowerController : MonoBehaviour
{
    public List<TowerRoom> listRoom = new List<TowerRoom>();
    public Transform tower;
    public Camera towerCamera;
    public Camera mUICamera;
    public Collider towerDragCollider;
    public Transform buildUIParent;
    public BuildUIBase OpenedUI;

    void Awake()
    {
        // Awake runs before any Start, so other objects can already find this tower through
        // TowerManager in their Start.
        TowerManager.SetTower(this);
    }

    void Start()
    {
        WindowManager.CreateNUUIRoot();
        TowerManager.OpenWillOpenRoom();
        WindowManager.OpenWillOpenWindow();
        // The town is up: the loading screen goes.
        LoadManager.SetProgress(100);
    }

    void OnDestroy()
    {
        // A newer tower may already be registered, and clearing only this tower's own entry keeps
        // that one in place.
        if (TowerManager.towerController == this)
        {
            TowerManager.SetTower(null);
        }
    }

    public bool IsRoomOpen(TowerRoomType type)
    {
        TowerRoom room = listRoom.Find(r => r != null && r.Type == type);
        // A room type with no room in the list counts as closed, and so does a locked room.
        return room != null && !room.ISLock;
    }

    public void OpenRoom(TowerRoom room, int tag)
    {
        OpenedUI = TowerManager.GetUIBuildPath(room.Type, buildUIParent);
        if (OpenedUI == null)
        {
            // When no UI comes back, nothing is opened and the return button stays unwired.
            return;
        }
        OpenedUI.Open(tag);
        AddReturnButton();
    }

    public void CloseBuildUI()
    {
        if (OpenedUI == null)
        {
            return;
        }
        // OpenedUI is cleared before Close runs, so anything Close triggers sees no open UI, and a
        // repeated CloseBuildUI returns early.
        BuildUIBase closing = OpenedUI;
        OpenedUI = null;
        RemoveReturnButton();
        closing.Close();
        Destroy(closing.gameObject);
        TowerManager.OpenWillOpenRoom();
    }

    // A click on a room's NPC goes to that NPC's room.
    public void SwitchNPC(TowerRoomType type)
    {
        TowerManager.OpenRoom(type);
    }

    public void ShowNPCName(RoomUnit unit)
    {
        if (OpenedUI != null)
        {
            OpenedUI.displayNpcName(unit);
        }
    }

    public void AddReturnButton()
    {
        GameObject returnButton = WindowManager.ReturnButton;
        if (returnButton != null)
        {
            // The handler joins the shared button's other click handlers instead of replacing
            // them, and RemoveReturnButton takes off only this one.
            UIEventListener.Get(returnButton).onClick += OnReturnClick;
            // Scale one shows the button while scale zero in RemoveReturnButton hides it, and the
            // bottom scene buttons are toggled the opposite way.
            returnButton.transform.localScale = Vector3.one;
            WindowManager.HideBottomSceneBtn(true);
        }
    }

    public void RemoveReturnButton()
    {
        GameObject returnButton = WindowManager.ReturnButton;
        if (returnButton != null)
        {
            UIEventListener.Get(returnButton).onClick -= OnReturnClick;
            returnButton.transform.localScale = Vector3.zero;
            WindowManager.HideBottomSceneBtn(false);
        }
    }

    void OnReturnClick(GameObject go)
    {
        CloseBuildUI();
    }
}
