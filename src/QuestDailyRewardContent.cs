/*
 * Detail popup for one daily active-point reward: the required points, reward icons placed in a
 * fixed set of listItems slots, and a claim button. RenewData fills values first, then items,
 * hides the unused slots, and enables the button only when the reward is unclaimed and the player
 * has enough points. Clicking the button sends the claim request for the stored reward and closes
 * the popup.
 */
using System.Collections.Generic;
using Destiny.Framework;
using Destiny.Game;
using UnityEngine;


public class QuestDailyRewardContent : EffectAnimator
{

    public UILabel txtTitle;
    public UILabel txtTipsPrefix;

    public UILabel txtTips;
    public UILabel txtPoint;

    public UIGrid gridOuter;

    public List<ItemIcon> listItems;

    public ButtonBase btnReward;

    RewardSource mReward;

    void Start()
    {
        // Labels and the click hook are set once in Start; RenewData changes only the point label,
        // the icons and the button state.
        txtTitle.text = TranslationHelper.Translate("Msg_MRRWJL");
        txtTipsPrefix.text = TranslationHelper.Translate("Msg_DD");
        txtTips.text = TranslationHelper.Translate("Msg_KLQ");
        btnReward.Text = TranslationHelper.Translate("Msg_LQ");
        UIEventListener.Get(btnReward.gameObject).onClick = onRewardClick;
    }

    public void RenewData(RewardSource reward)
    {
        mReward = reward;
        // CompareValue is the point threshold this reward needs.
        txtPoint.text = reward.CompareValue.ToDigital();
        var rewardValues = reward.RewardValueList;
        var rewardItems = reward.RewardItemList;
        // G is the running slot index shared by the value and item loops; each loop stops at the
        // first null slot.
        int G = 0;
        var i = 0;
        var iMax = rewardValues.Count;
        for (; i < iMax; i++)
        {
            ItemIcon icon = listItems.Get(G);
            if (icon == null)
            {
                break;
            }
            icon.SetGOActive(true);
            icon.SetGameValue(rewardValues.Get(i));
            icon.NeedNum = true;
            icon.ShowTip = true;
            G++;
        }

        iMax = rewardItems.Count;
        for (i = 0; i < iMax; i++)
        {
            ItemIcon icon = listItems.Get(G);
            if (icon == null)
            {
                break;
            }
            icon.SetGOActive(true);
            icon.SetData(rewardItems.Get(i));
            icon.NeedNum = true;
            icon.ShowTip = true;
            G++;
        }

        iMax = listItems.Count;
        // Hides the slots after the last one filled, up to the first null slot.
        for (i = G; i < iMax; i++)
        {
            ItemIcon icon = listItems.Get(i);
            if (icon == null)
            {
                break;
            }
            icon.SetGOActive(false);
        }
        gridOuter.Reposition();
        bool hasReceived = QuestUIHelper.IsDailyActivePointRewarded(mReward);
        bool hasEnough = LocalCache.Gamer.DailyQuestPoint >= mReward.CompareValue;
        // A claimed reward always disables the button; otherwise it is enabled only when points
        // reach the threshold, so 45 points against 60 leaves it disabled.
        btnReward.SetButtonEnable(hasReceived == true ? false : hasEnough);
    }

    void onRewardClick(GameObject go)
    {
        // The popup closes whether or not a request was sent.
        if (mReward != null)
        {
            ClientHelper.SendRequest(this, GameRequestType.GetDailyQuestPointReward, mReward.RewardID);
        }
        Close();
    }
}
