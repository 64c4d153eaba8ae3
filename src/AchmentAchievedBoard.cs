/*
 * Shows a timed achievement toast. RenewData fills in the name and reward value, activates the
 * board and plays the "In" animation. OnOpenFinished then schedules startToHide after
 * stayDuration, which plays "Out", and OnCloseFinished deactivates the object.
 */
using UnityEngine;
using System.Linq;
using Destiny.Game;
using Destiny.Framework;

public class AchmentAchievedBoard : EffectAnimator
{
    public UILabel txtName;
    public UILabel txtTips;
    public UILabel txtNumber;

    public int stayDuration = 3;
    private bool isComplete;
    // Use this for initialization
    void Start()
    {
        txtTips.text = TranslationHelper.Translate("Msg_CJDC");
        // isComplete stays false until Start, so a startToShow call from RenewData before the
        // first Start does nothing. Start then plays "In" itself.
        isComplete = true;
        startToShow();
    }

    protected override void OnDisable()
    {
        base.OnDisable();

        // Dropping the pending hide keeps a disabled board from receiving its Out animation later.
        TimerManager.RemoveTimeOutDo(startToHide);
    }

    public void RenewData(QuestSource questData)
    {
        UnityHelper.SetGOActive(this, true);
        txtName.text = questData.Name;
        if (questData.RewardValueList.Count > 0)
        {
            // When there are several rewards, the one whose Type has the highest enum value is
            // shown.
            var rewardData = questData.RewardValueList.OrderByDescending(t => t.Type).FirstOrDefault();
            txtNumber.text = rewardData.Value.ToDigital();
        }
        else
        {
            txtNumber.text = string.Empty;
        }

        startToShow();
    }


    void startToShow()
    {
        if (!isComplete)
        {
            return;
        }
        this.mAnimator.enabled = true;
        this.mAnimator.Play("In");
    }

    public override void OnOpenFinished()
    {
        base.OnOpenFinished();

        TimerManager.AddTimeOutDo(stayDuration, startToHide);
    }

    void startToHide()
    {
        this.mAnimator.enabled = true;
        this.mAnimator.Play("Out");
    }

    public override void OnCloseFinished()
    {
        base.OnCloseFinished();
        UnityHelper.SetGOActive(this, false);
    }
}
