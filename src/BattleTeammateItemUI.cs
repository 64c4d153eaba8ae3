/*
 * Shows a teammate's head and its aura from the battle group info. Pressing the head shows or
 * hides GoCloseSpeek in turn.
 */
using Destiny.Game;
using UnityEngine;

/// <summary>
/// 队伍条目
/// </summary>
public class BattleTeammateItemUI : MonoBehaviour
{
    /// <summary>
    /// 玩家头像
    /// </summary>
    public UISprite UISpriteGamer;

    /// <summary>
    /// 玩家头像光环
    /// </summary>
    public UISprite UISpriteGamerAura;

    public GameObject GoCloseSpeek;

    /// <summary>
    /// 头像按钮
    /// </summary>
    private ButtonBase button;

    private bool speekOpen;

    private void Awake()
    {
        button = GetComponent<ButtonBase>();
        button.PressFunc = OnClickHead;
        // speekOpen starts true, so the first press shows GoCloseSpeek and the second hides it
        // again.
        speekOpen = true;
    }

    /// <summary>
    /// 设置数据
    /// </summary>
    /// <param name="gamerID"></param>
    public void SetData(string gamerID)
    {
        var info = BattleCache.GetInstance().BattleInfo.GetBattleGroupInfo(gamerID);
        // These are the head and aura shown when no group info exists for the gamer ID.
        int head = 10;
        int aura = 1;
        if (info != null)
        {
            head = info.Avatar;
            aura = info.AvatarAura;
        }

        UIHelper.SetGamerHead(UISpriteGamer, head);
        UIHelper.SetGamerAvtarLua(UISpriteGamerAura, aura);
    }

    /// <summary>
    /// 点击头像
    /// </summary>
    private void OnClickHead(bool isDown)
    {
        // Only the press-down edge toggles; the release call with isDown false is ignored.
        if (isDown)
        {
            if (speekOpen)
            {
                GoCloseSpeek.SetActive(true);
                speekOpen = false;
            }
            else
            {
                GoCloseSpeek.SetActive(false);
                speekOpen = true;
            }
        }
    }
}
