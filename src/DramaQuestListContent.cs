/*
 * Fills one town's drama quest panel with two lists, all the town's drama quests and those already
 * rewarded, plus a progress bar carrying reward boxes at quest-count thresholds. RenewData is the
 * entry point: it uses zone-wide lists when the town has a wanted board, rebuilds both lists, lays
 * out boxes in ascending Number order with renewBoxData, then sets bar and box states through
 * RenewBox. SetController must run before items are clicked, since locked or ongoing quests are
 * forwarded to the window controller. Box clicks send a claim request, and only RenewBox reruns
 * when claim history changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Destiny.Framework;
using Destiny.Game;
using UnityEngine;

//剧情任务列表页
public class DramaQuestListContent : MonoBehaviour
{
    public UILabel TownName;
    public Transform BaseRoot;
    public Transform UpperRoot;
    public Transform NetherRoot;
    public Transform UngetListRoot;
    public Transform GetListRoot;
    public UIProgressBar ScoreBar;
    /// <summary>
    /// Local x of the last box; boxes are spread evenly from the bar start up to this width.
    /// </summary>
    public int BarWidth = 620;
    public UILabel txtQuestNumber;
    private DramaQuestWindowController _dramaQuestWindowController;
    private readonly List<DramaQuestItem> list_ungetQuest = new List<DramaQuestItem>();
    private readonly List<DramaQuestItem> list_netherQuest = new List<DramaQuestItem>();
    private List<TownDramaQuestReward> dataList;
    public List<QuestBox> BoxList;
    public int Number;
    
    private bool upperUnfold;
    private bool netherUnfold;
    public int TownID;
    /// <summary>
    /// Boxes actually shown, in ascending Number order; RenewBox and GetProgressValue read from
    /// this list, not from BoxList.
    /// </summary>
    private List<QuestBox> usingBoxList = new List<QuestBox>();
    private int maxNumber = 1;
    /// <summary>
    /// Count of rewarded quests, used as the score compared with each box's Number.
    /// </summary>
    private int completeNumber = 0;

    public void SetController(DramaQuestWindowController controller)
    {
        _dramaQuestWindowController = controller;
    }

    //剧情任务
    public void RenewData(int townID)
    {
        TownID = townID;

        var townData = SourceCache<TownSource>.GetSource(TownID);
        // An unknown town shows a translated fallback name and, further down, gets no reward
        // boxes.
        TownName.text = townData == null
                            ? "" + TranslationHelper.Translate("Msg_WZXZ") + ""
                            : MapHelper.Name(townData);
        var ungetList = new List<Quest_UI>();
        if (townData != null && townData.HasWantedBoard)
        {
            ungetList = QuestHelper.GetAllDramaQuestListInZone(townData.ZoneID);
        }
        else
        {
            ungetList = QuestHelper.GetAllDramaQuestList(TownID);
        }
        var rewardList = new List<Quest_UI>();
        if (townData != null && townData.HasWantedBoard)
        {
            rewardList = QuestHelper.GetRewardedQuestInZone(townData.ZoneID);
        }
        else
        {
            rewardList = QuestHelper.GetRewardedBranchQuest(TownID);
        }
        RenewList(ungetList, rewardList);
        RenewTab(upperUnfold, netherUnfold);

        var allNumber = QuestHelper.GetAllDramaBranchQuestByTown(TownID);
        allNumber = Mathf.Max(1, allNumber);
        completeNumber = rewardList.Count;

        // Sorting by Number keeps boxes and bar segments in ascending threshold order, which
        // GetProgressValue relies on.
        var quests = townData == null
            ? new List<TownDramaQuestReward>()
            : townData.QuestRewardList.OrderBy(t => t.Number).ToList();
        dataList = quests;
        // Cleared here because renewBoxData only appends to it.
        usingBoxList.Clear();
        renewBoxData(quests);
        RenewBox();
    }

    //刷新任务列表
    public void RenewList(List<Quest_UI> ungetList, List<Quest_UI> questList)
    {
        var ungetPrestigeQuests = ungetList;
        UnityHelper.ReShow(list_ungetQuest, ungetPrestigeQuests, _getUnGetQuestItem);
        var questPrestigeQuests = questList;
        UnityHelper.ReShow(list_netherQuest, questPrestigeQuests, _getOnGoingQuestItem);

        // Each refresh opens a section exactly when it has entries, so a section folded by hand
        // reopens after any rebuild.
        upperUnfold = ungetPrestigeQuests.Count > 0;
        netherUnfold = questPrestigeQuests.Count > 0;
        RenewTab(upperUnfold, netherUnfold);
    }

    private void RenewTab(bool uUnfold, bool nUnfold)
    {
        upperUnfold = uUnfold;
        netherUnfold = nUnfold;

        NGUITools.SetActive(UngetListRoot.gameObject, upperUnfold);
        NGUITools.SetActive(GetListRoot.gameObject, netherUnfold);
        UnityHelper.RepositionUITable(UngetListRoot.gameObject);
        UnityHelper.RepositionUITable(UpperRoot.gameObject);
        UnityHelper.RepositionUITable(GetListRoot.gameObject);
        UnityHelper.RepositionUITable(NetherRoot.gameObject);
        UnityHelper.RepositionUITable(BaseRoot.gameObject);
    }

    //剧情任务点击事件
    private void OnUngetQuestClick(Quest_UI drama, QuestStatus status)
    {
        // Unstarted or completed quests become the guide target and the window closes; other
        // statuses go to OpenDetail, which acts only on Locked and OnGoing.
        if (status == QuestStatus.UnGet || status == QuestStatus.Complete)
        {
            DirectionManager.SetGuideQuest(drama.QuestID, false);
            WindowManager.CloseWindow(WindowType.DramaQuest);
        }
        else
        {
            _dramaQuestWindowController.OpenDetail(drama, status);
        }

    }

    private void OnOnGoingQuestClick(int questId, QuestStatus status)
    {
    }

    private void OnUpTitleClick(GameObject go)
    {
        upperUnfold = !upperUnfold;
        RenewTab(upperUnfold, netherUnfold);
    }

    private void OnNetherTitleClick(GameObject go)
    {
        netherUnfold = !netherUnfold;
        RenewTab(upperUnfold, netherUnfold);
    }

    private void renewBoxData(List<TownDramaQuestReward> rewardList)
    {
        // Every box is hidden first, so boxes beyond the reward count stay hidden.
        for (int i =0,len = BoxList.Count; i < len;i++)
        {
            if (i >= BoxList.Count)
            {
                break;
            }
            var box = BoxList[i];
            NGUITools.SetActive(box.gameObject, false);
        }
        var index = 0;
        var listLen = rewardList.Count;
        var compLen = Math.Min(listLen, BoxList.Count);
        for (; index < listLen; index++)
        {
            if (index >= BoxList.Count)
            {
                break;
            }
            var data = rewardList[index];
            var box = BoxList[index];
            usingBoxList.Add(box);
            box.OnBoxClickAction = OnBoxClickHandler;
            NGUITools.SetActive(box.gameObject, true);
            box.SetData(data);
            // Boxes are evenly spaced with the last one at BarWidth; for example, 3 rewards and
            // width 620 give x of about 206.7, 413.3 and 620. Rewards beyond BoxList's size get no
            // box.
            var boxX = (index + 1)*1f*BarWidth/compLen;
            box.transform.localPosition = new Vector3(boxX, 1, 1);
        }
    }

    public void RenewBox()
    {
        var score = completeNumber;
        if (txtQuestNumber != null)
        {
            txtQuestNumber.text = score.ToString();
        }
        var value = GetProgressValue(dataList, score, BarWidth);
        ScoreBar.value = value;
        for (int i = 0,len = usingBoxList.Count;i < len;i++)
        {
            var box = usingBoxList[i];
            // Claimed boxes show open, reached but unclaimed ones shine, and the rest stay closed.
            if (DramaQuestHelper.IsDramaQuestRewardGetted(TownID, box.Number))
            {
                box.Open();
            }
            else if (box.Number <= score)
            {
                box.Shine();
            }
            else
            {
                box.Close();
            }
        }
    }

    //算进度值
    private float GetProgressValue(List<TownDramaQuestReward> rewardList, int score, int width)
    {
        // Each shown box owns an equal share of the bar: reached thresholds add a full share, and
        // the first unreached one adds the fraction of the way from the previous threshold, then
        // the loop stops. Numbers 3, 6, 9 with score 4 give 1/3 + (1/3)(1/3) ≈ 0.444. With no
        // boxes the loop never runs and 0 is returned.
        var i = 0;
        var len = usingBoxList.Count;
        var progressValue = 0.0f;
        var onePart = 1.0f/len;
        for (; i < len; i ++)
        {
            var k = usingBoxList[i].Number;
            if (score >= k)
            {
                progressValue += onePart;
            }
            else
            {
                var lastNumber = i != 0 ? usingBoxList[i - 1].Number : 0;
                var num = score - lastNumber;
                int totalNum = k - lastNumber;
                progressValue += (num*onePart)/totalNum;
                break;
            }
        }
        return progressValue;
    }

    //领取剧情奖励
    private void OnBoxClickHandler(int number)
    {
        // Sends the town and threshold; box visuals change only when the controller receives the
        // history renewal event and calls RenewBox.
        ClientHelper.SendRequest(this, GameRequestType.GetDramaReQuestReward, TownID, number);
    }

    private DramaQuestItem _getUnGetQuestItem(int index)
    {
        // Reuses the item at index from list_ungetQuest or creates one under UngetListRoot, as
        // ReShow requests.
        var item = UnityHelper.GetOrCreateNewComponent(list_ungetQuest, index, () =>
        {
            var go = AssetBundleLoader.getInstance().CreateGameObject("UI/Components/DramaQuest/DramaQuestItem", 0, 0, 0);
            go.transform.parent = UngetListRoot;
            go.transform.localScale = Vector3.one;
            go.transform.localPosition = Vector3.zero;
            var comp = go.GetComponent<DramaQuestItem>();
            comp.OnDramaQuestClick = OnUngetQuestClick;
            return comp;
        });
        return item;
    }

    private DramaQuestItem _getOnGoingQuestItem(int index)
    {
        // Items in the rewarded list also route their clicks to OnUngetQuestClick.
        var item = UnityHelper.GetOrCreateNewComponent(list_netherQuest, index, () =>
        {
            var go = AssetBundleLoader.getInstance().CreateGameObject("UI/Components/DramaQuest/DramaQuestItem", 0, 0, 0);
            go.transform.parent = GetListRoot;
            go.transform.localScale = Vector3.one;
            go.transform.localPosition = Vector3.zero;
            var comp = go.GetComponent<DramaQuestItem>();
            comp.OnDramaQuestClick = OnUngetQuestClick;
            return comp;
        });
        return item;
    }
}
