/*
 * Shows one zone's quests as a list and lets the player open a quest or pick one to guide.
 * QuestRegionItem receives a ZoneQuest_UI, sets the zone label and fills a pool of
 * QuestRegionListItem children through UnityHelper.ReShow. Its _getItem method supplies each child
 * and wires the child's click to QuestWindow.OpenQuestDetail. Each QuestRegionListItem shows a
 * quest's name, brief, status icon, new marker and guide toggle, and it consumes the quest's entry
 * in LocalCache.NewQuestList when first filled. Both classes locate the QuestWindow with
 * FindObjectOfType.
 */
using Destiny.Core;
using Destiny.Framework;
using Destiny.Game;
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 任务显示项
/// </summary>
public class QuestRegionItem:MonoBehaviour,IDataFill
{
    /// <summary>
    /// 地域名称
    /// </summary>
    public UILabel TxtZoneName;

    /// <summary>
    /// 容器
    /// </summary>
    public Transform QuestListOuter;

    /// <summary>
    /// Found in Start. Item clicks are forwarded to it, so it must exist before the first click.
    /// </summary>
    private QuestWindow _questWindowController;

    /// <summary>
    /// Pool of list entries, reused by ReShow and scanned by RenewQuestGuide.
    /// </summary>
    private List<QuestRegionListItem> listCacheItems = new List<QuestRegionListItem>();

    void Start()
    {
        _questWindowController = FindObjectOfType<QuestWindow>();
    }

    void OnEnable()
    {
        // Re-lays out the table each time the object becomes active again.
        UnityHelper.RepositionUITable(QuestListOuter.gameObject); 
    }

    #region IDataFill 成员
    public void SetData(object obj)
    {
        var zoneQuest = (ZoneQuest_UI)obj;
        var zoneSource = SourceCache<ZoneSource>.GetSource(zoneQuest.ZoneID);

        // Completed quests come first. LINQ ordering is stable, so quests with equal completion
        // keep their incoming order.
        List<QuestProgress> list = zoneQuest.listQuest.OrderByDescending(t => t.HasComplete).ToList();

        TxtZoneName.text = zoneSource != null ? zoneSource.Name : string.Empty + TranslationHelper.Translate("Msg_WZQY") + string.Empty;
        UnityHelper.ReShow<QuestRegionListItem, QuestProgress>(listCacheItems, list,
            _getItem,null);

        UnityHelper.RepositionUITable(QuestListOuter.gameObject);
    }

    /// <summary>
    /// Turns each active entry's toggle on only when its QuestID equals the quest of the first
    /// guide. Inactive pooled entries are left as they are.
    /// </summary>
    public void RenewQuestGuide(List<QuestGuide> guideList)
    {
        for (int i = 0; i < listCacheItems.Count; i++)
        {
            QuestRegionListItem item = listCacheItems.Get(i);
            if (item.isActiveAndEnabled)
            {
                item.SetGuideQuest(item.QuestID == guideList.Get(0).QuestID);
            }
        }
    }

    #endregion

    #region private 方法

    /// <summary>
    /// 获取任务列表item
    /// </summary>
    /// <returns></returns>
    private QuestRegionListItem _getItem(int index)
    {
        // Obtains the entry at index from the pool through UnityHelper.CreateComponent under
        // QuestListOuter. On every call it then rewires the entry's click and resets its local
        // position and rotation.
        QuestRegionListItem item = UnityHelper.CreateComponent<QuestRegionListItem>(listCacheItems, index, "UI/Components/Quest/QuestRegionListItem",
            QuestListOuter);

        item.OnItemClick = OnQuestItemClick;

        item.transform.localPosition = Vector3.zero;
        item.transform.localRotation = Quaternion.Euler(Vector3.zero);
        return item;
    }

    /// <summary>
    /// 任务列表点击
    /// </summary>
    /// <param name="questData"></param>
    private void OnQuestItemClick(QuestProgress questData)
    {
        _questWindowController.OpenQuestDetail(questData);
    }

    /// <summary>
    /// 当前进度任务处理
    /// </summary>
    /// <param name="isPress"></param>
    /// <param name="item"></param>
    /// <param name="go"></param>
    private void OnRewardIconPress(bool isPress, Item item,GameValue gameValue, GameObject go)
    {
        if (item == null) return;
        if (isPress)
        {
            Tip.ShowItemTip(item, go, TipPosition.Crosswise, false);
        }
        else
        {
            Tip.Hide();
        }
    }

    #endregion
}

/// <summary>
/// 任务列表item 控制类
/// </summary>
public class QuestRegionListItem:MonoBehaviour,IDataFill
{
    /// <summary>
    /// 按钮碰撞层
    /// </summary>
    public GameObject ColliderObj;

    /// <summary>
    /// 任务图像（有些任务可以需要暗灰色或着高亮黄色）
    /// </summary>
    public UISprite StatusSprite;

    /// <summary>
    /// 名称
    /// </summary>
    public UILabel NameTxt;

    /// <summary>
    /// 进度
    /// </summary>
    public UILabel ProgressTxt;

    /// <summary>
    /// NEW标志
    /// </summary>
    public Transform newObj;

    /// <summary>
    /// Quest last passed to SetData; a null argument is stored as well.
    /// </summary>
    private QuestProgress questData;

    /// <summary>
    /// Invoked with questData when the entry's collider is clicked.
    /// </summary>
    public Action<QuestProgress> OnItemClick;

    public UIToggle mToggle;

    /// <summary>
    /// The controller is found in Start, and SetData looks it up itself when called before
    /// the first frame.
    /// </summary>
    void Start()
    {
        UIEventListener.Get(ColliderObj).onClick = OnItemBgClick;
        _controller = FindObjectOfType<QuestWindow>();

        
    }

    private QuestWindow _controller;

    #region  IDataFill 成员

    /// <summary>
    /// A null argument returns right after being stored, which leaves the previous labels on
    /// screen.
    /// </summary>
    public void SetData(object obj)
    {
        questData = (QuestProgress)obj;
        if (questData == null) return;
       
        var questSource = questData.Data;
        NameTxt.text = questData.Data.Name;
        ProgressTxt.text = UIHelper.ToTruncat(questData.Data.Brief, 38, "...");

        SetQuestStatus();
        

        // A quest listed in LocalCache.NewQuestList shows the NEW marker once. Its entry is
        // removed here, so the next fill hides the marker, and the window's red point is refreshed
        // to match.
        if(LocalCache.NewQuestList.IndexOf(questData.SourceID)!=-1)
        {
            LocalCache.NewQuestList.Remove(questData.SourceID);
            newObj.localScale = Vector3.one;
            if (_controller == null)
                _controller = FindObjectOfType<QuestWindow>();
            _controller.renewRedPoint();
            
        }
        else
        {
            newObj.localScale = Vector3.zero;
        }


        // The toggle is on only for the quest that the first entry of the guide list points to.
        QuestGuide guide = DirectionManager.GetGuideList().Get(0);
        if (guide != null && guide.QuestID == questSource.QuestID)
        {
            mToggle.Set(true, true);
        }
        else
        {
            mToggle.Set(false, true);
        }

        
    }

    #endregion

    #region private  方法

    /// <summary>
    /// 设置当前任务状态
    /// </summary>
    public void SetQuestStatus()
    {
        //过场任务图标
        if (questData != null && questData.QuestStatus == QuestStatus.UnGet)
        {
            UIHelper.SetIcon(StatusSprite, "exclamation_yellow");
            return;
        }

        // Statuses other than UnGet go through GetDramaQuestStatus. Only Complete and OnGoing
        // change the icon; any other status keeps the sprite already set.
        var questUI = new Quest_UI() { QuestSource = questData.Data, Progress = questData };
        var questStatus = QuestHelper.GetDramaQuestStatus(questUI);
        if (questStatus == QuestStatus.Complete)
            UIHelper.SetIcon(StatusSprite, "question_yellow");
        else if (questStatus == QuestStatus.OnGoing)
            UIHelper.SetIcon(StatusSprite, "question_gray");
    }

    /// <summary>
    /// 任务item点击
    /// </summary>
    /// <param name="go"></param>
    private void OnItemBgClick(GameObject go)
    {
        if (OnItemClick != null)
            OnItemClick(questData);
        // Clicking also hides the NEW marker for this entry.
        newObj.localScale = Vector3.zero;
    }

    #endregion

    /// <summary>
    /// Only a toggle switched on changes the guided quest, and it sets it to this entry's quest ID.
    /// </summary>
    public void OnToggleChange(UIToggle toggle,QuestRegionListItem item)
    {
        if(toggle.value && item!=null)
        {
            DirectionManager.SetGuideQuest(item.questData.SourceID, false);
        }
    }

    /// <summary>
    /// Returns 0 when the entry has no quest, so RenewQuestGuide can compare the ID without a null
    /// check.
    /// </summary>
    public int QuestID { 
        get {
            if (questData != null)
                return questData.SourceID;
            else
                return 0;
        } 
    }

    public void SetGuideQuest(bool isGuide)
    {
        mToggle.value = isGuide;
    }

}
