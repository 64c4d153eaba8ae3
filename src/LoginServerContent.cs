/*
 * Server selection panel with a column of group tabs and a list of the servers in the selected
 * tab. RenewServerList stores the server list, puts a "最近登录" tab built from the player's login
 * record at the GroupServerType.Recent position and rebuilds the tabs. Open then selects the tab
 * that holds the current server. Tab and server rows are pooled in list_serverTab and
 * list_server_nether, and the two factory methods build them from prefabs on demand.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Destiny.Framework;
using Destiny.Game;
using System.Linq;

/// <summary>
/// 选择服务器DisplayObject
/// </summary>
public class LoginServerContent : MonoBehaviour
{
    public Transform NetherListRoot;
    public Transform TabListRoot;
    public GameObject BlackBG;
    public GameObject OuterTable;
    ServerList ServerList = new ServerList();
    private FirstLoad _controller;

    private List<ServerItem> list_server_nether = new List<ServerItem>();
    private List<ServerConfig> list_rencent_server;

    private List<ServerTabItem> list_serverTab = new List<ServerTabItem>();
    private int currentTab = (int)GroupServerType.Recent;
    private string sdkTag;

    void Awake()
    {
        UIEventListener.Get(BlackBG).onClick = OnBlackBGClick;
    }

    public void SetController(FirstLoad controller)
    {
        _controller = controller;
    }

    public void RenewServerList(ServerList serverList,string _sdkTag)
    {
        this.ServerList = serverList;
        this.sdkTag = _sdkTag;
        if(serverList != null )
        {
            list_rencent_server = LoginHelper.GetRencentServerList(serverList);

            bool cacheRecentListVisible = list_rencent_server != null && list_rencent_server.Count > 0;

            // The recent tab is replaced only when the login record matches at least one server.
            // Otherwise the list keeps any "最近登录" category it arrived with.
            if (cacheRecentListVisible)
            {
                //移除静态最近登录的服务器列表
                serverList.category.RemoveAll(a => { return a.cn == "最近登录"; });
                if (list_rencent_server.Count > 0)
                {
                    // The passed ServerList is changed in place. Because categories named "最近登录"
                    // are removed first, calling this again with the same list replaces the tab
                    // instead of adding a second one.
                    this.ServerList.category.Insert((int)GroupServerType.Recent, new ServerCategory()
                    {
                        cn = "最近登录",
                        dl = list_rencent_server
                    });
                }
            }

            // Tabs are built from the categories through _getServerTabItem. A null list skips this
            // step and leaves the old tabs in place.
            UnityHelper.ReShow(list_serverTab, serverList.category, _getServerTabItem);
        }
        UnityHelper.RepositionUITable(TabListRoot.gameObject);
        UnityHelper.RepositionUITable(OuterTable);
    }

    public void Open(string currentServerID)
    {
        UnityHelper.RepositionUITable(TabListRoot.gameObject);

        // Find returns the first tab in tab order whose servers include the id, so a server in
        // both the recent tab and its own group selects whichever tab comes first. An unknown id
        // falls back to the first tab, and with no tabs nothing is selected.
        var tabItem = list_serverTab.Find(cpn => { return cpn.Tab.dl.Has(s => { return s.id == currentServerID; }); });
        if (tabItem == null)
        {
            tabItem = list_serverTab.FirstOrDefault();
        }

        if (tabItem != null)
        {
            this.OnServerTabClick(tabItem.Tab);
        }
    }


    ServerTabItem _getServerTabItem(int index)
    {
        // The factory builds a tab from the ServerTabItem prefab under TabListRoot, with unit
        // scale and zero position, and wires its click to OnServerTabClick.
        ServerTabItem item = UnityHelper.GetOrCreateNewComponent<ServerTabItem>(list_serverTab, index, () =>
        {
            GameObject obj = AssetBundleLoader.getInstance().GetLoadGameObject("FirstLoad/UI/Components/Login/ServerTabItem", null) as GameObject;

            GameObject gameObject = GameObject.Instantiate(obj) as GameObject;
            gameObject.transform.parent = TabListRoot;
            gameObject.transform.localScale = Vector3.one;
            gameObject.transform.localPosition = Vector3.zero;

            var so = gameObject.GetComponent<ServerTabItem>();
            so.OnTabClick = OnServerTabClick;
            return so;
        });

        return item;
    }
    ServerItem _getServerItemNether(int index)
    {
        ServerItem item = UnityHelper.GetOrCreateNewComponent<ServerItem>(list_server_nether, index, () =>
        {
            GameObject obj = AssetBundleLoader.getInstance().GetLoadGameObject("FirstLoad/UI/Components/Login/ServerItem", null) as GameObject;

            GameObject gameObject = GameObject.Instantiate(obj) as GameObject;
            gameObject.transform.parent = NetherListRoot;
            gameObject.transform.localScale = Vector3.one;
            gameObject.transform.localPosition = Vector3.zero;

            // Each new server row gets a NoviceClickTag component with the tag "ServerItem".
            gameObject.AddComponent<NoviceClickTag>().Tag =  "ServerItem";

            var so = gameObject.GetComponent<ServerItem>();
            so.OnServerClick = OnServerItemClick;
            return so;
        });

        return item;
    }

    #region event
    void OnServerItemClick(ServerConfig serverData)
    {
        // Opens the last-server panel with the chosen server, closes this list, then hides the
        // base buttons.
        this._controller.OpenLastServer(true, serverData, sdkTag);
        this._controller.OpenServerList(false, string.Empty);
        this._controller.OpenBaseBtn(false);
    }

    void OnServerTabClick(ServerCategory tab)
    {
        UnityHelper.ReShow<ServerItem, ServerConfig>(list_server_nether, tab.dl, _getServerItemNether);
        UnityHelper.RepositionUITable(NetherListRoot.gameObject);

        for (int i = 0, count = list_serverTab.Count; i < count; i++)
        {
            // Tabs are matched by name, so every tab whose cn equals the clicked tab's is marked
            // active.
            list_serverTab[i].IsActive = list_serverTab[i].Tab.cn == tab.cn;
        }
        UnityHelper.RepositionUITable(OuterTable);

        // StartCoroutine needs an active object, so the delayed reposition is skipped while the
        // panel is hidden.
        if (gameObject.activeSelf)
        {
            StartCoroutine(YieldReposition());
        }
    }

    private IEnumerator YieldReposition()
    {
        // Waits one frame before touching the scroll view.
        yield return 0;
        //此处为解决UIDragPanel回到离顶部太近时滑动条滑块显示不完全问题，属于NGUI BUG
        //如果OuterTable不在UIDragPanel的直接子节点上，则无此问题，切记！
        var scroll = OuterTable.transform.parent.GetComponent<UIScrollView>();
        scroll.gameObject.SetActive(false);
        scroll.gameObject.SetActive(true);
        scroll.ResetPosition();
        SpringPanel.Begin(scroll.gameObject, new Vector3(0, 0.1f, 0), 1f);
    }

    void OnBlackBGClick(GameObject go)
    {
        // A click on the dark background closes the list without choosing a server.
        _controller.OpenServerList(false, string.Empty);
    }

    #endregion
}
