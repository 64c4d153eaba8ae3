/*
 * Fills a player head from avatar, frame and VIP values. Awake clears the VIP label and finds its
 * parent, and SetData hides that parent by scaling it to zero.
 */
using System;
using UnityEngine;

/// <summary>
/// 头像。TopPlayerItem,MatchTripDetailItem引用。
/// </summary>
public class Player_Head : MonoBehaviour
{
    public UISprite spFrame;
    public UISprite spLicence;
    public UILabel txtVIP;
    public Transform vipParent; // vip根文件夹

    void Awake()
    {
        this.txtVIP.text = string.Empty;

        // If the label has no parent, vipParent keeps its Inspector value.
        if (this.txtVIP.parent != null)
        {
            this.vipParent = this.txtVIP.parent.transform;
        }
    }

    public void SetData(string avtar, int frame, int vipLevel)
    {
        // 在这里屏蔽给头像上加角标   客户端提审绕开vip等
        vipLevel = 0;

        // avtar must be numeric text, because Convert.ToInt32 throws on other strings.
        Destiny.Game.UIHelper.SetGamerHead(this.spLicence, Convert.ToInt32(avtar));
        Destiny.Game.UIHelper.SetGamerAvtarLua(this.spFrame, frame);

        if (vipParent != null)
        {
            vipParent.localScale = Vector3.zero;
        }

        this.txtVIP.text = vipLevel.ToString();
    }
}
