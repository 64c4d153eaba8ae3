/*
 * Fills a scrollable table with quest items grouped by zone. The list is either the player's
 * quests from QuestHelper or one built from configured drama quests the player could accept. Both
 * go through QuestUIHelper.ToZoneQuestList and are shown by ReShow, which uses listCacheItems and
 * _getQuestItem to supply QuestRegionItems. txtNone is shown by scaling when a list is empty.
 */
using Destiny.Game;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Destiny.Framework;

public class TabRegionQuest : MonoBehaviour
{
    public UITable tableOuter;
    public UIScrollView mScoller;
    public UILabel txtNone;

    private List<QuestRegionItem> listCacheItems = new List<QuestRegionItem>();



    #region Logic

    public void RenewData()
    {
        RefreshQuestList();
    }

    void OnEnable()
    {
        tableOuter.Reposition();

        // Deactivating and reactivating the scroll view runs its disable and enable handlers
        // before ResetPosition moves it back to its start.
        UnityHelper.SetGOActive(mScoller, false);
        UnityHelper.SetGOActive(mScoller, true);

        mScoller.ResetPosition();
    }

    private void RefreshQuestList(int flag = 0)
    {
        // The flag is passed to GetQuestListByTag; RenewData always uses 0.
        var itemList = QuestHelper.GetQuestListByTag(flag);
        var zoneItemList = QuestUIHelper.ToZoneQuestList(itemList);

        listCacheItems.ReShow(zoneItemList, _getQuestItem);
        tableOuter.Reposition();

        if (txtNone != null)
        {
            // Emptiness is judged on the quest count before zone grouping.
            txtNone.transform.localScale = itemList.Count <= 0 ? Vector3.one : Vector3.zero;
            txtNone.SetTransText("Msg_NoneAcceptQuestData");
        }
    }
    public void RenewAcceptQuest()
    {
        // Starts from every Drama and DramaBranch source, then drops quests already rewarded,
        // quests CanAccept rejects, and quests marked hidden in the panel.
        var cfgDataList = SourceCache<QuestSource>.GetSourceList().Where(q => q != null && (q.Type == QuestType.Drama || q.Type == QuestType.DramaBranch)).ToList();

        cfgDataList.RemoveAll(q => QuestHelper.HasRewardedQuest(q.QuestID));
        cfgDataList.RemoveAll(q => !QuestHelper.CanAccept(q));
        cfgDataList.RemoveAll(q => q.IsHideInPanel);
        var itemList = new List<QuestProgress>();
        QuestSource cfg;
        QuestProgress progress;
        for (int i = 0, end = cfgDataList.Count; i < end; i++)
        {
            cfg = cfgDataList.Get(i);
            // Each remaining quest is wrapped in a new QuestProgress with UnGet status and
            // objectives built from its source, so it is shown as an unaccepted quest.
            progress = new QuestProgress
            {
                SourceID = cfg.SourceID,
                ObjectiveList = QuestHelper.GetProgressList(cfg.ObjectiveList),
                QuestStatus = QuestStatus.UnGet
            };
            itemList.Add(progress);
        }
        var zoneItemList = QuestUIHelper.ToZoneQuestList(itemList);
        listCacheItems.ReShow(zoneItemList, _getQuestItem);
        tableOuter.Reposition();

        if (txtNone != null)
        {
            txtNone.transform.localScale = itemList.Count <= 0 ? Vector3.one : Vector3.zero;
            txtNone.SetTransText("Msg_NoneUngetQuestData");
        }
    }

    /// <summary>
    /// 设置任务指引
    /// </summary>
    public void RenewGuideQuest(List<QuestGuide> guideList)
    {
        // Only items that are active and enabled receive the guide list.
        for (int i = 0; i < listCacheItems.Count; i++)
        {
            var item = listCacheItems.Get(i);
            if (item.isActiveAndEnabled)
            {
                item.RenewQuestGuide(guideList);
            }
        }
    }

    private QuestRegionItem _getQuestItem(int index)
    {
        // Rotation and position are reset; tableOuter.Reposition after ReShow places the items.
        var item = listCacheItems.CreateComponent(index, "UI/Components/Quest/QuestRegionItem", tableOuter.transform);
        item.transform.localRotation = Quaternion.Euler(Vector3.zero);
        item.transform.localPosition = Vector3.zero;

        return item;
    }

    #endregion
    private void OnGetRewardEvent(int questID)
    {
        ClientHelper.SendRequest(this, GameRequestType.QuestComplete, new object[] { questID });
    }
    private void OnRewardIconPress(bool isPress, Item item, GameValue gameValue, GameObject go)
    {
        // A null item is ignored. Pressing shows the item tip beside the icon, and releasing hides
        // it.
        if (item == null) { return; }
        if (isPress)
        {
            Tip.ShowItemTip(item, go, TipPosition.Crosswise);
        }
        else
        {
            Tip.Hide();
        }
    }
}
