/*
 * Window wrapper for the rename panel: it links itself into ChangeNameContent, sends the rename
 * request and closes when the GamerChangeName event arrives. Clicking the close object works only
 * after ApplyColliderClose has run, either from the content's NotifyAnmFinish or from the delayed
 * Invoke set in Awake.
 */
using UnityEngine;
using Destiny.Framework;
using Destiny.Game;

public class ChangeNameWindowController : WindowBase
{
    public ChangeNameContent ChangeNameContent;
    public GameObject CloseObj;

    private bool applyClose = false;

    public override void Awake()
    {
        ClientNotifier.GetInstance().Bind(this);
        ChangeNameContent.Controller = this;
        UIEventListener.Get(CloseObj).onClick = onCloseClick;

        try
        {
            // Invoke finds the method by its name, so renaming ApplyColliderClose would silently
            // stop this five-second fallback.
            Invoke("ApplyColliderClose", 5f);
        }
        catch
        { }
    }

    private void onCloseClick(GameObject go)
    {
        if (applyClose)
            Close();
    }

    void OnDestroy()
    {
        ClientNotifier.GetInstance().Unbind(this);
    }


    public void Close()
    {
        WindowManager.CloseWindow(windowType);
    }

    public void ApplyColliderClose()
    {
        applyClose = true;
    }

    public void SendChangeName(string name)
    {
        ClientHelper.SendRequest(this, GameRequestType.ChangeName, name);
    }

    [Observer(GameLogType.GamerChangeName)]
    public void ChangeNameCallback(GameEvent evt)
    {
        Close();
        SystemButtonContent btn = FindObjectOfType<SystemButtonContent>();
        if (btn != null)
        {
            btn.RefreshBtnState(true);
        }
    }
}
