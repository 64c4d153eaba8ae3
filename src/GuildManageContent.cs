/*
 * Shows the player's own guild settings (badge, announcement and join rule) and sends them back as
 * a ChangeBaseData request. InitData activates the panel and copies GuildCache's guild detail into
 * the widgets and into mGuild. OnUpdateClick requires that copy. Choosing a badge through the
 * lazily built GuildBadgeContent sends a request at once and keeps the choice in CurIcon for the
 * next update. The join-rule popup works by list position: the same index both selects the shown
 * label and is sent as the status.
 */
using System.Collections.Generic;
using UnityEngine;

public class GuildManageContent : EffectAnimator
{
    public UISprite spIcon;
    public UIInput txtAnnouncement;
    public UIPopupList popRules;
    public GameObject BtnUpdate;
    public GameObject BtnChoseIcon;

    /// <summary>
    /// Snapshot of the guild taken by renewData; it is cleared on disable, so OnUpdateClick sends
    /// nothing until InitData runs again.
    /// </summary>
    private Destiny.Game.GuildDetailDisplay mGuild;
    private GuildBadgeContent _badgeContent;
    /// <summary>
    /// Badge number sent with every ChangeBaseData request. It is set from the guild's Icon on
    /// refresh and from the badge picker on selection.
    /// </summary>
    private int CurIcon = 1;

    #region 入会申请设置
    /// <summary>
    /// Translated join-rule labels in a fixed order; a label's position here is the status index
    /// sent to the server.
    /// </summary>
    private List<string> ruleList = new List<string>();
    #endregion

    private void Start()
    {
        UIEventListener.Get(BtnUpdate).onClick = this.OnUpdateClick;
        UIEventListener.Get(BtnChoseIcon).onClick = this.OnChooseIconClick;
        UIEventListener.Get(spIcon.gameObject).onClick = this.OnChooseIconClick;
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        mGuild = null;
    }

    public void InitData()
    {
        if (!isActiveAndEnabled)
        {
            NGUITools.SetActive(gameObject, true);
        }
        // Runs after activation so that the widgets being filled belong to an active object.
        renewData();
    }

    private void renewData()
    {
        Destiny.Game.GuildDetailDisplay guild = GuildCache.Instance.MyGuildDetail;
        if (guild == null)
        {
            // With no cached guild, the widgets and mGuild keep their previous state.
            return;
        }
        mGuild = guild;
        Destiny.Game.UIHelper.SetIcon(spIcon, "GuildBadge_" + guild.Icon, "GuildBadge_1", 0, 0);
        // An empty announcement is replaced by a translated default text in the input.
        txtAnnouncement.value = !string.IsNullOrEmpty(guild.Announcement) ? guild.Announcement : TranslationHelper.Translate("Msg_GHGGSRXZ");
        renewRuleList(guild.ApplyStatus);
        CurIcon = int.Parse(guild.Icon);
    }

    private void OnChooseIconClick(GameObject go)
    {
        BadgeContent.Show(OnChooseIconHandler);
    }
    /// <summary>
    /// Callback from the badge picker. It pushes the new badge immediately with an empty
    /// announcement and a false change flag, so only the icon and the current rule index go out.
    /// </summary>
    private void OnChooseIconHandler(int index)
    {
        Destiny.Game.UIHelper.SetIcon(spIcon, "GuildBadge_" + index, "GuildBadge_1", 0, 0);
        CurIcon = index;
        int statusIndex = this.GetStatusIndex;
        ClientHelper.SendRequest(this,GameRequestType.ChangeBaseData, string.Empty, CurIcon.ToString(), statusIndex,false);
    }

    private void OnUpdateClick(GameObject go)
    {
        if (mGuild == null)
        {
            return;
        }
        string announcement = txtAnnouncement.value;
        int statusIndex = GetStatusIndex;
        // The announcement is sent only when the text differs from the snapshot. Otherwise an
        // empty string goes with a false flag, and only the icon and rule are updated.
        bool changeStatus = announcement != mGuild.Announcement;
        ClientHelper.SendRequest(this,
            GameRequestType.ChangeBaseData,
            changeStatus ? announcement : string.Empty, CurIcon.ToString(), statusIndex, changeStatus);
        this.Close(null);
    }

    #region 入会申请设置
    private int GetStatusIndex
    {
        get
        {
            // List.FindIndex returns -1 when the popup's value matches none of the three labels.
            return ruleList.FindIndex(t => t == popRules.value);
        }
    }
    private void renewRuleList(Destiny.Game.GuildApplyStatus status)
    {
        this.ruleList.Clear();
        this.ruleList.Add(TranslationHelper.Translate("Msg_RHR"));
        this.ruleList.Add(TranslationHelper.Translate("Msg_XYJRXK"));
        this.ruleList.Add(TranslationHelper.Translate("Msg_TZZM"));
        popRules.items = this.ruleList;
        // Selects the label at the status's integer position, so status 1 picks the second label
        // added above.
        popRules.value = Destiny.Framework.CollectionHelper.Get(ruleList, Destiny.Framework.LinqHelper.ToInt(status));
    }
    #endregion

    /// <summary>
    /// Creates the badge picker under this transform on first use only, and reactivates it on every
    /// access.
    /// </summary>
    public GuildBadgeContent BadgeContent
    {
        get
        {
            if (_badgeContent == null)
            {
                _badgeContent = UnityHelper.CreateContent<GuildBadgeContent>(this, "UI/Components/Guild/GuildBadgeContent", transform);
            }
            if (!_badgeContent.isActiveAndEnabled)
            {
                NGUITools.SetActive(_badgeContent.gameObject, true);
            }
            return _badgeContent;
        }
    }
}
