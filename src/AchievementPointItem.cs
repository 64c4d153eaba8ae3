/*
 * Shows one achievement-point reward row: the point threshold, the reward icons, and either a
 * received mark or a claim button. SetData fills the fixed pool of icons with the reward's game
 * values first and then its items, and hides any icons left over. It then chooses between the mark
 * and the button from the reward's claimed state. Start translates the labels and wires the button
 * to onRewardClick, which sends a GetAchievementReward request for whatever reward SetData stored
 * last.
 */
using System.Collections.Generic;
using Destiny.Framework;
using Destiny.Game;

public class AchievementPointItem : UnityEngine.MonoBehaviour
{
    public UILabel txtPointPrefix;
    public UILabel txtPoint;
    public List<ItemIcon> listIcon;
    public ButtonBase btnReward;
    public UnityEngine.Transform transGetted;
    /// <summary>
    /// Holds the last SetData argument; onRewardClick reads it, so a null here makes a click do
    /// nothing.
    /// </summary>
    RewardSource mReward;

    void Start()
    {
        btnReward.Label.text = TranslationHelper.Translate("Msg_LQ");
        txtPointPrefix.text = TranslationHelper.Translate("Msg_HD");
        UIEventListener.Get(btnReward.gameObject).onClick = onRewardClick;
    }

    public void SetData(RewardSource data)
    {
        // Stored before the null check, so after SetData(null) a click on the hidden row sends no
        // request.
        mReward = data;

        if (data == null)
        {
            UnityHelper.SetGOActive(this, false);
            return;
        }

        UnityHelper.SetGOActive(this, true);

        txtPoint.text = MathHelper.ToDigital(mReward.CompareValue);

        // count is the next free icon slot and is shared by both loops, so items follow on after
        // values; e.g. 2 values, 3 items and 4 icons put values in slots 0–1, the first two items
        // in slots 2–3, and drop the third item.
        int count = 0;
        int listValueCount = mReward.RewardValueList.Count;
        for (int i = 0; i < listValueCount; i++)
        {
            if (listIcon.Count > count)
            {
                ItemIcon icon = CollectionHelper.Get(listIcon, count);
                icon.SetGameValue(CollectionHelper.Get(mReward.RewardValueList, i));
                icon.NeedNum = true;
                icon.ShowTip = true;

                UnityHelper.SetGOActive(icon, true);

                count++;
            }
        }
        listValueCount = mReward.RewardItemList.Count;
        for (int i = 0; i < listValueCount; i++)
        {
            if (listIcon.Count > count)
            {
                ItemIcon icon = CollectionHelper.Get(listIcon, count);
                icon.SetData(CollectionHelper.Get(mReward.RewardItemList, i));
                icon.NeedNum = true;
                icon.ShowTip = true;

                UnityHelper.SetGOActive(icon, true);

                count++;
            }
        }

        //设置多的icon为空
        for (int i = count; i < listIcon.Count; i++)
        {
            ItemIcon icon = CollectionHelper.Get(listIcon, i);
            UnityHelper.SetGOActive(icon, false);
        }

        // The row is reused, so both the mark and the button are reset before one of them is shown
        // again.
        transGetted.localScale = UnityEngine.Vector3.zero;
        UnityHelper.SetGOActive(btnReward, false);

        if (RewardHelper.IsRewardGetted(mReward.RewardID))
        {
            transGetted.localScale = UnityEngine.Vector3.one;
        }
        else
        {
            UnityHelper.SetGOActive(btnReward, true);
            // The button is enabled only when the gamer's achievement points cover CompareValue.
            btnReward.SetButtonEnable(GamerValidateHelper.ValidateCost(LocalCache.Gamer, GameValueType.AchievementPoint, mReward.CompareValue), false);
        }
    }

    private void onRewardClick(UnityEngine.GameObject go)
    {
        if (mReward == null) return;

        ClientHelper.SendRequest(this, GameRequestType.GetAchievementReward, mReward.RewardID);
    }
}
