/*
 * NoviceTotalReward_UI holds one cumulative reward stage. NoviceTotalRewardItem shows it as an
 * item icon and name, a progress bar capped at ProgressNum, and a receive button. The claimed
 * state comes from the cached HasRewardedFiveDaysNum rather than the HasRewarded or CanReward
 * fields. A click sends a total-reward request with no stage argument.
 */
using Destiny.Framework;
using Destiny.Game;
using UnityEngine;

public class NoviceTotalReward_UI
{
    public int Stage;
    public int MaxNum;
    public int CompleteNum;
    public int ProgressNum;
    public Item Item;
    /// <summary>
    ///是否领取
    /// </summary>
    public bool HasRewarded;

    public bool CanReward;
}

public class NoviceTotalRewardItem : MonoBehaviour
{
    public UILabel txtName;
    public UILabel txtProgress;
    public ItemIcon iconReward;
    public ProgressBar pbProgress;
    public Transform transGetted;
    public ButtonBase btnReceive;

    void Start()
    {
        btnReceive.Label.text = TranslationHelper.Translate("Msg_LQ");
        UIEventListener.Get(btnReceive.gameObject).onClick = onReceiveClick;
    }

    public void SetData(NoviceTotalReward_UI reward)
    {
        if (reward == null || reward.Item == null)
        {
            return;
        }

        var displayItem = reward.Item;
        iconReward.SetData(displayItem);
        iconReward.NeedNum = true;

        txtName.text = displayItem.Data.Name + "x" + displayItem.Number;
        txtProgress.text = "需要进度达到:" + reward.ProgressNum;
        // Caps progress so the bar cannot overfill. For example, CompleteNum 7 against ProgressNum
        // 5 shows 5/5.
        int curProgress = Mathf.Min(reward.ProgressNum, reward.CompleteNum);
        pbProgress.SetValue(curProgress, reward.ProgressNum);

        int progress = LocalCache.Gamer.SpecialActivityData.HasRewardedFiveDaysNum;

        // A stage counts as claimed once the rewarded count reaches its ProgressNum. A count of 5
        // marks stages needing 3 or 5 as claimed, but not one needing 7.
        bool hasReward = progress >= reward.ProgressNum;
        transGetted.localScale = !hasReward ? Vector3.zero : Vector3.one;
        UnityHelper.SetGOActive(btnReceive, !hasReward);
        btnReceive.SetButtonEnable(curProgress >= reward.ProgressNum);
    }

    private void onReceiveClick(GameObject go)
    {
        ClientHelper.SendRequest(this, GameRequestType.GetTotalReward);
    }
}
