/*
 * Shows the player's best arena rank, the rank gain and an optional currency reward icon, then
 * lays out the table. RenewData writes the labels and hands the reward amount to renewReward,
 * which hides the reward area when the amount is zero.
 */
using Destiny.Core;
using Destiny.Framework;
using Destiny.Game;
using UnityEngine;
/// <summary>
/// 竞技场历史排名界面
/// </summary>
public class ArenaHistoryRankContent : EffectAnimator
{
    public UILabel txtHistory;
    public UILabel txtUpgradeRank;

    public GameObject rewardObj;
    public Transform transOuter;

    public UITable TableContent;

    private ItemIcon rewardItem;

    protected override void Awake()
    {
        base.Awake();
        // DontDestroyOnLoad keeps this object alive when a new scene loads.
        DontDestroyOnLoad(this);
    }

    /// <summary>
    /// 刷新界面数据
    /// </summary>
    public void RenewData(int upgradeRank, int curRank, int group, int rmb, ArenaGamerData arenaGamer)
    {
        // The bracketed hex codes are NGUI colour markup, and curRank fills the {0} slot between
        // the translated texts.
        txtHistory.text = string.Format("[F7B64F]" + TranslationHelper.Translate("Msg_LSZGPM") + "[-] [FFFFFF]{0}[-]  [F7B64F]" + TranslationHelper.Translate("Msg_Mn") + "[-]", curRank);
        txtUpgradeRank.text = upgradeRank.ToString();

        renewReward(rmb);

        // Reposition runs after renewReward, so the table is laid out with the reward area already
        // shown or hidden.
        TableContent.Reposition();
    }

    private void renewReward(int rewardRMB)
    {
        if (rewardRMB != 0)
        {
            NGUITools.SetActive(rewardObj, true);

            // The ItemIcon is created on the first nonzero call and reused on later refreshes.
            if (rewardItem == null)
            {
                rewardItem = UnityHelper.CreateContent<ItemIcon>(
                    this, "UI/Components/ItemIcon", transOuter);
            }
            ItemIcon item = rewardItem;

            item.NeedNum = true;

            item.SetGameValue(
                new GameValue() { Type = GameValueType.RMB, Value = rewardRMB });

            UnityHelper.RepositionUITable(transOuter.gameObject);
        }
        else
        {
            NGUITools.SetActive(rewardObj, false);
        }
    }
}
