/*
 * Fills a scrollable grid with reward icons for one daily activity quest, reusing ItemIcon
 * instances held in listCacheItems. RenewData places positive game values first and then non-empty
 * items, in consecutive grid slots. It then hides the leftover pooled icons and repositions the
 * grid.
 */
using Destiny.Framework;
using Destiny.Game;
using System.Collections.Generic;
using UnityEngine;

public class DailyActivityRewardContent : EffectAnimator
{
    public UILabel txtTitle;
    public UISprite spIcon;
    public UILabel txtObjective;
    public UIGrid gridOuter;
    public UIScrollView gridScroller;

    private List<ItemIcon> listCacheItems = new List<ItemIcon>();

    protected override void OnEnable()
    {
        base.OnEnable();

        gridOuter.Reposition();

        // Turning the scroll view off and on after repositioning makes its enable logic run again
        // against the new grid layout.
        UnityHelper.SetGOActive(gridScroller, false);
        UnityHelper.SetGOActive(gridScroller, true);
    }

    public void RenewData(DailyActivityQuest_UI questUIData)
    {
        if (questUIData == null || questUIData.Objective == null)
            return;
        txtObjective.text = questUIData.Objective.ObjectiveCompleteText;
        txtTitle.text = questUIData.Objective.Text;

        int gridIndex = 0;
        var rewardValues = questUIData.RewardData.RewardValueList;
        for (int i = 0; i < rewardValues.Count; i++)
        {
            // Values of zero or less take no slot, so values [100, 0, 50] fill slots 0 and 1.
            if (rewardValues.Get(i).Value <= 0) continue;

            var rewardValue = rewardValues.Get(i);
            var itemCmp = _getItem(gridIndex);
            itemCmp.SetGameValue(rewardValue);
            gridIndex++;
        }

        var rewardItems = questUIData.RewardData.RewardItemList;
        for (int i = 0; i < rewardItems.Count; i++)
        {
            var item = rewardItems.Get(i);
            // Null items or items without Data are also skipped without taking a slot.
            if (item == null || item.Data == null)
                continue;

            var itemCmp = _getItem(gridIndex);
            itemCmp.SetData(item);
            gridIndex++;
        }

        // 除了前面用过的隐藏，其他的隐藏掉
        for (int i = gridIndex; i < listCacheItems.Count; i++)
        {
            // Leftover slots go through _getItem, which activates them, and are then deactivated
            // straight after.
            var itemCmp = _getItem(i);
            if (itemCmp != null)
            {
                UnityHelper.SetGOActive(itemCmp, false);
            }
        }

        gridOuter.Reposition();
    }

    private ItemIcon _getItem(int index)
    {
        // Every call sets the icon active and turns on its tip and number display, whether the
        // slot is new or reused.
        var itemCmp = UnityHelper.CreateComponent<ItemIcon>(listCacheItems, index, "UI/Components/ItemIcon", gridOuter.transform);
        UnityHelper.SetGOActive(itemCmp, true);
        itemCmp.ShowTip = true;
        itemCmp.NeedNum = true;
        return itemCmp;
    }
}
