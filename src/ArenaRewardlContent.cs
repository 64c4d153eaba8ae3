/*
 * Lists the best-rank rewards for the player's arena group and refreshes their buttons when a
 * reward is claimed. RenewData uses the player's shadow group to choose between the kings-group
 * and normal reward sources, and shows the matching best rank. It then fills a reused pool of
 * reward items under the grid. While enabled, the component is bound to the notifier, so
 * OnRewardGetted runs on each reward history event and tells every pooled item to renew its
 * button.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Linq;
using Destiny.Core;
using Destiny.Game;
using Destiny.Framework;

/// <summary>
/// 竞技场历史排名奖励界面
/// </summary>
public class ArenaRewardlContent : EffectAnimator
{
    /// <summary>
    /// 界面上方的字信息
    /// </summary>
    public UILabel txtTitle;

    /// <summary>
    /// 当前最高排名
    /// </summary>
    public UILabel txtRankPrefix;
    /// <summary>
    /// 最大排名
    /// </summary>
    public UILabel txtMaxRank;

    /// <summary>
    /// 装载物品的网格
    /// </summary>
    public UIGrid gridItemOuter;

    /// <summary>
    /// 奖励列表
    /// </summary>
    public List<ArenaRewardItem> listRewardItem = new List<ArenaRewardItem>();

    public UIScrollView mScroller;

    private void Start()
    {
        txtTitle.text = TranslationHelper.Translate("Msg_PMJL");
        txtRankPrefix.text = TranslationHelper.Translate("Msg_ZGPM") + ":";
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        ClientNotifier.GetInstance().Bind<ArenaRewardlContent>(this);
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        ClientNotifier.GetInstance().Unbind<ArenaRewardlContent>(this);
    }

    /// <summary>
    /// 刷新界面数据
    /// </summary>
    public void RenewData()
    {
        ArenaGamerData shadow = LocalCache.Gamer.ArenaShadowData;

        var arenaData = LocalCache.Gamer.ArenaData;

        // If either piece of data is missing, the labels and list keep whatever they showed
        // before.
        if (arenaData == null || shadow == null)
        {
            return;
        }

        List<RewardSource> listRewardSource = null;
        //王者组
        if (shadow.GroupID == 1)
        {
            txtMaxRank.text = arenaData.BestKingsGroupRank.ToString();

            // Sources with a negative SourceVersion are dropped. Ordering by a bool puts unclaimed
            // rewards (false) before claimed ones (true), and because OrderBy is stable, ties keep
            // their cache order.
            listRewardSource = SourceCache<RewardSource>.GetSourceList().Where(t => t.SourceVersion >= 0 && t.Type == RewardType.ArenaBestKingsRank).
                                                            OrderBy(t => RewardHelper.IsRewardGetted(t.RewardID)).ToList();
        }
        else
        {
            txtMaxRank.text = arenaData.BestNormalGroupRank.ToString();

            listRewardSource = SourceCache<RewardSource>.GetSourceList().Where(t => t.SourceVersion >= 0 && t.Type == RewardType.ArenaBestRank).
                                                            OrderBy(t => RewardHelper.IsRewardGetted(t.RewardID)).ToList();
        }

        var count = listRewardSource.Count;

        // Only the first count items are set and shown; items left over from a longer earlier list
        // are hidden.
        for (int i = 0; i < count; i++)
        {
            ArenaRewardItem item = _getItem(i);

            UnityHelper.SetGOActive(item, true);

            item.SetData(listRewardSource.Get(i));
        }

        // For example, with 8 pooled items and 5 sources, items 5 to 7 are hidden.
        for (int i = count; i < listRewardItem.Count; i++)
        {
            UnityHelper.SetGOActive(listRewardItem.Get(i), false);
        }

        //重新定位
        gridItemOuter.Reposition();

        //重新定位滚动条
        UnityHelper.SetGOActive(mScroller, false);
        // Turning the scroll view off and on again after the grid reposition makes it run its
        // disable and enable handling against the new content.
        UnityHelper.SetGOActive(mScroller, true);
    }

    [Observer(GameLogType.RewardHistoryAdd)]
    public void OnRewardGetted(GameEvent evt)
    {
        // Every pooled item renews its button status, including the hidden ones.
        int rewardID = evt.GetInt(0);

        int count = listRewardItem.Count;

        for (int i = 0; i < count; i++)
        {
            listRewardItem.Get(i).RenewBtnStatus();
        }
    }

    private ArenaRewardItem _getItem(int index)
    {
        // CreateComponent is given the pool list, the index, the prefab path and the grid as
        // parent. Position and rotation are then reset so the grid's Reposition controls
        // placement.
        ArenaRewardItem item = UnityHelper.CreateComponent<ArenaRewardItem>(
            listRewardItem, index, "UI/Components/Arena/ArenaRewardItem", gridItemOuter.transform);

        item.transform.localPosition = Vector3.zero;
        item.transform.localRotation = Quaternion.Euler(Vector3.zero);

        return item;
    }
}
