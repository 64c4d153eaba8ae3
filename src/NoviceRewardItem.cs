/*
 * Row for one novice quest. SetData takes a Quest_UI, stores its QuestID, shows the first
 * objective's text and fills the reward icons. RenewItemStatus then sets the claim button from
 * quest progress and the number of unlocked days. A click hands the stored quest ID to
 * OnGetRewardAction rather than sending a request itself.
 */
using System.Collections.Generic;
using Destiny.Framework;
using Destiny.Game;
using UnityEngine;
using System;

public class NoviceRewardItem : MonoBehaviour, IDataFill
{
    public List<ItemIcon> list_itemIcon = new List<ItemIcon>();
	public UILabel TxtQuestName;
	public ButtonBase BtnGetReward;
    public Transform transCompleted;

	public Action<int> OnGetRewardAction;

    public UIGrid gridOuter;

    private int mQuestID;

	void Start()
	{
		BtnGetReward.Label.text = TranslationHelper.Translate("Msg_LQ");
		UIEventListener.Get(BtnGetReward.gameObject).onClick = getRewardClick;
	}

	public void SetData(object obj)
	{
	    // The cast throws for objects of other types, so only a null reaches the early return.
	    var outer = (Quest_UI)obj;
	    if (outer == null)
	    {
	        return;
	    }
        mQuestID = outer.QuestID;

        var questData = outer.QuestSource;
		// Requires at least one objective, since index 0 is read directly.
		TxtQuestName.text = questData.ObjectiveList[0].Text;
	    
        renewRewardItem(questData);
        RenewItemStatus();
	}

    public void RenewItemStatus()
    {
        int maxOrder = LocalCache.Gamer.NoviceRewardDays;
        QuestProgress queset = QuestHelper.GetFiveQuest(mQuestID);

        // Enabled only when progress exists, the quest is complete and its Order is within
        // NoviceRewardDays. For example, a complete day-4 quest stays disabled while only 3 days
        // are unlocked.
        BtnGetReward.SetButtonEnable(queset != null && queset.HasComplete && queset.Data.Order <= maxOrder);

        // A quest that has been rewarded shows the completed marker in place of the button.
        bool isCompleted = QuestHelper.HasRewardedQuest(mQuestID);
        transCompleted.localScale = !isCompleted ? Vector3.zero : Vector3.one;
        UnityHelper.SetGOActive(BtnGetReward, !isCompleted);
    }

	private void renewRewardItem(QuestSource questData)
	{
		int rewardIconsCount = list_itemIcon.Count;
		var list_gameValue = questData.RewardValueList;
		int iconIndex = 0;
		for (int i = 0; i < list_gameValue.Count; i++)
		{
		    // Values and then items share iconIndex. A null icon ends each loop early.
		    var icon = CollectionHelper.Get(list_itemIcon, iconIndex);
		    if (icon == null)
		    {
		        break;
		    }

            UnityHelper.SetGOActive(icon, true);
            icon.SetGameValue(list_gameValue.Get(i));
		    icon.NeedNum = true;
		    icon.ShowTip = true;

		    iconIndex++;
		}

		var list_itemID = questData.RewardItemList;
		for (int i = 0; i < list_itemID.Count; i++)
		{
            var icon = CollectionHelper.Get(list_itemIcon, iconIndex);
            if (icon == null)
            {
                break;
            }

            UnityHelper.SetGOActive(icon, true);
            icon.SetData(list_itemID.Get(i).ToItem());
            icon.NeedNum = true;
            icon.ShowTip = true;

            iconIndex++;
		}

		for (int i = iconIndex; i < rewardIconsCount; i++)
		{
            var icon = CollectionHelper.Get(list_itemIcon, i);
            if (icon == null)
            {
                break;
            }

            UnityHelper.SetGOActive(icon, false);
		}

        // Repositions the grid after the visibility changes, so hidden icons leave no gaps.
        gridOuter.Reposition();
	}
	
	private void getRewardClick(GameObject go)
	{
		if (OnGetRewardAction != null)
		{
			OnGetRewardAction(mQuestID);
		}
	}
}
