/*
 * One group tab in the server list. SetData stores a ServerCategory and shows its name, IsActive
 * swaps the background sprite to mark selection, and a click passes the stored category to
 * OnTabClick.
 */
using UnityEngine;
using Destiny.Game;

/// <summary>
/// 点击设定currentTab。
/// </summary>
public class ServerTabItem : MonoBehaviour,IDataFill
{
    public UILabel GroupNameLabel;
    public UISprite BGSprite;

    public System.Action<ServerCategory> OnTabClick;
    [HideInInspector]
    public ServerCategory Tab;

    void Awake()
    {
        UIEventListener.Get(gameObject).onClick = onThisClick;
    }

    public void SetData(object obj)
    {
        this.Tab = (ServerCategory)obj;
        this.GroupNameLabel.text = Tab.cn;
    }

    public bool IsActive
    {
        set{
           // The property can only be set: true picks "board_bottom_11" and false picks
           // "board_bottom_10".
           BGSprite.spriteName = value? "board_bottom_11":"board_bottom_10";
        }
    }

    private void onThisClick(GameObject go)
    {
        if (OnTabClick != null)
        {
            OnTabClick(Tab);
        }
    }
}
