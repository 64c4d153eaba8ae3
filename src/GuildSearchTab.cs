/*
 * Searches guilds by keyword and lists the results as reusable GuildListItem rows. A search hides
 * every existing row and sends GuildQueryList. RenewList then fills rows by index from the reply
 * and reactivates them. Clicking a row opens guild info for that row's GuildID.
 */
using Destiny.Framework;
using System.Collections.Generic;
using UnityEngine;

public class GuildSearchTab : MonoBehaviour
{
    public UIInput txtSearch;
    public GameObject BtnSearch;
    public Transform transItemOuter;
    private List<GuildListItem> listItems = new List<GuildListItem>();

    void Start()
    {
        UIEventListener.Get(BtnSearch).onClick = OnSearchClick;
    }
    public void InitData()
    {
    }
    public void RenewListStatus()
    {
        listItems.ForEach(t =>
            {
                t.RenewStatus();
            });
    }
    public void RenewList(List<Destiny.Game.GuildDisplay> listDisplay)
    {
        // A null result leaves the rows as they are. An empty list hides nothing, since reset
        // already ran when the search was sent.
        if (listDisplay == null)
        {
            return;
        }
        for (int i = 0; i < listDisplay.Count; i++)
        {
            GuildListItem item = _getItem(i);
            item.SetData(CollectionHelper.Get(listDisplay, i));
        }
        // Re-lays out the table after rows change.
        UnityHelper.RepositionUITable(transItemOuter.gameObject);
    }
    private void OnSearchClick(GameObject go)
    {
        string keyword = this.txtSearch.value;
        if (string.IsNullOrEmpty(keyword))
        {
            // An empty keyword shows a message and sends no request.
            UIManager.ShowTransMessage(this, "Msg_EnterKeyWord", false);
            return;
        }
        // Hides the previous results first, so rows beyond the new result count stay hidden.
        this.reset();

        ClientHelper.SendRequest(this,GameRequestType.GuildQueryList, keyword, 0);
    }
    private void reset()
    {
        for (int i = 0; i < listItems.Count; i++)
        {
            NGUITools.SetActive(CollectionHelper.Get(listItems, i).gameObject, false);
        }
    }
    private void onItemClick(GameObject go)
    {
        GuildListItem item = go.GetComponent<GuildListItem>();
        if (item == null)
        {
            return;
        }
        GuildUI.Content.InfoContent.Show(item.GuildID);
    }
    private GuildListItem _getItem(int index)
    {
        // Gets the row for this index from listItems through CreateComponent. It then wires the
        // click and activates the row, because reset may have hidden it.
        GuildListItem item = UnityHelper.CreateComponent<GuildListItem>(this.listItems, index, "UI/Components/Guild/GuildListItem", transItemOuter);
        UIEventListener.Get(item.gameObject).onClick = onItemClick;
        NGUITools.SetActive(item.gameObject, true);
        return item;
    }
}
