/*
 * Displays one invite-count reward. It shows a title, a progress bar of the cached invite number
 * against the reward's RelatedValue, reward icons and a claim button. SetData stores the reward
 * and fills the icons and the button. RenewStatus re-evaluates only the button and bar from the
 * stored reward. A click sends the reward's ID in a share-reward request.
 */
using Destiny.Framework;
using UnityEngine;
using Destiny.Game;
using System.Collections.Generic;

public class InviteFriendsItem : MonoBehaviour, IDataFill
{
    public UILabel txtTitle;
    public ProgressBar pbNumber;
    public List<ItemIcon> itemIconList;
    public ButtonBase btnReward;
    public UISprite spGetted;

    private RewardSource mRewardData;

    void Start()
    {
        UIEventListener.Get(btnReward.gameObject).onClick = onRewardClick;
    }

    public void SetData(object obj)
    {
        // The direct cast throws for any object that is not a RewardSource.
        var rewardData = (RewardSource)obj;
        mRewardData = rewardData;
        txtTitle.text = rewardData.Name;
        pbNumber.SetValue(LocalCache.Gamer.InviteNumber, rewardData.RelatedValue);

        setReward(rewardData);
        renewBtnStatus(rewardData);
    }

    public void RenewStatus()
    {
        if (mRewardData != null)
        {
            renewBtnStatus(mRewardData);
        }
    }

    private void setReward(RewardSource rewardData)
    {
        // Values fill icons first, then items, using the shared index. Entries beyond the icon
        // count are skipped silently.
        int index = 0;
        int i = rewardData.RewardValueList.Count;
        for (int j = 0; j < i; j++)
        {
            if (itemIconList.Count > index)
            {
                var icon = itemIconList[index];
                icon.SetGameValue(rewardData.RewardValueList.Get(j));
                icon.NeedNum = true;
                icon.ShowTip = true;
                UnityHelper.SetGOActive(icon, true);
                index++;
            }
        }

        i = rewardData.RewardItemList.Count;
        for (int j = 0; j < i; j++)
        {
            if (itemIconList.Count > index)
            {
                var icon = itemIconList[index];
                icon.SetData(rewardData.RewardItemList.Get(j));
                icon.NeedNum = true;
                icon.ShowTip = true;
                UnityHelper.SetGOActive(icon, true);
                index++;
            }
        }

        // Hides every icon not used by a value or item, from index to the end of the list.
        i = itemIconList.Count;
        for (int j = index; j < i; j++)
        {
            var icon = itemIconList[j];
            UnityHelper.SetGOActive(icon, false);
        }
    }

    private void renewBtnStatus(RewardSource rewardData)
    {
        // canGet stays true only if the type is ShareCodeBuddyLevelUp, ValidateReward passes and
        // the invite count reaches RelatedValue. For example, 3 invites against RelatedValue 5
        // leaves the button disabled.
        bool canGet = true;
        if (rewardData == null || rewardData.Type != RewardType.ShareCodeBuddyLevelUp)
        {
            canGet = false;
        }

        if (!RewardHelper.ValidateReward(rewardData, true))
        {
            canGet = false;
        }

        if (rewardData.RelatedValue > LocalCache.Gamer.InviteNumber)
        {
            canGet = false;
        }

        // A claimed reward hides the button and shows the claimed sprite. Otherwise the button is
        // visible and enabled according to canGet.
        bool hasReward = RewardHelper.IsRewardGetted(rewardData.RewardID);
        
        UnityHelper.SetGOActive(btnReward, !hasReward);
        btnReward.SetButtonEnable(canGet);

        UnityHelper.SetGOActive(spGetted, hasReward);
        // Also refreshes the bar, so RenewStatus picks up invite count changes as well.
        pbNumber.SetValue(LocalCache.Gamer.InviteNumber, rewardData.RelatedValue);
    }

    private void onRewardClick(GameObject go)
    {
        if (mRewardData != null)
        {
            ClientHelper.SendRequest(this, GameRequestType.GetBindShareReward, mRewardData.RewardID);
        }
    }
}
