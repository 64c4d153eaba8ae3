/*
 * Fills a member row from a GuildGamerDisplay passed to SetData and keeps that display, so the
 * manage button hands the same object to onManageAction. Whether the button shows depends on
 * comparing the viewer's own entry in GuildCache with the row's member.
 */
using System;
using Destiny.Game;
using UnityEngine;

/// <summary>
/// One member row of the guild member list; the manage button shows for members the viewer
/// outranks.
/// </summary>
public class GuildPlayerItem : LoopItem, IDataFill
{
    public Player_Head playHead;
    public UILabel txtName;
    public UILabel txtLevel;
    public UILabel txtTitle;
    public UILabel txtFighting;
    public UILabel txtState;
    public GameObject BtnManage;

    public Action<GuildGamerDisplay> onManageAction;
    public Guid GamerID;

    private GuildGamerDisplay myGuildGamer;

    private void Start()
    {
        UIEventListener.Get(BtnManage).onClick = OnManageClick;
    }

    public override void SetDelete()
    {
        gameObject.SetActive(false);
    }

    public override void SetData(object obj)
    {
        GuildGamerDisplay display = obj as GuildGamerDisplay;
        // Anything that is not a GuildGamerDisplay leaves the row unchanged, including the member
        // kept for the manage button.
        if (display == null)
        {
            return;
        }
        myGuildGamer = display;
        GamerID = display.GamerID;
        playHead.SetData(display.Avatar, display.AvatarAura, display.VipLevel);
        txtName.text = display.GamerName;
        // The number comes first and the translated suffix follows, for example 35 followed by the
        // Msg_J text.
        txtLevel.text = string.Format("{0}" + TranslationHelper.Translate("Msg_J"), display.Level);
        txtTitle.text = GuildUIHelper.GetTitleText(display.Title);
        txtFighting.text = display.Fighting.ToString();
        txtState.text = TimeHelper.GetLastTime(display.LastLoginDate);
        // Leader outranks everyone, a governor only the plain members.
        GuildGamerDisplay self = GuildCache.Instance.MyGuildGamer;
        // && binds tighter than ||, so the test reads Leader || (Governor && Normal). A governor
        // viewing a Normal member sees the button, but not when viewing another governor. Nobody
        // sees it on their own row, and it stays hidden when the viewer has no cached entry.
        NGUITools.SetActive(BtnManage, self != null && self.GamerID != display.GamerID
            && (self.Title == Title.Leader || self.Title == Title.Governor && display.Title == Title.Normal));
    }

    private void OnManageClick(GameObject go)
    {
        if (onManageAction != null)
        {
            onManageAction(myGuildGamer);
        }
    }
}
