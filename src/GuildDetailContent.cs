/*
 * Shows the local player's own guild, covering its header (announcement, number, badge, level,
 * rank, members and experience bar) and two tabs: members, and applications. InitData is the entry
 * point: it draws from GuildCache when the guild detail is cached, and otherwise sends queries
 * whose results come back through the Observer-tagged handlers. Those handlers are registered once
 * by ClientNotifier.Bind in Start and removed only in OnDestroy, so they keep receiving guild
 * events while the panel is hidden. Each handler re-runs RenewData, RenewTab or a tab refresh,
 * reading fresh values from GuildCache rather than from the event where it can.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using Destiny;
using Destiny.Core;
using Destiny.Framework;
using Destiny.Game;

public class GuildDetailContent : EffectAnimator
{
    // Serializable fields
    public GuildInfoTab tabInfo;
    public GuildApplyTab tabApply;
    public UILabel txtAnnouncement;
    public UILabel txtGuildNo;
    public UILabel txtName;
    public UISprite spIcon;
    public UILabel txtIconPrefix;
    public UILabel txtLevel;
    public ProgressBar pbLevel;
    public UILabel txtRank;
    public UILabel txtRankPrefix;
    public UILabel txtMember;
    public UIGrid gridTabOuter;
    public List<TabButtonBase> listTabs = new List<TabButtonBase>();
    public GameObject BtnGuildManager;
    public GameObject BtnQuest;
    // Private fields
    private int curTab = 0;
    private GuildManageContent _managerContent;

    /// <summary>
    /// Creates the management panel from its prefab on first access, as a child of this panel, and
    /// reuses the same instance afterwards.
    /// </summary>
    public GuildManageContent ManagerContent
    {
        get
        {
            if (_managerContent == null)
            {
                _managerContent = UnityHelper.CreateContent<GuildManageContent>(this,
                    "UI/Components/Guild/GuildManageContent", transform);
            }
            return _managerContent;
        }
    }

    private GuildLevelContent _levelContent;

    /// <summary>
    /// Creates the guild level browser lazily on first access, in the same way as ManagerContent,
    /// and reuses it afterwards.
    /// </summary>
    public GuildLevelContent LevelContent
    {
        get
        {
            if (_levelContent == null)
            {
                _levelContent = UnityHelper.CreateContent<GuildLevelContent>(this,
                    "UI/Components/Guild/GuildLevelContent", transform);
            }
            return _levelContent;
        }
    }

    private void Start()
    {
        UIEventListener.Get(BtnGuildManager).onClick = OnGuildManagerClick;
        UIEventListener.Get(BtnQuest).onClick = OnQuestClick;
        ClientNotifier.GetInstance().Bind(this);
        txtRankPrefix.text = TranslationHelper.Translate("Msg_GHPM");
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        // Resetting here makes the next opening of the panel start on the members tab.
        curTab = 0;
    }

    void OnDestroy()
    {
        ClientNotifier.GetInstance().Unbind(this);
    }

    public void InitData()
    {
        // A player with no guild has an empty GuildID, so the panel just hides itself; GuildKick
        // reaches this branch too.
        if (LocalCache.Gamer.GuildData.GuildID == Guid.Empty)
        {
            UnityHelper.SetGOActive(this, false);
            return;
        }
        GuildDetailDisplay guild = GuildCache.Instance.MyGuildDetail;
        if (guild == null)
        {
            // With nothing cached, this requests the guild detail and the local gamer's member
            // display. The replies arrive through OnGuildQuery (which calls RenewData) and
            // OnGuildGamerDisplayQuery (which calls RenewTab).
            ClientHelper.SendRequest(this, GameRequestType.GuildQuery, LocalCache.Gamer.GuildData.GuildID);
            string split = ";";
            // Joining a one-element list just gives the gamer ID itself; the separator only
            // matters when there is more than one ID.
            string gamerids = string.Join(split, new List<string>{LocalCache.Gamer.GamerID}.ToArray());
            ClientHelper.SendRequest(this, GameRequestType.GuildQueryGamerDisplay, LocalCache.Gamer.GuildData.GuildID, gamerids);
        }
        else
        {
            RenewData(guild);
            RenewTab();
        }
    }

    public void RenewData(GuildDetailDisplay guild)
    {
        // A null detail leaves every label as it was, so handlers can pass an uncached
        // MyGuildDetail without checking it.
        if (guild == null)
            return;
        txtAnnouncement.text = guild.Announcement;
        // GuildNo is zero-padded to five digits; for example 42 shows as "ID:00042".
        txtGuildNo.text = string.Format("ID:{0}", guild.GuildNo.ToString("00000"));
        txtName.text = guild.GuildName;
        UIHelper.SetIcon(spIcon, "GuildBadge_" + guild.Icon, "GuildBadge_1");
        txtLevel.text = string.Format("{0}", guild.Level);
        // A GuildOrder of -1 means the guild has no rank, and a translated placeholder is shown
        // instead of a number.
        if (guild.GuildOrder != -1)
            txtRank.text = string.Format(TranslationHelper.Translate("Msg_DJM"), guild.GuildOrder);
        else
            txtRank.text = "" + TranslationHelper.Translate("Msg_ZWSB") + "";
        txtMember.text = string.Format("{0}/{1}", guild.MemberNumber, guild.MaxMemberNumber);
        LevelExpData data = new LevelExpData(guild.Level, ExpType.Guild, guild.Exp);
        // A negative LevelExp from LevelExpData marks the top level; the bar then shows the fixed
        // "MAX" text instead of a percentage.
        bool isMax = data.LevelExp < 0;

        if (!isMax)
        {
            pbLevel.isPercent = true;
            pbLevel.SetValue(data.LevelExp, data.LevelExpMax);
        }
        else
        {
            pbLevel.SetText("MAX", 1);
        }
    }

    public void OnTabChange(TabButtonBase tab)
    {
        // Tab toggles also fire for the button being unchecked, and those calls are ignored, so
        // only the newly selected tab loads.
        if (!tab.Checked)
            return;
        curTab = tab.Value;
        switch (tab.Value)
        {
            case 0:
                tabInfo.InitData();
                break;
            case 1:
                // Opening the applications tab counts as seeing the pending applications, so it
                // clears the flag and the tab's red dot before loading the list.
                GuildCache.Instance.HasNewApply = false;
                listTabs.Get(1).RefreshPoint(false);
                tabApply.InitData();
                break;
        }
    }

    void OnGuildManagerClick(GameObject go)
    {
        // Members with the Normal title get a "not enough power" message instead of the management
        // panel.
        if (GuildCache.Instance.MyGuildGamer.Title == Title.Normal)
        {
            UIManager.ShowTransMessage(this, "Msg_PowerNotEnough");
        }
        else
        {
            ManagerContent.InitData();
        }
    }

    void OnQuestClick(GameObject go)
    {
        LevelContent.InitData();
    }

    public void RenewTab()
    {
        GuildGamerDisplay currentGamer = GuildCache.Instance.MyGuildGamer;
        // Only members whose title is not Normal see the applications tab. A null gamer (before
        // the display query returns) counts as Normal.
        bool validGuildGamer = currentGamer != null && currentGamer.Title != Title.Normal;
        UnityHelper.SetGOActive(listTabs.Get(1), validGuildGamer);
        // The grid is repositioned after toggling tab 1, so the remaining tabs close the gap.
        gridTabOuter.Reposition();
        listTabs.Get(curTab).Checked = true;
        // The member list is rebuilt from the cached first page (start index 0).
        var listGamer = GuildCache.Instance.QueryGuildGamerList(LocalCache.Gamer.GuildData.GuildID, 0);
        RenewGamerList(0, listGamer);
        if (validGuildGamer)
        {
            // The application list is fetched only for officers, and the reply is handled by
            // OnApplyAgreeOrRemove.
            ClientHelper.SendRequest(this, GameRequestType.GuildQueryApplyList);
        }
    }

    public void RenewGamerList(int index, List<GuildGamerDisplay> listGamer)
    {
        // Skipped while the members tab is hidden, so list notifications do not rebuild rows
        // nobody can see.
        if (tabInfo.isActiveAndEnabled)
            tabInfo.RenewGamerList(listGamer);
    }

    [global::Observer(GameLogType.GuildQuery)]
    public void OnGuildQuery(GameEvent evt)
    {
        GuildDetailDisplay guildDetail = evt.GetObj<GuildDetailDisplay>(0);
        // A null payload becomes Guid.Empty so the comparison cannot throw. Events for other
        // guilds, such as one being viewed in GuildInfoContent, are ignored.
        Guid guildID = guildDetail == null ? Guid.Empty : guildDetail.GuildID;
        if (guildID == LocalCache.Gamer.GuildData.GuildID)
        {
            RenewData(guildDetail);
        }
    }

    [global::Observer(GameLogType.GuildApplyListQuery)]
    public void OnApplyAgreeOrRemove(GameEvent evt)
    {
        // Fires on each application-list reply; it redraws the list and sets the red dot from the
        // cache's HasNewApply flag.
        tabApply.RenewData();
        listTabs.Get(1).RefreshPoint(GuildCache.Instance.HasNewApply);
    }
    [global::Observer(GameLogType.GuildApplyRemove)]
    public void OnApplyRemove(GameEvent evt)
    {
        // Removing an application can change membership, so this re-queries the header counts and
        // reloads both tabs.
        ClientHelper.SendRequest(this, GameRequestType.GuildQuery, LocalCache.Gamer.GuildData.GuildID);
        tabApply.RenewData();
        tabInfo.queryList();
    }

    [global::Observer(GameLogType.GuildGamerList)]
    public void OnGuildGamerListNotify(GameEvent evt)
    {
        // The payload is the guild ID, the page of members and the index after that page, in that
        // order.
        Guid guildID = evt.GetObj<Guid>(0);
        List<GuildGamerDisplay> listGamer = evt.GetObj<List<GuildGamerDisplay>>(1);
        int lastIndex = evt.GetInt(2);
        if (guildID == LocalCache.Gamer.GuildData.GuildID)
        {
            RenewGamerList(lastIndex, listGamer);
            // The title-dependent icon prefix is refreshed here because a member-list update can
            // carry title changes.
            UnityHelper.SetGOActive(txtIconPrefix, GuildCache.Instance.MyGuildGamer.Title != Title.Normal);
        }
    }

    [global::Observer(GameLogType.Guild_GainExp)]
    public void OnGuildGainExp(GameEvent evt)
    {
        RenewData(GuildCache.Instance.MyGuildDetail);
    }

    [global::Observer(GameLogType.GuildDataChange)]
    public void OnGuildBaseDataChange(GameEvent evt)
    {
        RenewData(GuildCache.Instance.MyGuildDetail);
    }

    [global::Observer(GameLogType.Guild_MemberTitleChange)]
    public void OnTitleChange(GameEvent evt)
    {
        RenewTab();
        var gamer = evt.GetObj<GuildGamerDisplay>(0);
        tabInfo.RenewGamerData(gamer);
    }

    [global::Observer(GameLogType.GuildGamerDonate)]
    public void GuildGamerDonate(GameEvent evt)
    {
        if (GuildCache.Instance.IsGuildOpen)
        {
            RenewData(GuildCache.Instance.MyGuildDetail);
        }
    }

    [global::Observer(GameLogType.GuildKick)]
    public void GuildKick(GameEvent evt)
    {
        // Re-runs the full entry path: if the local player was the one removed, the empty GuildID
        // hides the panel.
        InitData();
    }

    [global::Observer(GameLogType.GamerGuildDataUpdate)]
    public void OnGuildDataUpdate(GameEvent evt)
    {
        // Only sends the request; the header is redrawn when OnGuildQuery receives the result.
        ClientHelper.SendRequest(this, GameRequestType.GuildQuery, LocalCache.Gamer.GuildData.GuildID);
    }

    [global::Observer(GameLogType.Guild_MemberLeave)]
    public void OnGuildMemberLeave(GameEvent evt)
    {
        string gamerID = evt.GetString(0);
        // Removes the departed member's row by gamer ID, then redraws the header so the member
        // count drops.
        tabInfo.RemoveGamer(gamerID);
        RenewData(GuildCache.Instance.MyGuildDetail);
    }

    [global::Observer(GameLogType.GuildGamerDisplayQuery)]
    public void OnGuildGamerDisplayQuery(GameEvent evt)
    {
        RenewTab();
    }

    [global::Observer(GameLogType.Guild_MemberAdd)]
    public void OnGuild_MemberAdd(GameEvent evt)
    {
        // RenewTab rebuilds the member list from the cache, and RenewData updates the member
        // count.
        RenewTab();
        RenewData(GuildCache.Instance.MyGuildDetail);
    }
}
