/*
 * Shows the arena rules, the player's current and best rank, the full rank reward table for their
 * group, and the rewards their current rank earns. Start sets the rule texts once, and renewData
 * runs on every OnEnable, reading the shadow data from LocalCache. The reward table fills a pooled
 * list through UnityHelper.ReShow. The current-rank rewards fill a fixed list of icons, currency
 * values first and items after, and any icons left over are hidden.
 */
using Destiny.Core;
using Destiny.Framework;
using Destiny.Game;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// 竞技场规则界面
/// </summary>
public class ArenaRuleContent : EffectAnimator
{
    //当前排名
    public UILabel NowRankTxt;
    //历史排名
    public UILabel HistoryRankTxt;
    //竞技场玩法描述
    public UILabel RuleTxt;
    public UILabel TopRuleTxt;
    //奖励描述文本
    public UILabel txtRewardTitle;
    //自己当前排名奖励
    public List<GameValueIcon> selfRewardList;
    //自己当前排名奖励网格
    public UIGrid gridCurRewardOuter;
    //奖励描述文本
    public UILabel txtNoneReward;


    public List<ArenaRankRewardItem> RewardItemList;

    public GameObject ItemPrefab;
    public UIGrid gridRewardItemOuter;
    public UITable tableContent;

    /// <summary>
    /// These hold the translated rule texts once Start has set them.
    /// </summary>
    private string RULE = string.Empty;
    private string TOP_RULE = string.Empty;

    private void Start()
    {
        RULE = TranslationHelper.Translate("Msg_ARENARULE");
        TOP_RULE = TranslationHelper.Translate("Msg_ARENATOPRULE");
        RuleTxt.text = RULE;
        TopRuleTxt.text = TOP_RULE;
    }

    protected override void OnEnable()
    {
        base.OnEnable();

        // On the first activation OnEnable runs before Start, so the rank data is filled before
        // the rule texts are set; later activations refresh the ranks each time.
        renewData();
    }

    private void renewData()
    {
        ArenaGamerData myShadowData = LocalCache.Gamer.ArenaShadowData;

        if (myShadowData == null)
        {
            return;
        }

        //如果竞技场阴影数据不为空
        //自己当前排名
        if (myShadowData.GroupID == 1)
        {
            // GroupID 1 is the kings group and gets its own label; other groups look up their name
            // from the ID as a string.
            NowRankTxt.text = string.Format(string.Empty + TranslationHelper.Translate("Msg_WZZ") + "{0}" + TranslationHelper.Translate("Msg_Mn") + string.Empty, myShadowData.Rank);
        }
        else
        {
            string groupName = ArenaUIHelper.GetGroupName(myShadowData.GroupID.ToString());
            NowRankTxt.text = string.Format("{0}{1}" + TranslationHelper.Translate("Msg_Mn") + string.Empty, groupName, myShadowData.Rank);
        }

        //排名历史
        if (myShadowData.BestKingGroupRank > 0)
        {
            // A positive best kings-group rank is shown with the kings label. Otherwise BestRank
            // is shown with the current group name, placed by {1} before the rank in {0}.
            HistoryRankTxt.text = string.Format("/" + TranslationHelper.Translate("Msg_ZGPM") + "：" + TranslationHelper.Translate("Msg_WZZ") + "{0}" + TranslationHelper.Translate("Msg_Mn") + string.Empty, myShadowData.BestKingGroupRank);
        }
        else
        {
            string groupName = ArenaUIHelper.GetGroupName(myShadowData.GroupID.ToString());
            HistoryRankTxt.text = string.Format("/" + TranslationHelper.Translate("Msg_ZGPM") + "：{1}{0}" + TranslationHelper.Translate("Msg_Mn") + string.Empty, myShadowData.BestRank, groupName);
        }

        //排名奖励
        List<RewardSource> rewardSourceCache = SourceCache<RewardSource>.GetSourceList().ToList();

        // The default list is the ArenaRank rewards sorted ascending by CompareValue; for group 1
        // it is replaced by the ArenaKingsRank rewards.
        List<RewardSource> rewardSourceList = rewardSourceCache.FindAll(t => t.Type == RewardType.ArenaRank).OrderBy(t => t.CompareValue).ToList();

        txtRewardTitle.text = string.Empty + TranslationHelper.Translate("Msg_SLZJLJS") + "：";

        if (myShadowData.GroupID == 1)
        {
            //王者组
            rewardSourceList = rewardSourceCache.FindAll(t => t.Type == RewardType.ArenaKingsRank).OrderBy(t => t.CompareValue).ToList();
            txtRewardTitle.text = string.Empty + TranslationHelper.Translate("Msg_WZZJLJS") + "：";
        }

        UnityHelper.ReShow<ArenaRankRewardItem, RewardSource>(RewardItemList, rewardSourceList, _getItem);

        gridRewardItemOuter.Reposition();

        //当前排名可领取奖励
        RewardSource curSource = rewardSourceList.Find(i => i.CompareValue >= myShadowData.Rank);

        if (curSource != null)
        {
            UnityHelper.SetGOActive(txtNoneReward, false);
            UnityHelper.SetGOActive(gridCurRewardOuter, true);

            // curStart counts the icons used so far: values fill first, then items, and entries
            // beyond selfRewardList.Count are skipped. For example, 4 icons, 2 values and 3 items
            // fill icons 0 to 3 and drop the third item.
            int curStart = 0;

            int endIndex = curSource.RewardValueList.Count;
            //加载金币、水晶、积分、体力
            for (int i = 0; i < endIndex; i++)
            {
                //总数要小于可显示上限
                if (selfRewardList.Count > curStart)
                {
                    var curItem = selfRewardList.Get(curStart);

                    curItem.SetData(curSource.RewardValueList.Get(i));

                    UnityHelper.SetGOActive(curItem, true);
                    curStart++;
                }
            }

            endIndex = curSource.RewardItemList.Count;
            for (int i = 0; i < endIndex; i++)
            {
                if (selfRewardList.Count > curStart)
                {
                    var curItem = selfRewardList.Get(curStart);

                    curItem.SetData(curSource.RewardItemList.Get(i));

                    UnityHelper.SetGOActive(curItem, true);
                    curStart++;
                }
            }

            // Icons left over from a previous, longer reward are hidden here.
            for (int i = curStart; i < selfRewardList.Count; i++)
            {
                var curItem = selfRewardList.Get(i);
                UnityHelper.SetGOActive(curItem, false);
            }
        }
        else
        {
            UnityHelper.SetGOActive(txtNoneReward, true);
            UnityHelper.SetGOActive(gridCurRewardOuter, false);
        }

        tableContent.Reposition();
    }

    private ArenaRankRewardItem _getItem(int index)
    {

        // Items are created from ItemPrefab under the reward grid and kept in RewardItemList for
        // reuse.
        ArenaRankRewardItem item = UnityHelper.CreateComponent<ArenaRankRewardItem>(
            RewardItemList, index, ItemPrefab, gridRewardItemOuter.transform);

        return item;
    }
}
