/*
 * Fills an achievement quest panel and its progress bar whenever the component is enabled or
 * RefreshQuestList is called. RefreshQuestList sets the bar from the rewarded share of main quests
 * and sorts the quests that match questFlag. It then rebuilds the pooled item list through
 * UnityHelper.ReShow, with _getQuestItem as the factory, and updates the point label. Reward
 * clicks on items go to the AchievmentWindow found in Start, which sends the completion request.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Destiny.Framework;
using Destiny.Game;
using System.Linq;

public class AchievementQuest : MonoBehaviour
{
    public int questFlag;
    public ProgressBar PBAchievement;
    public Transform questListOuter;
    public UIScrollView scrollView;
    public Transform EmptyObj;
    public ButtonBase btnConfirm;
    public UILabel txtCurrentPoint;

    private AchievmentWindow _questWindowController;

    private List<QuestAchievementItem> list_cache_item = new List<QuestAchievementItem>();

    void Start()
    {
        _questWindowController = FindObjectOfType<AchievmentWindow>();

        UIEventListener.Get(btnConfirm.gameObject).onClick = onConfirmClick;
    }

    void OnEnable()
    {
        RefreshQuestList();
    }

    public void RefreshQuestList(int flag = -1)
    {
        UnityHelper.SetGOActive(btnConfirm, false);

        renewAchievementNum();

        var questList = QuestHelper.GetQuestListByTag(questFlag);
        // LINQ sorting is stable, so the second sort puts completed quests first while each group
        // keeps ascending Data.Order.
        questList = questList.OrderBy(t => t.Data.Order).OrderByDescending(t => t.HasComplete).ToList();

        var achievementlist = QuestHelper.GetAchievementQuestList(questList);

        UnityHelper.ReShow<QuestAchievementItem, object>(list_cache_item, achievementlist, _getQuestItem);
        UnityHelper.RepositionUITable(questListOuter.gameObject);

        // Zero scale hides the empty-state object. The check uses questList, not the achievement
        // list built from it.
        EmptyObj.localScale = questList.Count > 0 ? Vector3.zero : Vector3.one;

        txtCurrentPoint.text = LocalCache.Gamer.AchievementPoint.ToDigital(); ;
    }

    void renewAchievementNum()
    {
        var questList = SourceCache<QuestSource>.GetSourceList().Where(t => t.Type == QuestType.Main).ToList();

        var rewardedCount = 0;
        for (int i = 0; i < questList.Count; i++)
        {
            if (QuestHelper.HasRewardedQuest(questList.Get(i).QuestID))
            {
                rewardedCount++;
            }
        }

        // Math.Max keeps the divisor at least 1, so the bar reads 0 when there are no main quests.
        // With 3 of 12 rewarded, it reads 0.25 and "3/12".
        var pbValue = rewardedCount * 1.0f / Math.Max(1, questList.Count);

        PBAchievement.SetText(rewardedCount + "/" + questList.Count, pbValue);

    }

    private QuestAchievementItem _getQuestItem(int index)
    {
        var questItem = UnityHelper.CreateComponent<QuestAchievementItem>(list_cache_item, index,
            "UI/Components/Quest/QuestAchievementItem", questListOuter);

        // Plain assignment replaces the handler, so an item reused from the cache never stacks a
        // second one.
        questItem.OnRewardClick = OnGetRewardEvent;

        return questItem;
    }

    private void OnGetRewardEvent(int questID)
    {
        _questWindowController.QuestComplete(questID);
    }

    void onConfirmClick(GameObject go)
    {
    }
}
