/*
 * Paged list of all guilds, loaded from the server as the player scrolls to the bottom. Requests
 * carry curLastIndex, and replies are passed to RenewList, which writes each page into pooled
 * GuildListItem rows at its place in GuildCache's full list. Clicking a row opens GuildUI's info
 * panel for that guild.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Destiny;
using Destiny.Core;
using Destiny.Framework;
using Destiny.Game;

public class GuildListTab : MonoBehaviour
{
    // Serializable fields
    public Transform transItemOuter;
    public UIScrollView mScrollView;
    // Private fields
    private List<GuildDisplay> mListDisplay;
    private int curLastIndex = 0;
    public List<GuildListItem> listItems = new List<GuildListItem>();
    /// <summary>
    /// Throttle flag for drag-triggered queries; it is reset by a three-second timer.
    /// </summary>
    private bool canQuery = true;

    void OnDisable()
    {
        for (int i = 0; i < listItems.Count; i++)
        {
            NGUITools.SetActive(listItems.Get(i).gameObject, false);
        }
    }

    void OnEnable()
    {
        mScrollView.onDragFinished += OnDrageFinishedHandler;
        // Rebuilds from all cached pages when the tab is shown again.
        RenewList(mListDisplay == null ? null : GuildCache.Instance.ListGuildDisplay, curLastIndex);
    }

    public void InitData()
    {
        // The loading indicator stays up until RenewList runs, which hides it even for a null
        // list.
        UIManager.ShowLoading(string.Empty);
        ClientHelper.SendRequest(this, GameRequestType.GuildQueryList, string.Empty, curLastIndex);
    }

    public void RenewList(List<GuildDisplay> listDisplay, int lastIndex)
    {
        UIManager.HideLoading();
        if (listDisplay == null)
            return;
        mListDisplay = listDisplay;
        curLastIndex = lastIndex;
        int idx = GuildCache.Instance.ListGuildDisplay.Count;
        // The page is placed at the end of the cached total; for example, with 30 guilds cached
        // and a page of 10, it fills rows 20 to 29. A full-cache list from OnEnable starts at 0.
        int curIndex = idx - listDisplay.Count;
        for (int i = 0; i < listDisplay.Count; i++)
        {
            GuildListItem item = _getItem(curIndex);
            item.SetData(listDisplay.Get(i));
            curIndex++;
        }
        var count = listDisplay.Count;
        for (int i = curIndex; i < count; i++)
        {
            GuildListItem item = _getItem(i);
            UnityHelper.SetGOActive(item, false);
        }

        UnityHelper.RepositionUITable(transItemOuter.gameObject);

        // Toggled off and on so the scroll view recalculates its bounds after rows are added.
        UnityHelper.SetGOActive(mScrollView, false);
        UnityHelper.SetGOActive(mScrollView, true);
    }

    public void RenewListStatus()
    {
        listItems.ForEach(t => { t.RenewStatus(); });
    }

    private void OnDrageFinishedHandler()
    {
        Vector3 limitMove = mScrollView.panel.CalculateConstrainOffset((Vector2)mScrollView.bounds.min, (Vector2)mScrollView.bounds.min);
        // When the drag ends at the lower edge, it requests the next page at most once every three
        // seconds.
        if (limitMove.y <= 1 && canQuery)
        {
            ClientHelper.SendRequest(this, GameRequestType.GuildQueryList, string.Empty, curLastIndex);
            canQuery = false;
            TimerManager.AddTimeOutDo(3, () => canQuery = true);
        }
    }
    public void RenewDisplay()
    {
        UnityHelper.SetGOActive(mScrollView, false);
        UnityHelper.SetGOActive(mScrollView, true);
    }


    private void onItemClick(GameObject go)
    {
        GuildListItem item = go.GetComponent<GuildListItem>();
        if (item == null)
            return;
        // Opens the shared info panel through GuildUI for the guild behind this row.
        GuildUI.Content.InfoContent.Show(item.GuildID);
    }

    #region _getItem

    private GuildListItem _getItem(int index)
    {
        GuildListItem item = UnityHelper.CreateComponent<GuildListItem>(listItems, index,
                                                                        "UI/Components/Guild/GuildListItem",
                                                                        transItemOuter);
        item.transform.localRotation = Quaternion.Euler(Vector3.zero);
        // Each fetched row gets its click handler rewired and is activated, since OnDisable hides
        // all pooled rows.
        UIEventListener.Get(item.gameObject).onClick = onItemClick;
        UnityHelper.SetGOActive(item, true);
        return item;
    }

    #endregion
}
