/*
 * Hosts the ranking window: top tabs with values 1 to 6, each mapped to a ladder type, and a
 * RankTabContent that draws the chosen ladder. Prepare locks tabs and asks RankCache to query
 * ladders, and Initialize checks the tab for the ladder type passed in. Tab clicks go to
 * RefreshRankList, which relabels sub-tabs, may send a fresh QueryLadder request, draws from
 * cached data and records curType. Server replies come through the Observer methods, which redraw
 * only when they match curType. Notifier registration is bound in Start and unbound in OnDestroy.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Destiny;
using Destiny.Framework;
using Destiny.Game;

public class RankWindowController: WindowBase
{
	public RankTabContent RankContent;

	public List<TabButtonBase> listTab;
	public UIScrollView tabScroller;
    public UILabel txtRefreshTime;
    public UILabel txtBenFu;
    /// <summary>
    /// Ladder type of the tab last drawn; replies for any other type are ignored.
    /// </summary>
    private LadderType curType;

    int currentTabTag = 1;//显示指定界面

    void OnDestroy()
    {
        ClientNotifier.GetInstance().Unbind<RankWindowController>(this);
    }

	void Start()
	{
        ClientNotifier.GetInstance().Bind<RankWindowController>(this);
        // The return action closes this window.
        OnReturn = (GameObject gameobject) =>
        {
            WindowManager.CloseWindow(windowType, true, true, true);
        };

	    // Only tab positions 0 to 3 get labels and lock handlers here.
	    CollectionHelper.Get<TabButtonBase>(listTab, 0).SetText(TranslationHelper.Translate("Msg_ZLPH"));
	    CollectionHelper.Get<TabButtonBase>(listTab, 1).SetText(TranslationHelper.Translate("Msg_YZSL"));
	    CollectionHelper.Get<TabButtonBase>(listTab, 2).SetText(TranslationHelper.Translate("Msg_GHPM"));
	    CollectionHelper.Get<TabButtonBase>(listTab, 3).SetText(TranslationHelper.Translate("Msg_TMSJ"));
	    CollectionHelper.Get<TabButtonBase>(listTab, 0).LockTabChangeAction = onTabLockClick;
	    CollectionHelper.Get<TabButtonBase>(listTab, 1).LockTabChangeAction = onTabLockClick;
	    CollectionHelper.Get<TabButtonBase>(listTab, 2).LockTabChangeAction = onTabLockClick;
	    CollectionHelper.Get<TabButtonBase>(listTab, 3).LockTabChangeAction = onTabLockClick;
    }

    /// <summary>
    /// Maps tab values to systems: 2 arena, 3 guild, 4 void test, 6 ranking game. Each IsSystemLock
    /// call runs only for its value, and an early return just skips the later checks.
    /// </summary>
    void onTabLockClick(int value)
	{
		if(value == 2 && SystemLockHelper.IsSystemLock(SystemType.Arena, true))
		{
			return;
		}

		if(value == 3 && SystemLockHelper.IsSystemLock(SystemType.Guild, true))
		{
			return;
		}

        if (value == 4 && SystemLockHelper.IsSystemLock(SystemType.VoidTest, true))
        {
            return;
        }

        if (value == 6 && SystemLockHelper.IsSystemLock(SystemType.RankingGame, true))
        {
            return;
        }

	}

	override public IEnumerator Prepare(params object[] vars)
	{
	    // Tab locks are set before the ladder query is sent and before the base preparation runs.
	    renewTab();
		RankCache.Instance.QueryLadder();
		return base.Prepare(vars);
	}

	override public void Initialize(params object[] vars)
	{
		base.Initialize(vars);

        int index = 0;
		// The first argument is read as a boxed int and cast to LadderType; with no arguments the
		// type is LadderType value 0.
		LadderType type = (LadderType)(vars.Length <= 0 ? 0 : (int)CollectionHelper.Get<object>(vars, 0));
		// Example: opened with LadderType.VoidTest, the tab with value 4 is checked and index
		// becomes 4.
		if (type == LadderType.Arena)
		{
			listTab.Find(t => t.Value == 2).Checked = true;
            index = 2;
		}
        else if (type == LadderType.VoidTest)
        {
            listTab.Find(t => t.Value == 4).Checked = true;
            index = 4;
        }
        else if (type == LadderType.RankingMatch)
        {
            listTab.Find(t => t.Value == 6).Checked = true;
            index = 6;
        }
        else
		{
			CollectionHelper.Get<TabButtonBase>(listTab, 0).Checked = true;
            index = 1;
		}
        fixTabScreen(index);
	}

    void renewTab()
    {
        // Only the arena and guild tabs have their Locked state set here.
        listTab.Find(t => t.Value == 2).Locked = SystemLockHelper.IsSystemLock(SystemType.Arena, false);
        listTab.Find(t => t.Value == 3).Locked = SystemLockHelper.IsSystemLock(SystemType.Guild, false);
    }

    void fixTabScreen(int idx)
    {
    }



    /// <summary>
    /// 标签点击刷新.
    /// </summary>
    /// <param name="tab"></param>
    public void OnTabButtonChange(TabButtonBase tab)
    {
        if (tab.Checked)
        {
            currentTabTag = tab.Value;
            RefreshRankList(currentTabTag);
            fixTabScreen(currentTabTag);
        }
    }

    //根据tab刷新当前排行榜数据及标签
    void RefreshRankList(int index)
    {
        // Sub-tab texts are set first. The TryRenewRankList call below then replaces the Arena
        // type that RenewRankTabText leaves in RankContent.
        RankContent.RenewRankTabText(index);
        txtBenFu.enabled = false;

        LadderType type = LadderType.None;
        string refreshTime = string.Empty;
        string rankName = string.Empty;
        // Cases 4 to 6 send a new query before drawing cached data, and the reply redraws through
        // OnLadderQuery. Cases 1 to 3 draw from data already cached, such as RankCache's query in
        // Prepare.
        switch (index)
        {
            case 1:
                type = LadderType.Fighting;
                RankContent.TryRenewRankList(type);
                // The refresh time is a number string followed by a translated unit.
                refreshTime = "1" + TranslationHelper.Translate("Msg_XS");
                rankName = TranslationHelper.Translate("Msg_ZLPH");
                break;
            case 2:
                type = LadderType.Arena;
                RankContent.TryRenewRankList(type);
                refreshTime = "5" + TranslationHelper.Translate("Msg_FZ");
                rankName = TranslationHelper.Translate("Msg_YZSL");
                break;
            case 3:
                type = LadderType.Guild;
                RankContent.TryRenewRankList(type);
                refreshTime = "1" + TranslationHelper.Translate("Msg_XS");
                rankName = TranslationHelper.Translate("Msg_GHPM");
                break;
            case 4:
                type = LadderType.VoidTest;
                QueryLadder(LadderType.VoidTest);
                RankContent.TryRenewRankList(type);
                refreshTime = "5" + TranslationHelper.Translate("Msg_FZ");
                rankName = TranslationHelper.Translate("VoidTest");
                break;
            case 5:
                type = LadderType.StoneNumber;
                QueryLadder(LadderType.StoneNumber);
                RankContent.TryRenewRankList(type);
                refreshTime = "1" + TranslationHelper.Translate("Msg_XS");
                rankName = TranslationHelper.Translate("Msg_TMSJ");
                break;
            case 6:
                type = LadderType.RankingMatch;
                QueryLadder(type);
                RankContent.TryRenewRankList(type);
                refreshTime = "5" + TranslationHelper.Translate("Msg_FZ");
                rankName = TranslationHelper.Translate("Msg_PWS");
                // txtBenFu is shown only for tab 6; it is disabled at the top for every other tab.
                txtBenFu.enabled = true;
                break;
            default: break;
        }
        // curType is set after drawing, so a reply is matched against it. An unknown index leaves
        // None, which no listed ladder reply matches.
        curType = type;
        // The template gets the ladder name as argument 0 and the refresh time as argument 1.
        txtRefreshTime.text = string.Format(TranslationHelper.Translate("Msg_PHBSXTS"), rankName, refreshTime);
    }

	//伞下排行榜请求
	public void QueryLadder(LadderType type)
	{
		// Sends the ladder type as its integer value.
		ClientHelper.SendRequest(this, GameRequestType.QueryLadder, type.ToInt());
	}

    //竞技场排行榜请求
    public void QueryArenaRank()
    {
        ClientHelper.SendRequest(this, GameRequestType.ArenaQuery); //更新自己的竞技场数据
        ClientHelper.SendRequest(this, GameRequestType.ArenaRankQuery, 0);//请求竞技场总榜
        ClientHelper.SendRequest(this, GameRequestType.ArenaRankQuery, 1);//请求辉煌竞技场
    }

    #region 监听伞下服务器通知
    
    //监听伞下排行返回
	[Observer(GameLogType.LadderQuery_RankingLadder)]
	[Observer(GameLogType.LadderQuery_ConsumeRMB)]
	[Observer(GameLogType.LadderQuery_Level)]
	[Observer(GameLogType.LadderQuery_Strength)]
	[Observer(GameLogType.LadderQuery_ChargeRMB)]
	[Observer(GameLogType.LadderQuery_Guild)]
    [Observer(GameLogType.LadderQuery_StoneNumber)]
    [Observer(GameLogType.LadderQuery_VoidTest)]
	public void OnLadderQuery(GameEvent evt)
	{
		// The first event argument is the ladder type as an int. Example: a guild reply arriving
		// while the void test tab is open is dropped.
		int type = (int)CollectionHelper.Get<object>(evt.getArgs(), 0);
		if((LadderType)type != curType)
		{
			return;
		}
		if (RankContent != null)
        {
            RankContent.TryRenewRankList((LadderType)type);
        }
	}

	//监听竞技场排行返回
    [Observer(GameLogType.ArenaQueryRank)]
	public void OnArenaRankData(GameEvent evt)
	{
		// Arena replies redraw only while the arena tab is shown; the argument goes to
		// TryRenewArenaList.
		int type = (int)evt.getArgs()[0];
		if (curType != LadderType.Arena)
		{
			return;
		}
		if (RankContent != null)
        {
            RankContent.TryRenewArenaList(type);
        }
	}


    #endregion
}
