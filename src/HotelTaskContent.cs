/*
 * Drives the tavern list view. RenewData shows the countdown to the next quest refresh, the free
 * and total hero counts, and one row per adventure position. Positions are laid out in configured
 * Order: unlocked ones take Prepared quests first and idle placeholders after, while locked ones
 * show an unlock button. That button checks level, campaign and cost before asking the controller
 * to unlock. Three pools keep their row objects between calls. When the countdown drops below
 * zero, the task stops and the controller is asked to query hotel data again.
 */
using Destiny;
using Destiny.Framework;
using Destiny.Game;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// 酒馆中心
/// </summary>
public class HotelTaskContent : MonoBehaviour
{

    #region Variables

    public UILabel NextRefreshTimeLabel;
    public UILabel FreeHeroLabel;
    public UILabel MaxHeroLabel;

    public Transform TaskListRoot;

    /// <summary>
    /// Separate pools per row kind; _setQuestList fills each from index 0 and hides any surplus
    /// entries.
    /// </summary>
    private List<HotelItem> list_hotelItem = new List<HotelItem>();
    private List<HotelIdleItem> list_hotelIdleItem = new List<HotelIdleItem>();
    private List<HotelLockedItem> list_hotelLockedItem = new List<HotelLockedItem>();

    private HotelBuildingController _hotelBuildingController;
    /// <summary>
    /// Seconds until the next refresh, shown and then decremented by _refresh.
    /// </summary>
    private int _sec;
    #endregion

    void OnEnable()
    {
        TaskListRoot.gameObject.RepositionUITable();
    }
    /// <summary>
    /// The countdown is only removed on destroy, so it keeps ticking while the panel is disabled.
    /// </summary>
    void OnDestroy()
    {
        TimerManager.RemoveTask(_refresh);
    }


    #region Methods
    public void SetController(HotelBuildingController controller)
    {
        _hotelBuildingController = controller;
    }
    public void RenewData(GamerAdventureData adventureData)
    {
        // 剩余刷新时间
        int sec = (int)TimeHelper.GetRemainTime(adventureData.LastRefreshTime.AddMinutes(GlobalVar.AdventureQuestMinRefreshMinutes));
        // The next refresh time is LastRefreshTime plus the configured minimum refresh minutes,
        // and the remaining span is truncated to whole seconds.
        _setRemainTime(sec);

        // 酒馆人数
        int allNum = LocalCache.Gamer.HeroList.Count;
        int busyNum = HotelUIHelper.GetInHotelHeroNum(adventureData);
        MaxHeroLabel.text = allNum.ToString();
        // Free heroes are all owned heroes minus those that HotelUIHelper counts as busy.
        FreeHeroLabel.text = (allNum - busyNum).ToString();
        // 任务列表
        _setQuestList(adventureData.QuestList.Where(q => q.State == AdventureQuestState.Prepared).ToList(), adventureData.UnlockPositionList);

    }
    private void _setQuestList(List<AdventureQuest> questList,List<int> unlockedList)
    {
        var sourceList = SourceCache<AdventurePositionSource>.GetSourceList().OrderBy(s => s.Order).ToList();
        int index = 0;
        int count = sourceList.Count;
        int questIndex = 0;
        int emptyIndex = 0;
        int lockedIndex = 0;
        // Position index drives row order: an unlocked position gets the next Prepared quest while
        // any remain, then an idle row. For example, four positions with the first three unlocked
        // and one quest give quest, idle, idle, locked.
        for (; index < count; index++)
        {
            AdventurePositionSource posSource = sourceList[index];
            if (unlockedList.IndexOf(posSource.AdventurePositionID) >= 0)
            {
                if (questIndex < questList.Count)
                {
                    HotelItem item = _getQuestItem(questIndex);
                    item.SetData(questList[questIndex]);
                    questIndex++;
                    NGUITools.SetActive(item.gameObject, true);
                    // Setting the sibling index to the position index keeps table order matching
                    // the sorted positions, even though rows come from three pools.
                    item.transform.SetSiblingIndex(index);
                }
                else 
                {
                    HotelIdleItem emptyItem = _getEmptyItem(emptyIndex);
                    // Idle rows receive the position's index in the sorted list, not its position
                    // ID.
                    emptyItem.SetData(index);
                    emptyIndex++;
                    NGUITools.SetActive(emptyItem.gameObject, true);
                    emptyItem.transform.SetSiblingIndex(index);
                }
            }
            else
            {
                HotelLockedItem lockedItem = _getLockedItem(lockedIndex);
                lockedItem.SetData(posSource);
                lockedItem.transform.SetSiblingIndex(index);
                NGUITools.SetActive(lockedItem.gameObject, true);

                lockedIndex++;
            }
        }
        // Each counter continues from where the loop stopped, hiding pooled rows beyond this
        // call's usage.
        for (; questIndex < list_hotelItem.Count; questIndex++)
        {
            NGUITools.SetActive(list_hotelItem[questIndex].gameObject, false);
        }
        for (; emptyIndex < list_hotelIdleItem.Count; emptyIndex++)
        {
            NGUITools.SetActive(list_hotelIdleItem[emptyIndex].gameObject, false);
        }
        for (; lockedIndex < list_hotelLockedItem.Count; lockedIndex++)
        {
            NGUITools.SetActive(list_hotelLockedItem[lockedIndex].gameObject, false);
        }
        TaskListRoot.gameObject.RepositionUITable();
    }

    private HotelItem _getQuestItem(int index)
    {
        HotelItem item = list_hotelItem.GetOrCreateNewComponent(index, (() =>
        {
            var prefab = AssetBundleLoader.getInstance().GetLoadGameObject("UI/Components/Hotel/HotelItem") as GameObject;
            var obj = Instantiate(prefab) as GameObject;
            obj.transform.parent = TaskListRoot;
            obj.transform.localScale = Vector3.one;
            obj.transform.localPosition = Vector3.zero;

            // Quest rows carry the click handler; OnQuestClick reads the HotelItem on the clicked
            // object to open its detail.
            UIEventListener.Get(obj).onClick = OnQuestClick;
            return obj.GetComponent<HotelItem>();
        }));
        return item;
    }

    private HotelIdleItem _getEmptyItem(int index)
    {
        HotelIdleItem item = list_hotelIdleItem.GetOrCreateNewComponent(index, (() =>
        {
            var prefab = AssetBundleLoader.getInstance().GetLoadGameObject("UI/Components/Hotel/HotelIdleItem") as GameObject;
            var obj = Instantiate(prefab) as GameObject;
            obj.transform.parent = TaskListRoot;
            obj.transform.localScale = Vector3.one;
            obj.transform.localPosition = Vector3.zero;
            return obj.GetComponent<HotelIdleItem>();
        }));
        return item;
    }
    private HotelLockedItem _getLockedItem(int index)
    {
        HotelLockedItem item = list_hotelLockedItem.GetOrCreateNewComponent(index, (() =>
        {
            var prefab = AssetBundleLoader.getInstance().GetLoadGameObject("UI/Components/Hotel/HotelLockedItem") as GameObject;
            var obj = Instantiate(prefab) as GameObject;
            obj.transform.parent = TaskListRoot;
            obj.transform.localScale = Vector3.one;
            obj.transform.localPosition = Vector3.zero;
            HotelLockedItem h = obj.GetComponent<HotelLockedItem>();
            // Locked rows route their unlock button to OnReleaseClick.
            h.OnUnlockClick = OnReleaseClick;
            return h;
        }));
        return item;
    }
    #endregion

    #region ClickEvents
    private void OnQuestClick(GameObject go)
    {
        var item = go.GetComponent<HotelItem>();
        _hotelBuildingController.OpenDetail(item.Quest);
    }
    private void OnReleaseClick(GameObject go)
    {
        HotelLockedItem lockedItem = go.GetComponent<HotelLockedItem>();
        int lockID = lockedItem.PosID;
        // Checks run in order (level, campaign, cost), and the first failing one shows a message
        // and returns without a confirm dialog.
        AdventurePositionSource posSource = SourceCache<AdventurePositionSource>.GetSource(lockID);
        // 等级不足
        if (posSource.RequireLevel > 0 && posSource.RequireLevel > LocalCache.Gamer.Level)
        {
            UIManager.ShowMessage(this, string.Format(TranslationHelper.Translate("Msg_NeedLevel"), posSource.RequireLevel));
            return;
        }
        // 战役要求
        if (posSource.RequireCampaignID > 0
            && !LocalCache.Gamer.CampaignHistoryList.Has(h => h.CampaignID == posSource.RequireCampaignID && h.WinTimes > 0))
        {
            // The campaign requirement is met only when the history holds that campaign with at
            // least one win.
            UIManager.ShowMessage(this, string.Format(TranslationHelper.Translate("Msg_NeedFinishCampaignToUnlock"), SourceCache<CampaignSource>.GetSource(posSource.RequireCampaignID).Name));
            return;
        }

        string costHint = string.Empty;
        // 解锁消耗
        if (posSource.RequireValueList.Count > 0)
        {
            costHint += TranslationHelper.Translate("Msg_NeedCost");
            List<string> list = new List<string>();
            // Every cost entry must pass ValidateCost. Passing entries become "name x value"
            // pieces joined by commas, so two entries give something like "A x100,B x5" after the
            // cost prefix.
            for (int i = 0, count = posSource.RequireValueList.Count; i < count; i++)
            {
                GameValue value = posSource.RequireValueList[i];
                string valueName = TranslationHelper.Translate(UnityHelper.EnumToString<GameValueType>(value.Type));
                if (!LocalCache.Gamer.ValidateCost(value))
                {
                    UIManager.ShowMessage(this, valueName + TranslationHelper.Translate("Msg_NotEnough"));
                    return;
                }
                else
                {
                    list.Add(valueName + "x" + value.Value);
                }
            }
            costHint += string.Join(",", list.ToArray());
        }

        Confirm.Show(TranslationHelper.Translate("Msg_ComfirmUnlock"), costHint,
            () =>
            {
                // The controller receives the position ID read from the row when the confirm
                // fires.
                _hotelBuildingController.UnlockPos(lockedItem.PosID);
            });
    }
    #endregion
    private void _setRemainTime(int seconds)
    {
        this._sec = seconds;
        _refresh();
        // Removing before adding keeps repeated RenewData calls from stacking several one-second
        // tasks.
        TimerManager.RemoveTask(_refresh);
        TimerManager.AddTask(1, _refresh);
    }
    private void _refresh()
    {
        // Once the count passes zero, ticking stops and fresh hotel data is requested from the
        // controller.
        if (_sec < 0) {
            TimerManager.RemoveTask(_refresh);
            _hotelBuildingController.QueryHotelData();
            return;
        }
        NextRefreshTimeLabel.text = TimeHelper.GetRemainTimeStr3(_sec);
        _sec--;
    }

}
