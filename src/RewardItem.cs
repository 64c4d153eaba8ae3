using UnityEngine;
using Destiny.Game;

/// <summary>
/// One sign-in slot of the day: its time window and reward, marked signed, missed (a past window
/// not signed) or current.
/// </summary>
public class RewardItem : MonoBehaviour
{
    public ItemIcon RewardIcon;
    public UILabel txtTime;
    public Transform transSigned;
    public Transform transMissed;
    public Transform transCurrent;

    public void SetSignTime(TimeDurationSpan span)
    {
        txtTime.text = string.Format("{0:D2}:{1:D2}-{2:D2}:{3:D2}", span.StartMinute / 60, span.StartMinute % 60, span.EndMinute / 60, span.EndMinute % 60);
    }

    public void SetData(SignReward reward, bool isSigned, bool isPastTime, bool isCurrent)
    {
        if (reward.Type == SignRewardType.GameValue)
            RewardIcon.SetGameValue(new GameValue { Type = (GameValueType)reward.ID, Value = reward.Number });
        else
            RewardIcon.SetData(new Item(reward.ID, reward.Number));
        transSigned.localScale = isSigned ? Vector3.one : Vector3.zero;
        transMissed.localScale = !isSigned && isPastTime ? Vector3.one : Vector3.zero;
        transCurrent.localScale = isCurrent ? Vector3.one : Vector3.zero;
    }
}
