/*
 * Lets the player pick one big reward and exchange lottery score for it. RenewData compares the
 * score with BigRewardScore, shows how many exchanges it covers, and fills each tab's icon from
 * BigRewardList. Tabs without a reward are locked. OnTabChange records the checked tab, which
 * enables the confirm button. onConfirmClick sends ExchangeBigReward for the icon at the tab's
 * Value and closes the view. The choice is cleared on opening and on disable.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Destiny;
using Destiny.Core;
using Destiny.Framework;

using Destiny.Game;

/// <summary>
/// 扭蛋界面，积分兑换大奖选择界面
/// </summary>
public class LotteryChooseContent : EffectAnimator
{
    public List<ItemIcon> listRewardItems;          // 大奖物品图标
    public List<TabButtonBase> listTabs;            // 大奖选择页签
    public ButtonBase btnConfirm;                   // 确认兑换按钮
    public UILabel txtExchangeTims;                 // 当前可兑换次数

    private LotteryDisplay mDisplay;                // 扭蛋机显示信息
    /// <summary>
    /// Null until a tab is checked; the confirm button stays disabled while it is null.
    /// </summary>
    private TabButtonBase chooseTab;                // 当前选中的页签

    private void Start()
    {
        UIEventListener.Get(btnConfirm.gameObject).onClick = onConfirmClick;
        // Hovering a tab shows the tooltip for its reward.
        listTabs.ForEach(t => UIEventListener.Get(t.gameObject).onTooltip = onItemToolTip);
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        // Clearing the choice on hide means a later opening never exchanges a reward picked
        // earlier.
        listTabs.ForEach(t => t.Checked = false);
        chooseTab = null;
    }

    /// <summary>
    /// 打开动画结束调用
    /// </summary>
    public override void OnOpenFinished()
    {
        base.OnOpenFinished();
        listTabs.ForEach(t => t.Checked = false);
        chooseTab = null;
    }

    /// <summary>
    /// 重置数据
    /// </summary>
    public void RenewData(LotteryDisplay argDisplay)
    {
        mDisplay = argDisplay;
        listTabs.ForEach(t => t.Checked = false);

        // Uses the same RootID score as the progress bar on the draw panel.
        int score = LotteryHelper.GetLotteryScore(LocalCache.Gamer.LotteryData, mDisplay.Data.RootID);
        bool valid = score >= mDisplay.BigRewardScore;
        if (valid)  // 可以兑换
        {
            // Whole exchanges covered, e.g. 250 against 100 gives 2.
            var num = (int)Math.Floor(score * 1.0f / mDisplay.BigRewardScore);
            UIHelper.SetTransFormat(txtExchangeTims, "Msg_DQKDHCS", num);
        }
        // With too little score, neither the confirm button nor the count is shown.
        UnityHelper.SetGOActive(btnConfirm, valid);
        UnityHelper.SetGOActive(txtExchangeTims, valid);
        renewReward();
    }

    /// <summary>
    /// 刷新大奖列表
    /// </summary>
    private void renewReward()
    {
        // Icons, tabs and rewards are matched by index, and the count comes from the icon list.
        for (int count = listRewardItems.Count, i = 0; i < count; i++)
        {
            TabButtonBase tab = listTabs.Get(i);
            ItemIcon icon = listRewardItems.Get(i);
            MaterialItem reward = mDisplay.BigRewardList.Get(i);
            if (reward != null)
            {
                // A positive ItemID is an item reward; otherwise the entry is shown as a currency
                // amount.
                if (reward.ItemID > 0)
                {
                    icon.SetData(reward.ToItem());
                }
                else
                {
                    icon.SetGameValue(reward.ToGameValue());
                }
                icon.NeedNum = true;
                UnityHelper.SetGOActive(icon, true);
                // Only tabs with a reward can be chosen.
                tab.Locked = false;
            }
            else
            {
                UnityHelper.SetGOActive(icon, false);
                if (icon.NameLabel != null)
                {
                    icon.NameLabel.text = string.Empty;
                }
                tab.Locked = true;
            }
        }
        // Disabled until a tab is chosen.
        btnConfirm.SetButtonEnable(chooseTab != null, false, false);
    }

    /// <summary>
    /// 页签切换
    /// </summary>
    public void OnTabChange(TabButtonBase tab)
    {
        // Unchecking events are ignored, so the last checked tab stays chosen.
        if (!tab.Checked)
        {
            return;
        }
        chooseTab = tab;
        btnConfirm.SetButtonEnable(chooseTab != null, false, false);
    }

    /// <summary>
    /// 确认兑换
    /// </summary>
    private void onConfirmClick(GameObject go)
    {
        if (chooseTab == null)
        {
            UIManager.ShowTransMessage(this, "Msg_QXZJL");
            return;
        }
        if (mDisplay != null)
        {
            // A tab's Value is used as the index into the icon list, matching the order set in
            // renewReward.
            ItemIcon icon = listRewardItems.Get(chooseTab.Value);
            // An icon with ItemID 0 sends nothing and leaves the view open.
            if (icon.ItemID == 0)
            {
                return;
            }
            // Only the item ID is sent; the panel refreshes through the LotteryExchange event.
            ClientHelper.SendRequest(this, GameRequestType.ExchangeBigReward, mDisplay.LotteryID, icon.ItemID);
            Close(null);
        }
    }

    /// <summary>
    /// 显示物品提示
    /// </summary>
    private void onItemToolTip(GameObject go, bool isToolTip)
    {
        // Objects without a TabButtonBase, and icons without an item, show no tip.
        TabButtonBase tab = go.GetComponent<TabButtonBase>();
        if (tab == null)
        {
            return;
        }
        ItemIcon icon = listRewardItems.Get(tab.Value);
        if (icon == null || icon.Item == null)
        {
            return;
        }
        // The same handler hides the tip when the hover ends.
        if (isToolTip)
        {
            Tip.ShowItemTip(icon.Item, icon.gameObject, TipPosition.Crosswise, isToolTip);
        }
        else
        {
            Tip.Hide();
        }
    }
}
