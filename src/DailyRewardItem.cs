using UnityEngine;
using Destiny.Game;

/// <summary>
/// One day of the sign-in list: the first reward of that day.
/// </summary>
public class DailyRewardItem : MonoBehaviour
{
    public ItemIcon RewardIcon;
    public UILabel txtDay;

    public void SetData(DailySignReward reward)
    {
        txtDay.text = reward.Day.ToString();
        if (reward.RewardList == null || reward.RewardList.Count == 0)
            return;
        var first = reward.RewardList[0];
        if (first.Type == SignRewardType.GameValue)
            RewardIcon.SetGameValue(new GameValue { Type = (GameValueType)first.ID, Value = first.Number });
        else
            RewardIcon.SetData(new Item(first.ID, first.Number));
    }
}
