/*
 * Displays one theme activity quest row: objective text, reward icons, a progress bar, a claimed
 * marker, and reward and transport buttons. SetData stores the progress data, fills the fixed pool
 * of reward icons, and draws progress from the first objective entry. It then lets
 * ThemeActivityHelper's status override the bar and set the buttons: -1 shows the claimed marker
 * and a full bar, 1 enables the reward button, and 0 may show transport. Clicks pass the stored
 * data to OnRewardAction or OnTransportAction, which the owner assigns; unassigned callbacks are
 * ignored.
 */
using Destiny.Game;
using Destiny.Framework;
using System;
using UnityEngine;

public class ThemeActivityQuestItem : MonoBehaviour, IDataFill
{
    public UILabel txtName;
    public UILabel txtDesc;
    public System.Collections.Generic.List<ItemIcon> listRewardIcons;
    public ProgressBar barProgress;
    public UISprite spGetted;
    public ButtonBase btnReward;
    public ButtonBase btnTransport;
    public System.Action<ThemeActivityProgress_UI> OnRewardAction;
    public System.Action<ThemeActivityProgress_UI> OnTransportAction;

    private ThemeActivityProgress_UI mProgressData;

    void Start()
    {
        UIEventListener.Get(btnReward.gameObject).onClick = OnBtnClick;
        UIEventListener.Get(btnTransport.gameObject).onClick = OnTransport;
    }

    public void SetData(object obj)
    {
        ThemeActivityProgress_UI data = (ThemeActivityProgress_UI)obj;
        mProgressData = data;

        txtName.text = data.Objective == null ? "NoData" : data.Objective.Text;
        txtDesc.text = data.Objective == null ? "NoData" : data.Objective.Text;

        var reward = data.RewardData;
        setReward(reward);

        // Only the first objective entry drives the bar.
        var progress = data.Progress.ObjectiveList.Get(0);
        if (progress != null)
        {
            // The status is made positive and then capped at MaxStatus. With Status -7 and
            // MaxStatus 5 the bar shows 5 and ratio 1.0; with Status 3 it shows 3/5 and ratio 0.6.
            // The denominator text prefers Objective.MaxStatus, but the ratio always divides by
            // the entry's own MaxStatus.
            int currentStatus = Math.Min(Math.Abs(progress.Status), progress.MaxStatus);
            string progressTimeCount = $"{currentStatus}/{mProgressData.Objective?.MaxStatus ?? progress.MaxStatus}";
            barProgress.SetText(TranslationHelper.Translate("Msg_JDnn") + progressTimeCount, (currentStatus * 1.0f) / progress.MaxStatus);

            // Complete entries show green for both bar and label. Otherwise the bar uses
            // yellowColor and the label uses the separate yellowColorText.
            barProgress.slider.foregroundWidget.color = progress.IsComplete ? greenColor : yellowColor;
            barProgress.Label.color = progress.IsComplete ? greenColor : yellowColorText;
        }
        else
        {
            barProgress.SetText(string.Empty, 0);
            // Without a progress entry the bar is drawn full as max/max, or as 0/0 when there is
            // no objective.
            string progressTimeCount = $"{mProgressData.Objective?.MaxStatus ?? 0}/{mProgressData.Objective?.MaxStatus ?? 0}";
            barProgress.SetText(TranslationHelper.Translate("Msg_JDnn") + progressTimeCount, 1);

            barProgress.slider.foregroundWidget.color = greenColor;
            barProgress.Label.color = greenColor;
        }

        int status = ThemeActivityHelper.GetThemeSpecialActivityStatus(data);
        // Status -1 overrides the bar drawn above, making it full and green.
        if (status == -1)
        {
            string progressTimeCount = $"{data.Objective.MaxStatus}/{data.Objective.MaxStatus}";
            barProgress.SetText(TranslationHelper.Translate("Msg_JDnn") + progressTimeCount, 1);

            barProgress.slider.foregroundWidget.color = greenColor;
            barProgress.Label.color = greenColor;
        }
        UnityHelper.SetGOActive(spGetted, status == -1);

        renewBtnStatus(status);
    }

    private void setReward(RewardSource rewardData)
    {
        // Game values fill icons first, then items, in order. Anything beyond the pool is dropped:
        // with 4 icons, 3 values and 2 items, only the first item is shown. Unused icons are
        // hidden afterwards.
        int index = 0;
        int rewardValueCount = rewardData.RewardValueList.Count;
        for (int i = 0; i < rewardValueCount; i++)
        {
            if (listRewardIcons.Count > index)
            {
                var icon = listRewardIcons.Get(index);
                icon.SetGameValue(rewardData.RewardValueList.Get(i));
                icon.NeedNum = true;
                icon.ShowTip = true;
                UnityHelper.SetGOActive(icon, true);
                index++;
            }
        }

        rewardValueCount = rewardData.RewardItemList.Count;
        for (int i = 0; i < rewardValueCount; i++)
        {
            if (listRewardIcons.Count > index)
            {
                var icon = listRewardIcons.Get(index);
                icon.SetData(rewardData.RewardItemList.Get(i));
                icon.NeedNum = true;
                icon.ShowTip = true;
                UnityHelper.SetGOActive(icon, true);
                index++;
            }
        }

        for (int i = index; i < listRewardIcons.Count; i++)
        {
            var cmp = listRewardIcons.Get(i);
            UnityHelper.SetGOActive(cmp, false);
        }
    }

    private void renewBtnStatus(int status)
    {
        // flag is true only when an objective exists and ObjectiveTriggerHelper.Guide accepts its
        // trigger type and value.
        bool flag = mProgressData?.Objective != null && ObjectiveTriggerHelper.Guide(mProgressData.Objective.TriggerType, mProgressData.Objective.TriggerValue, false);
        // The reward button is visible at status 1, or when flag is false and status is not -1,
        // but it is clickable only at status 1. For example, status 0 with flag false shows a
        // disabled reward button, while status 0 with flag true hides it and shows transport.
        UnityHelper.SetGOActive(btnReward, status == 1 || (!flag && (status != -1)));
        btnReward.SetButtonEnable(status == 1, false, false);
        UnityHelper.SetGOActive(btnTransport, false);
        if (mProgressData == null || mProgressData.Objective == null)
            return;

        // Transport appears only at status 0 with flag true; rows without an objective returned
        // above with it hidden.
        UnityHelper.SetGOActive(btnTransport, status == 0 ? flag : false);
    }

    Color greenColor
    {
        get
        {
            // Each access builds a new Color from RGBA byte values through UIHelper.CreateColor.
            return UIHelper.CreateColor(this, 162, 255, 0, 255);
        }
    }

    Color yellowColor
    {
        get
        {
            return UIHelper.CreateColor(this, 244, 156, 34, 255);
        }
    }

    Color yellowColorText
    {
        get
        {
            return UIHelper.CreateColor(this, 192, 155, 108, 255);
        }
    }

    private void OnBtnClick(GameObject go)
    {
        if (OnRewardAction != null)
        {
            OnRewardAction(mProgressData);
        }
    }

    private void OnTransport(GameObject go)
    {
        if (OnTransportAction != null)
        {
            OnTransportAction(mProgressData);
        }
    }
}
