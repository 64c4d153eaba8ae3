/*
 * Manages one guild member as seen by the local player: transferring leadership, promoting to
 * governor, demoting to normal, or expelling. Show stores the target and lays out the buttons
 * according to the local player's and the target's titles from GuildCache. Each button sends one
 * request about that stored target and closes the panel. Leadership transfer first asks for
 * confirmation.
 */
using UnityEngine;

public class GuildPlayerManagePanel : EffectAnimator
{
    public GameObject BtnChangeLeader;
    public GameObject BtnGrowGovernor;
    public GameObject BtnChangeNormal;
    public GameObject BtnExpel;
    public Transform transBtnOuter;
    public UILabel txtViceLeaderNum;
    public UILabel txtNormalCount;
    /// <summary>
    /// Set by Show and read by every click handler, so Show must run before any button is pressed.
    /// </summary>
    private Destiny.Game.GuildGamerDisplay CurTargetGamer;

    private void Start()
    {
        UIEventListener.Get(BtnChangeLeader).onClick = OnClick1;
        UIEventListener.Get(BtnGrowGovernor).onClick = OnClick2;
        UIEventListener.Get(BtnChangeNormal).onClick = OnClick3;
        UIEventListener.Get(BtnExpel).onClick = OnClick4;

    }
    
    public void Show(Destiny.Game.GuildGamerDisplay targetGamer)
    {
        CurTargetGamer = targetGamer;
        if (!isActiveAndEnabled)
        {
            NGUITools.SetActive(gameObject,true);
        }
        RenewData(targetGamer);
    }
    private void RenewData(Destiny.Game.GuildGamerDisplay targetGamer)
    {
        Destiny.Game.GuildDetailDisplay guild = GuildCache.Instance.MyGuildDetail;
        Destiny.Game.GuildGamerDisplay self = GuildCache.Instance.MyGuildGamer;
        // Only a Leader sees the transfer button. Promotion is also hidden when the target is
        // already a Governor, and demotion is hidden when the target is already Normal.
        NGUITools.SetActive(this.BtnChangeLeader, self.Title == Destiny.Game.Title.Leader);
        NGUITools.SetActive(this.BtnGrowGovernor, self.Title == Destiny.Game.Title.Leader && targetGamer.Title != Destiny.Game.Title.Governor);
        NGUITools.SetActive(this.BtnChangeNormal, targetGamer.Title != Destiny.Game.Title.Normal);
        // Re-lays out the button table after the visibility changes above.
        UnityHelper.RepositionUITable(this.transBtnOuter.gameObject);

        txtViceLeaderNum.text = string.Format("{0}/{1}", guild.GovernorNumber, GlobalVar.GuildGovernorNum);
        // Promotion stays visible but is disabled once the governor count reaches the limit.
        Destiny.Game.UIHelper.SetButtonEnable(BtnGrowGovernor, guild.GovernorNumber < GlobalVar.GuildGovernorNum, false);
        // Excludes one plus the governors from both count and capacity. For example, 20 members, 2
        // governors and a maximum of 30 show "17/27".
        txtNormalCount.text = string.Format("{0}/{1}",
            guild.MemberNumber - (1 + guild.GovernorNumber), guild.MaxMemberNumber - (1 + guild.GovernorNumber));
    }

    private void OnClick1(GameObject go)
    {
        // The transfer request is sent only from the confirm callback, and the panel closes there.
        // Cancelling leaves the panel open.
        Confirm.Show(TranslationHelper.Translate("Msg_ZRQR"),
            TranslationHelper.Translate("Msg_SFQRJHCZRG") + CurTargetGamer.GamerName,
            delegate()
            {
                ClientHelper.SendRequest(this,GameRequestType.GuildTransferLeader, CurTargetGamer.GamerID);
                this.Close(null);
            }, null, string.Empty, string.Empty);
        
    }
    private void OnClick2(GameObject go)
    {
        ClientHelper.SendRequest(this,GameRequestType.GuildChangeTitle, CurTargetGamer.GamerID, (int)Destiny.Game.Title.Governor);
        this.Close(null);
    }
    private void OnClick3(GameObject go)
    {
        ClientHelper.SendRequest(this,GameRequestType.GuildChangeTitle, CurTargetGamer.GamerID, (int)Destiny.Game.Title.Normal);
        this.Close(null);
    }
    private void OnClick4(GameObject go)
    {
        ClientHelper.SendRequest(this,GameRequestType.GuildKick, CurTargetGamer.GamerID);
        this.Close(null);
    }
}
