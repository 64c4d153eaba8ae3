/*
 * Builds the academy queue list. RefreshQueue merges optional new data into the cached queue list,
 * re-sorts it by Data.Order and writes it back. It then shows the existing queues, followed by
 * unlockable and locked entries. Items are reused or created per index through _GetAcademyItem,
 * and each click stores the clicked queue id.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using Destiny.Framework;
using Destiny.Game;

public class AcademyCultureContent : MonoBehaviour
{
    public Transform ItemParent;
    List<AcademyCultureItem> cacheListItem = new List<AcademyCultureItem>();
    int _CurrentQueueID;

    AcademyBuildingController _controller;

    /// <summary>
    /// 设置Controller
    /// </summary>
    /// <param name="cont"></param>
    public void SetController(AcademyBuildingController cont)
    {
        _controller = cont;
    }

    public void InitData()
    {
        RefreshQueue();
    }

    /// <summary>
    /// 刷新队列。
    /// </summary>
    public void RefreshQueue(AcademyQueueData data = null)
    {
        AcademyHelper.RefreshAcademyList(LocalCache.Gamer.AcademyData.QueueList, data);
        // Reassigning keeps the cached list itself sorted, not just this view.
        LocalCache.Gamer.AcademyData.QueueList = LocalCache.Gamer.AcademyData.QueueList
            .OrderBy(t => t.Data.Order)
            .ToList();
        var list = LocalCache.Gamer.AcademyData.QueueList.ToQueueUIList();
        // Display order is existing queues, then unlockable ones, then locked ones.
        list.AddRange(AcademyHelper.GetCanUnlockAcademy());
        list.AddRange(AcademyHelper.GetLockedAcademy());

        UnityHelper.ReShow(cacheListItem, list, _GetAcademyItem);

        // Repositioning after ReShow lays out items that were just added or reused.
        UnityHelper.RepositionUITable(ItemParent.gameObject);
    }


    void OnItemClick(int queueID, bool isCancel = false)
    {
        _CurrentQueueID = queueID;
    }

    AcademyCultureItem _GetAcademyItem(int index)
    {
        var item = UnityHelper.GetOrCreateNewComponent(cacheListItem, index, () =>
        {
            // A new item is parented under ItemParent with zero position and unit scale, and its
            // click is wired to OnItemClick.
            var itemObj = AssetBundleLoader.getInstance().CreateGameObject("UI/Components/Academy/AcademyCultureItem");
            itemObj.transform.parent = ItemParent;
            itemObj.transform.localPosition = Vector3.zero;
            itemObj.transform.localScale = Vector3.one;
            var cultureItem = itemObj.GetComponent<AcademyCultureItem>();
            cultureItem.OnClickAction = OnItemClick;
            return cultureItem;
        });

        return item;
    }


    public CancelPrompt _getCancelPrompt()
    {
        // Each call creates a new CancelPrompt object.
        var cancelPromptObj = AssetBundleLoader.getInstance().CreateGameObject("UI/Components/Common/CancelPrompt");
        return cancelPromptObj.GetComponent<CancelPrompt>();
    }
}
