/*
 * Lists friends and guild members who can be invited into the current MiJing, and sends invite
 * requests. InitData stores both lists, filters and sorts them, then selects the friend tab.
 * OnTabChange swaps the grid between the two lists and records which invite type a click sends.
 * Each grid item's invite event is routed to OnInviteHandler, and the MiJingInviteRenew event
 * later refreshes the invited count and every item. Binding to ClientNotifier in Awake, and
 * unbinding in OnDestroy, is what delivers that event to the Observer method.
 */
using UnityEngine;
using System.Collections.Generic;
using Destiny.Game;
using Destiny.Framework;
using Destiny.Mijing;
using System;
using System.Linq;

public class InvitePlayerContent : EffectAnimator {

    public LoopGrid GridOuter;
    public UIScrollView mScroll;

    public List<TabButtonBase> listTabs;
    public UILabel txtInvitedNum;
    public UILabel txtNotMemberTip;

    public Transform transSearch;
    public UIInput txtSearch;
    public GameObject btnSearch;

    /// <summary>
    /// Set by the last successful tab switch and sent with every invite request.
    /// </summary>
    private MiJingInviteType curType;

    private List<InvitePlayerItem> listInviteItem = new List<InvitePlayerItem>();
    /// <summary>
    /// -1 matches no tab value, so the next checked tab always draws its list.
    /// </summary>
    private int curTab = -1;

    private List<GamerMiJingInviteDisplay> friendList;
    private List<GamerMiJingInviteDisplay> guildGamerList;


    private MiJing mijingInfo;

    /// <summary>
    /// Clears the count until a list is drawn; turning mScroll off and back on re-runs its enable
    /// handlers.
    /// </summary>
    protected override void OnEnable() {
        base.OnEnable();
        txtInvitedNum.text = string.Empty;
        UnityHelper.RepositionUITable(GridOuter.gameObject);
        UnityHelper.SetGOActive(mScroll, false);
        UnityHelper.SetGOActive(mScroll, true);
    }

    private void Awake () {
        ClientNotifier.GetInstance().Bind(this);
        // Refreshed again in InitData; the renew handler and OnInviteHandler read InviteList and
        // UniqueID from it.
        mijingInfo = MijingCache.Instance.MijingInfo;

        listTabs.ForEach((t) => { t.TabChangeAction = OnTabChange; });

        UnityHelper.SetGOActive(txtNotMemberTip, false);
    }

    private void OnDestroy()
    {
        ClientNotifier.GetInstance().Unbind(this);
    }

    public void InitData(List<GamerMiJingInviteDisplay> friendList, List<GamerMiJingInviteDisplay> guildGamerList)
    {
        // Activates the panel first so the grid and tabs are live before the lists are drawn.
        if(!this.isActiveAndEnabled)NGUITools.SetActive(this.gameObject, true);

        this.friendList = friendList;
        this.guildGamerList = guildGamerList;

        mijingInfo = MijingCache.Instance.MijingInfo;
        SetAndOrderListData();
        // Checking the first tab fires OnTabChange, which draws the friend list. curTab is reset
        // first so the new lists are drawn even when the friend tab is already current.
        curTab = -1;
        listTabs.Get(0).Checked = true;
        OnTabChange(listTabs.Get(0));
    }

    public void OnTabChange(TabButtonBase tab)
    {
        // Only a newly checked tab acts; unchecked tabs and reselecting the current tab return at
        // once.
        if (!tab.Checked) return;
        if (tab.Value == curTab)
            return;
        curTab = tab.Value;
        if (curTab == 0)
        {
            RenewData(friendList);
            curType = MiJingInviteType.Friend;
        }
        else
        {
            // Without a guild, a message is shown and the friend tab is checked again. Because
            // curTab already holds the guild tab's value, that check draws the friend list, while
            // curType keeps its earlier value.
            if (LocalCache.Gamer.GuildData.GuildID == Guid.Empty)
            {
                UIManager.ShowMessage(this, TranslationHelper.Translate("Msg_SWJRRHGH"));
                listTabs.Get(0).Checked = true;
            }
            else
            {
                RenewData(guildGamerList);
                curType = MiJingInviteType.Guild;
            }
        }
    }

    public void RenewData(List<GamerMiJingInviteDisplay> listData)
    {
        // A null or empty list clears the grid, shows the tip and returns before the scroll reset
        // and count update below.
        if (listData == null || listData.Count <= 0)
        {
            GridOuter.RenewData(new List<GamerMiJingInviteDisplay>());
            UnityHelper.SetGOActive(txtNotMemberTip, true);
            txtNotMemberTip.text = TranslationHelper.Translate("Msg_SWYYFHTJDHaoY");
            return;
        }
        else
        {
            UnityHelper.SetGOActive(txtNotMemberTip, false);
            GridOuter.UpdateListItem<GamerMiJingInviteDisplay>(listData);
            UnityHelper.RepositionUITable(GridOuter.gameObject);
        }
        mScroll.ResetPosition();
        // Items are fetched after the update, so each item now on the grid routes its invite click
        // to OnInviteHandler.
        List<InvitePlayerItem> items = GridOuter.GetItemList<InvitePlayerItem>() ?? new List<InvitePlayerItem>();
        items.ForEach((InvitePlayerItem t) => { if (t != null) t.OnInviteEvent = OnInviteHandler; });
        renewInvitedNum(GlobalVar.MiJingMaxInviteNumber, mijingInfo.InviteList.Count);
    }

    private void renewInvitedNum(int total, int num)
    {
        // Shows invites so far over the maximum; for example, three invites with a maximum of five
        // read "…：3/5".
        txtInvitedNum.text = string.Format(TranslationHelper.Translate("Msg_YYQ") + "：{0}/{1}", num, total);
    }

    private void renewMembers()
    {
        List<InvitePlayerItem> items = GridOuter.GetItemList<InvitePlayerItem>();
        int count = items.Count;
        for (int i = 0; i < count; i++)
        {
            // Each item re-reads its own invite state after the invite list changes.
            items.Get(i).RenewInvite();
        }
    }

    private void SetAndOrderListData()
    {
        if (guildGamerList != null)
        {
            // Keeps players whose level is strictly above the player's own level minus the delta.
            // At level 50 with a delta of 10, level 41 stays and level 40 is dropped.
            guildGamerList = guildGamerList
                                .Where((t) => t.Level > LocalCache.Gamer.Level - GlobalVar.MiJingInviteTargetLevelDelta)
                                .ToList();
            List<MiJingGamer> mjGamerList = mijingInfo.GamerList;
            if (mjGamerList != null && mjGamerList.Count > 0)
            {
                // Drops anyone whose GamerID already appears among the MiJing's gamers, so current
                // members are not offered again.
                guildGamerList = guildGamerList
                    .Where((t) => {
                        return t != null && mjGamerList.Find((v) => { return v != null && v.GamerID == t.GamerID; }) == null;
                    })
                    .ToList();
            }

            // When everyone is online, HasRewarded true comes first and then the lowest Fighting.
            // If anyone is offline, the most recent LastLogoutTime leads, then HasRewarded false
            // before true, then the lowest Fighting.
            GamerMiJingInviteDisplay offline = guildGamerList.Find((GamerMiJingInviteDisplay t) => { return t.IsOnline == false; });
            if (offline == null)
            {
                guildGamerList = guildGamerList
                        .OrderByDescending((t) => t.HasRewarded)
                        .ThenBy((t) => t.Fighting)
                        .ToList();   // 排序-看观察
            }
            else
            {
                guildGamerList = guildGamerList
                    .OrderByDescending((t) => t.LastLogoutTime)
                    .ThenBy((t) => t.HasRewarded)
                    .ThenBy((t) => t.Fighting)
                    .ToList();   // 排序-看观察
            }

        }

        if (friendList != null)
        {
            // Friends go through the same level filter, member filter and ordering as guild
            // members above.
            friendList = friendList
                        .Where((t) => t.Level > LocalCache.Gamer.Level - GlobalVar.MiJingInviteTargetLevelDelta)
                        .ToList();
            List<MiJingGamer> mjGamerList = mijingInfo.GamerList;
            if (mjGamerList != null && mjGamerList.Count > 0)
            {
                    friendList = friendList
                    .Where((t) => {
                        return t != null && mjGamerList.Find((v) => { return v != null && v.GamerID == t.GamerID; }) == null;
                    })
                    .ToList();
            }
             GamerMiJingInviteDisplay offline = friendList.Find((GamerMiJingInviteDisplay t) => { return t.IsOnline == false; });
            if (offline == null)
            {
                friendList = friendList
                        .OrderByDescending((t) => t.HasRewarded)
                        .ThenBy((t) => t.Fighting)
                        .ToList();   // 排序-看观察
            }
            else
            {
                friendList = friendList
                    .OrderByDescending((t) => t.LastLogoutTime)
                    .ThenBy((t) => t.HasRewarded)
                    .ThenBy((t) => t.Fighting)
                    .ToList();   // 排序-看观察
            }
        }
    }

    /// <summary>
    /// Runs on each MiJingInviteRenew event once Awake has bound this object to ClientNotifier.
    /// </summary>
    [Observer(GameLogType.MiJingInviteRenew)]
    public void OnMijingInviteRenew(GameEvent e)
    {
        if (mijingInfo == null) return;
        renewInvitedNum(GlobalVar.MiJingMaxInviteNumber, mijingInfo.InviteList.Count);
        renewMembers();
    }

    private void OnInviteHandler(Guid gamerID)
    {
        if (mijingInfo == null) return;

        // Sends the chosen gamer, this MiJing's UniqueID and the current tab's invite type. This
        // handler changes no UI itself; the count and items refresh through OnMijingInviteRenew.
        ClientHelper.SendRequest(this, GameRequestType.MiJingInvite,
            gamerID, mijingInfo.UniqueID, curType);

    }
}
