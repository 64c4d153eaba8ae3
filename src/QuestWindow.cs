/*
 * Main quest window. A tab bar switches TabRegion between the player's current quests (tab 0) and
 * quests that can be accepted (tab 1), and a QuestDetailContent panel is created on first use.
 * Accept, complete and give-up actions become server requests through ClientHelper. Results come
 * back as ClientNotifier events to the Observer-marked methods while the window is bound, between
 * Start and OnDestroy.
 */
using Destiny.Game;
using System.Collections.Generic;
using UnityEngine;

using Destiny.Framework;


public class QuestWindow : WindowBase
{
    public TabRegionQuest TabRegion;
    public List<TabButtonBase> listTabs;

    private QuestDetailContent _detailContent;

    private int mTab = -1;

    #region Mono

    private void Start()
    {
        ClientNotifier.GetInstance().Bind<QuestWindow>(this);
        // Every tab reports to OnTabChange. The lock handler goes on the list element at index 2,
        // while Locked is set on the tab whose Value is 2, from the WorldQuest system lock.
        listTabs.ForEach(t => t.TabChangeAction = OnTabChange);
        listTabs.Get(2).LockTabChangeAction = onTabLockClick;
        listTabs.Find(t => t.Value == 2).Locked = SystemLockHelper.IsSystemLock(SystemType.WorldQuest, false);
    }

    private void OnDestroy()
    {
        ClientNotifier.GetInstance().Unbind<QuestWindow>(this);
    }

    #endregion

    public override System.Collections.IEnumerator Prepare(params object[] vars)
    {
        renewRedPoint();
        TabRegion.RenewData();
        yield return 0;
        // The first argument, when present, must be a boxed int used as an index into listTabs;
        // with no arguments tab 0 is checked. Prepare refreshes and waits one frame first, while
        // Initialize checks the tab at once.
        var index = vars.Length <= 0 ? 0 : (int)vars.Get(0);
        listTabs.Get(index).Checked = true;
    }

    public override void Initialize(params object[] vars)
    {
        var index = vars.Length <= 0 ? 0 : (int)vars.Get(0);
        listTabs.Get(index).Checked = true;
    }

    #region Refresh TabCotent

    public void OnTabChange(TabButtonBase tab)
    {
        // Unchecked notifications are ignored, so content is renewed only for the newly checked
        // tab.
        if (tab.Checked)
        {
            mTab = tab.Value;
            renewTabContent(mTab);
        }
    }

    private void renewTabContent(int tab)
    {
        // Tab values other than 0 and 1 leave the content unchanged.
        switch (tab)
        {
            case 0:
                UnityHelper.SetGOActive(TabRegion, true);
                TabRegion.RenewData();
                break;
            case 1:
                UnityHelper.SetGOActive(TabRegion, true);
                TabRegion.RenewAcceptQuest();
                break;
        }
    }

    private void onTabLockClick(int value)
    {
        if (value == 1)
        {
            if (SystemLockHelper.IsSystemLock(SystemType.WorldQuest, true))
            {
                return;
            }
        }
    }

    #endregion

    #region Requst

    public void QueryEventDataList()
    {
        ClientHelper.SendRequest(this, GameRequestType.EventQuery, new object[] { });
    }

    public void QuestComplete(int questID)
    {
        ClientHelper.SendRequest(this, GameRequestType.QuestComplete, new object[] { questID });
    }

    public void GiveUpQuest(int questID)
    {
        // Giving up is sent as a CancelPrestigeQuest request carrying the quest ID.
        ClientHelper.SendRequest(this, GameRequestType.CancelPrestigeQuest, new object[] { questID });
    }

    #endregion

    public void OpenQuestDetail(QuestProgress questData)
    {
        NGUITools.SetActive(DetailContent.gameObject, true);
        // The detail panel is fed the source record from questData.Data, not the progress itself.
        DetailContent.SetData(questData.Data);
    }

    public void AcceptQuest(int questID)
    {
        ClientHelper.SendRequest(this, GameRequestType.QuestAccept, new object[] { questID });
    }

    #region ClientNotifier


    /// <summary>
    /// Cancel and complete events both refresh the red points.
    /// </summary>
    [Observer(GameLogType.QuestCancel)]
    [Observer(GameLogType.QuestComplete)]
    public void QuestCompleteReceive(GameEvent evt)
    {
        renewRedPoint();
    }

    [Observer(GameLogType.EventDataQuery)]
    public void EventDataQueryReceive(GameEvent evt)
    {
    }

    [Observer(GameLogType.EventDataRenew)]
    public void EventDataRenewReceive(GameEvent evt)
    {
    }

    [Observer(GameLogType.EventDataRemove)]
    public void EventDataRemoveReceive(GameEvent evt)
    {
    }

    [Observer(GameLogType.NPCGuideRenew)]
    public void OnNPCGuideRenew(GameEvent evt)
    {
        // The first event argument is cast to a guide list. A null or empty list does nothing, and
        // updates arrive only while TabRegion is active and enabled.
        var args = (List<QuestGuide>)evt.getArgs()[0];
        if (args == null || args.Count == 0)
        {
            return;
        }
        if (TabRegion.isActiveAndEnabled)
        {
            TabRegion.RenewGuideQuest(args);
        }

    }
    #endregion

    #region Logic

    public QuestDetailContent DetailContent
    {
        get
        {
            // The detail panel is created on first access, parented to this window with zero
            // offset and unit scale, and then reused.
            if (_detailContent == null)
            {
                var obj = AssetBundleLoader.getInstance().CreateGameObject("UI/Components/Quest/QuestDetailContent");
                obj.transform.parent = transform;
                obj.transform.localPosition = Vector3.zero;
                obj.transform.localScale = Vector3.one;
                _detailContent = obj.GetComponent<QuestDetailContent>();
            }

            return _detailContent;
        }
    }

    public void renewRedPoint()
    {
    }

    #endregion

}
