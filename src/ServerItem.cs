/*
 * One server row in the selection list. SetData shows a ServerConfig's name, its status icon and
 * an optional badge, and a click on the row passes that ServerConfig to OnServerClick.
 */
using UnityEngine;
using Destiny.Game;

/// <summary>
/// 服务器名条。根据State显示不同状态，维护中、爆满、推荐等等。
/// </summary>
public class ServerItem : MonoBehaviour,IDataFill
{
    public UILabel ServerNameLabel;
    public UISprite StatusIconSprite;
    public UISprite Status1Sprite;

    ServerConfig ServerData;
    public System.Action<ServerConfig> OnServerClick;

    void Awake()
    {
        UIEventListener.Get(gameObject).onClick = OnItemClickEvent;
    }

    public void SetData(object obj)
    {
        // The object must be a ServerConfig, or the cast throws.
        ServerConfig data = (ServerConfig)obj;
        this.ServerData = data;
        this.ServerNameLabel.text = data.sn;
        this.StatusIconSprite.spriteName = LoginHelper.GetServerStatusSpName(data.st);
        // isn == 1 takes priority, so a server with both flags shows "xibf". A server with neither
        // flag has the badge hidden.
        if (data.isn == 1)
        {
            this.Status1Sprite.spriteName = "xibf";
            Status1Sprite.gameObject.SetActive(true);
        }
        else if (data.isr == 1)
        {
            this.Status1Sprite.spriteName = "tuijian";
            Status1Sprite.gameObject.SetActive(true);
        }
        else
        {
            Status1Sprite.gameObject.SetActive(false);
        }
    }

    private void OnItemClickEvent(GameObject go)
    {
        // A click with no handler set does nothing.
        if (this.OnServerClick != null)
        {
            OnServerClick(ServerData);
        }
    }
}
