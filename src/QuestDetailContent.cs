/*
 * Shows one quest's detail panel, with its name, description, the chain of objective progress
 * cells, value and item rewards and the guide button, and routes accept, guide and give-up clicks
 * to whichever quest window is in the scene. SetData is the entry point. It reads the quest's
 * source record and current progress, derives a status, then refreshes objectives, rewards and
 * buttons in that order. Progress cells and reward icons are pooled in lists and only hidden
 * between calls, so repeated SetData calls reuse them. Accept and guide clicks hide the panel at
 * once, while give-up hides it only after confirmation.
 */
using System.Collections;
using System.Collections.Generic;
using Destiny.Game;
using UnityEngine;
using Destiny.Framework;

public class QuestDetailContent : MonoBehaviour
{
    public UILabel NameTxt;
    public UILabel DescTxt;
    public Transform ProgressListRoot;
    public Transform TextRoot;
    public List<GameValueIcon> ListValueIcon;
    public UITable ValueTable;
    public Transform ItemListRoot;

    public GameObject BtnAccept;
    public GameObject BtnGuide;
    public GameObject BtnGiveUp;
    public UIGrid GridButtons;
    public UILabel CancelQuestLabel;

    /// <summary>
    /// QuestData is the static source record and Quest is the player's progress for it; Quest may
    /// be null, and the click handlers test it before acting.
    /// </summary>
    QuestSource QuestData;
    QuestProgress Quest;
    /// <summary>
    /// Set in SetData and read by renewBtnStatus, so it only holds a meaningful value after SetData
    /// has run.
    /// </summary>
    public QuestStatus Status;

    List<ItemIcon> list_rewardItem = new List<ItemIcon>();
    List<QuestProgressList> list_ProgressList = new List<QuestProgressList>();
    private QuestWindow _questController;
    private DramaQuestWindowController _dramaQuestController;

    void Start()
    {
        UIEventListener.Get(BtnAccept).onClick = OnAcceptClick;
        UIEventListener.Get(BtnGuide).onClick = OnTransferClick;
        UIEventListener.Get(BtnGiveUp).onClick = OnGiveUpClick;

        // Both controllers are looked up once here. The handlers prefer the drama quest
        // controller, fall back to QuestWindow, and send nothing if neither was found.
        _questController = FindObjectOfType<QuestWindow>();
        _dramaQuestController = FindObjectOfType<DramaQuestWindowController>();
    }

    public void SetData(QuestSource questSource)
    {
        Reset();
        QuestData = questSource;
        Quest = QuestHelper.GetQuest(questSource.SourceID);
        Quest_UI data = new Quest_UI()
        {
            QuestSource = QuestData,
            Progress = Quest
        };

        Status = QuestHelper.GetDramaQuestStatus(data);

        NameTxt.text = QuestData.Name;
        // For a quest in a chain (RootQuest set), the root quest's description is shown instead of
        // the step's own.
        DescTxt.text = QuestData.RootQuest == null ? QuestData.Description : QuestData.RootQuest.Description;
        RenewObjectiveData();

        List<GameValue> valueList = questSource.RewardValueList;                  //任务奖励 : 图片 + 数量
        List<ItemReward> itemList = questSource.RewardItemList;
        renewReward(valueList, itemList);
        renewBtnStatus();
    }

    /// <summary>
    /// All cached cells are hidden first, then one cell is reactivated and filled per chain entry.
    /// With 5 cached cells and a chain of 3, cells 0 to 2 are shown and cells 3 and 4 stay hidden.
    /// </summary>
    void RenewObjectiveData()
    {
        for (int i = 0; i < list_ProgressList.Count; ++i)
        {
            NGUITools.SetActive(list_ProgressList.Get(i).gameObject, false);
        }
        var dataList = DramaQuestHelper.GetQuestChainList(QuestData);
        for (int i = 0; i < dataList.Count; ++i)
        {
            var cell = _getProgressList(i);
            cell.RenewQuest(dataList.Get(i));
        }

        StartCoroutine(yieldToReposition());
    }

    /// <summary>
    /// The progress table is repositioned before the text root, a frame apart, so the outer layout
    /// is computed after the progress list has taken its new size.
    /// </summary>
    private IEnumerator yieldToReposition()
    {
        yield return 0;
        yield return 0;
        ProgressListRoot.gameObject.RepositionUITable();
        yield return 0;
        TextRoot.gameObject.RepositionUITable();
    }

    void renewBtnStatus()
    {
        // Without data from SetData, the buttons are left as they are.
        if (QuestData == null)
            return;

        NGUITools.SetActive(BtnGiveUp, false);
        // The label is hidden by zero scale rather than deactivated.
        CancelQuestLabel.transform.localScale = Vector3.zero;

        if (Status == QuestStatus.UnGet || Status == QuestStatus.OnGoing || Status == QuestStatus.Complete)
        {
            NGUITools.SetActive(BtnGuide, true);
        }
        else
        {
            NGUITools.SetActive(BtnGuide, false);
        }

        // The grid is repositioned after visibility changes so the remaining visible buttons close
        // up.
        GridButtons.Reposition();
    }

    /// <summary>
    /// Value rewards first fill the fixed ListValueIcon slots; values beyond those slots spill into
    /// pooled ItemIcons. Item rewards then continue in the same pool. Everything is hidden first so
    /// leftovers from a previous quest do not show.
    /// </summary>
    void renewReward(List<GameValue> valueList, List<ItemReward> itemList)
    {
        for (int i = 0; i < ListValueIcon.Count; i++)
        {
            NGUITools.SetActive(ListValueIcon.Get(i).gameObject, false);
        }

        for (int i = 0; i < list_rewardItem.Count; i++)
        {
            NGUITools.SetActive(list_rewardItem.Get(i).gameObject, false);
        }

        // Counts pooled ItemIcons used so far and is shared by both loops.
        int iconIdex = 0;
        if (valueList != null && valueList.Count > 0)
        {
            for (int i = 0; i < valueList.Count; i++)
            {
                if (ListValueIcon.Count > i)
                {
                    var valueIcon = ListValueIcon.Get(i);
                    valueIcon.SetData(valueList.Get(i));
                    NGUITools.SetActive(valueIcon.gameObject, true);
                }
                else
                {
                    var icon = _getItemIcon(iconIdex);
                    icon.SetGameValue(valueList.Get(i));
                    ++iconIdex;
                }
            }
        }

        if (itemList != null && itemList.Count > 0)
        {
            for (int i = 0; i < itemList.Count; i++)
            {
                // Item rewards stop once five pooled icons (indices 0 to 4) are used. With 3 value
                // slots, 4 values and 6 items, the 4th value takes icon 0, items take icons 1 to
                // 4, and the last 2 items are not shown.
                if (iconIdex > 4)
                    break;
                ItemIcon icon = _getItemIcon(iconIdex);

                icon.SetReward(itemList.Get(i));
                ++iconIdex;
            }
        }

        ValueTable.Reposition();
        ItemListRoot.gameObject.RepositionUITable();
    }

    void Reset()
    {
        DescTxt.text = string.Empty;
    }

    void OnTransferClick(GameObject go)
    {
        // Sets the guide target to this quest's ID, passing false, then closes the panel.
        if (QuestData != null)
        {
            DirectionManager.SetGuideQuest(QuestData.QuestID, false);
        }

        NGUITools.SetActive(gameObject, false);
    }

    void OnAcceptClick(GameObject go)
    {
        // An accept request is sent only when there is no progress record, a source is set and
        // IsQuestUnlock returns false.
        if (Quest == null && QuestData != null && !QuestHelper.IsQuestUnlock(QuestData))
        {
            if (_dramaQuestController != null)
            {
                _dramaQuestController.AcceptQuest(QuestData.QuestID);
            }
            else if (_questController != null)
            {
                _questController.AcceptQuest(QuestData.QuestID);
            }
        }

        NGUITools.SetActive(gameObject, false);
    }

    void OnCompleteClick(GameObject go)
    {
        if (Quest != null && Quest.HasComplete)
        {
            if (_dramaQuestController != null)
            {
                _dramaQuestController.CompleteQuest(QuestData.QuestID);
            }
            else if (_questController != null)
            {
                _questController.QuestComplete(QuestData.QuestID);
            }
        }


        NGUITools.SetActive(gameObject, false);
    }

    void OnGiveUpClick(GameObject go)
    {
        // The give-up request and hiding the panel both run only inside the confirmation callback;
        // with no progress record, confirming just hides the panel.
        Confirm.Show("" + TranslationHelper.Translate("Msg_FQRW") + "", "" + TranslationHelper.Translate("Msg_QDYFQRWM") + "？", () =>
        {
            if (Quest != null)
            {
                if (_dramaQuestController != null)
                {
                    _dramaQuestController.GiveUpQuest(QuestData.QuestID);
                }
                else if (_questController != null)
                {
                    _questController.GiveUpQuest(QuestData.QuestID);
                }
            }

            NGUITools.SetActive(gameObject, false);
        });
    }

    private ItemIcon _getItemIcon(int index)
    {
        // Gets the icon at index from list_rewardItem through GetOrCreateNewComponent, whose
        // factory loads the ItemIcon prefab under ItemListRoot with counts and tips enabled. The
        // icon is activated here because renewReward hid every pooled icon first.
        ItemIcon icon = UnityHelper.GetOrCreateNewComponent(list_rewardItem, index, () =>
        {
            var itemObj = AssetBundleLoader.getInstance().CreateGameObject("UI/Components/ItemIcon");
            itemObj.transform.parent = ItemListRoot;
            itemObj.transform.localScale = Vector3.one;
            itemObj.transform.localPosition = Vector3.zero;

            ItemIcon itemIcon = itemObj.GetComponent<ItemIcon>();
            itemIcon.NeedNum = true;
            itemIcon.ShowTip = true;

            return itemIcon;
        });
        NGUITools.SetActive(icon.gameObject, true);

        return icon;
    }

    private QuestProgressText _questProgressText(int index)
    {
        return null;
    }

    private QuestProgressList _getProgressList(int index)
    {
        // The cell is reactivated here because RenewObjectiveData hides all cached cells before
        // filling them.
        var progress = list_ProgressList.CreateComponent(index, "UI/Components/Quest/QuestProgressList", ProgressListRoot);
        NGUITools.SetActive(progress.gameObject, true);
        return progress;
    }
}
