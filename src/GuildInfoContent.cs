/*
 * Shows the details of any guild by ID, with its header, join rules, a join or apply button and a
 * member list loaded page by page. Show draws from GuildCache or requests the detail; RenewData
 * fills the labels and loads the first member page. Dragging the scroll view to its lower edge
 * asks the cache for the next page starting at curLastIndex. GuildPlayerItem rows are pooled by
 * index and hidden on enable and disable, so rows from a previously viewed guild never show.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using Destiny;
using Destiny.Core;
using Destiny.Framework;
using Destiny.Game;
using Object = UnityEngine.Object;

public class GuildInfoContent : EffectAnimator
{
    #region UI Component
    public UISprite spIcon;
    public UILabel txtName;
    public UILabel txtGuildID;
    public UILabel txtAnnouncement;
    public UILabel txtLevel;
    public UILabel txtRank;
    public UILabel txtMember;
    public UILabel txtPower;
    public UILabel txtContribution;
    public UILabel txtJoinRule;
    public Transform transOuter;
    public UIScrollView mScrollView;
    public GameObject BtnJoin;
    public UILabel txtBtnLabel;
    #endregion
    private GuildDetailDisplay _GuildData;
    /// <summary>
    /// Index just past the last member row loaded, and the start of the next page query; it is
    /// reset to 0 on disable.
    /// </summary>
    private int curLastIndex = 0;
    private GuildPlayerManagePanel _playerMgrPanel;

    public GuildPlayerManagePanel PlayerMgrPanel
    {
        get
        {
            if (_playerMgrPanel == null)
            {
                _playerMgrPanel = UnityHelper.CreateContent<GuildPlayerManagePanel>(this,
                    "UI/Components/Guild/GuildPlayerManagePanel", transform);
            }
            return _playerMgrPanel;
        }
    }

    List<GuildPlayerItem> listPlayerItem = new List<GuildPlayerItem>();

    protected override void Awake()
    {
        base.Awake();
        // The panel starts hidden and opens only through Show.
        NGUITools.SetActive(gameObject, false);
    }

    void Start()
    {
        UIEventListener.Get(BtnJoin).onClick = OnJoinClick;
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        mScrollView.onDragFinished += OnDrageFinishedHandler;
        mScrollView.gameObject.SetActive(true);
        mScrollView.ResetPosition();
        // Despite its names, the loop runs max from 0 up to the pooled row count and hides each
        // row, leaving previous data off screen until new rows are set.
        for (int i = listPlayerItem.Count, max = 0; max < i; max++)
        {
            NGUITools.SetActive(listPlayerItem.Get(max).gameObject, false);
        }
    }

    #region Public Methods
    /// <param name="guildID">不可为空</param>
    public void Show(Guid guildID)
    {
        if (!isActiveAndEnabled)
        {
            NGUITools.SetActive(gameObject, true);
        }
        // With no cached detail, a guild query is sent instead, and this method draws nothing.
        GuildDetailDisplay detail = GuildCache.Instance.GetGuildDetail(guildID);
        if (detail != null)
        {
            RenewData(detail);
        }
        else
        {
            ClientHelper.SendRequest(this, GameRequestType.GuildQuery, guildID);
        }
    }
    #endregion

    protected override void OnDisable()
    {
        base.OnDisable();
        // Clearing the guild data and cursor means the next guild shown starts from its first
        // member page with a scroll reset.
        isFirst = true;
        _GuildData = null;
        curLastIndex = 0;
        mScrollView.onDragFinished -= OnDrageFinishedHandler;
        mScrollView.gameObject.SetActive(false);
        for (int i = 0; i < listPlayerItem.Count; i++)
        {
            NGUITools.SetActive(listPlayerItem.Get(i).gameObject, false);
        }
    }

    public void RenewData(GuildDetailDisplay detail)
    {
        if (detail == null)
            return;
        // Stored for paging and the join button; queryList relies on this being set before it
        // runs.
        _GuildData = detail;
        
        UIHelper.SetIcon(spIcon, "GuildBadge_" + detail.Icon, "GuildBadge_1");
        txtName.text = detail.GuildName;
        txtGuildID.text = string.Format("ID:{0}", detail.GuildNo.ToString("00000"));
        txtAnnouncement.text = detail.Announcement;
        txtLevel.text = string.Format("" + TranslationHelper.Translate("Msg_DJ") + " {0}", detail.Level);
        txtRank.text = detail.GuildOrder != -1 ? detail.GuildOrder.ToString() : "" + TranslationHelper.Translate("Msg_ZWPM") + "";
        txtMember.text = string.Format("{0}/{1}", detail.MemberNumber, detail.MaxMemberNumber);
        txtPower.text = detail.Fighting.ToString();
        txtContribution.text = detail.WeekDonation.ToString();
        txtJoinRule.text = GuildUIHelper.GetStatusText(detail.ApplyStatus);

        // The join button is hidden with zero scale and shown only to a player with no guild,
        // labeled Join for DirectlyJoin or Apply for OnlyApply; other statuses keep it hidden.
        BtnJoin.transform.localScale = Vector3.zero;
        if (LocalCache.Gamer.GuildData.GuildID == Guid.Empty)
        {
            if (detail.ApplyStatus == GuildApplyStatus.DirectlyJoin)
            {
                BtnJoin.transform.localScale = Vector3.one;
                txtBtnLabel.text = "" + TranslationHelper.Translate("Msg_JR") + "";
            }
            else if (detail.ApplyStatus == GuildApplyStatus.OnlyApply)
            {
                BtnJoin.transform.localScale = Vector3.one;
                txtBtnLabel.text = "" + TranslationHelper.Translate("Msg_SQ") + "";
            }
        }

        mScrollView.ResetPosition();
        queryList();
    }

    private void queryList()
    {
        // Reads the cached page from the current cursor. For example, with curLastIndex 20 and 10
        // members returned, RenewGamerList gets 30 and fills rows 20 to 29.
        var listGamer = GuildCache.Instance.QueryGuildGamerList(_GuildData.GuildID, curLastIndex);
        if (listGamer.Count > 0)
            RenewGamerList(curLastIndex + listGamer.Count, listGamer);
    }

    public void RenewGamerList(int lastIndex, List<GuildGamerDisplay> listGamer)
    {
        // An empty page leaves the cursor unchanged, so the next drag repeats the same query.
        if (listGamer == null ||
            listGamer.Count == 0)
            return;
        curLastIndex = lastIndex;
        // The first row index of this page is derived back from lastIndex minus the page size.
        int curIndex = lastIndex - listGamer.Count;

        for (int i = 0; i < listGamer.Count; i++)
        {
            GuildPlayerItem item = _getItem(curIndex);
            item.SetData(listGamer.Get(i));
            curIndex++;
        }
        
        UnityHelper.RepositionUITable(transOuter.gameObject);

        // The scroll view is toggled off and on so it picks up the new content bounds.
        UnityHelper.SetGOActive(mScrollView, false);
        UnityHelper.SetGOActive(mScrollView, true);
        // Only the first page after opening resets the scroll position, so later pages do not jump
        // the view back to the top.
        if (isFirst)
        {
            isFirst = false;
            mScrollView.ResetPosition();
        }
    }

    private void OnJoinClick(GameObject go)
    {
        if (_GuildData != null)
            ClientHelper.SendRequest(this, GameRequestType.GuildJoin, _GuildData.GuildID);
    }

    private void OnDrageFinishedHandler()
    {
        // The constraint offset measured at the content's lower bound is taken as the end of the
        // list when its y is at most 1, and the next page is loaded then.
        Vector3 limitMove = mScrollView.panel.CalculateConstrainOffset((Vector2)mScrollView.bounds.min, (Vector2)mScrollView.bounds.min);
        if (limitMove.y <= 1)
            queryList();
    }

    private void onManageActionHandler(GuildGamerDisplay display)
    {
        PlayerMgrPanel.Show(display);
    }

    private GuildPlayerItem _getItem(int index)
    {
        GuildPlayerItem item = UnityHelper.CreateComponent<GuildPlayerItem>(listPlayerItem, index,
                                                                            "UI/Components/Guild/GuildPlayerItem",
                                                                            transOuter);
        item.transform.localRotation = Quaternion.Euler(Vector3.zero);
        // Rows fetched from the pool are activated here, because OnEnable and OnDisable hide them.
        NGUITools.SetActive(item.gameObject, true);
        // The row's manage action opens the lazily created player management panel for that
        // member.
        item.onManageAction = onManageActionHandler;
        return item;
    }
    private bool isFirst = true;
}
