/*
 * Shows one reward tier of a special activity: the objective text, the tier's first reward, and
 * locked or collected markers driven by the player's progress. A click passes the tier to
 * OnGetReward, and hover shows the reward item's tooltip.
 */
using System;
using UnityEngine;
using Destiny.Framework;
using Destiny.Game;

public class TotalDailyChargeItem : MonoBehaviour
{
    public ItemIcon itemIcon;
    public UILabel TxtObjective;
    public Transform transGetted;
    public Transform transLocked;

    public Action<SpecialActivityGroup_UI> OnGetReward;
    private SpecialActivityGroup_UI group_ui;

    void Start()
    {
        UIEventListener.Get(gameObject).onClick = OnGetRewardClick;
        UIEventListener.Get(gameObject).onTooltip = OnGetRewardToolTip;
        itemIcon.NeedNum = true;
    }

    public void SetData(SpecialActivityGroup_UI reward_ui)
    {
        if (reward_ui == null)
            return;
        group_ui = reward_ui;
        TxtObjective.text = reward_ui.Objective.Text;
        // A RewardID of 0 means no reward, and the method stops before touching the icon or the
        // markers.
        RewardSource rewardSource = reward_ui.Group.RewardID == 0 ? null : SourceCache<RewardSource>.GetSource(reward_ui.Group.RewardID);
        if (rewardSource == null)
            return;
        // A reward value is preferred over an item, and only the first entry of either list is
        // shown.
        if (rewardSource.RewardValueList.Count > 0)
            itemIcon.SetGameValue(rewardSource.RewardValueList.Get(0));
        else if (rewardSource.RewardItemList.Count > 0)
            itemIcon.SetData(rewardSource.RewardItemList.Get(0));
        // The default is locked and not collected. Finished progress clears the lock, and a
        // collected reward also shows the collected marker.
        transGetted.localScale = Vector3.zero;
        transLocked.localScale = Vector3.one;
        SpecialActivityProgress progress = ActivityUIHelper.GetSpecialProgress(LocalCache.Gamer.SpecialActivityData, group_ui.SpecityActivityID, group_ui.Group.Group);
        if (progress != null && ActivityUIHelper.IsSpecialActivityProgressDone(progress)) 
        {
            transLocked.localScale = Vector3.zero;
            if (RewardHelper.IsRewardGetted(rewardSource.RewardID))
                transGetted.localScale = Vector3.one;
        }
    }

    void OnGetRewardClick(GameObject go)
    {
        if (OnGetReward != null && group_ui != null)
            OnGetReward(group_ui);
    }

    void OnGetRewardToolTip(GameObject go, bool isToolTip)
    {
        // Nothing is shown before SetData has bound a group, or when the icon holds no item.
        if (group_ui == null | itemIcon.Item == null) return;
        if (isToolTip)
        {
            Tip.ShowItemTip(itemIcon.Item, go, TipPosition.Crosswise);
        }
        else
        {
            Tip.Hide();
        }
    }
}
