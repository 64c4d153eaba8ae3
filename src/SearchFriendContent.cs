/*
 * Shows either player-search results or a recommended-player list as FriendItem rows, and sends
 * search, friend-apply and detail requests to the SocialWindowController. SetController must run
 * before any click, because every click handler calls through the controller. nowStatus records
 * which list is on screen, and RenewApplyStatus uses it to rebuild the matching source list and
 * refresh one row. Rows are kept in list_friendItem and reused across refreshes, with
 * _getSocialGamerItem supplying a row for each index.
 */
using Destiny.Framework;
using Destiny.Game;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class SearchFriendContent : MonoBehaviour
{
    /// <summary>
    /// Null until SetController is called, so search, apply and head clicks would throw before
    /// then.
    /// </summary>
    private SocialWindowController _socialWindowController;

    public UIInput TargetCodeInput;
    public ButtonBase SearchFriendBtn;
    public UIGrid gridOuter;
    public UIScrollView mScroller;
    public UILabel SearchLabel;
    public UILabel txtMyID;
    /// <summary>
    /// Rows built so far, reused between redraws; RenewApplyStatus looks up a row here by its
    /// GamerID string.
    /// </summary>
    private List<FriendItem> list_friendItem = new List<FriendItem>();

    /// <summary>
    /// 1 after RenewSearchResult, 2 after ShowAdvanceFriendList; RenewApplyStatus treats any value
    /// other than 2 as the search list.
    /// </summary>
    public int nowStatus;
    /// <summary>
    /// Kept between calls so RenewSearchResult can redraw the previous results when given null.
    /// </summary>
    public List<SocialGamer> SearchResult = new List<SocialGamer>();

    private void Awake()
    {
        // Shows the local player's own code so it can be given to others to search for.
        this.txtMyID.text = LocalCache.Gamer.UniqueCode;

        UIEventListener.Get(SearchFriendBtn.gameObject).onClick = OnSearchClick;
    }

    public void SetController(SocialWindowController controller)
    {
        this._socialWindowController = controller;
    }

    public void Reset()
    {
        TargetCodeInput.value = string.Empty;
    }

    public void RenewSearchResult(List<SocialGamer> _socialGamerList = null, bool needRemove = false)
    {
        nowStatus = 1;
        // A null argument keeps the stored results, so the same list is simply redrawn.
        if (_socialGamerList != null)
        {
            SearchResult = _socialGamerList;
        }

        SearchLabel.text = TranslationHelper.Translate("Msg_SSJG");

        // Each entry is wrapped for search mode; the last argument is the negation of
        // HasSendApply, e.g. false HasSendApply gives true.
        Func<SocialGamer, SocialGamer_UI> selector = (SocialGamer g) => new SocialGamer_UI(g, SocialGamerStatus.Search, !g.HasSendApply);
        List<SocialGamer_UI> _searchGamerList = SearchResult.Select(selector).ToList();

        list_friendItem.ReShow(_searchGamerList, new Func<int, FriendItem>(_getSocialGamerItem), null);

        // The grid is laid out again after rows change, then the scroll view returns to its start.
        this.gridOuter.Reposition();
        this.mScroller.ResetPosition();
    }
    public void ShowAdvanceFriendList(bool needRemove = false)
    {
        this.nowStatus = 2;
        this.SearchLabel.text = TranslationHelper.Translate("Msg_XTTJ");
        // Read from LocalCache on every call, so the list reflects the cache at that moment.
        List<SocialGamer> socialGamers = LocalCache.AdvanceFriendList;
        Func<SocialGamer, SocialGamer_UI> selector = (SocialGamer sg) => new SocialGamer_UI(sg, SocialGamerStatus.Search, !sg.HasSendApply);
        List<SocialGamer_UI> list = socialGamers.Select(selector).ToList<SocialGamer_UI>();
        this.list_friendItem.ReShow(list, new Func<int, FriendItem>(this._getSocialGamerItem), null);
        this.gridOuter.Reposition();
        this.mScroller.ResetPosition();
    }
    public void RenewApplyStatus(string targetID)
    {
        // Rebuilds the wrappers from the list on screen so HasSendApply is read again after an
        // apply.
        List<SocialGamer_UI> list = null;
        if (this.nowStatus == 2)
        {
            Func<SocialGamer, SocialGamer_UI> selector = (SocialGamer sg) => new SocialGamer_UI(sg, SocialGamerStatus.Search, !sg.HasSendApply);
            list = LocalCache.AdvanceFriendList.Select(selector).ToList();
        }
        else if (this.SearchResult != null)
        {
            Func<SocialGamer, SocialGamer_UI> selector = (SocialGamer g) => new SocialGamer_UI(g, SocialGamerStatus.Search, !g.HasSendApply);
            list = this.SearchResult.Select(selector).ToList();
        }
        // Game IDs are compared as strings, matching the string targetID and the row's GamerID.
        SocialGamer_UI socialGamer_UI = list.Find((SocialGamer_UI t) => t.Gamer.GamerID.ToString() == targetID);
        FriendItem friendItem = this.list_friendItem.Find((FriendItem t) => t.GamerID == targetID);
        // If the gamer is not in the list or has no row, nothing changes.
        if (friendItem != null && socialGamer_UI != null)
        {
            friendItem.SetData(socialGamer_UI);
        }
    }

    private FriendItem _getSocialGamerItem(int index)
    {
        FriendItem friendItem = this.list_friendItem.GetOrCreateNewComponent(index, delegate
        {
            // The delegate runs only when a new row must be made: it builds one from the
            // FriendItem prefab under the grid.
            GameObject gameObject = AssetBundleLoader.getInstance().CreateGameObject("UI/Components/Social/FriendItem", 0f, 0f, 0f);
            // Parenting to the grid lets Reposition lay the row out; scale and position are reset
            // to neutral values.
            gameObject.transform.parent = this.gridOuter.transform;
            gameObject.transform.localScale = Vector3.one;
            gameObject.transform.localPosition = Vector3.zero;
            FriendItem component = gameObject.GetComponent<FriendItem>();
            // Click callbacks are wired once, when the row is created, and route back to this
            // panel.
            component.OnApplyClick = new Action<SocialGamer>(this.OnItemApplyClick);
            component.OnHeadClick = new Action<SocialGamer>(this.OnItemHeadClick);
            return component;
        });
        return friendItem;
    }

    private void OnSearchClick(GameObject go)
    {
        string text = this.TargetCodeInput.value;
        // Empty input sends no request.
        if (string.IsNullOrEmpty(text))
        {
            return;
        }
        this._socialWindowController.SearchFriend(text);
    }

    private void OnItemApplyClick(SocialGamer socialGamer)
    {
        this._socialWindowController.AddFriend(socialGamer.GamerID.ToString());
    }

    private void OnItemHeadClick(SocialGamer socialGamer)
    {
        this._socialWindowController.OpenFriendDetailContent(socialGamer);
    }

}
