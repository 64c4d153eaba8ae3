/*
 * Shows one ranking list at a time in a scroll view, plus a pinned row for the local player or
 * guild. A caller picks a ladder type through TryRenewRankList, which stores it in
 * CurrentDisplayType and draws sub-tab 1. Later sub-tab clicks redraw the same type through
 * OnTabButtonChange. Every redraw first runs Reset to hide all pooled rows and self rows. The
 * branch for the current type then turns on what it needs and fills a pool through
 * UnityHelper.ReShow and one of the _get…Item factories. The question button opens a rules panel
 * that is created on first use.
 */
using System.Collections.Generic;
using UnityEngine;
using Destiny.Framework;
using Destiny.Game;

public class RankTabContent: MonoBehaviour
{
	/// <summary>
	/// Sub-tabs: position 0 is the overall list and position 1 the friend or group list. Tabs past
	/// position 1 are only given full scale by RenewRankTabText when its index is 2.
	/// </summary>
	public List<TabButtonBase> listTab;
	/// <summary>
	/// Parent of every created row; it is laid out as a UI table again after each fill.
	/// </summary>
	public Transform transOuter;
    public UIScrollView outerScroller;
    public GameObject BtnQuest;
    public RankPlayerItem SelfPlayerItem;
    public RankGuildItem SelfGuildItem;
    public RankVoidItem SelfVoidItem;
    public RankStoneItem SelfStoneItem;
    public RankRankingMatchItem SelfRankingMatchItem;

    /// <summary>
    /// Set in Start. Until then OnTabButtonChange ignores tab events, so a toggle raised earlier
    /// cannot start a redraw.
    /// </summary>
    bool isComplete;
    /// <summary>
    /// Selects the branch taken in RefreshRankList; it starts as Level until a caller sets a type.
    /// </summary>
    LadderType CurrentDisplayType = LadderType.Level;

    /// <summary>
    /// Last checked sub-tab value, which TryRenewArenaList reuses to redraw the same view.
    /// </summary>
    int currentTabTag = 1;//显示指定界面

    /// <summary>
    /// Row pools, one per row type, kept between redraws because Reset only deactivates rows.
    /// Level, fighting and arena ladders all share listPlayerItems.
    /// </summary>
    List<RankPlayerItem> listPlayerItems = new List<RankPlayerItem>();
    List<RankGuildItem> listGuildItems = new List<RankGuildItem>();
    List<RankVoidItem> listVoidItems = new List<RankVoidItem>();
    List<RankStoneItem> listStoneItems = new List<RankStoneItem>();
    List<RankRankingMatchItem> listRankingMatchItems = new List<RankRankingMatchItem>();

    void Start()
    {
        isComplete = true;
        UIEventListener.Get(BtnQuest).onClick = OnQuestClick;
    }



    /// <summary>
    ///根据标签选择的内容进行刷新.
    /// </summary>
    /// <param name="tab"></param>
	public void OnTabButtonChange(TabButtonBase tab)
	{
		// Tab events that arrive before Start has run are dropped.
		if(!isComplete)
		{
			return;
		}
        // Only a tab that is now checked causes a redraw; a call for an unchecked tab changes
        // nothing.
        if(tab.Checked)
        {
            currentTabTag = tab.Value;
            RefreshRankList(currentTabTag);
        }
	}

	// 根据标签刷新显示界面
	private void RefreshRankList(int index)
	{
        // Reset hides rows from whichever ladder was shown before, so each branch below only has
        // to enable its own pieces.
        Reset();

		// Level and fighting ladders keep the friend tab. For index 2 the same list is filtered to
		// friends, but the self row still comes from the full list.
		if (CurrentDisplayType == LadderType.Fighting || CurrentDisplayType == LadderType.Level)
		{
			UnityHelper.SetGOActive(CollectionHelper.Get(listTab, 1), true);
            UnityHelper.SetGOActive(SelfPlayerItem, true);

			List<Ladder_UI> levelList = RankUIHelper.GetLadderList(CurrentDisplayType);
			Ladder_UI selfLadder = RankUIHelper.GetSelfLadder(levelList);

			// Any index other than 1 or 2 leaves the list empty after Reset, with only the self
			// row shown.
			switch (index)
			{
				case 1:
					renewPlayerLadder(levelList, selfLadder);
					break;
				case 2:
					List<Ladder_UI> friendLadder = RankUIHelper.GetFriendLadderList(levelList);
					renewPlayerLadder(friendLadder, selfLadder);
					break;
			}
		}
		else if (CurrentDisplayType == LadderType.Arena)
		{
            UnityHelper.SetGOActive(SelfPlayerItem, true);
            UnityHelper.SetGOActive(CollectionHelper.Get(listTab, 1), true);
            NGUITools.SetActive(BtnQuest, true);
			// Arena rows come from LocalCache.ArenaRankTable, keyed by group. A missing key gives
			// an empty list rather than an exception.
			ArenaGamerData selfArenaData = LocalCache.Gamer.ArenaShadowData;
			ArenaGamerDisplay selfArenaDisplayData = LocalCache.Gamer.ArenaShadowDisplay;

			switch (index)
			{
				case 1:
					//所有的竞技场数据全部显示在总榜
					List<ArenaGamerDisplay> arenaDataList = !LocalCache.ArenaRankTable.ContainsKey(1) ? new List<ArenaGamerDisplay>() : LocalCache.ArenaRankTable[1];
					renewArenaLadder(arenaDataList, selfArenaDisplayData);
					break;
				case 2:
					// With no arena data for the player, the method returns after Reset, so the
					// list stays empty and the self row stays active but unfilled.
					if(selfArenaData == null)
					{
						return;
					}
					//用于显示辉煌竞技场
					List<ArenaGamerDisplay> glorryArenaData = !LocalCache.ArenaRankTable.ContainsKey(selfArenaData.GroupID) ? new List<ArenaGamerDisplay>() : LocalCache.ArenaRankTable[selfArenaData.GroupID];
					renewArenaLadder(glorryArenaData, selfArenaDisplayData);
					break;
			}
		}
		else if(CurrentDisplayType == LadderType.Guild)
		{
			// Guild has a single list, so tab 1 is hidden and tab 0 is forced checked.
			UnityHelper.SetGOActive(SelfGuildItem, true);
			UnityHelper.SetGOActive(CollectionHelper.Get(listTab, 1), false);
			CollectionHelper.Get<TabButtonBase>(listTab, 0).Checked = true;
			List<GuildLadder_UI> guildLadderList = RankUIHelper.GetGuildLadderList();
			GuildLadder_UI selfGuildLadder = RankUIHelper.GetSelfLadder(guildLadderList);
			renewGuildLadder(guildLadderList, selfGuildLadder);
		}
        else if (CurrentDisplayType == LadderType.VoidTest)
        {
            // Void test is the only type besides arena that shows the question button, matching
            // the two rule panels OnQuestClick can open.
            NGUITools.SetActive(BtnQuest, true);
            UnityHelper.SetGOActive(SelfVoidItem, true);
            UnityHelper.SetGOActive(CollectionHelper.Get(listTab, 1), false);
            CollectionHelper.Get<TabButtonBase>(listTab, 0).Checked = true;
            List<VoidTestLadder_UI> voidTestLadderList = RankUIHelper.GetVoidLadderList();
            VoidTestLadder_UI selfVoidTestLadder = RankUIHelper.GetSelfLadder(voidTestLadderList);
            renewVoidTestLadder(voidTestLadderList, selfVoidTestLadder);
        }
        else if (CurrentDisplayType == LadderType.StoneNumber)
        {
            // Stone ladders work like level ladders: full list for tab 1, friends filter for tab
            // 2.
            UnityHelper.SetGOActive(CollectionHelper.Get(listTab, 1), true);
            UnityHelper.SetGOActive(SelfStoneItem, true);
            List<StoneLadder_UI> stoneLevelList = RankUIHelper.GetStoneLadderList();
            StoneLadder_UI selfLadder = RankUIHelper.GetSelfLadder(stoneLevelList);

            switch (index)
            {
                case 1:
                    renewStoneLadder(stoneLevelList, selfLadder);
                    break;
                case 2:
                    List<StoneLadder_UI> friendLadder = RankUIHelper.GetFriendLadderList(stoneLevelList);
                    renewStoneLadder(friendLadder, selfLadder);
                    break;
            }
        }
        else if (CurrentDisplayType == LadderType.RankingMatch)
        {
            // RankingMatch has a single list with no friend tab and no rules button.
            NGUITools.SetActive(BtnQuest, false);
            UnityHelper.SetGOActive(SelfRankingMatchItem, true);
            UnityHelper.SetGOActive(CollectionHelper.Get(listTab, 1), false);
            CollectionHelper.Get<TabButtonBase>(listTab, 0).Checked = true;
            List<RankingMatchLadder_UI> eloLadderList = RankUIHelper.GetRankingMatchLadderList();
            RankingMatchLadder_UI selfEloLadder = RankUIHelper.GetSelfLadder(eloLadderList);
            renewRankingMatchLadder(eloLadderList, selfEloLadder);
        }
	}

    /// <summary>
    /// 根据当前内容更新标签.
    /// </summary>
    /// <param name="index"></param>
    public void RenewRankTabText(int index)
    {
        // Relabels the sub-tabs for the top tab value index. Index 2 gives tab 0 one text and tab
        // 1 the player's arena group name. Every other index gives the overall/friend texts. Tabs
        // are hidden by zero scale rather than deactivation. Example: index 2 with group id "1"
        // shrinks tab 1 to zero and shows tabs past position 1.
        string groupId = LocalCache.Gamer.ExtraData.ArenaGroupName;
        string groupName = ArenaUIHelper.GetGroupName(groupId);
        for (int i = 0; i < listTab.Count; i++)
        {
            if (i == 0)
            {
                CollectionHelper.Get<TabButtonBase>(listTab, i).SetText(index == 2 ? "" + TranslationHelper.Translate("Msg_WZZ") + "" : "" + TranslationHelper.Translate("Msg_QB") + "");
            }
            else if(i == 1) 
            {
                if(index ==2 && groupId == "1")
                {
                    listTab[i].transform.localScale = Vector3.zero;
                }
                else
                {
                    listTab[i].transform.localScale = Vector3.one;
                }

                CollectionHelper.Get<TabButtonBase>(listTab, i).SetText(index == 2 ? groupName : "" + TranslationHelper.Translate("Msg_HY") + "");
            }
            else
            {
                if (index == 2)
                {
                    listTab[i].transform.localScale = Vector3.one;
                }
                else
                {
                    listTab[i].transform.localScale = Vector3.zero;
                }
            }
        }
        // This overwrites CurrentDisplayType with Arena. RankWindowController calls this before
        // TryRenewRankList, which then sets the real type; reversing that order would leave Arena.
        CurrentDisplayType = LadderType.Arena;
    }
    
    /// <summary>
    /// Switches the ladder type and always redraws with sub-tab value 1, checking tab 0 to match.
    /// </summary>
    public void TryRenewRankList(LadderType type)
    {
        CurrentDisplayType = type;
        CollectionHelper.Get<TabButtonBase>(listTab, 0).Checked = true;
        RefreshRankList(1);
    }

    /// <summary>
    /// Redraws whatever sub-tab is currently selected from cached data, so new arena data shows
    /// without changing tab.
    /// </summary>
    public void TryRenewArenaList(int groupId)
    {
        RefreshRankList(currentTabTag);
    }

    /// <summary>
    /// Deactivates rather than destroys rows, keeping every pool for reuse, and hides all five self
    /// rows and the question button.
    /// </summary>
    public void Reset()
    {
        int length = listPlayerItems.Count;
        for (int i = 0; i < length; i++)
        {
            UnityHelper.SetGOActive(CollectionHelper.Get(listPlayerItems, i), false);
        }

        length = listGuildItems.Count;
        for (int i = 0; i < length; i++)
        {
            UnityHelper.SetGOActive(CollectionHelper.Get(listGuildItems, i), false);
        }

        length = listVoidItems.Count;
        for (int i = 0; i < length; i++)
        {
            UnityHelper.SetGOActive(CollectionHelper.Get(listVoidItems, i), false);
        }

        length = listStoneItems.Count;
        for (int i = 0; i < length; i++)
        {
            UnityHelper.SetGOActive(CollectionHelper.Get(listStoneItems, i), false);
        }

        length = listRankingMatchItems.Count;
        for (int i = 0; i < length; i++)
        {
            UnityHelper.SetGOActive(CollectionHelper.Get(listRankingMatchItems, i), false);
        }

        NGUITools.SetActive(BtnQuest, false);
        UnityHelper.SetGOActive(SelfPlayerItem, false);
        UnityHelper.SetGOActive(SelfGuildItem, false);
        UnityHelper.SetGOActive(SelfVoidItem, false);
        UnityHelper.SetGOActive(SelfStoneItem, false);
        UnityHelper.SetGOActive(SelfRankingMatchItem, false);

    }

    /// <summary>
    /// Each renew method fills a pool, re-lays out the table and returns the scroller to its start.
    /// Layout runs after ReShow because it depends on which rows are active.
    /// </summary>
    void renewPlayerLadder(List<Ladder_UI> ladderList, Ladder_UI selfLadder)
    {
        UnityHelper.ReShow(listPlayerItems, ladderList, _getPlayerItem);
        UnityHelper.RepositionUITable(transOuter.gameObject);
        outerScroller.ResetPosition();

        SelfPlayerItem.SetSelf(selfLadder);
    }

    /// <summary>
    /// Shares listPlayerItems with the level ladder but fills the self row through SetSelfArena.
    /// </summary>
    void renewArenaLadder(List<ArenaGamerDisplay> ladderList, ArenaGamerDisplay selfLadder)
    {
        UnityHelper.ReShow(listPlayerItems, ladderList, _getPlayerItem);
        UnityHelper.RepositionUITable(transOuter.gameObject);
        outerScroller.ResetPosition();

        SelfPlayerItem.SetSelfArena(selfLadder);
    }

    void renewGuildLadder(List<GuildLadder_UI> ladderList, GuildLadder_UI selfLadder)
    {
        UnityHelper.ReShow(listGuildItems, ladderList, _getGuildItem);
        UnityHelper.RepositionUITable(transOuter.gameObject);
        outerScroller.ResetPosition();

        SelfGuildItem.SetSelf(selfLadder);
    }

    void renewVoidTestLadder(List<VoidTestLadder_UI> ladderList, VoidTestLadder_UI selfLadder)
    {
        UnityHelper.ReShow(listVoidItems, ladderList, _getVoidTestItem);
        UnityHelper.RepositionUITable(transOuter.gameObject);
        outerScroller.ResetPosition();

        SelfVoidItem.SetSelf(selfLadder);
    }

    void renewRankingMatchLadder(List<RankingMatchLadder_UI> ladderList, RankingMatchLadder_UI selfLadder)
    {
        UnityHelper.ReShow(listRankingMatchItems, ladderList, _getRankingMatchItem);
        UnityHelper.RepositionUITable(transOuter.gameObject);
        outerScroller.ResetPosition();

        SelfRankingMatchItem.SetSelf(selfLadder);
    }

    void renewStoneLadder(List<StoneLadder_UI> ladderList, StoneLadder_UI selfLadder)
    {
        UnityHelper.ReShow(listStoneItems, ladderList, _getRankStoneItem);
        UnityHelper.RepositionUITable(transOuter.gameObject);
        outerScroller.ResetPosition();

        SelfStoneItem.SetSelf(selfLadder);
    }

    //规则说明
    void OnQuestClick(GameObject go)
    {
        // Only arena and void test have rule panels; a click for any other type does nothing.
        if (CurrentDisplayType == LadderType.Arena)
        {
            UnityHelper.SetGOActive(RuleContent, true);
        }
        else if (CurrentDisplayType == LadderType.VoidTest)
        {
            UnityHelper.SetGOActive(VoidRuleCtx, true);
            VoidRuleCtx.RenewData();
        }
    }

    ArenaRuleContent _ruleContent;

    /// <summary>
    /// Built from the prefab under this transform on first access, then the same instance is
    /// returned.
    /// </summary>
    public ArenaRuleContent RuleContent
    {
        get
        {
            if (_ruleContent == null)
            {
                _ruleContent = UnityHelper.CreateContent<ArenaRuleContent>(
                    this,
                    "UI/Components/Arena/ArenaRuleContent",
                    transform);
            }
            return _ruleContent;
        }
    }

    VoidRuleContent _voidRuleContent;

    /// <summary>
    /// Same lazy creation as RuleContent, for the void test rules.
    /// </summary>
    public VoidRuleContent VoidRuleCtx
    {
        get
        {
            if (_voidRuleContent == null)
            {
                _voidRuleContent = UnityHelper.CreateContent<VoidRuleContent>(
                    this,
                    "UI/Components/Void/VoidRuleContent",
                    transform);
            }
            return _voidRuleContent;
        }
    }

    /// <summary>
    /// Factory for ReShow. It gets the item for index in listPlayerItems from the prefab path and
    /// activates it, since Reset may have deactivated it.
    /// </summary>
    RankPlayerItem _getPlayerItem(int index)
    {
        var item = UnityHelper.CreateComponent<RankPlayerItem>(listPlayerItems, index, "UI/Components/Rank/RankPlayerItem", transOuter);
        NGUITools.SetActive(item.gameObject, true);
        return item;
    }

    RankGuildItem _getGuildItem(int index)
    {
        var item = UnityHelper.CreateComponent<RankGuildItem>(listGuildItems, index, "UI/Components/Rank/RankGuildItem", transOuter);
        NGUITools.SetActive(item.gameObject, true);
        return item;
    }

    RankVoidItem _getVoidTestItem(int index)
    {
        var item = UnityHelper.CreateComponent<RankVoidItem>(listVoidItems, index, "UI/Components/Rank/RankVoidItem", transOuter);
        NGUITools.SetActive(item.gameObject, true);
        return item;
    }

    RankStoneItem _getRankStoneItem(int index)
    {
        var item = UnityHelper.CreateComponent<RankStoneItem>(listStoneItems, index, "UI/Components/Rank/RankStoneItem", transOuter);
        NGUITools.SetActive(item.gameObject, true);
        return item;
    }

    RankRankingMatchItem _getRankingMatchItem(int index)
    {
        var item = UnityHelper.CreateComponent<RankRankingMatchItem>(listRankingMatchItems, index, "UI/Components/Rank/RankRankingMatchItem", transOuter);
        NGUITools.SetActive(item.gameObject, true);
        return item;
    }
}
