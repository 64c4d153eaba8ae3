/*
 * Shows one investment reward tier: its required level, payback text, reward icons and a receive
 * button. The button's state is read from the player's cached VIP data. SetData fills currency
 * values first and then items into the shared icon list, hides leftover icons and calls
 * RenewStatus. A click sends a reward request carrying the tier's Order.
 */
using System.Collections.Generic;
using Destiny;
using Destiny.Framework;
using Destiny.Game;
using UnityEngine;

public class InvestmentItem : MonoBehaviour
{
    public UILabel txtIntLevel;
    public UILabel txtPayBack;
    public List<ItemIcon> listRewardIcon;
    public ButtonBase btnReceive;
    public Transform transGetted;

    private ValueRewardConfig mConfig;

    void Start()
    {
        btnReceive.Label.text = TranslationHelper.Translate("Msg_LQ");
        UIEventListener.Get(btnReceive.gameObject).onClick = onRewardClick;
    }

    public void SetData(ValueReward_UI config)
    {
        mConfig = config.Data;
        // A null config leaves the previous display as it was. A config with no reward data hides
        // the whole item.
        if (mConfig == null)
        {
            return;
        }

        var reward = mConfig.RewardData;
        if (reward == null)
        {
            UnityHelper.SetGOActive(this, false);
            return;
        }

        txtIntLevel.text = mConfig.Value + TranslationHelper.Translate("Msg_J");
        txtPayBack.text = mConfig.Description;

        // index is shared by both loops, so items continue after values in the same icon list. A
        // null icon from Get stops the filling.
        int i = reward.RewardValueList.Count;
        int index = 0;
        for (int j = 0; j < i; j++)
        {
            var icon = listRewardIcon.Get(index);
            if (icon == null)
            {
                break;
            }
            icon.SetGameValue(reward.RewardValueList.Get(j));
            icon.NeedNum = true;
            UnityHelper.SetGOActive(icon, true);
            index++;
        }

        i = reward.RewardItemList.Count;
        for (int j = 0; j < i; j++)
        {
            var icon = listRewardIcon.Get(index);
            if (icon == null)
            {
                break;
            }
            icon.SetData(reward.RewardItemList.Get(j));
            icon.NeedNum = true;
            icon.ShowTip = true;
            UnityHelper.SetGOActive(icon, true);
            index++;
        }

        // Hides every icon from index onward. For example, 2 values and 1 item in 5 icons hide
        // icons 3 and 4.
        i = listRewardIcon.Count;
        for (int j = index; j < i; j++)
        {
            var icon = listRewardIcon.Get(j);
            if (icon == null)
            {
                break;
            }

            UnityHelper.SetGOActive(icon, false);
        }

        RenewStatus();
    }

    public void RenewStatus()
    {
        if (mConfig == null)
        {
            return;
        }

        // A tier counts as claimed when its Order appears in InvestmentHistoryList. A claimed tier
        // shows the marker and hides the button.
        bool hasReward = LocalCache.Gamer.VIPData.InvestmentHistoryList.Has(t => t == mConfig.Order);
        if (hasReward)
        {
            transGetted.localScale = Vector3.one;
            UnityHelper.SetGOActive(btnReceive, false);
        }
        else
        {
            transGetted.localScale = Vector3.zero;
            bool hasBoughtInvestment = LocalCache.Gamer.VIPData.HasBoughtInvestLevel;

            UnityHelper.SetGOActive(btnReceive, true);
            // Enabled only after the investment is bought and the player's level reaches the
            // tier's Value. Level 30 enables a Value 30 tier but not a Value 35 tier.
            btnReceive.SetButtonEnable(hasBoughtInvestment && LocalCache.Gamer.Level >= mConfig.Value, false);
        }
    }

    private void onRewardClick(GameObject go)
    {
        if (mConfig == null)
        {
            return;
        }

        ClientHelper.SendRequest(this, GameRequestType.GetInvestmentReward, mConfig.Order);
    }
}
