/*
 * Draws one daily-win reward chest in one of three states: already claimed, claimable, or locked.
 * The state comes from the flags the caller passes to RenewStatus. When the claim button is
 * clicked, OnRewardClick receives the stored reward's ID.
 */
using Destiny.Game;
using System;
using UnityEngine;

/// <summary>
/// 每日挑战宝箱
/// </summary>
public class ArenaDailyWinChest : MonoBehaviour
{
    public UISprite ChestSprite;
    public ButtonBase RewardBtn;
    public UILabel Label;
    public UISprite Rewarded;

    public Action<int> OnRewardClick;

    public int RewardID;

    int index;

    RewardSource reward;

    void Start()
    {
        RewardBtn.Label.text = TranslationHelper.Translate("Msg_LQ"); //领取
        UIEventListener.Get(RewardBtn.gameObject).onClick = onRewardClick;
    }

    /// <summary>
    /// 刷新领取按钮状态
    /// </summary>
    /// <param name="winEnough">是否达到了挑战胜利数量要求</param>
    /// <param name="hasRewarded">是否领取</param>
    public void RenewStatus(int index, RewardSource reward, bool winEnough, bool hasRewarded)
    {
        this.index = index;
        this.reward = reward;
        UnityHelper.SetGOActive(Rewarded, hasRewarded);
        // The claim button appears only when the win target is reached and nothing is claimed yet;
        // otherwise the label shows the required count, and once claimed the claimed mark replaces
        // both.
        UnityHelper.SetGOActive(RewardBtn, hasRewarded ? false : winEnough);
        UnityHelper.SetGOActive(Label, !hasRewarded && !winEnough);
        Label.text = string.Format(TranslationHelper.Translate("Msg_QDNCSL"), reward.CompareValue);

        if (hasRewarded)
            ChestSprite.spriteName = "rewarded";
        else
        {
            // In this branch hasRewarded is already false, so this reduces to winEnough; for
            // example, index 2 with enough wins uses chest2_open, otherwise chest2.
            bool dynamic = (winEnough && !hasRewarded);
            if (dynamic)
                ChestSprite.spriteName = "chest" + index + "_open";
            else
                ChestSprite.spriteName = "chest" + index;
        }
    }

    void onRewardClick(GameObject go)
    {
        // Reports reward.RewardID from the last RenewStatus call, not the public RewardID field.
        if (OnRewardClick != null)
            OnRewardClick(reward.RewardID);
    }
}
