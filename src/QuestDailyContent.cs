/*
 * Daily quest window that combines a sorted list of daily quests with an active-point progress bar
 * and its reward boxes. Prepare first builds the boxes from DailyActivePoint RewardSources sorted
 * by CompareValue, then refreshes the list. Observers bound through ClientNotifier update single
 * rows and the point display when quests, objectives or points change. Clicking a box sends a
 * claim request, and pressing it opens a reward detail content that is created on first use.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Destiny.Core;
using Destiny.Framework;
using Destiny.Game;
using UnityEngine;

public class QuestDailyContent : WindowBase
{
    public Transform questListOuter;

    public UIProgressBar ScoreBar;

    public UILabel txtQuestNumber;

    public List<DailyQuestBox> BoxList;



    /// <summary>
    /// Horizontal span over which the reward boxes are spread; the last box sits at this x.
    /// </summary>
    public int BarWidth = 620;

    List<QuestDailyItem> list_cache_item = new List<QuestDailyItem>();

    List<RewardSource> dataList;
    List<DailyQuestBox> usingBoxList = new List<DailyQuestBox>();
    int maxPoint = 1;

    private QuestDailyRewardContent _rewardContent;

    private void Start()
    {
        // Registers the Observer methods below; OnDestroy unbinds them.
        ClientNotifier.GetInstance().Bind<QuestDailyContent>(this);
        OnReturn = go =>
        {
            WindowManager.CloseWindow(windowType);
        };
    }

    private void OnDestroy()
    {
        ClientNotifier.GetInstance().Unbind<QuestDailyContent>(this);
    }

    public override System.Collections.IEnumerator Prepare(params object[] vars)
    {
        // Must run before any RenewQuestPoint call, because it fills usingBoxList, which that
        // method and GetProgressValue read.
        renewActivePointData();
        RefreshQuestList();
        return base.Prepare(vars);
    }

    void renewActivePointData()
    {
        // This local shadows the field, which is assigned just after sorting.
        List<RewardSource> dataList = SourceCache<RewardSource>.GetSourceList().Where(t => t.Type == RewardType.DailyActivePoint).ToList();
        dataList = dataList.OrderBy(t => t.CompareValue).ToList();
        this.dataList = dataList;
        // Cleared so renewBoxData can add the boxes again without duplicates.
        usingBoxList.Clear();
        renewBoxData(dataList);
        RenewQuestPoint(LocalCache.Gamer.DailyQuestPoint);
    }

    public void RefreshQuestList()
    {
        List<Quest_UI> dataList = QuestHelper.GetAllDailyQuest();

        // Unrewarded quests come first, completed ones first within those, then lower
        // RequireLevel, then Order; false sorts before true.
        dataList = dataList.OrderBy(t => t.HasRewarded).ThenByDescending(t => t.HasComplete).ThenBy(t => t.QuestSource.RequireLevel).ThenBy(t => t.QuestSource.Order).ToList();

        UnityHelper.ReShow(list_cache_item, dataList,
            _getQuestItem,
            null);
        UnityHelper.RepositionUITable(questListOuter.gameObject);
    }

    /// <summary>
    /// With no rewards every box is hidden; otherwise the first min(rewards, boxes) boxes are bound
    /// and placed, and boxes past the reward count keep their previous state.
    /// </summary>
    void renewBoxData(List<RewardSource> rewardList)
    {
        int i = 0;
        int maxCount = BoxList.Count;
        if (rewardList.Count <= 0)
        {
            for (; i < maxCount; i++)
            {
                if (i >= BoxList.Count)
                {
                    break;
                }
                DailyQuestBox box = BoxList[i];
                NGUITools.SetActive(box.gameObject, false);
            }
            return;
        }
        //配置容器.
        int max = rewardList.Count;
        int min = Mathf.Min(max, BoxList.Count);
        for (int k = 0; k < max; k++)
        {
            if (k >= BoxList.Count)
            {
                break;
            }
            RewardSource reward = rewardList[k];
            DailyQuestBox box = BoxList[k];
            usingBoxList.Add(box);
            box.OnBoxClickAction = OnBoxClickHandler;
            box.OnBoxPressAction = OnBoxPressHandler;
            NGUITools.SetActive(box.gameObject, true);
            box.SetData(reward);//根据当前数值设置box的属性.
            // Spaces boxes evenly up to BarWidth. Example: 4 rewards, 5 boxes and width 620 give x
            // positions 155, 310, 465 and 620.
            float posX = (k + 1) * 1f * BarWidth / min;
            box.transform.localPosition = new Vector3(posX, 1, 1);
        }
    }

    public void RenewQuestPoint(int point)
    {
        if (txtQuestNumber != null)
        {
            txtQuestNumber.text = point.ToString(); 
        }
        //重算进度条比例
        float newValue = GetProgressValue(dataList, point, BarWidth);
        ScoreBar.value = newValue;

        //刷新box状态
        for (int i = 0, iMax = usingBoxList.Count; i < iMax; i++)
        {
            DailyQuestBox box = usingBoxList[i];
            // The rewarded check comes first, so a claimed box shows open even when its threshold
            // is met.
            if (QuestUIHelper.IsDailyActivePointRewarded(box.Reward))
            {
                box.Open();
                continue;
            }
            // The threshold is reached but the reward is not claimed, so the box shines; otherwise
            // it is closed.
            if (box.Value <= point)
            {
                box.Shine();
                continue;
            }
            box.Close();
        }
    }

    /// <summary>
    /// 获取进度量
    /// </summary>
    /// <param name="score"></param>
    /// <param name="width"></param>
    /// <returns></returns>
    float GetProgressValue(List<RewardSource> rewardList, int score,int width)
    {
        // Each box owns an equal share 1/n of the bar. Reached thresholds add a full share, and
        // the first unreached one adds a share in proportion, then the loop stops. Example:
        // thresholds 20, 40, 60, 80 and score 50 give 0.25 + 0.25 + (10/20)*0.25 = 0.625. With no
        // boxes the loop never runs and 0 is returned.
        int i = 0, iMax = usingBoxList.Count;
        float value = 0f;
        float segment = 1f / iMax; 
        for (; i < iMax; i++)
        {
            int tempValue = usingBoxList[i].Value;
            if (score >= tempValue)
            {
                value += segment;
            }
            else
            {
                int preValue = i != 0 ? usingBoxList[i - 1].Value : 0;
                int n = score - preValue;
                int m = tempValue - preValue;
                value += n * 1f * segment / m;
                break;
            }
        }
        return value;
    }

    void OnBoxClickHandler(int rewardID)
    {
        // Claims the box's reward from the server; the box state changes only after the
        // DailyQuestPointRenew event.
        ClientHelper.SendRequest(this, GameRequestType.GetDailyQuestPointReward, rewardID);
    }

    void OnBoxPressHandler(RewardSource reward)
    {
        // Activates the lazily created detail content and fills it with the pressed box's reward.
        RewardContent.SetGOActive(true);
        RewardContent.RenewData(reward);
    }

    #region 监听

    [Observer(GameLogType.QuestComplete)]
    public void QuestCompleteReceive(GameEvent evt)
    {
        int questID = evt.GetInt(0);
        // Updates only the first row whose QuestID matches; quests without a row are ignored.
        var component = list_cache_item.Find(t => t.QuestID == questID);
        if (component != null)
        {
            component.RenewQuestStatus(null);
        }
    }

    /// <summary>
    /// 监听任务更新
    /// </summary>
    /// <param name="evt"></param>
    [Observer(GameLogType.ObjectiveRenew)]
    public void OnObjectiveRenew(GameEvent evt)
    {
        // Checks the argument type before reading it as QuestProgress.
        if (evt.getArgs().Get(2) is QuestProgress)
        {
            QuestProgress progress = evt.GetObj<QuestProgress>(2);
            if (progress != null)
            {
                var component = list_cache_item.Find(t => t.QuestID == progress.SourceID);
                if (component != null)
                {
                    component.RenewQuestStatus(null);
                }
            }
        }
    }


    [Observer(GameLogType.DailyQuestPointRenew)]
    public void OnQuestPointRenew(GameEvent evt)
    {
        // Re-reads the point total from LocalCache rather than from the event.
        RenewQuestPoint(LocalCache.Gamer.DailyQuestPoint);
    }

    [Observer(GameLogType.GamerDailyRenew)]
    public void OnDailyRenew(GameEvent evt)
    {
        // The daily reset path refreshes box states from the cached point total as well.
        RenewQuestPoint(LocalCache.Gamer.DailyQuestPoint);
    }

    #endregion

    void OnGetRewardEvent(int questID)
    {
        // Claiming a daily quest's reward sends a QuestComplete request with its ID.
        ClientHelper.SendRequest(this, GameRequestType.QuestComplete, questID);
    }

    void OnRewardIconPress(bool isPress, Item item, GameValue gameValue, GameObject go)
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

    QuestDailyItem _getQuestItem(int index)
    {
        var item = UnityHelper.GetOrCreateNewComponent(list_cache_item, index, () =>
        {
            //Create New
            GameObject go = AssetBundleLoader.getInstance().CreateGameObject("UI/Components/Quest/QuestDailyItem", 0, 0, 0);
            go.transform.parent = questListOuter;
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one;
            QuestDailyItem itemBox = go.GetComponent<QuestDailyItem>();
            // Handlers are attached only when a row is created, and reused rows keep them.
            itemBox.OnRewardClick = OnGetRewardEvent;
            itemBox.OnRewardIconPress = OnRewardIconPress;
            return itemBox;
        });
        return item;
    }
    /// <summary>
    /// Created once under this window on first access and reused afterwards.
    /// </summary>
    private QuestDailyRewardContent RewardContent
    {
        get
        {
            if (_rewardContent == null)
            {
                _rewardContent = UnityHelper.CreateContent<QuestDailyRewardContent>(this, "UI/Components/Quest/QuestDailyRewardContent", transform);
            }
            return _rewardContent;
        }
    }
}
