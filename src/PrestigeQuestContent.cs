/*
 * Lists the quests tagged questFlag as QuestRegionItem rows under questListOuter, reusing pooled
 * rows held in list_cache_item. The list refreshes whenever the component is enabled, the table is
 * repositioned one frame later, and EmptyObj is shown when there are no quests. Guide updates are
 * forwarded only to active rows.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Destiny;
using Destiny.Framework;
using Destiny.Game;
using UnityEngine;

public class PrestigeQuestContent : MonoBehaviour
{
    /// <summary>
    /// Tag passed to QuestHelper.GetQuestListByTag to choose which quests are listed.
    /// </summary>
    public int questFlag = 0;

    public Transform questListOuter;

    public UIScrollView scrollView;
    public Transform EmptyObj;
    List<QuestRegionItem> list_cache_item = new List<QuestRegionItem>();

    private QuestWindow _questWindowController;

    void Awake()
    {
        // Looks up the scene's QuestWindow once; OnGetRewardEvent forwards quest completion to it.
        _questWindowController = FindObjectOfType<QuestWindow>();
    }

    void OnEnable()
    {
        RefreshQuestList();
    }

    /// <summary>
    /// Waits one frame, then refreshes; the flag argument is passed on but RefreshQuestList lists
    /// by questFlag.
    /// </summary>
    public IEnumerator RefreshQuestListCoroutine(int flag = -1)
    {
        //等一帧
        yield return null;
        RefreshQuestList(flag);
    }

    public void RefreshQuestList(int flag = -1)
    {
        List<QuestProgress> list = QuestHelper.GetQuestListByTag(questFlag);
        // Converts the progress list to zone entries, which ReShow then binds onto pooled rows,
        // creating rows as needed through _getQuestItem.
        List<ZoneQuest_UI> questList = QuestUIHelper.ToZoneQuestList(list);
        //刷新显示
        UnityHelper.ReShow(list_cache_item, questList,
            _getQuestItem,
            null);

        //显示中需要Reposition以便于自动排序.
        StartCoroutine(yieldToReposition());
        // Shows or hides the empty-state object by scaling it, rather than deactivating it: scale
        // one for no quests, zero otherwise.
        EmptyObj.localScale = list.Count <= 0 ? Vector3.one : Vector3.zero;
    }

    IEnumerator yieldToReposition()
    {
        // Waits a frame so newly activated rows are laid out before the table is repositioned.
        yield return 0;
        UnityHelper.RepositionUITable(questListOuter.gameObject);

    }

    public void RenewGuideQuest(List<QuestGuide> guideList)
    {
        for (int i = 0; i < list_cache_item.Count; i++)
        {
            var item = list_cache_item.Get(i);
            // Inactive pooled rows are skipped and keep their old guide state.
            if (item.isActiveAndEnabled)
            {
                item.RenewQuestGuide(guideList);
            }
        }
    }

    QuestRegionItem _getQuestItem(int index)
    {
        // Reuses the pooled row at index or creates one from the prefab, parented to
        // questListOuter with zero position and unit scale.
        var item = UnityHelper.GetOrCreateNewComponent(list_cache_item, index, () =>
        {
            //Create New
            GameObject go = AssetBundleLoader.getInstance().CreateGameObject("UI/Components/Quest/QuestRegionItem", 0, 0, 0);
            go.transform.parent = questListOuter;
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one;
            QuestRegionItem itemBox = go.GetComponent<QuestRegionItem>();
            return itemBox;
        });
        return item;
    }

    void OnGetRewardEvent(int questID)
    {
        _questWindowController.QuestComplete(questID);
    }

    void OnRewardIconPress(bool isPress, Item item, GameValue gameValue,GameObject go)
    {
        //如果item为null.就不显示
        if (item == null)
        {
            return;
        }
        //渲染tip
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
