/*
 * A quest list row that shows a name, an icon, activity points, up to five reward icons, objective
 * and requirement lines, and one status control. SetData first calls Reset to clear the row. It
 * then builds labels under ObjectiveListParent and calls RenewQuestStatus, which picks the
 * complete mark, the reward button, the level requirement or the go-to button. After that it hides
 * the reward button outside the quest's time window. Finally it grows the background by 28 pixels
 * for each extra objective row. Reward icons are pooled in list_reward and reused across SetData
 * calls.
 */
using Destiny.Framework;
using Destiny.Game;
using System;
using System.Collections.Generic;
using UnityEngine;

public class QuestDailyItem : MonoBehaviour, IDataFill
{

    public UISprite QuestIcon;
    public UISprite SpriteGround;

    public UILabel TxtName;
    public UILabel txtRewardPrefix;
    public Transform ObjectiveListParent;

    public UITable RewardParent;
    public UILabel TxtTransport;

    public ButtonBase btnGoTo;

    public ButtonBase btnReward;

    public Transform spComplete;

    public UILabel txtActivePoint;

    public UILabel txtRequireLevel;
    public UILabel txtRequirePrefix;

    /// <summary>
    /// Pool of reward icons indexed by slot. SetRewardList hides them all, then reactivates only
    /// the slots it fills.
    /// </summary>
    public List<QuestRewardIcon> list_reward = new List<QuestRewardIcon>();

    public int QuestID
    {
        get
        {
            // Reads 0 while no quest is bound, and that value is what OnGetRewardClick reports.
            return mQuestData == null ? 0 : mQuestData.QuestID;
        }
    }

    /// <summary>
    /// The bound quest. SetObjectiveList reads its Progress even when it is handed a different
    /// QuestSource.
    /// </summary>
    private Quest_UI mQuestData;

    public Action<int> OnRewardClick;

    /// <summary>
    /// Copied into each reward icon when the icon is created. Because delegates are immutable,
    /// icons already created keep the value they were given.
    /// </summary>
    public Action<bool, Item, GameValue, GameObject> OnRewardIconPress;
    int totalHeight;
    /// <summary>
    /// The background height recorded in Awake. It serves as the minimum height and as the base for
    /// each SetData.
    /// </summary>
    int defaultHeight;
    int objectiveHeight;

    /// <summary>
    /// Runs once, wiring the button clicks and translated captions. It records the background
    /// height before any SetData resizes it.
    /// </summary>
    private void Awake()
    {
        UIEventListener.Get(btnReward.gameObject).onClick = OnGetRewardClick;
        UIEventListener.Get(btnGoTo.gameObject).onClick = OnTransportClick;
        btnGoTo.Text = TranslationHelper.Translate("Msg_QW");
        btnReward.Text = TranslationHelper.Translate("Msg_LQ");
        txtRewardPrefix.text = TranslationHelper.Translate("Msg_JLn") + ":";
        txtRequirePrefix.text = TranslationHelper.Translate("Msg_XY");

        defaultHeight = SpriteGround.height;
        objectiveHeight = 28;
    }

    public void SetData(object obj)
    {
        // Reset runs before the cast, so a null argument leaves an empty row with every status
        // control hidden.
        Reset();
        mQuestData = (Quest_UI)obj;
        if (mQuestData == null) return;
        totalHeight = defaultHeight;

        QuestSource questSource = mQuestData.QuestSource;
        // The server time is read once and used only for the availability window check below.
        System.DateTime tempTime = TimeHelper.GetServerTime();
        TxtName.text = questSource.Name;
        SetQuestIcon(questSource);
        txtActivePoint.text = questSource.ActivityPoint.ToString();
        SetRewardList(questSource);

        if (questSource.ObjectiveList.Count > 0)
        {
            int count = SetObjectiveList(questSource);
            // The count includes requirement rows. For example, two objectives and one requirement
            // add 84 pixels.
            totalHeight += (objectiveHeight * count);
        }
        else
        {
            // A quest without objectives shows its brief as a single line and adds nothing to the
            // height.
            UILabel tempObjective = _createQuestObjectiveText();
            tempObjective.text = questSource.Brief;
            UnityHelper.RepositionUITable(ObjectiveListParent.gameObject);
        }

        // The bound quest is passed in, so the lines built above are kept. They are rebuilt only
        // when the quest is already rewarded.
        RenewQuestStatus(mQuestData);

        // The window applies only when StartTime precedes EndTime. This step runs after
        // RenewQuestStatus, so it can hide a reward button that RenewQuestStatus just showed.
        if (questSource.StartTime < questSource.EndTime)
        {
            if (!DateTimeHelper.IsBetween(tempTime, questSource.StartTime, questSource.EndTime))
            {
                UnityHelper.SetGOActive(btnReward, false);
            }
        }
        // One row is subtracted because the default height already fits one line. With a default
        // of 200, three rows give 200 + 84 − 28 = 256, and zero rows clamp back to 200.
        totalHeight -= objectiveHeight;
        SpriteGround.height = Math.Max(totalHeight, defaultHeight);
    }

    /// <summary>
    /// Chooses the quest icon and the transport caption by quest type. Drama, drama-branch and
    /// drama-key quests use icon 2 and the "Msg_CSn" caption and hide the go-to button. All other
    /// types use icon 1 and "Msg_QW".
    /// </summary>
    private void SetQuestIcon(QuestSource questSource)
    {
        if (QuestIcon == null)
        {
            return;
        }
        if (questSource.Type == QuestType.Main)
        {
            QuestIcon.spriteName = "icon_quest_1";
            TxtTransport.text = string.Empty + TranslationHelper.Translate("Msg_QW") + string.Empty;
        }
        else if (questSource.Type == QuestType.Drama || questSource.Type == QuestType.DramaBranch || questSource.Type == QuestType.DramaKey)
        {
            UnityHelper.SetGOActive(btnGoTo, false);
            QuestIcon.spriteName = "icon_quest_2";
            TxtTransport.text = string.Empty + TranslationHelper.Translate("Msg_CSn") + string.Empty;
        }
        else if (questSource.Type == QuestType.Daily)
        {
            QuestIcon.spriteName = "icon_quest_1";
            TxtTransport.text = string.Empty + TranslationHelper.Translate("Msg_QW") + string.Empty;
        }
        else
        {
            TxtTransport.text = string.Empty + TranslationHelper.Translate("Msg_QW") + string.Empty;
            QuestIcon.spriteName = "icon_quest_1";
        }
    }

    /// <summary>
    /// Hides every status control first, so exactly one state's controls are shown afterwards.
    /// Called without an argument, it rebinds the quest's Progress from LocalCache by source ID and
    /// rebuilds the objective lines. It does not recompute the background height in that case.
    /// </summary>
    public void RenewQuestStatus(Quest_UI quest = null)
    {
        UnityHelper.SetGOActive(btnReward, false);
        UnityHelper.SetGOActive(btnGoTo, false);
        UnityHelper.SetGOActive(txtRequireLevel, false);

        UnityHelper.SetGOActive(spComplete.gameObject, false);
        if (quest == null)
        {
            quest = mQuestData;
            quest.Progress = LocalCache.Gamer.QuestList.Find(t => t.SourceID == mQuestData.QuestID);
            UnityHelper.RemoveAllChildrenImmediate(ObjectiveListParent);
            if (quest.QuestSource.ObjectiveList.Count > 0)
            {
                SetObjectiveList(quest.QuestSource);
            }
            else
            {
                SetBriefText(quest.QuestSource);
            }
        }

        // A rewarded quest shows the complete mark and rebuilds its lines with every objective
        // marked as done.
        if (quest.HasRewarded)
        {
            UnityHelper.SetGOActive(spComplete.gameObject, true);

            UnityHelper.RemoveAllChildrenImmediate(ObjectiveListParent);
            if (quest.QuestSource.ObjectiveList.Count > 0)
            {
                SetObjectiveList(quest.QuestSource, true);
            }
            else
            {
                SetBriefText(quest.QuestSource);
            }
        }
        else if (quest.HasComplete)
        {
            //已完成
            //完成必须奖励
            UnityHelper.SetGOActive(btnReward, true);
        }
        else
        {
            // A locked quest shows its required level. An unlocked, unfinished quest shows the
            // go-to button only when it has a redirection, and the button is enabled only while
            // that redirection is not locked.
            if (quest.IsLocked) //未完成
            {
                UnityHelper.SetGOActive(txtRequireLevel, true);
                txtRequireLevel.text = TranslationHelper.Translate("Msg_LTDJ") + quest.QuestSource.RequireLevel + TranslationHelper.Translate("Msg_J");
            }
            else
            {
                bool isHasDirect = quest.QuestSource.Redirection.Type != RedirectionType.None;
                if (isHasDirect)
                {
                    UnityHelper.SetGOActive(btnGoTo, isHasDirect);
                    btnGoTo.SetButtonEnable(!QuestUIHelper.IsDirectionLocked(quest.QuestSource.Redirection), false, false);
                }
            }
        }
    }

    /// <summary>
    /// Creates one label per objective, matching live progress by objective code. An unfinished
    /// objective shows "(status/max)" with a negative status clamped to 0. A completed objective,
    /// or any objective on a rewarded quest, shows the translated done text. An objective without
    /// progress shows "(0/max)" when it has a code, and plain text otherwise. Item and game-value
    /// requirements then follow as extra lines. The return value is the objective count plus the
    /// requirement rows written.
    /// </summary>
    private int SetObjectiveList(QuestSource questSource, bool hasRewared = false)
    {
        int tempCount = 0;
        for (int i = 0, count = questSource.ObjectiveList.Count; i < count; i++)
        {
            Objective objectiveSource = questSource.ObjectiveList[i];
            ProgressObjective objective = mQuestData.Progress == null ? null : mQuestData.Progress.ObjectiveList.Find(t => t.Code == objectiveSource.GetCode());
            UILabel tempObjective = _createQuestObjectiveText();
            if (objective != null)
            {
                if (!objective.IsComplete && !hasRewared)
                {
                    tempCount = objective.Status;
                    tempObjective.text = objectiveSource.Text + "(" + Mathf.Max(0, objective.Status) + "/" + objective.MaxStatus + ")";
                }
                else
                {
                    tempCount++;
                    tempObjective.text = objectiveSource.Text + "(" + TranslationHelper.Translate("Msg_YWC") + ")";
                }
            }
            else
            {
                // With no progress entry, the bound quest's completion state or the rewarded flag
                // still marks the line as done.
                if (mQuestData.HasComplete || hasRewared)
                {
                    tempObjective.text = objectiveSource.Text + "(" + TranslationHelper.Translate("Msg_YWC") + ")";
                }
                else
                {
                    if (objectiveSource.GetCode() != string.Empty)
                    {
                        tempObjective.text = objectiveSource.Text + "(0/" + objectiveSource.MaxStatus + ")";
                    }
                    else
                    {
                        tempObjective.text = objectiveSource.Text;
                    }
                }
            }

            // Only the third and later lines are shortened. For example, a 30-character line
            // becomes its first 21 characters followed by "...".
            if (i > 1 && tempObjective.text.Length > 21)
            {
                tempObjective.text = tempObjective.text.Substring(0, 21) + "...";
            }
        }

        int requirementRows = 0;

        if (questSource.CompleteRequirement.Count > 0)
        {
            for (int i = 0, count = questSource.CompleteRequirement.Count; i < count; i++)
            {
                ItemReward itemReward = questSource.CompleteRequirement[i];
                // Entries with neither an item nor a value type are skipped and do not count as
                // rows.
                if (itemReward.ItemID == 0 && itemReward.ValueType == 0)
                    continue;

                requirementRows++;
                UILabel tempObjective = _createQuestObjectiveText();
                if (itemReward.ItemID > 0)
                {
                    ItemSource itemSource = SourceCache<ItemSource>.GetSource(itemReward.ItemID);
                    int hasValue = ItemHelper.GetItemNumber(LocalCache.Gamer.ItemList, itemReward.ItemID);
                    // The amount held is capped at the amount needed, so holding 7 of a required 5
                    // reads "(5/5)".
                    tempObjective.text = string.Format("{0}({1}/{2})", itemSource == null ? string.Empty : itemSource.Name, Math.Min(hasValue, itemReward.Number), itemReward.Number);
                }
                else if (itemReward.ValueType != 0)
                {
                    int hasValue = GameValueHelper.GetGameValue(LocalCache.Gamer, itemReward.ValueType);
                    tempObjective.text = string.Format("{0}({1}/{2})", TranslationHelper.Translate(UnityHelper.EnumToString(itemReward.ValueType)), Math.Min(hasValue, itemReward.Number), itemReward.Number);
                }
            }
        }

        // The table is repositioned after all labels exist, so objective and requirement lines
        // stack in creation order.
        UnityHelper.RepositionUITable(ObjectiveListParent.gameObject);

        return questSource.ObjectiveList.Count + requirementRows;
    }

    /// <summary>
    /// Fills at most five reward slots, with value rewards first and item rewards after. For
    /// example, four values and three items show the four values and the first item.
    /// </summary>
    private void SetRewardList(QuestSource questSource)
    {
        List<GameValue> tempGameValues = questSource.RewardValueList;

        for (int i = 0; i < list_reward.Count; i++)
        {
            UnityHelper.SetGOActive(list_reward.Get(i), false);
        }

        int current = 0;
        if (questSource.RewardValueList != null)
        {
            for (int i = 0, count = questSource.RewardValueList.Count; i < count; i++)
            {
                if (current >= 5)
                {
                    break;
                }
                QuestRewardIcon questRewardIcon = GetRewardIcon(current, RewardParent.transform);
                questRewardIcon.SetGameValue(questSource.RewardValueList[i]);
                current++;
            }
        }

        if (questSource.RewardItemList != null && questSource.RewardItemList.Count > 0)
        {
            for (int i = 0, count = questSource.RewardItemList.Count; i < count; i++)
            {
                if (current >= 5)
                {
                    break;
                }
                QuestRewardIcon questRewardIcon = GetRewardIcon(current, RewardParent.transform);
                questRewardIcon.SetRewardData(questSource.RewardItemList[i]);
                current++;
            }
        }

        RewardParent.Reposition();
    }

    /// <summary>
    /// Shows the quest brief as a single line and re-lays out the table.
    /// </summary>
    private void SetBriefText(QuestSource questSource)
    {
        UILabel tempObjective = _createQuestObjectiveText();
        tempObjective.text = questSource.Brief;
        UnityHelper.RepositionUITable(ObjectiveListParent.gameObject);
    }

    /// <summary>
    /// Writes one label per string, applying the same rule that shortens the third and later lines
    /// to 21 characters plus "...".
    /// </summary>
    private void SetObjectiveText(List<string> textList)
    {
        for (int i = 0, count = textList.Count; i < count; i++)
        {
            UILabel tempObjective = _createQuestObjectiveText();
            tempObjective.text = textList[i];

            if (i > 1 && tempObjective.text.Length > 21)
            {
                tempObjective.text = tempObjective.text.Substring(0, 21) + "...";
            }
        }
        UnityHelper.RepositionUITable(ObjectiveListParent.gameObject);
    }

    private void OnTransportClick(GameObject go)
    {
        // Follows the bound quest's redirection.
        QuestUIHelper.QuestDirection(mQuestData.QuestSource.Redirection);
    }

    private void OnGetRewardClick(GameObject go)
    {
        if (OnRewardClick != null)
        {
            // Reports QuestID, which is 0 when no quest is bound.
            OnRewardClick(QuestID);
        }
    }

    /// <summary>
    /// Instantiates the objective text prefab under ObjectiveListParent with unit scale and zero
    /// position. Callers reposition the table once all lines exist.
    /// </summary>
    private UILabel _createQuestObjectiveText()
    {
        GameObject tGo = AssetBundleLoader.getInstance().CreateGameObject("UI/Components/Quest/QuestObjectiveText", 0, 0, 0);

        UILabel tLabel = tGo.GetComponent<UILabel>();
        tLabel.transform.parent = ObjectiveListParent;
        tLabel.transform.localScale = Vector3.one;
        tLabel.transform.localPosition = Vector3.zero;

        return tLabel;
    }

    public QuestRewardIcon GetRewardIcon(int index, Transform parentNode)
    {
        // The delegate builds a new icon under parentNode and hands it the current
        // OnRewardIconPress. The icon returned for the slot is then activated.
        QuestRewardIcon myIcon = UnityHelper.GetOrCreateNewComponent<QuestRewardIcon>(list_reward, index, delegate ()
        {
            QuestRewardIcon _icon = AssetBundleLoader.getInstance().CreateGameObject("UI/Components/Quest/QuestRewardIcon", 0, 0, 0).GetComponent<QuestRewardIcon>();
            _icon.transform.parent = parentNode;
            _icon.transform.localPosition = Vector3.zero;
            _icon.transform.localScale = new Vector3(1, 1, 1);
            _icon.OnIconPress = this.OnRewardIconPress;
            return _icon;
        });
        NGUITools.SetActive(myIcon.gameObject, true);
        return myIcon;
    }

    /// <summary>
    /// Unbinds the quest and clears every objective line and status control, so a new SetData
    /// starts from an empty row.
    /// </summary>
    private void Reset()
    {
        mQuestData = null;
        UnityHelper.SetGOActive(btnReward, false);
        UnityHelper.SetGOActive(btnGoTo, false);
        UnityHelper.RemoveAllChildrenImmediate(ObjectiveListParent);
        UnityHelper.SetGOActive(txtRequireLevel, false);
        UnityHelper.SetGOActive(spComplete.gameObject, false);
    }
}
