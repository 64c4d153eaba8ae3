/*
 * Lists the quest progress of one special activity inside a collection, with the most advanced
 * status first. Item components are cached in listCacheItem and rebuilt through _getItem. Each
 * item reports back through two callbacks: one to go to the objective and one to claim a reward.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using Destiny.Game;
using Destiny.Framework;
public class ThemeActivityQuestBoard : MonoBehaviour {

    public UIGrid gridItemOuter;

    public UIScrollView mScroller;

    List<ThemeActivityQuestItem> listCacheItem = new List<ThemeActivityQuestItem>();

    public void RenewData(SpecialActivityCollection collection, int specialActID,bool isReset=false) {
        // A null collection leaves the board as it is and does not activate it.
        if (collection == null) {
            return;
        }
        UnityHelper.SetGOActive(this, true);
        if (isReset) {
            // Only a real tab switch resets the scroll, so refreshes from events keep the player's
            // place.
            mScroller.ResetPosition();
        }
        // Only progress whose SourceID matches the tab's activity ID is kept. It is sorted by
        // Status descending, so higher status values come first.
        List<ThemeActivityProgress_UI> sourceList = collection.ProgressList
            .Where(t=>t.SourceID==specialActID)        
            .Select(t => new ThemeActivityProgress_UI(collection, t))
            .OrderByDescending(t => t.Status).ToList();

        UnityHelper.ReShow(listCacheItem, sourceList, _getItem);
		gridItemOuter.Reposition ();
	}

    void onItemTransportHandler(ThemeActivityProgress_UI progressUIData) {
        if (progressUIData == null || progressUIData.Objective == null) return;
        ObjectiveTriggerHelper.Guide(progressUIData.Objective.TriggerType, progressUIData.Objective.TriggerValue, true);

    }

    void onItemRewardHandler(ThemeActivityProgress_UI progressUIData) {
        // Only status 1 allows a claim; any other value shows the "not completed" message and
        // sends nothing.
        int status = ThemeActivityHelper.GetThemeSpecialActivityStatus(progressUIData);
        if (status != 1) {
            UIManager.ShowTransMessage(this, "GameExceptionType_QuestNotCompleted", false);
            return;
        }     
        if (progressUIData != null && progressUIData.Activity != null&& progressUIData.Group!=null) {
            ClientHelper.SendRequest(this, GameRequestType.GetSpecialActivityReward,
            progressUIData.Activity.UniqueID,
            progressUIData.Group.Group);
        }
    }


    #region Item create

    ThemeActivityQuestItem _getItem(int index) {
        // Callbacks are assigned, not added, so a reused item never ends up with duplicate
        // handlers.
        ThemeActivityQuestItem item = UnityHelper.CreateComponent(listCacheItem, index,
                                        "UI/Components/ThemeActivity/ThemeActivityQuestItem", gridItemOuter.transform);
        item.OnTransportAction = onItemTransportHandler;
        item.OnRewardAction = onItemRewardHandler;
        return item;
    }
    #endregion
}
