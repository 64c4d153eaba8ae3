using System.Collections.Generic;
using Destiny.Framework;
using Destiny.Game;
using UnityEngine;

/// <summary>
/// The guild panel that GuildUI keeps in CacheManager: the list of guilds, the search by name and
/// the guild info sub-panel, for a gamer looking for a guild to join.
/// </summary>
public class GuildContent : MonoBehaviour
{
    public GuildListTab ListTab;
    public GuildSearchTab SearchTab;
    public GuildInfoContent InfoContent;
    public GameObject BtnListTab;
    public GameObject BtnSearchTab;

    void Awake()
    {
        GuildUI.Content = this;
    }

    void Start()
    {
        ClientNotifier.GetInstance().Bind<GuildContent>(this);
        UIEventListener.Get(BtnListTab).onClick = go => showTab(false);
        UIEventListener.Get(BtnSearchTab).onClick = go => showTab(true);
        showTab(false);
    }

    // One tab at a time: the list, asked for anew each time it is shown, or the search.
    private void showTab(bool search)
    {
        UnityHelper.SetGOActive(ListTab, !search);
        UnityHelper.SetGOActive(SearchTab, search);
        if (!search)
            ListTab.InitData();
    }

    void OnDestroy()
    {
        ClientNotifier.GetInstance().Unbind<GuildContent>(this);
    }

    /// <summary>
    /// Sets the panel up again after the gamer's guild state is wiped: the list is asked for anew.
    /// </summary>
    public void InitData()
    {
        ListTab.InitData();
    }

    // A page of guilds goes to the search tab while a search is shown, else to the list.
    [Observer(GameLogType.GuildListQuery)]
    public void OnGuildListQuery(GameEvent evt)
    {
        List<GuildDisplay> list = evt.GetObj<List<GuildDisplay>>(0);
        if (SearchTab.gameObject.activeSelf)
            SearchTab.RenewList(list);
        else
            ListTab.RenewList(list, GuildCache.Instance.ListGuildDisplay.Count);
    }
}
