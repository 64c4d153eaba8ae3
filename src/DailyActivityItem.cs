/*
 * Renders one daily activity quest row. SetData fills the name, description, reward-experience
 * icon and progress bar, and decides which of the getted marker, reward button and transport
 * button are visible. Start wires three click targets to the public callbacks, which the owner
 * assigns. Each callback receives whichever quest SetData last stored.
 */
using Destiny;
using Destiny.Game;
using System;
using UnityEngine;

public class DailyActivityItem : MonoBehaviour, IDataFill
{
    public UISprite spIcon;
    public UILabel txtName;
    public UILabel txtDesc;
    public ProgressBar barProgress;
    public GameValueIcon valueIcon;
    public ButtonBase btnTransport;
    public ButtonBase btnReward;
    public UISprite spGetted;

    private DailyActivityQuest_UI mQuestData;
    public Action<DailyActivityQuest_UI> OnRewardAction;
    public Action<DailyActivityQuest_UI> OnTransportAction;
    public Action<DailyActivityQuest_UI> OnRewardDisplayAction;
    /// <summary>
    /// Each color is rebuilt from 0–255 RGBA channels on every access instead of being cached.
    /// </summary>
    private Color greenColor => Destiny.Game.UIHelper.CreateColor(this, 162, 255, 0, 255);
    private Color yellowColor => Destiny.Game.UIHelper.CreateColor(this, 244, 156, 34, 255);
    private Color yellowColorText => Destiny.Game.UIHelper.CreateColor(this, 192, 155, 108, 255);

    private Color imgGreenColor => Destiny.Game.UIHelper.CreateColor(this, 150, 204, 49, 255);

    void Start()
    {
        UIEventListener.Get(btnReward.gameObject).onClick = (go) => { 
            if(OnRewardAction != null)
            {
                OnRewardAction(mQuestData);
            }
        };

        UIEventListener.Get(btnTransport.gameObject).onClick = (go) =>
        {
            if (OnTransportAction != null)
            {
                OnTransportAction(mQuestData);
            }
        };

        UIEventListener.Get(spIcon.gameObject).onClick = (go) =>
        {
            if (OnRewardDisplayAction != null)
            {
                OnRewardDisplayAction(mQuestData);
            }
        };
    }

    public void SetData(object obj)
    {
        // The quest is stored before the null check below, so after an early return the buttons
        // pass this quest while the labels keep their previous text.
        mQuestData = (DailyActivityQuest_UI)obj;

        if (mQuestData.Objective == null || mQuestData.Group == null) { return; }

        txtName.text = mQuestData.Objective.Text;
        txtDesc.text = mQuestData.Objective.ObjectiveCompleteText;

        setReward(mQuestData);

        // The progress entry for this row is found by matching the objective's code against the
        // quest's progress list.
        var ojb = mQuestData.Progress.ObjectiveList.Find((t) =>
         {
             return t.Code == mQuestData.Objective.GetCode();

         });
        var status=0;
        if (ojb!=null)
        {
            // Clamps the shown value to 0..MaxStatus: a Status of -3 with MaxStatus 5 shows 3, and
            // a Status of 8 shows 5.
            status = System.Math.Min(System.Math.Abs(ojb.Status), ojb.MaxStatus);
           

            barProgress.SetValue(status, ojb.MaxStatus );
            barProgress.slider.foregroundWidget.color = ojb.IsComplete ? this.imgGreenColor : this.yellowColor;
            barProgress.Label.color = ojb.IsComplete ? greenColor : this.yellowColorText;          
        }
        else
        {
            // With no matching progress entry, the bar is drawn full and green.
            barProgress.SetValue(mQuestData.Objective.MaxStatus, mQuestData.Objective.MaxStatus);
            barProgress.slider.foregroundWidget.color = imgGreenColor;
            barProgress.Label.color = greenColor;            
        }

        var questStatus = ThemeActivityHelper.GetDailyActivityStatus(mQuestData);

        // Status -1 overrides what the progress entry set: the text becomes Max/Max in green, the
        // getted marker shows and the reward button hides.
        if (questStatus == -1)
        {
            barProgress.SetText($"{(mQuestData.Objective.MaxStatus)}/{(mQuestData.Objective.MaxStatus)}", 1);
            barProgress.slider.foregroundWidget.color = imgGreenColor;
            barProgress.Label.color =greenColor;
        }


        UnityHelper.SetGOActive(spGetted, questStatus == -1);
        UnityHelper.SetGOActive(btnReward, questStatus != -1 && questStatus != 0);                    
        // Transport appears only for status 0, and only when the guide check for the objective's
        // trigger returns true.
        UnityHelper.SetGOActive(btnTransport, questStatus == 0 && ObjectiveTriggerHelper.Guide(mQuestData.Objective.TriggerType, mQuestData.Objective.TriggerValue, false));
    }

    /// <summary>
    /// Only the group's RewardExp is shown, as an Exp value on the icon. Nothing is set when Group
    /// is null.
    /// </summary>
    private void setReward(DailyActivityQuest_UI mQuestData)
    {
        var source = mQuestData.RewardData;

        // 如果是活跃度道具
        if (mQuestData.Group != null)
        {
            valueIcon.SetData(new GameValue { Type = GameValueType.Exp, Value = mQuestData.Group.RewardExp });
        }
    }
}
