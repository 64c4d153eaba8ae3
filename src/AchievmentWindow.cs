/*
 * Hosts the achievement panel, sends quest actions to the server as ClientHelper requests, and
 * reacts to the game events that come back. It registers with ClientNotifier in Start and
 * unregisters in OnDestroy, so the Observer-tagged methods receive events only in between.
 * Completion, cancel and event-data events rebuild the AchievementQuest list when that panel is
 * active and enabled. Otherwise the panel's own OnEnable refresh covers it once it is shown. The
 * quest detail panel is created on first use.
 */
using UnityEngine;
using System.Collections.Generic;
using Destiny.Game;
using Destiny.Framework;

public class AchievmentWindow : WindowBase
{
    public AchievementQuest QuestAchievemetn;
    private QuestDetailContent _detailContent;

    void Start()
    {

        ClientNotifier.GetInstance().Bind<AchievmentWindow>(this);

        OnReturn = gameObject =>
        {
            WindowManager.CloseWindow(windowType, true, true);
        };
    }

    void OnDestroy()
    {
        ClientNotifier.GetInstance().Unbind<AchievmentWindow>(this);
    }

    public override void Initialize(params object[] vars)
    {
    }

    public void QueryEventDataList()
    {
        ClientHelper.SendRequest(this, GameRequestType.EventQuery);
    }

    public void QuestComplete(int questID)
    {
        ClientHelper.SendRequest(this, GameRequestType.QuestComplete, questID);
    }

    public void GiveUpQuest(int questID)
    {
        ClientHelper.SendRequest(this, GameRequestType.CancelPrestigeQuest, questID);
    }

    public void OpenQuestDetail(QuestProgress questData)
    {
        // The panel is activated before it is filled. On the first call, the DetailContent getter
        // loads the prefab.
        NGUITools.SetActive(DetailContent.gameObject, true);
        DetailContent.SetData(questData.Data);
    }

    public void AcceptQuest(int questID)
    {
        ClientHelper.SendRequest(this, GameRequestType.QuestAccept, questID);
    }

    #region observer

    [Observer(GameLogType.QuestCancel)]
    [Observer(GameLogType.QuestComplete)]
    public void QuestCompleteReceive(GameEvent evt)
    {
        // Inactive panels are skipped because AchievementQuest.OnEnable rebuilds the list when the
        // panel becomes active.
        if (QuestAchievemetn.isActiveAndEnabled)
        {
            QuestAchievemetn.RefreshQuestList();
        }
        // Only completion and cancel events reach renewRedPoint; the event-data handlers below
        // only refresh the list.
        renewRedPoint();
    }

    [Observer(GameLogType.EventDataQuery)]
    public void EventDataQueryReceive(GameEvent evt)
    {
        if (QuestAchievemetn.isActiveAndEnabled)
        {
            QuestAchievemetn.RefreshQuestList();
        }
    }

    [Observer(GameLogType.EventDataRenew)]
    public void EventDataRenewReceive(GameEvent evt)
    {
        if (QuestAchievemetn.isActiveAndEnabled)
        {
            QuestAchievemetn.RefreshQuestList();
        }
    }

    [Observer(GameLogType.EventDataRemove)]
    public void EventDataRemoveReceive(GameEvent evt)
    {
        if (QuestAchievemetn.isActiveAndEnabled)
        {
            QuestAchievemetn.RefreshQuestList();
        }
    }

    [Observer(GameLogType.NPCGuideRenew)]
    public void OnNPCGuideRenew(GameEvent evt)
    {
        var questGuideList = (List<QuestGuide>)evt.getArgs()[0];
        if (questGuideList == null || questGuideList.Count == 0)
        {
            return;
        }
    }
    #endregion

    #region property

    public QuestDetailContent DetailContent
    {
        get
        {
            // The component is created once and cached in _detailContent, so later reads return
            // the same instance.
            if (_detailContent == null)
            {
                var go = AssetBundleLoader.getInstance().CreateGameObject("UI/Components/Quest/QuestDetailContent", 0, 0, 0);
                // Setting transform.parent keeps the world position. Local position and scale are
                // therefore reset so the panel sits at the window's origin at unit scale.
                go.transform.parent = transform;
                go.transform.localPosition = Vector3.zero;
                go.transform.localScale = Vector3.one;

                _detailContent = go.GetComponent<QuestDetailContent>();
            }

            return _detailContent;
        }
    }
    #endregion
    public void renewRedPoint()
    {
    }
}
