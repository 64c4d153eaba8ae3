/*
 * One row of the social lists, reused for search results, applications and friends according to
 * the SocialGamerStatus it receives. SetData shows or hides the buttons for that status. For
 * friends, it also sets up the gift buttons from the cached sent, received and claimed gift lists.
 * Button clicks are wired once in Awake and forwarded, with the stored SocialGamer, to whichever
 * Action the owning list assigned; unassigned actions are skipped. RenewNextFightTime steps a
 * countdown for the challenge button, and it runs only for friend rows with _needInterval set.
 */
using System;
using Destiny;
using Destiny.Core;
using Destiny.Game;
using UnityEngine;

public class FriendItem : LoopItem,IDataFill
{
    ///头像
    public GamerAvatarIcon HeadIcon;

    ///公会图标
    public UISprite GuildIconSprite;

    ///公会名称
    public UILabel GuildNameLabel;

    ///状态
    public UILabel StatusLabel;

    ///下次战斗剩余时间
    public UILabel FightRemainLabel;

    ///删除按钮
    public ButtonBase DeleteBtn;

    ///添加按钮
    public ButtonBase ApplyBtn;

    ///拒绝按钮 用于申请列表
    public ButtonBase RefuseBtn;

    ///头像按钮
    public ButtonBase HeadBtn;

    ///挑战按钮
    public ButtonBase ChallengeBtn;

    ///下次战斗按钮
    public ButtonBase NextFightBtn;

    public ButtonBase BtnGiveGift;

    public ButtonBase btnAccept;

    public ButtonBase btnAcceptGift;

    public UILabel txtApplied;
    #region 委托

    public Action<SocialGamer> OnApplyClick;
    public Action<SocialGamer> OnAcceptClick;
    public Action<SocialGamer> OnRefuseClick;
	public Action<SocialGamer> OnSendGiftClick;
	public Action<SocialGamer> OnDeleteClick;
    public Action<SocialGamer> OnHeadClick;
    public Action<SocialGamer> OnChallengeClick;
    public Action<SocialGamer> OnAcceptGiftHandler;

    #endregion

    //玩家ID
    public string GamerID;

    private SocialGamer SocialGamer;

    private SocialGamerStatus Status;

    /// <summary>
    /// Copied from SocialGamer_UI in SetData. onApplyClick ignores clicks while this is false.
    /// </summary>
    private bool EnableApply;

    /// <summary>
    /// Seconds left before a challenge is allowed; each RenewNextFightTime call lowers it by one.
    /// </summary>
    private int NextFightSec;

    /// <summary>
    /// RenewNextFightTime does nothing while this is false, and it sets it back to false when the
    /// countdown reaches zero.
    /// </summary>
    private bool _needInterval;

    /// <summary>
    /// Listeners are bound once per instance, so reused rows keep them across SetData calls. Each
    /// handler reads the current SocialGamer at click time.
    /// </summary>
    private void Awake()
    {

        UIEventListener.Get(HeadBtn.gameObject).onClick = onHeadIconClick;
        UIEventListener.Get(DeleteBtn.gameObject).onClick = onDeleteFriendClick;
        UIEventListener.Get(ApplyBtn.gameObject).onClick = onApplyClick;
        UIEventListener.Get(RefuseBtn.gameObject).onClick = onRefuseClick;
        UIEventListener.Get(ChallengeBtn.gameObject).onClick = onChallengeClick;

        UIEventListener.Get(BtnGiveGift.gameObject).onClick = OnGiveGiftClick;
        UIEventListener.Get(btnAccept.gameObject).onClick = onAcceptClick;
        UIEventListener.Get(btnAcceptGift.gameObject).onClick = OnAcceptGiftClick;
    }

    #region 基类实现
    /// <summary>
    /// Hides the row instead of destroying it, so the object stays available for reuse.
    /// </summary>
    public override void SetDelete()
    {
        this.gameObject.SetActive(false);
    }
    public override void SetData(object obj)
    {
        // A non-SocialGamer_UI argument throws at this cast. A null argument or a missing Gamer
        // returns early and leaves the row showing its previous contents.
        SocialGamer_UI sgui = (SocialGamer_UI)obj;

		if(sgui == null || sgui.Gamer == null)
		{
			return;
		}

        GamerID = sgui.Gamer.GamerID.ToString();

        this.SocialGamer = sgui.Gamer;

        Status = sgui.Status;

        EnableApply = sgui.EnableApply;

        HeadIcon.SetSocialGamer(sgui.Gamer);

        //公会
        bool isJoinGuild = sgui.Gamer.GuildID != Guid.Empty;
        // An empty GuildID means no guild: the badge falls back to GuildBadge_0, and the label
        // shows translated text tinted brown instead of white. A guild with GuildIcon 3 uses
        // GuildBadge_3.
        GuildIconSprite.spriteName = isJoinGuild ? "GuildBadge_" + sgui.Gamer.GuildIcon : "GuildBadge_0";
        GuildNameLabel.text = isJoinGuild ? sgui.Gamer.GuildName : "" + TranslationHelper.Translate("Msg_ZWGH") + "";
        GuildNameLabel.color = isJoinGuild ? new Color(1f, 1f, 1f) : new Color(0.529411f, 0.356863f, 0.16471f);

        //状态信息
        StatusLabel.text = SocialHelper.GetSocialStatusText(sgui.Gamer);

        //申请
        UnityHelper.SetGOActive(ApplyBtn, sgui.Status == SocialGamerStatus.Search && !this.SocialGamer.HasSendApply);

        // A Search row shows either the apply button or the applied label, never both, depending
        // on HasSendApply.
        UnityHelper.SetGOActive(txtApplied, sgui.Status == SocialGamerStatus.Search && this.SocialGamer.HasSendApply);

        //删除
        UnityHelper.SetGOActive(DeleteBtn, sgui.Status == SocialGamerStatus.Delete);

        //拒绝申请
        UnityHelper.SetGOActive(RefuseBtn, sgui.Status == SocialGamerStatus.Apply);

        // Apply rows show accept and refuse together; every other status hides both.
        UnityHelper.SetGOActive(btnAccept, sgui.Status == SocialGamerStatus.Apply);

        // Only Delete-status rows get gift buttons; all other statuses hide both gift buttons in
        // the else branch.
        if (sgui.Status == SocialGamerStatus.Delete)
        {
            var gamerid = sgui.Gamer.GamerID;
            var sendList = LocalCache.Gamer.SocialData.SendGiftList;
            var acceptSend = LocalCache.Gamer.SocialData.GiftList;
            var acceptList = LocalCache.Gamer.SocialData.AcceptGiftList;

            UnityHelper.SetGOActive(BtnGiveGift, true);
            // The claim button starts visible when the friend is in GiftList or AcceptGiftList;
            // the branch below may hide it again.
            UnityHelper.SetGOActive(btnAcceptGift, acceptSend.Contains(gamerid) || acceptList.Contains(gamerid));

            // Once a friend is in SendGiftList, the give button is disabled, its text changes, and
            // its red dot is hidden by zero scale.
            BtnGiveGift.SetButtonEnable(!sendList.Contains(gamerid), false, false);
            if(sendList.Contains(gamerid))
            {
                BtnGiveGift.Text = TranslationHelper.Translate("Msg_YZENGS") ;
                BtnGiveGift.spRedpoint.transform.localScale = Vector3.zero;
            }
            else
            {
                BtnGiveGift.Text = TranslationHelper.Translate("Msg_ZENGS");
                BtnGiveGift.spRedpoint.transform.localScale = Vector3.one;
            }

            // The gift can be claimed only while the friend is in GiftList and not in
            // AcceptGiftList. Being in AcceptGiftList shows a disabled claimed state, whatever
            // GiftList holds. In neither list, the button is hidden.
            if(acceptSend.Contains(gamerid) && !acceptList.Contains(gamerid))
            {
                btnAcceptGift.Text = TranslationHelper.Translate("Msg_LQ");
                btnAcceptGift.spRedpoint.transform.localScale = Vector3.one;
                btnAcceptGift.SetButtonEnable(true, false, false);
            }
            else if(acceptList.Contains(gamerid))
            {
                btnAcceptGift.Text = TranslationHelper.Translate("Msg_YLQ");
                btnAcceptGift.spRedpoint.transform.localScale = Vector3.zero;
                btnAcceptGift.SetButtonEnable(false, false, false);
            }
            else
            {
                UnityHelper.SetGOActive(btnAcceptGift, false);
            }

           
        }
        else
        {
            UnityHelper.SetGOActive(BtnGiveGift, false);
            UnityHelper.SetGOActive(btnAcceptGift, false);
        }

        //挑战按钮
        UnityHelper.SetGOActive(ChallengeBtn, false);

        //挑战时间
        RenewNextFightTime();

        // The row is activated last, after all its parts are set; SetDelete does the opposite and
        // hides it.
        this.gameObject.SetActive(true);
    }
    #endregion

    /// <summary>
    /// 刷新挑战下次时间
    /// </summary>
    public void RenewNextFightTime()
    {
        // Only friend rows with an active countdown advance. With NextFightSec 2, the first call
        // shows 2s and the second shows 1s. The third call finds 0, swaps NextFightBtn for
        // ChallengeBtn and stops the countdown.
        if (Status != SocialGamerStatus.Delete || !_needInterval)
            return;
        bool isCanFight = NextFightSec <= 0;
        if (!isCanFight)
        {
            FightRemainLabel.text = NextFightSec + "s";
            NextFightSec--;
        }
        else
        {
            NGUITools.SetActive(ChallengeBtn.gameObject, true);
            NGUITools.SetActive(NextFightBtn.gameObject, false);
            _needInterval = false;
		}
    }

    private void OnAcceptGiftClick(GameObject go)
    {
        if (OnAcceptGiftHandler != null)
        {
            OnAcceptGiftHandler(SocialGamer);
        }
    }

    private void onDeleteFriendClick(GameObject go)
    {
        if (OnDeleteClick != null)
        {
            OnDeleteClick(SocialGamer);
        }
    }

    private void onApplyClick(GameObject go)
    {
        // Apply clicks are dropped when EnableApply is false or the status is not Search. A repeat
        // application shows a translated notice instead of calling back.
        if (!EnableApply)
            return;

        if (Status == SocialGamerStatus.Search)
        {
            if (SocialGamer.HasSendApply)
            {
                UIManager.ShowTransMessage(this, "Msg_HasSendApply", false);
                return;
            }
            if (OnApplyClick != null)
                OnApplyClick(SocialGamer);
        }
    }

    private void onAcceptClick(GameObject go)
    {
        // Accept fires only for Apply rows.
        if (Status == SocialGamerStatus.Apply)
        {
            if (OnAcceptClick != null)
                OnAcceptClick(SocialGamer);
        }
    }

    private void onRefuseClick(GameObject go)
    {
        if (OnRefuseClick != null)
            OnRefuseClick(SocialGamer);
    }

    private void onHeadIconClick(GameObject go)
    {
        if (OnHeadClick != null)
            OnHeadClick(SocialGamer);
    }

    private void onChallengeClick(GameObject go)
    {
        // An offline friend gets a notice, and the challenge callback is not called.
        if (!SocialGamer.IsOnline)
        {
            UIManager.ShowTransMessage(this, "Msg_FriendNotOnline", false);
            return;
        }
        if (OnChallengeClick != null)
            OnChallengeClick(SocialGamer);
    }

    private void OnGiveGiftClick(GameObject go)
    {
        if (OnSendGiftClick != null)
        {
            OnSendGiftClick(SocialGamer);
        }
    }

}
