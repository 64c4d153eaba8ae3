/*
 * Drives the detail panel for one adventure quest. SetQuest fills the labels, requirement icons,
 * hero slots and action buttons, and branches on whether the quest is still Prepared or already
 * running or completed. While the quest is Prepared, the player edits tempHeroList through the
 * hero slots, and every change re-evaluates the extra requirements and redraws the slots. For
 * other states a once-per-second TimerManager task counts _sec down and then shows the finished
 * text. Clicks forward to the HotelBuildingController, so SetController must be called before any
 * click.
 */
using Destiny;
using Destiny.Game;
using System.Collections.Generic;
using Destiny.Framework;
using UnityEngine;

/// <summary>
/// 酒馆详情
/// </summary> 
public class HotelDetailContent : MonoBehaviour
{

    #region Variables
    public UILabel QuestNameLabel;

    public UILabel QuestyBriefLabel;
    public UILabel LevelLabel;
    public UISprite DifficultySprite;

    public UILabel DurationTitleLabel;
    public UILabel DurationLabel;


    public ItemIcon RewardIcon;

    public Transform HeroListRoot;
    public List<MoneyHouseHeroPos> HeroList;

    public Transform BuffListRoot;

    public GameObject AcceptBtn;
    public GameObject CancelBtn;
    public GameObject FastBtn;
    public GameObject GetRewardBtn;

    private HotelBuildingController _hotelBuildingController;

    /// <summary>
    /// Pool of requirement icons reused across SetQuest calls; entries beyond the ones in use are
    /// hidden, not destroyed.
    /// </summary>
    private List<BuffItem> list_buffItem = new List<BuffItem>();


    public AdventureQuest Quest;
    private int _sec;
    #endregion

    void Awake()
    {
        UIEventListener.Get(AcceptBtn).onClick = OnAcceptClick;
        UIEventListener.Get(CancelBtn).onClick = OnCancelClick;
        UIEventListener.Get(FastBtn).onClick = OnFastClick;
        UIEventListener.Get(GetRewardBtn).onClick = OnGetRewardClick;
        for (int i = 0, count = HeroList.Count; i < count; i++)
        {
            UIEventListener.Get(HeroList[i].PosSprite).onClick = OnChooseHero;
        }
    }
    void OnEnable()
    {
        // OnDisable drops the countdown task, so reopening the panel restarts it from a freshly
        // computed remaining time; Prepared quests have no countdown.
        if (Quest != null && Quest.State != AdventureQuestState.Prepared)
        {
            TimerManager.RemoveTask(_refresh);
            _setTime(Quest);
        }
    }
    void OnDisable()
    {
        TimerManager.RemoveTask(_refresh);
    }
    /// <summary>
    /// Hero IDs picked for a Prepared quest; SetQuest replaces it with a new list, and
    /// OnAcceptClick sends it to the controller.
    /// </summary>
    public List<int> tempHeroList = new List<int>();

    #region Methods
    public void SetController(HotelBuildingController controller)
    {
        _hotelBuildingController = controller;
    }
    /// <summary>
    /// Adding an ID that is already present, or removing one that is absent, leaves the list
    /// unchanged. The requirement icons and slots are redrawn either way, which needs Quest to be
    /// set.
    /// </summary>
    public void TryChangeHero(int heroID, bool isAdd = true)
    {
        if (isAdd)
        {
            if (tempHeroList.IndexOf(heroID) < 0)
            {
                tempHeroList.Add(heroID);
            }
        }
        if (!isAdd)
        {
            if (tempHeroList.IndexOf(heroID) >= 0)
            {
                tempHeroList.RemoveAll(h => h == heroID);
            }
        }
        _setExtraBuffList(Quest.Data.ExtraRequirement, tempHeroList);
        _setHeroList(tempHeroList);
    }
    /// <summary>
    /// Updates for other quests are ignored, so the panel only redraws for the displayed quest ID;
    /// Quest must already be set when quest is non-null.
    /// </summary>
    public void TryRenewQuest(AdventureQuest quest)
    {
        if (quest == null || quest.AdventureQuestID != Quest.AdventureQuestID)
        {
            return;
        }
        SetQuest(quest);
    }
    public void SetQuest(AdventureQuest quest)
    {
        // Stopping the old countdown first keeps a previous quest's task from writing into the
        // labels of the new one.
        TimerManager.RemoveTask(_refresh);
        Quest = quest;
        // A fresh list rather than a cleared one, so a list handed earlier to OpenHeroChoose is
        // not altered.
        tempHeroList = new List<int>();
        AdventureQuestSource source = quest.Data;
        _setSource(quest.Data);
        if (quest.State == AdventureQuestState.Prepared)
        {
            _setExtraBuffList(source.ExtraRequirement, tempHeroList);
            _setHeroList(tempHeroList);
            _setButtonStatus(0);
            _setSourceTime(quest.Data.CompleteTime);
        }
        else
        {
            _setExtraBuffList(quest.Data.ExtraRequirement, quest.HeroList);
            _setHeroList(quest.HeroList);
            // Status 2 shows the reward button for completed quests; status 1 shows the fast
            // button for any other non-Prepared state.
            _setButtonStatus(quest.State == AdventureQuestState.Completed ? 2 : 1);
            _setTime(quest);
        }
    }
    private void _setSource(AdventureQuestSource source)
    {
        QuestNameLabel.text = source.Name;
        LevelLabel.text = "Lv." + source.QuestLevel;
        DifficultySprite.spriteName = HotelUIHelper.GetDifficultySpriteName(source.QuestDifficulty);
        QuestyBriefLabel.text = source.Brief;
    }
    /// <summary>
    /// Each requirement with a positive value takes the next pooled icon in fixed order: level,
    /// number, role, mob type. Shown icons therefore stay packed from index 0. For example, if only
    /// number and role are set, icons 0 and 1 are used and every later pooled icon is hidden.
    /// </summary>
    private void _setExtraBuffList(AdventureQuestExtraRequirement requirement, List<int> heroList = null)
    {
        int index = 0;
        if (requirement.RequireHeroLevel > 0)
        {
            BuffItem item = _getBuffItem(index);
            bool success = HotelHelper.ValidateHeroLevel(requirement.RequireHeroLevel, heroList);
            item.SetData("ic1", success);
            NGUITools.SetActive(item.gameObject, true);
            index += 1;
        }
        if (requirement.RequireHeroNumber > 0)
        {
            BuffItem item = _getBuffItem(index);
            bool success = HotelHelper.ValidateHeroNumber(requirement.RequireHeroNumber, heroList);
            item.SetData("ic2", success);
            NGUITools.SetActive(item.gameObject, true);
            index += 1;
        }
        if (requirement.RequireHeroBasicRole > 0)
        {
            BuffItem item = _getBuffItem(index);
            bool success = HotelHelper.ValidateHeroBasicRole(requirement.RequireHeroBasicRole, heroList);
            item.SetData("ic3", success);
            NGUITools.SetActive(item.gameObject, true);
            index += 1;
        }
        if (requirement.RequireHeroMobType > 0)
        {
            BuffItem item = _getBuffItem(index);
            bool success = HotelHelper.ValidateHeroMobID(requirement.RequireHeroMobType, heroList);
            item.SetData("ic4", success);
            NGUITools.SetActive(item.gameObject, true);
            index += 1;
        }
        for (; index < list_buffItem.Count; index++)
        {
            NGUITools.SetActive(list_buffItem[index].gameObject, false);
        }
    }
    private void _setHeroList(List<int> heroIDList)
    {
        int totalNumber = Quest.Data.CompleteRequirement.RequireHeroNumber;
        for (int i = 0, count = HeroList.Count; i < count; i++)
        {
            MoneyHouseHeroPos pos = HeroList[i];
            // Slots below the required hero count show the chosen hero, or 0 for an empty slot;
            // later slots get -1 and are hidden. With 5 slots, 3 required and heroIDList [7], slot
            // 0 shows 7, slots 1 and 2 are empty, and slots 3 and 4 are hidden.
            int heroID = i <= totalNumber - 1 ? (heroIDList.Count > i ? heroIDList[i] : 0) : -1;
            if (heroID >= 0)
            {
                pos.SetData(heroID);
            }
            NGUITools.SetActive(pos.gameObject, heroID >= 0);
        }
        // Runs after slots are toggled so the table layout reflects the new set of visible slots.
        HeroListRoot.gameObject.RepositionUITable();
    }
    private void _setButtonStatus(int status)
    {
        bool isPrepared = status == 0;
        bool isDoing = status == 1;
        bool isComplete = status == 2;

        Vector3 pos = new Vector3(-105, -485, 0);
        Vector3 emptyPos = new Vector3(33333, -485, 0);
        // Buttons are moved to emptyPos rather than deactivated, so only the one matching the
        // status sits at pos; CancelBtn is not moved.
        AcceptBtn.transform.localPosition = isPrepared ? pos : emptyPos;
        FastBtn.transform.localPosition = isDoing ? pos : emptyPos;
        GetRewardBtn.transform.localPosition = isComplete ? pos : emptyPos;
    }
    private BuffItem _getBuffItem(int index)
    {
        BuffItem item = list_buffItem.GetOrCreateNewComponent(index, () =>
        {
            GameObject prefab = AssetBundleLoader.getInstance().GetLoadGameObject("UI/Components/MoneyHouse/BuffItem", null) as GameObject;
            GameObject obj = Instantiate(prefab) as GameObject;
            obj.transform.parent = BuffListRoot;
            obj.transform.localScale = Vector3.one;
            obj.transform.localPosition = Vector3.zero;
            return obj.GetComponent<BuffItem>();
        });
        return item;
    }
    private void _setSourceTime(int minutes)
    {
        DurationTitleLabel.text = string.Empty + TranslationHelper.Translate("Msg_SC") + "：";
        DurationLabel.text = minutes + string.Empty + TranslationHelper.Translate("Msg_FZ") + string.Empty;
    }
    private void _setTime(AdventureQuest quest)
    {
        _sec = HotelHelper.GetRemainSeconds(quest);
        DurationTitleLabel.text = string.Empty + TranslationHelper.Translate("Msg_SYSJ") + "：";
        // A negative remaining time or the Completed state shows the finished text at once,
        // without scheduling a task.
        if (quest.State == AdventureQuestState.Completed || _sec < 0)
        {
            _complete();
        }
        else
        {
            // Draws the first value immediately so the label is correct before the first
            // one-second tick.
            _refresh();
            TimerManager.AddTask(1, _refresh);
        }
    }
    private void _refresh()
    {
        // _sec is shown and then decremented, so starting from 2 the label reads 2, 1, 0, and the
        // next tick finds -1 and completes.
        if (_sec < 0)
        {
            _complete();
            return;
        }
        DurationLabel.text = TimeHelper.GetRemainTimeStr2(_sec);
        _sec--;
    }
    private void _complete()
    {
        DurationLabel.text = string.Empty + TranslationHelper.Translate("Msg_YWC") + string.Empty;
        TimerManager.RemoveTask(_refresh);
    }
    #endregion

    #region ClickEvents
    private void OnGetRewardClick(GameObject go)
    {
        // Passes false for a normal claim, while the fast button passes true; the panel closes
        // right after the request.
        _hotelBuildingController.GetReward(Quest.AdventureQuestID,false);
        NGUITools.SetActive(this.gameObject, false);
    }
    private void OnFastClick(GameObject go)
    {
        _hotelBuildingController.GetReward(Quest.AdventureQuestID, true);
        NGUITools.SetActive(this.gameObject, false);
    }
    private void OnCancelClick(GameObject go)
    {
        NGUITools.SetActive(this.gameObject, false);
    }
    private void OnAcceptClick(GameObject go)
    {
        _hotelBuildingController.StartQuest(Quest.AdventureQuestID, tempHeroList);
    }
    private void OnChooseHero(GameObject go)
    {
        // Running or completed quests keep their heroes, so slot taps do nothing for them.
        if (Quest.State != AdventureQuestState.Prepared) {
            return;
        }
        var pos = go.transform.parent.GetComponent<MoneyHouseHeroPos>();
        // A filled slot asks for confirmation and then removes that hero. An empty slot (ID 0)
        // opens the controller's hero picker with the current selection.
        if (pos.HeroID>0)
        {
            Confirm.Show(string.Empty+TranslationHelper.Translate("Msg_XZ")+"?", string.Empty,
				() =>
                {
                    TryChangeHero(pos.HeroID, false);
                }
                );
        }
        else
        {
            _hotelBuildingController.OpenHeroChoose(Quest, tempHeroList);
        }

    }
    #endregion
}
