/*
 * Fills one quest's progress panel. RenewQuest resolves the quest's progress record and display
 * status, then renewQuestType sets the status icon and renewProgress rebuilds the list of progress
 * rows under TxtOuter. Rows are QuestProgressText instances kept in list_progressTxt and reused
 * between calls: ResetProgress hides all of them and _getProgressText reactivates them one index
 * at a time, so only the rows filled in the latest pass stay visible. Status and QuestUI are set
 * by RenewQuest and read by both renew methods, so RenewQuest must run before either of them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Destiny.Core;
using Destiny.Framework;
using Destiny.Game;


/// <summary>
/// 带进度任务列表控件
/// </summary>
public class QuestProgressList : MonoBehaviour, IDataFill
{
    public UILabel ProgressTxt;
    public UISprite ProgressType;
    public Transform TxtOuter;
    public Transform LineObj;

    /// <summary>
    /// Source and progress of the quest last passed to RenewQuest; null until RenewQuest has run.
    /// </summary>
    private Quest_UI QuestUI;

    /// <summary>
    /// Display status derived in RenewQuest; it picks the icon and decides which rows renewProgress
    /// builds.
    /// </summary>
    public QuestStatus Status;

    /// <summary>
    /// Pool of row controls, indexed in display order and reused across refreshes.
    /// </summary>
    private List<QuestProgressText> list_progressTxt = new List<QuestProgressText>();

    /// <summary>
    /// Entry point for showing a quest. The brief is truncated to 18 characters with an ellipsis.
    /// It is replaced by "???" when the quest is Locked, or when it is UnGet while its front drama
    /// quest is still incomplete, so such quests show no text.
    /// </summary>
    public void RenewQuest(QuestSource questSource)
    {
        QuestProgress progress = QuestHelper.GetQuest(questSource.QuestID);
        QuestUI = new Quest_UI() { QuestSource = questSource, Progress = progress };
        Status = QuestHelper.GetDramaQuestStatus(QuestUI);
        ProgressTxt.text = UIHelper.ToTruncat(questSource.Brief, 18, "...");
        if ((Status == QuestStatus.UnGet && !DramaQuestHelper.HasDramaFrontQuestCompleted(QuestUI.QuestID)) || Status == QuestStatus.Locked)
        {
            ProgressTxt.text = "???";
        }
        renewQuestType();
        renewProgress();
    }

    private void renewQuestType()
    {
        // Scale is restored first because the Locked branch hides the icon by zeroing its scale;
        // without this, a control reused for another quest would stay invisible. An UnGet quest
        // whose front quest is not done, and any status not listed here, keep whatever sprite the
        // icon already had.
        ProgressType.transform.localScale = Vector3.one;
        if (Status == QuestStatus.Rewarded)
        {
            UIHelper.SetIcon(ProgressType, "check");
        }
        else if (Status == QuestStatus.Complete)
        {
            UIHelper.SetIcon(ProgressType, "question_yellow");
        }
        else if (Status == QuestStatus.OnGoing)
        {
            UIHelper.SetIcon(ProgressType, "question_gray");
        }
        else if (Status == QuestStatus.UnGet)
        {
            if (DramaQuestHelper.HasDramaFrontQuestCompleted(QuestUI.QuestID))
            {
                UIHelper.SetIcon(ProgressType, "exclamation_yellow");
            }
        }
        else if (Status == QuestStatus.Locked)
        {
            ProgressType.transform.localScale = Vector3.zero;
        }
    }
    /// <summary>
    /// Rebuilds the rows. A Complete quest gets one row with its completion text. An OnGoing quest
    /// gets one row per shown objective, followed by one row per completion requirement. Every
    /// other status leaves all rows hidden.
    /// </summary>
    private void renewProgress()
    {
        ResetProgress();
        // LineObj is lifted out of TxtOuter while the rows are created and reparented at the end.
        // This makes it the last child of TxtOuter, after the rows, before the table is
        // repositioned.
        LineObj.parent = transform;
        QuestSource questSource = QuestUI.QuestSource;
        QuestProgress progress = QuestUI.Progress;

        if (Status == QuestStatus.Complete)
        {
            #region 已完成
            QuestProgressText txtControl = _getProgressText(0);
            txtControl.SetData(questSource.CompleteText);
            #endregion
        }
        else if (Status == QuestStatus.OnGoing)
        {
            #region  任务过程描述

            // Counts only rows actually filled, so skipped objectives and requirements leave no
            // gaps in the pool.
            int index = 0;
            for (int i = 0, max = questSource.ObjectiveList.Count; i < max; i++)
            {
                Objective objectiveSource = questSource.ObjectiveList.Get(i);
                // Matches this objective's progress entry by code; with no progress record at all,
                // every objective is treated as unmatched.
                ProgressObjective progressTarget = progress != null ? progress.ObjectiveList.Find(t => t.Code == objectiveSource.GetCode()) : null;
                if (objectiveSource.MaxStatus == 0 && questSource.CompleteRequirement.Count > 0)//最大进度为0的 结束条件目标是收集道具类型，不需要显示
                {
                    continue;
                }
                QuestProgressText txtControl = _getProgressText(index);
                if (progressTarget != null)
                {
                    if (progressTarget.IsComplete)
                    {
                        txtControl.SetData(objectiveSource.Text, progressTarget.MaxStatus, progressTarget.MaxStatus);
                    }
                    else
                    {
                        // Negative progress is shown as zero; for example, Status -1 with
                        // MaxStatus 5 reads "0/5".
                        txtControl.SetData(objectiveSource.Text, Mathf.Max(0, progressTarget.Status), progressTarget.MaxStatus);
                    }
                }
                else
                {
                    // An objective missing from the progress record counts as full once the whole
                    // quest has completed, and otherwise as not started.
                    if (progress != null && progress.HasComplete)
                    {
                        txtControl.SetData(objectiveSource.Text, objectiveSource.MaxStatus, objectiveSource.MaxStatus);
                    }
                    else
                    {
                        txtControl.SetData(objectiveSource.Text, 0, objectiveSource.MaxStatus);
                    }
                }
                index++;
            }

            #endregion

            #region  结束条件描述
            if (questSource.CompleteRequirement.Count > 0)
            {
                for (int i = 0, max = questSource.CompleteRequirement.Count; i < max; i++)
                {
                    var requirement = questSource.CompleteRequirement.Get(i);

                    // Requirements that name neither an item nor a game value are skipped and take
                    // no row.
                    if (requirement.ItemID == 0 && requirement.ValueType == GameValueType.Unknown)
                        continue;

                    QuestProgressText txtControl = _getProgressText(index);

                    // Row text falls back from ItemCollectText to the first objective's text. For
                    // item requirements, it falls back further to the item's name if both are
                    // empty.
                    string msg = questSource.ItemCollectText;
                    if (string.IsNullOrEmpty(msg))
                    {
                        msg = questSource.ObjectiveList.Get(0).Text;
                    }
                    int currentNumber = 0;
                    int maxNumber = 0;
                    if (requirement.ItemID > 0)
                    {
                        var itemSource = SourceCache<ItemSource>.GetSource(requirement.ItemID);

                        var itemNum = ItemHelper.GetItemNumber(LocalCache.Gamer.ItemList, requirement.ItemID);
                        // Clamped to the required number so that surplus never shows: holding 12
                        // items when 10 are needed reads "10/10" and gets the completed style.
                        currentNumber = Mathf.Min(itemNum, requirement.Number);
                        maxNumber = requirement.Number;
                        if (string.IsNullOrEmpty(msg))
                            msg = itemSource != null ? itemSource.Name : string.Empty;
                    }
                    else if (requirement.ValueType != GameValueType.Unknown)
                    {
                        var gameValueNum = GameValueHelper.GetGameValue(LocalCache.Gamer, requirement.ValueType);
                        currentNumber = Mathf.Min(gameValueNum, requirement.Number);
                        maxNumber = requirement.Number;
                    }
                    txtControl.SetData(msg, currentNumber, maxNumber);
                    index++;
                }
            }
            #endregion
        }

        LineObj.parent = TxtOuter;
        UnityHelper.RepositionUITable(TxtOuter.gameObject);
    }

    /// <summary>
    /// Hides every pooled row without destroying it, so that _getProgressText can reuse them.
    /// </summary>
    private void ResetProgress()
    {
        for (int i = 0; i < list_progressTxt.Count; i++)
        {
            NGUITools.SetActive(list_progressTxt.Get(i).gameObject, false);
        }
    }

    private QuestProgressText _getProgressText(int index)
    {
        // UnityHelper.CreateComponent is given the pool, the index and the row prefab path, with
        // TxtOuter as parent. The row is then activated because ResetProgress hid it.
        QuestProgressText txtControl = UnityHelper.CreateComponent<QuestProgressText>(list_progressTxt, index, "UI/Components/Quest/QuestProgressText", TxtOuter);
        NGUITools.SetActive(txtControl.gameObject, true);
        return txtControl;
    }

    #region IDataFill 成员

    public void SetData(object obj)
    {
    }

    #endregion


}
