/*
 * Shows the void trial rule panel. Start fills the fixed labels with translated text once, and
 * RenewData refreshes the completed-floor label and the reward icons for the next reward tier.
 * RenewData picks the first reward tier whose CompareValue is at or above the completed floor.
 * That tier's game values fill the icon slots first, then its items, and any slots left over are
 * hidden.
 */
using System.Collections.Generic;
using System.Linq;
using Destiny.Framework;
using Destiny.Game;

public class VoidRuleContent : EffectAnimator
{
    public UILabel txtTile = null;      //虚空试炼
    public UILabel txtFloorPrefix = null;      //当前层数：
    public UILabel txtFloor = null;
    public UILabel txtRewardPrefix = null; //奖励一次性奖励：
    public List<ItemIcon> listIcon = null;
    public UILabel txtRulePrefix = null;    
    public UILabel txtRule = null;

    /// <summary>
    /// Reward tiers of type VoidTestRank, sorted ascending by CompareValue; built on the first
    /// RenewData call and reused on later calls.
    /// </summary>
    List<RewardSource> mRewardList = null;

    //// Use this for initialization
    void Start()
    {
        txtTile.text = TranslationHelper.Translate("Msg_XKSLPHB");
        txtFloorPrefix.text = TranslationHelper.Translate("Msg_DQCS");
        txtRewardPrefix.text = TranslationHelper.Translate("Msg_JSJLTS");
        txtRulePrefix.text = TranslationHelper.Translate("Msg_GZSM");

        txtRule.text = TranslationHelper.Translate("Msg_XKSLRULES");
    }

    public void RenewData()
    {
        var gamerVoid = LocalCache.Gamer.VoidTestData;

        if (gamerVoid != null)
        {
            // The floor label keeps its previous text when the gamer has no void data.
            txtFloor.text = string.Format(TranslationHelper.Translate("Msg_DJC"), gamerVoid.CompleteFloor);
        }

        if (mRewardList == null)
        {
            mRewardList = SourceCache<RewardSource>
                .GetSourceList()
                .Where(t => t.SourceVersion >= 0 && t.Type == RewardType.VoidTestRank)
                .OrderBy(t => t.CompareValue)
                .ToList();
        }

        // With no void data the floor counts as 0, so the lowest tier is chosen.
        int curFloor = gamerVoid == null ? 0 : gamerVoid.CompleteFloor;
        // Find takes the first match in ascending order. For example, with tiers 10, 20 and 30,
        // floor 15 gives the 20 tier, floor 20 also gives the 20 tier, and floor 31 gives null.
        var nexFloorReward = mRewardList.Find(t => t.CompareValue >= curFloor);
        if (nexFloorReward == null)
        {
            // The floor is past the last tier, so every icon slot is hidden.
            listIcon.ForEach(t => UnityHelper.SetGOActive(t, false));
            return;
        }

        // Index of the next free icon slot, shared by both loops so items follow the game values.
        int index = 0;
        int count = nexFloorReward.RewardValueList.Count;
        for (int i = 0; i < count; i++)
        {
            // Rewards beyond the number of icon slots are not shown.
            if (listIcon.Count > index)
            {
                var icon = listIcon.Get(index);
                icon.SetGameValue(nexFloorReward.RewardValueList.Get(i));
                icon.NeedNum = true;
                icon.ShowTip = true;
                UnityHelper.SetGOActive(icon, true);
                index++;
            }
        }

        count = nexFloorReward.RewardItemList.Count;
        for (int i = 0; i < count; i++)
        {
            if (listIcon.Count > index)
            {
                var icon = listIcon.Get(index);
                icon.SetData(nexFloorReward.RewardItemList.Get(i));
                icon.NeedNum = true;
                icon.ShowTip = true;
                UnityHelper.SetGOActive(icon, true);
                index++;
            }
        }

        // Hides the unfilled slots. For example, 2 values and 1 item with 5 slots leaves slots 3
        // and 4 hidden.
        for (int i = index; i < listIcon.Count; i++)
        {
            var icon = listIcon.Get(i);
            UnityHelper.SetGOActive(icon, false);
        }
    }
}
