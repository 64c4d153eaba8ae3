/*
 * Window for one town's drama quests that hands the town to DramaQuestListContent and keeps it
 * current. Prepare takes the town ID from its first argument and fills the list; Awake registers
 * the observer methods and links the content back to this controller, and OnDestroy unregisters
 * them. Accept, complete and quest objective events rebuild the whole list, while claim history
 * events only refresh the boxes.
 */
using System.Collections;
using System.Collections.Generic;
using Destiny.Framework;
using Destiny.Game;
using UnityEngine;

//剧情任务主界面
public class DramaQuestWindowController : WindowBase
{
    public Transform UIRootTransform;
    public DramaQuestListContent DramaQuestListContent;
    public int TownID;
    private QuestDetailContent _questDetailContent;

    public override IEnumerator Prepare(params object[] vars)
    {
        // vars[0] must be a boxed int town ID, or the cast throws.
        int token = (int)vars[0];
        TownID = token;

        DramaQuestListContent.RenewData(TownID);

        return base.Prepare(vars);
    }

    public override void Initialize(params object[] vars)
    {

    }

    public override void Awake()
    {
        OnReturn = OnReturnClick;
        ClientNotifier.GetInstance().Bind(this);
        DramaQuestListContent.SetController(this);
    }

    private void OnDestroy()
    {
        ClientNotifier.GetInstance().Unbind(this);
    }

    #region Event

    public void OpenDetail(Quest_UI drama, QuestStatus status)
    {
        // Only locked or ongoing quests open the detail panel; other statuses are ignored.
        if (status != QuestStatus.Locked && status != QuestStatus.OnGoing)
        {
            return;
        }

        NGUITools.SetActive(QuestDetailContent.gameObject, true);
        QuestDetailContent.SetData(drama.QuestSource);
    }    

    public void AcceptQuest(int questID)
    {
        ClientHelper.SendRequest(this, GameRequestType.QuestAccept, questID);
    }

    public void CompleteQuest(int questID)
    {
        ClientHelper.SendRequest(this, GameRequestType.QuestComplete, questID);
    }

    public void GiveUpQuest(int questID)
    {
        ClientHelper.SendRequest(this, GameRequestType.CancelPrestigeQuest, questID);
    }

    [Observer(GameLogType.QuestAccept)]
    public void OnQuestAccept(GameEvent evt)
    {
        // The second event argument is the success flag; a failed accept leaves the list
        // unchanged.
        var result = (bool) evt.getArgs()[1];
        if (result)
        {
            DramaQuestListContent.RenewData(TownID);
        }
    }

    [Observer(GameLogType.QuestComplete)]
    public void OnQuestComplete(GameEvent evt)
    {
        DramaQuestListContent.RenewData(TownID);
    }

    [Observer(GameLogType.ObjectiveRenew)]
    public void OnQuestObjectiveRenew(GameEvent evt)
    {
        // Only quest progress changes trigger a rebuild.
        var type = (ProgressType)(int)evt.getArgs()[1];
        if (type != ProgressType.Quest)
        {
            return;
        }
        DramaQuestListContent.RenewData(TownID);
    }

    [Observer(GameLogType.TownDramaQuestHistoryRenew)]
    public void  OnDramaQuestHistoryRenew(GameEvent evt)
    {
        DramaQuestListContent.RenewBox();
    }

    public void OnReturnClick(GameObject go)
    {
        WindowManager.CloseWindow(windowType);
    }

    #endregion

    #region property

    public QuestDetailContent QuestDetailContent
    {
        get
        {
            // The detail panel is created under UIRootTransform on first access and reused
            // afterwards.
            if (_questDetailContent == null)
            {
                var go = AssetBundleLoader.getInstance().CreateGameObject("UI/Components/Quest/QuestDetailContent", 0,
                    0, 0);
                go.transform.parent = UIRootTransform;
                go.transform.localPosition = Vector3.zero;
                go.transform.localScale = Vector3.one;
                var comp = go.GetComponent<QuestDetailContent>();
                _questDetailContent = comp;
            }
            return _questDetailContent;
        }
    }
    #endregion
}
