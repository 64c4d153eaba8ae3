/*
 * Shows one special activity's daily-charge reward groups on a fixed set of items and routes their
 * claim clicks to the activity hall. RenewData looks up the activity's config by
 * SpecialActivityID, fills the items, then checks the player's live activity and hides this whole
 * object if it is missing or has ended. Each claim first checks that expiry flag and then whether
 * the reward can be claimed, before any request is sent.
 */
using Destiny.Game;
using UnityEngine;
using System.Collections.Generic;
using Destiny.Framework;

public class TotalDailyChargeContent : MonoBehaviour
{
    public int SpecialActivityID;
    public List<TotalDailyChargeItem> ListItem;

    private ActivityHallContent _controller;

    private SpecialActivitySource _activitySource;
    private int _activityID = 0;

    private bool isExpired;

    void Start()
    {
        _controller = FindObjectOfType<ActivityHallContent>();
        // Every item shares one handler, so a claim from any slot goes through the same expiry and
        // eligibility checks.
        for (int i = 0; i < this.ListItem.Count; i++)
        {
            this.ListItem.Get(i).OnGetReward = OnGetRewardHandler;
        }
    }


    public void RenewData()
    {
        // If no config matches, _activityID keeps its previous value (0 at first) and the items
        // keep their old data.
        this._activitySource = SourceCache<SpecialActivitySource>.GetSourceList()
            .Find(t => t.SpecialActivityID == this.SpecialActivityID);
        if (this._activitySource != null)
        {
            this._activityID = this._activitySource.SourceID;
            this._renewDisplay(this._activitySource);
        }

        SpecialActivity activity = ActivityUIHelper.GetSpecialActivity(LocalCache.Gamer.SpecialActivityList, this._activityID);
        this._renewStatus(activity);

    }

    void _renewDisplay(SpecialActivitySource source)
    {
        List<SpecialActivityGroup_UI> datas = ActivityUIHelper.GetSpecialActivityGroupList(source, false);

        // Slots past the number of groups are left unchanged, and extra groups beyond the slot
        // count are not shown.
        for (int i = 0; i < ListItem.Count; i++)
        {
            if (datas.Count > i)
            {
                ListItem.Get(i).SetData(datas.Get(i));
            }
        }
    }

    void _renewStatus(SpecialActivity activity)
    {
        if (activity == null || activity.EndTime < TimeHelper.GetServerTime())
            this.isExpired = true;
        else
            this.isExpired = false;
        // A missing or ended activity deactivates this GameObject, and isExpired records the same
        // state for claim clicks.
        UnityHelper.SetGOActive(this, !this.isExpired);
    }

    void OnGetRewardHandler(SpecialActivityGroup_UI activity_ui)
    {
        if (this.isExpired)
        {
            UIManager.ShowTransMessage(this, "Msg_NotInActivityTime", false);
            return;
        }

        bool canGet = RewardHelper.IsRewardCanGet(activity_ui.Group.RewardID);
        if (!canGet)
        {
            UIManager.ShowTransMessage(this, "Msg_RewardCannotGet", false);
            return;
        }

        // The request carries the activity's unique ID and the group number. With no
        // ActivityHallContent in the scene, the click does nothing.
        if (this._controller != null)
            this._controller.GetSpecialActivityReward(activity_ui.SpActivityUniqueID, activity_ui.Group.Group);

    }
}
