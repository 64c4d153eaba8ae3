/*
 * A reward row for one reputation level. SetData shows up to ItemList.Count reward icons and
 * colours the level label and darkens the button according to CanGet. Once ReputationUIHelper
 * reports the reward as claimed, it swaps the button for ActiveObj. A click either shows a
 * level-requirement message or raises GetRewardEvent with the level, and the subscriber does the
 * claiming.
 */
using UnityEngine;
using Destiny.Framework;
using Destiny.Game;
using System.Collections.Generic;
using System;
/// <summary>
/// 声望奖励物品
/// </summary>
public class PrestigeRewardItem : MonoBehaviour, IDataFill
{
    public ButtonBase BtnGetReward;
    /// <summary>
    /// 等级名称
    /// </summary>
    public UILabel LevelLabel;
    /// <summary>
    /// 物品展示列表
    /// </summary>
    public List<ItemIcon> ItemList;

    /// <summary>
    /// 变灰对象
    /// </summary>
    public GameObject DarkObj;
    /// <summary>
    /// 激活状态
    /// </summary>
    public GameObject ActiveObj;

    /// <summary>
    /// 领取奖励
    /// </summary>
    public Action<int> GetRewardEvent;

    ReputationReward_UI rewardUIData;

    void Awake()
    {
        // The click is hooked once in Awake, so SetData can be called repeatedly without adding
        // handlers.
        UIEventListener.Get(BtnGetReward.gameObject).onClick = OnGetRewardClick;

        // Every icon starts hidden with tooltips on until SetData shows the ones that are needed.
        for (int i = 0, max = ItemList.Count; i < max; ++i)
        {
            ItemList.Get(i).ShowTip = true;
            ItemList.Get(i).transform.localScale = Vector3.zero;
        }
    }
    #region 接口
    /// <summary>
    /// 设置数据
    /// </summary>
    /// <param name="obj"></param>
    public void SetData(object obj)
    {
        rewardUIData = (ReputationReward_UI)obj;
        LevelLabel.text = "Lv." + rewardUIData.Reward.Level;
        int rewardCount = rewardUIData.Reward.RewardList.Count;
        int i;
        for (i = 0; i < ItemList.Count; ++i)
        {
            // Rewards beyond the number of icons are not shown. Example: 5 icons and 3 rewards
            // show icons 0 to 2 and hide 3 and 4.
            if (i < rewardCount)
            {
                ItemList.Get(i).transform.localScale = Vector3.one;
                ItemList.Get(i).SetReward(rewardUIData.Reward.RewardList[i]);
            }
            else
            {
                ItemList.Get(i).transform.localScale = Vector3.zero;
            }
        }
        if (rewardUIData.CanGet)
        {
            BtnGetReward.SetDark(false);
            // Orange for a claimable level and brown otherwise; the channels are divided by 255
            // into Unity's 0 to 1 range.
            LevelLabel.color = new Color(255f / 255f, 116f / 255f, 0);
        }
        else
        {
            BtnGetReward.SetDark(true);
            LevelLabel.color = new Color(101f / 255f, 65f / 255f, 35f / 255f);
        }

        // A claimed reward hides the button and shows ActiveObj, whatever CanGet is.
        var isGetted = ReputationUIHelper.IsRewardGetted(rewardUIData.ReputationID, rewardUIData.Reward.Level);
        NGUITools.SetActive(BtnGetReward.gameObject, !isGetted);
        NGUITools.SetActive(ActiveObj, isGetted);
    }
    /// <summary>
    /// 领取奖励
    /// </summary>
    /// <param name="go"></param>
    void OnGetRewardClick(GameObject go)
    {
        if (!rewardUIData.CanGet)
        {
            // Shows the translated message with the reputation name and the required level, and
            // does not raise the event.
            UIManager.ShowMessage(this, string.Format(TranslationHelper.Translate("Msg_NeedSomeLevelUpTo"), rewardUIData.Name, rewardUIData.Reward.Level));
            return;
        }
        // With no subscriber, a valid click does nothing.
        if (GetRewardEvent != null)
        {
            GetRewardEvent.Invoke(rewardUIData.Reward.Level);
        }
    }

    #endregion
    #region 工具
    /// <summary>
    /// 重新激活
    /// </summary>
    public void ReActive()
    {
        // Only an active, enabled item is toggled; switching it off and on reruns OnDisable and
        // OnEnable on it and its children.
        if (!isActiveAndEnabled)
        {
            return;
        }
        NGUITools.SetActive(gameObject, false);
        NGUITools.SetActive(gameObject, true);
    }
    #endregion
}
