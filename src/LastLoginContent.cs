/*
 * Panel that shows the last server used, with buttons to enter it, go back, or open the full
 * server list. SetController and SetData must both run before any click, since each handler reads
 * _controller or serverData. Entering marks the server as closed when its status is Unknow, asks
 * the controller to connect with the stored id, address, port, SDK tag and name, and records the
 * IP in LocalCache.
 */
using UnityEngine;
using Destiny.Framework;
using Destiny.Game;

/// <summary>
/// 上次登录DisplayObject
/// </summary>
public class LastLoginContent : MonoBehaviour
{
    public ButtonBase ReturnBtn;
    public ButtonBase EnterBtn;
    public GameObject DataObj;
    public UISprite ServerStatusSprite;
    public UILabel ServerNameLabel;

    private ServerConfig serverData;
    private string sdkTag;
    private FirstLoad _controller;

    public ButtonBase testBtn;
    void Awake()
    {
        UIEventListener.Get(ReturnBtn.gameObject).onClick = OnReturnClick;
        UIEventListener.Get(EnterBtn.gameObject).onClick = OnEnterClick;
        UIEventListener.Get(DataObj).onClick = OnServerClick;
        if (testBtn != null)
        {
            UIEventListener.Get(testBtn.gameObject).onClick = testBtnClick;
        }
    }

    void testBtnClick(GameObject go)
    {
    }

    public void SetController(FirstLoad controller)
    {
        _controller = controller;
    }

    public void SetData(ServerConfig lastServer, string _sdkTag)
    {
        this.serverData = lastServer;
        this.sdkTag = _sdkTag;
        ServerStatusSprite.spriteName = LoginHelper.GetServerStatusSpName(lastServer.st);
        ServerNameLabel.text = lastServer.sn;
    }

    void OnEnterClick(GameObject go)
    {
        // Only the Unknow status sets IsCurrentServerClosed. Servers with the Closed or ComingSoon
        // status leave it false.
        _controller.IsCurrentServerClosed = serverData.st == (int)ServerStatus.Unknow;
        _controller.Connect(serverData.id, serverData.ip, serverData.port, this.sdkTag, serverData.sn);
        LocalCache.ServerIP = serverData.ip;
    }

    /// <summary>
    /// 返回
    /// </summary>
    /// <param name="go"></param>
    void OnReturnClick(GameObject go)
    {
        // Hides this panel with no server and an empty tag, then shows the base buttons again.
        _controller.OpenLastServer(false, null, string.Empty);
        _controller.OpenBaseBtn(true);
    }

    void OnServerClick(GameObject go)
    {
        // Passes this server's id along with the request to open the server list.
        _controller.OpenServerList(true, this.serverData.id);
    }

}
