/*
 * Lists the players of the cached mijing and sends the query for players that can be invited.
 * RenewData reuses player items through UnityHelper.ReShow, with _getPlayerItem as the factory,
 * then repositions the grid and writes the player count.
 */
using Destiny.Game;
using Destiny.Mijing;
using System.Collections.Generic;
using UnityEngine;

public class MijingPlayerContent : EffectAnimator
{
    public InvitePlayerContent inviteContent;
    public GameObject listItem;
    public UIGrid itemGrid;
    public UILabel txtNum;
    public ButtonBase btnInvitation;
    List<MijingPlayerItem> playerList = new List<MijingPlayerItem>();


    void Start()
    {
        UIEventListener.Get(btnInvitation.gameObject).onClick = OnBtnInvitationClick;

    }

    public void RenewData()
    {
        MiJing mj = MijingCache.Instance.MijingInfo;
        if (mj == null)
            return;
        // The invite button is shown only in Multiple mode.
        UnityHelper.SetGOActive(btnInvitation, mj.Mode == MiJingMode.Multiple);

        MiJingSource mjSource = mj.Data;
        List<MiJingGamer> list = mj.GamerList;
        UnityHelper.ReShow(playerList, list, _getPlayerItem);
        itemGrid.Reposition();

        txtNum.text = TranslationHelper.Translate("Msg_DQWJ") + "：" + list.Count;
        // The maximum is appended only when the source sets one: 3 players with MemberNumber 4
        // read 3/4, and with 0 just 3.
        if (mjSource.MemberNumber > 0)
            txtNum.text += "/" + mjSource.MemberNumber;
    }


    #region 重用函数

    MijingPlayerItem _getPlayerItem(int index)
    {
        MijingPlayerItem script = UnityHelper.CreateComponent<MijingPlayerItem>(playerList, index, listItem, itemGrid.transform);
        return script;
    }

    #endregion

    void OnBtnInvitationClick(GameObject go)
    {
        ClientHelper.SendRequest(this, GameRequestType.QueryMiJingInviteGamerList);
    }
}
