/*
 * Drives the void tower scene. Start binds to ClientNotifier, gives cached data to the Tower,
 * steps the loading progress, opens the void window, pauses music, queries the server and
 * subscribes to window events. Each observer method reads LocalCache.Gamer.VoidTestData, or
 * nothing, and calls the matching Tower update. Window events hide the Tower while a full-screen
 * window opens and show it again on a close. OnDestroy removes the binding and the subscription.
 */
using Destiny.Game;
using UnityEngine;
using Destiny.Framework;

public class VoidControl : MonoBehaviour
{
    public VoidTower Tower;

    void Start()
    {
        ClientNotifier.GetInstance().Bind(this);
        // Runs before the query at the end of Start, so cached data shows at once. When there is
        // no cache, InitTower also queries, and two queries go out.
        InitTower();

        LoadManager.SetProgress(92);
        InitNGUIRoot();

        LoadManager.SetProgress(96);

        LoadManager.SetProgress(98);
        SoundManager.Instance.PauseMusicByUnique();

        LoadManager.SetProgress(100);

        ClientHelper.SendRequest(this, GameRequestType.VoidTestQuery);
        WindowManager.OnWindowOpenOrClose += OnWindowEvent;
    }

    void OnDestroy()
    {
        ClientNotifier.GetInstance().Unbind(this);
        WindowManager.OnWindowOpenOrClose -= OnWindowEvent;
    }

    /// <summary>
    /// Null until InitNGUIRoot creates a root. When GamerInfoContent already exists, no root is
    /// made here, and it stays null.
    /// </summary>
    [HideInInspector]
    public Camera nguiCamera
    {
        get
        {
            if (_root != null)
            {
                return _root.NGUICamera;
            }
            return null;
        }
    }

    private NGUIRoot _root;

    public Camera curCamera;

    void InitNGUIRoot()
    {
        if (WindowManager.GamerInfoContent == null)
        {
            _root = WindowManager.CreateNUUIRoot(LayerType.UI);
        }
        // A pending request to open VoidWindow is cleared before opening, so its params are passed
        // only this once.
        if (WindowManager.WillOpenWindow == WindowType.VoidWindow)
        {
            WindowManager.WillOpenWindow = WindowType.None;
            WindowManager.OpenWindow(WindowType.VoidWindow, false, WindowManager.WillOpenParams);
        }
        else
        {
            WindowManager.OpenWindow(WindowType.VoidWindow, false);
        }
    }

    void InitTower()
    {
        Tower.SetControl(this);
        GamerVoidTestData vt = LocalCache.Gamer.VoidTestData;
        if (vt == null)
        {
            ClientHelper.SendRequest(this, GameRequestType.VoidTestQuery);
            return;
        }
        Tower.InitTestData(vt);
    }

    #region MessageEvent

    [Observer(GameLogType.VoidTestQuery)]
    public void OnVoidTestQuery(GameEvent evt)
    {
        GamerVoidTestData vt = LocalCache.Gamer.VoidTestData;
        // Reads the cache, not the event, so the cache must already hold the new data when this
        // fires.
        Tower.InitTestData(vt);
    }

    [Observer(GameLogType.VoidTestCurrentRenew)]
    public void OnVoidTestCurrentRenew(GameEvent evt)
    {
        GamerVoidTestData vt = LocalCache.Gamer.VoidTestData;
        Tower.RenewTestData(vt);
    }

    [Observer(GameLogType.VoidTestGoToNext)]
    public void OnVoidGoToNext(GameEvent evt)
    {
        GamerVoidTestData vt = LocalCache.Gamer.VoidTestData;
        Tower.GoToNextFloor(vt.Floor);
    }

    [Observer(GameLogType.VoidTestChestOpen)]
    public void OnChestOpened(GameEvent evt)
    {
        Tower.RenewChest();
    }

    [Observer(GameLogType.VoidTestBuffBuy)]
    public void OnBuffBuy(GameEvent evt)
    {
        Tower.RenewBuffContent();
    }

    [Observer(GameLogType.VoidTestFreeJumpFloor)]
    public void OnVoidTestFreeJumpFloor(GameEvent evt)
    {

    }
    #endregion

    void OnWindowEvent(WindowType type, bool open)
    {
        if (Tower == null)
        {
            return;
        }
        // Only full-screen windows hide the Tower on open. Any close shows it again, whichever
        // window closed.
        if (open)
        {
            WindowBase wndBase = WindowManager._GetOpenedWindow(type);
            if (wndBase != null && wndBase.IsFullScreen)
            {
                UnityHelper.SetGOActive(Tower, false);
            }
        }
        else
        {
            UnityHelper.SetGOActive(Tower, true);
        }
    }
}
