/*
 * Shows one reward group of a special activity (daily login, total charge or daily charge): reward
 * icons, a goto button, a claim button or a received mark, plus a threshold or day label. SetData
 * looks up the group's RewardSource, fills the icons, and then sets the buttons from the gamer's
 * progress record for that activity and group. Claiming does not send a request itself. It calls
 * OnGetReward with the activity's unique id and group number. Goto opens the RMB shop for
 * charge-type objectives. The ActivityType setter turns on the panel that matches the activity
 * type.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Destiny.Game;
using Destiny.Framework;

public class ActivityRewardItem : MonoBehaviour,IDataFill
{
    public List<ItemIcon> listReward;
    public GameObject BtnGoto;
    public GameObject BtnGetRewad;
    public Transform transGetted;
    public GameObject objDays;
    public UILabel TxtDays;
    public UILabel txtDaysPrefix;

    public GameObject objRecharge;
    public UILabel TxtChargeNum;
    public UILabel txtChargePrefix;

    public GameObject objDailyRecharge;
    public UILabel TxtDailyNum;
    public UILabel TxtDailyRechage;

    public UILabel txtLockDay;

    /// <summary>
    /// Set by SetData and read by both click handlers.
    /// </summary>
    SpecialActivityGroup_UI group_ui;
    /// <summary>
    /// Receives SpActivityUniqueID and the group number on a successful claim click; if it is
    /// unset, the click does nothing.
    /// </summary>
    public Action<Guid,int> OnGetReward;

    void Start()
    {
        UIEventListener.Get(BtnGoto).onClick = OnGotClick;
        UIEventListener.Get(BtnGetRewad).onClick = OnGetRewardClick;

        // NeedNum and ShowTip are set once here for every icon, not on each fill.
        for (int i = 0; i < listReward.Count; i++)
        {
            CollectionHelper.Get(listReward, i).NeedNum = true;
            CollectionHelper.Get(listReward, i).ShowTip = true;
        }
        txtDaysPrefix.text = TranslationHelper.Translate("Msg_LJDLQZ");
        txtChargePrefix.text = TranslationHelper.Translate("Msg_LJCZQZ");
    }

    public void SetData(object obj)
    {
        // A null argument passes the cast and returns at once, so group_ui keeps its previous
        // value; an argument of another type makes the cast throw.
        SpecialActivityGroup_UI reward_ui = (SpecialActivityGroup_UI)obj;
        if (reward_ui == null) return;
        group_ui = reward_ui;

        // A RewardID of 0 means the group has no reward, and the row is left as it was.
        RewardSource reward = reward_ui.Group.RewardID == 0 ? null : SourceCache<RewardSource>.GetSource(reward_ui.Group.RewardID);
        if (reward == null) return;
        // count is shared across both loops, so item icons continue after the value icons.
        int count = 0;
        for (int i = 0; i < reward.RewardValueList.Count; i++)
        {
            if (listReward.Count > count)
            {
                ItemIcon icon = CollectionHelper.Get(listReward, count);
                icon.SetGameValue(CollectionHelper.Get(reward.RewardValueList, i));
                icon.gameObject.transform.localScale = Vector3.one;
                count++;
            }
        }
        for (int i = 0; i < reward.RewardItemList.Count; i++)
        {
            if (listReward.Count > count)
            {
                ItemIcon icon = CollectionHelper.Get(listReward, count);
                icon.SetData(CollectionHelper.Get(reward.RewardItemList, i));
                icon.gameObject.transform.localScale = Vector3.one;
                count++;
            }
        }

        //设置多的icon为空
        for (int i = count; i < listReward.Count; i++)
        {
            ItemIcon icon = CollectionHelper.Get(listReward, i);
            // Unused icons are hidden by zero scale and stay active.
            icon.gameObject.transform.localScale = Vector3.zero ;
        }


        // Default state: claim button visible but disabled, goto hidden, no mark and no lock text.
        // The branches below override it.
        transGetted.localScale = Vector3.zero;
        NGUITools.SetActive(BtnGetRewad, true);
        NGUITools.SetActive(BtnGoto, false);
        UIHelper.SetButtonEnable(BtnGetRewad, false, false);
        txtLockDay.text = string.Empty;

        // A null progress means the gamer has no record for this activity and group yet.
        SpecialActivityProgress progress = ActivityUIHelper.GetSpecialProgress(LocalCache.Gamer.SpecialActivityData, group_ui.SpecityActivityID, group_ui.Group.Group);
        if (progress != null)
        {
            if (ActivityUIHelper.IsSpecialActivityProgressDone(progress))
            {
                //判断自定义奖励是否领取过
                if (RewardHelper.IsRewardCanGet(reward.RewardID))
                {
                    UIHelper.SetButtonEnable(BtnGetRewad, true, false);
                }
                else
                {
                    // If the group is done but the reward can neither be claimed nor is marked as
                    // received, the claim button stays visible and disabled.
                    if (RewardHelper.IsRewardGetted(reward.RewardID))
                    {
                        transGetted.localScale = Vector3.one;
                        NGUITools.SetActive(BtnGetRewad, false);
                    }    
                }
            }
            else if (progress.Data.Type != SpecialActivityType.DailyLogin)
            {
                // For unfinished groups that are not daily login, goto replaces the claim button.
                NGUITools.SetActive(BtnGoto, true);
                NGUITools.SetActive(BtnGetRewad, false);

                if (reward_ui.Data.Type == SpecialActivityType.DailyCharge)
                {
                    // day is a 1-based index counted from DailyChargeRMBStartDate; e.g. a start
                    // date two days before today's midnight gives TotalDays 2 and day 3.
                    int day = Convert.ToInt32((DateTimeHelper.GetTodayZero(TimeHelper.Now) - LocalCache.Gamer.SpecialActivityData.DailyChargeRMBStartDate).TotalDays) + 1;
                    int triggerDay = reward_ui.Objective.TriggerValue;
                    // Goto is visible only on the trigger day itself; earlier days show an "opens
                    // on day N" text and later days show expired.
                    UnityHelper.SetGOActive(BtnGoto, day == triggerDay);
                    if (triggerDay < day)
                    {
                        UIHelper.SetTransText(txtLockDay, "Msg_YGQ");//已过期
                    }
                    else if (triggerDay == day)
                    {
                        txtLockDay.text = string.Empty;
                    }
                    else
                    {
                        txtLockDay.text = string.Format(TranslationHelper.Translate("Msg_DJTKQ"), triggerDay);//第几天开启
                    }
                }
            }
        }
        else
        {
            // With no progress, daily-login rows keep the disabled claim button; all other rows
            // show goto instead.
            if (reward_ui.Data.Type != SpecialActivityType.DailyLogin)
            {
                NGUITools.SetActive(BtnGoto, true);
                NGUITools.SetActive(BtnGetRewad, false);
            }
        }

        // Each type shows its threshold in its own label, using MaxStatus, or TriggerValue for the
        // daily-charge day.
        if (reward_ui.Data.Type == SpecialActivityType.DailyLogin)
        {
            TxtDays.text = reward_ui.Objective.MaxStatus.ToString();
        }
        else if (reward_ui.Data.Type == SpecialActivityType.TotalCharge)
        {
            TxtChargeNum.text = reward_ui.Objective.MaxStatus.ToString();
        }
        else if (reward_ui.Data.Type == SpecialActivityType.DailyCharge)
        {
            TxtDailyNum.text = string.Format("" + TranslationHelper.Translate("Msg_Dn") + "{0}" + TranslationHelper.Translate("Msg_TSC") + "", reward_ui.Objective.TriggerValue);
            int number = reward_ui.Objective.MaxStatus;
            // A MaxStatus above 1 shows the number; 1 or less shows the Msg_RY text instead.
            TxtDailyRechage.text = number > 1 ? number.ToString() : TranslationHelper.Translate("Msg_RY");
        }
    }

    private void OnGotClick(GameObject go)
    {
        if (group_ui != null)
        {
            // Only these five trigger types open the shop; for any other type the click does
            // nothing.
            if (group_ui.Objective.TriggerType == ObjectiveTriggerType.ChargeRMB
                || group_ui.Objective.TriggerType == ObjectiveTriggerType.DailyCharge
                || group_ui.Objective.TriggerType == ObjectiveTriggerType.ActivityChargeAny
                || group_ui.Objective.TriggerType == ObjectiveTriggerType.DailyTotalCharge
                || group_ui.Objective.TriggerType == ObjectiveTriggerType.DailyTotalChargerFinish
                )
            {
                UIManager.OpenRMBShop();
            }
        }
    }

    private void OnGetRewardClick(GameObject go)
    {
        // When the reward cannot be claimed, a message is shown and the callback is not invoked.
        if (!RewardHelper.IsRewardCanGet(group_ui.Group.RewardID))
        {
            UIManager.ShowTransMessage(this, "Msg_TargetNotFinished", false);
            return;
        }
        if(OnGetReward != null && group_ui!= null)
        {
            OnGetReward(group_ui.SpActivityUniqueID , group_ui.Group.Group);
        }
    }

    /// <summary>
    /// Write-only. It only turns on the panel matching the value and never turns the others off;
    /// any other type changes nothing.
    /// </summary>
    public SpecialActivityType ActivityType
    {
        set
        {
            if (value == SpecialActivityType.DailyLogin)
            {
                NGUITools.SetActive(objDays, true);
            }
            else if (value == SpecialActivityType.TotalCharge)
            {
                NGUITools.SetActive(objRecharge, true);
            }
            else if (value == SpecialActivityType.DailyCharge)
            {
                NGUITools.SetActive(objDailyRecharge, true);
            }
        }
    }
}
