/*
 * Hosts one town's dungeon list and hides the shared window background while the window is active,
 * restoring it when the window is disabled. Initialize takes the town ID as its first argument,
 * wires the list to this controller and fills it. A SecretLandRenewHistory event refills the list
 * for the stored TownID. OpenDetail opens the detail window with the chosen dungeon's ID.
 */
using Destiny;
using Destiny.Framework;
using Destiny.Game;
using UnityEngine;

 public class DungeonWindowController : WindowBase
{
    #region UI
    public Transform UIRootTransform;
    public DungeonListContent DungeonListContent;
    #endregion
    public int TownID;

    public override void Awake()
    {
        ClientNotifier.GetInstance().Bind(this);
        if (WindowManager.WinRoot != null)
        {
            WindowManager.WinRoot.HideBG(true);
        }
    }

    private void OnDestroy()
    {
        ClientNotifier.GetInstance().Unbind(this);
    }

    private void OnEnable()
    {
        // Re-hides the background only when an already opened window is re-enabled; the first hide
        // happens in Awake.
        if (IsOpened)
        {
            if (WindowManager.WinRoot != null)
            {
                WindowManager.WinRoot.HideBG(true);
            }
        }
    }

    private void OnDisable()
    {
        if (WindowManager.WinRoot != null)
        {
            WindowManager.WinRoot.HideBG(false);
        }
    }

    public override void Initialize(params object[] vars)
    {
        // vars[0] must be a boxed int. An empty array or another type throws.
        int townID = (int)vars[0];
        TownID = townID;
        DungeonListContent.SetController(this);
        DungeonListContent.RenewLandList(townID);
    }

    public void OpenDetail(SecretLand_UI data)
    {
        WindowManager.OpenWindow(WindowType.DungeonDetail, false, data.Source.SecretLandID);
    }

    private void OnReturnClick(GameObject obj)
    {
        CloseWindow();
    }

    public void CloseWindow()
    {
        WindowManager.CloseWindow(WindowType.Dungeons);
    }
    /// <summary>
    /// 自动扫荡
    /// </summary>
    /// <param name="secretLandID">副本ID</param>
    /// <param name="times">扫荡次数</param>
    public void AutoSecretLand(int secretLandID, int times)
    {
        // Sends only the ID and run count, without the sweep-item arguments that
        // DungeonDetailContent adds.
        ClientHelper.SendRequest(this, GameRequestType.SecretLandAuto, secretLandID, times);
    }


    [Observer(GameLogType.SecretLandRenewHistory)]
    public void OnSecretLandRenewHistory(GameEvent evt)
    {
        
        // Refills the list so star and availability changes show up.
        DungeonListContent.RenewLandList(TownID);
    }
}
