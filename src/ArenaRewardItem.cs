/*
 * Fills one reward row from a RewardSource: its name, its rewards as "type xvalue" pairs joined by
 * spaces, and a claimed marker once the reward is taken. The claim button shows only while the
 * reward can be taken and has not been. A click sends the best-rank reward request with the
 * reward's ID.
 */
using Destiny.Game;
using UnityEngine;

// One best-rank reward of the arena: its rank, what it gives, and a button to claim it once reached.
public class ArenaRewardItem : MonoBehaviour
{
    public UILabel TxtName;
    public UILabel TxtRewards;
    public GameObject BtnGet;
    public GameObject goGetted;

    private RewardSource rewardSource;

    void Start()
    {
        if (BtnGet != null) UIEventListener.Get(BtnGet).onClick = OnGetClick;
    }

    public void SetData(RewardSource source)
    {
        rewardSource = source;
        if (source == null) return;
        if (TxtName != null) TxtName.text = source.Name;
        // For example, values 100 of type A and 5 of type B give "A x100 B x5".
        if (TxtRewards != null) TxtRewards.text = string.Join(" ", source.RewardValueList.ConvertAll(v => v.Type + " x" + v.Value).ToArray());
        RenewBtnStatus();
    }

    public void RenewBtnStatus()
    {
        // Before SetData has stored a source there is nothing to check. A null source also makes
        // OnGetClick send nothing.
        if (rewardSource == null) return;
        bool getted = RewardHelper.IsRewardGetted(rewardSource.RewardID);
        UnityHelper.SetGOActive(goGetted, getted);
        UnityHelper.SetGOActive(BtnGet, !getted && RewardHelper.IsRewardCanGet(rewardSource.RewardID));
    }

    private void OnGetClick(GameObject go)
    {
        if (rewardSource != null) ClientHelper.SendRequest(this, GameRequestType.ArenaGetBestRankReward, rewardSource.RewardID);
    }
}
