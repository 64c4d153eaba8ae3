/*
 * Main treasure window: Prepare requests the gamer's map list, updates the red dots on the first
 * two tabs and checks the tab given in vars[0], defaulting to 0. Server replies arrive through
 * Observer methods bound in Start and refresh the explore list, dig list and red dots. Sub-panels
 * for explore detail, hero choice, report and map list are instantiated under the Content child
 * the first time their property is read, then shown and filled by the Open methods. The return
 * button closes the map list first when it is open, otherwise the whole window.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Destiny;
using Destiny.Core;
using Destiny.Game;
using Destiny.Framework;
using System.Linq;

public class TreasureWindowController : WindowBase
{
	public TreasureExploreListContent ExploreListContent;
	public DigListContent digListContent;

	public List<TabButtonBase> ListTabs;
	
	private Transform transContent;
	private ExploreDetailContent _exploreDetail;
	private ExploreHeroChooseContent _heroChoose;
	private ExploreReportContent _reportContent;
	private TreasureMapListContent _listContent;

	private void Start()
	{
		// Sub-panels are parented under this child, so it is looked up before any panel property
		// is read.
		transContent = transform.Find("Content");
		ClientNotifier.GetInstance().Bind(this);
		OnReturn = OnReturnHandler;
	}

	public override IEnumerator Prepare(params object[] vars)
	{
		int tab = vars.Length > 0 ? (int)vars.Get(0) : 0;

		QuestMapDisplay();
		refresRedPoint();
		// The tab whose Value equals the requested index is the one checked.
		ListTabs.Find(t=>t.Value == tab).Checked = true;
		return base.Prepare(vars);
	}
	
	void OnDestroy()
	{
		ClientNotifier.GetInstance().Unbind(this);
	}
	public void OnTabChange(TabButtonBase tab)
	{
		// Change events also fire for tabs being unchecked; only the newly checked tab refreshes
		// its content.
		if(!tab.Checked)
			return;
		
		// Value 0 is the explore list and 1 the dig list; other values refresh nothing.
		if(tab.Value == 0)
		{
			ExploreListContent.RenewDisplay();
		}else if(tab.Value == 1)
		{
			digListContent.RenewData();
		}

	}
	private void OnReturnHandler(GameObject go)
	{

		// Return steps back one level: an open map list is hidden and the window stays.
		if(_listContent != null && _listContent.isActiveAndEnabled)
		{
			UnityHelper.SetGOActive(_listContent, false);
		}
		else
		{
			WindowManager.CloseWindow(this.windowType, true, true, true);
		}
	}

	//打开寻宝地图列表
	public void OpenMapListContent()
	{
		UnityHelper.SetGOActive(MapListContent, true);
	}
	
	//打开探险详情
	public void OpenExploreDetail(int mapID)
	{
		NGUITools.SetActive(ExploreDetail.gameObject, true);
		ExploreDetail.RenewDisplay(mapID);
	}
	
	//打开队友选择
	public void OpenSelectHero(int mapID,List<Hero> selectHeros, System.Action<List<Hero>> OnHeroSelect)
	{
		NGUITools.SetActive(HeroChooseCtx.gameObject, true);
		
		// If the map has no source entry, the panel is shown without new data.
		TreasuremapSource source = SourceCache<TreasuremapSource>.GetSource(mapID);
		if(source != null)
		{
			HeroChooseCtx.RenewData(selectHeros, OnHeroSelect, source.RequireHeroNumber);
			HeroChooseCtx.RenewFight(source.AdvanceFighting);
		}
	}
	
	//打开探险日志
	public void OpenReportContent(string uniqueID)
	{
		NGUITools.SetActive(ReportContent.gameObject, true);
		// The report panel is filled when the query reply reaches OnTreasureMapQuery, which
		// updates it only while it is active.
		QueryTreasuremap(uniqueID);
	}

	/// <summary>
	/// 刷新小红点
	/// </summary>
	void refresRedPoint()
	{
		// Tab 0 shows a red dot when any map has finished exploring, and tab 1 when any cached
		// treasure map has enough fragments.
		var exploreFinish = LocalCache.Gamer.TreasuremapData
			.MapDisplayList.Where(t => t.Status == TreasuremapGamerStatus.Done)
			.ToList();

		ListTabs.Get(0).RefreshPoint(exploreFinish.Count > 0);

		var list = TreasuremapCache.Instance.ListTreasuremaps.Where(t=> TreasureHelper.IsTreasureFragEnough(t)).ToList();

		ListTabs.Get(1).RefreshPoint(list.Count > 0);
	}

	//查询寻宝地图
	public void QuestMapDisplay()
	{
		ClientHelper.SendRequest(this, GameRequestType.TreasuremapListQuery, new object[] {});
	}

	//查询寻宝数据
	public void QueryTreasuremap(string uniqueID)
	{
		ClientHelper.SendRequest(this, GameRequestType.TreasuremapQuery, new object[] {uniqueID});
	}

	public void StartTreasure(int mapID, int time, string heroIDs)
	{
		// The list is re-queried right after the start request and the map list hidden, without
		// waiting for the start reply.
		ClientHelper.SendRequest(this, GameRequestType.TreasuremapStart, new object[] {mapID, time, heroIDs});
		QuestMapDisplay();
		UnityHelper.SetGOActive(MapListContent, false);
	}
	
	//好友申请
	public void AddFriendRequest(string targetID)
	{
		ClientHelper.SendRequest(this, GameRequestType.SocialFriendAdd, new object[] {targetID});
	}
	
	//领取奖励
	public void GetExploreReward(string mapID)
	{
		ClientHelper.SendRequest(this, GameRequestType.TreasuremapGetReward, new object[] {mapID});
	}
	
	[Observer(GameLogType.TreasuremapListQuery)]
	public void OnMapDisplayListQuery(GameEvent evt)
	{
		ExploreListContent.RenewDisplay();
		refresRedPoint();
	}

	[Observer(GameLogType.TreasuremapQuery)]
	public void OnTreasureMapQuery(GameEvent evt)
	{
		Treasuremap map = evt.GetObj<Treasuremap>(0);
		// The report panel is updated only if it exists and is currently shown.
		if (map != null && _reportContent != null && _reportContent.isActiveAndEnabled)
		{
			_reportContent.RenewData(map);
		}
		ExploreListContent.RenewMap(map);
		refresRedPoint();
	}

	[Observer(GameLogType.TreasuremapEventQuery)]
	public void OnTreasureEventQuery(GameEvent evt)
	{
		ExploreListContent.RenewDisplay();
	}
	
	/// <summary>
	/// Deposit gains and payments refresh the dig list and red dots, since tab 1's dot depends on
	/// fragment counts.
	/// </summary>
	[Observer(GameLogType.DepositGain)]
	[Observer(GameLogType.DepositPay)]
	public void OnItemChange(GameEvent evt)
	{
		digListContent.RenewData();
		refresRedPoint();
	}

	[Observer(GameLogType.TreasuremapBuyQueue)]
	public void OnBuyQueueResponse(GameEvent evt)
	{
		ExploreListContent.RenewDisplay();
		refresRedPoint();
	}
	
	public ExploreDetailContent ExploreDetail
	{
		get
		{
			if(_exploreDetail == null)
			{
				// Created under Content on first access and reused afterwards; the other panel
				// properties follow the same pattern.
				_exploreDetail = UnityHelper.CreateContent<ExploreDetailContent>(this, "UI/Components/Treasure/ExploreDetailContent", transContent);
			}
			
			return _exploreDetail;
		}
	}
	
	public ExploreHeroChooseContent HeroChooseCtx
	{
		get
		{
			if(_heroChoose == null)
			{
				_heroChoose = UnityHelper.CreateContent<ExploreHeroChooseContent>(this, "UI/Components/Treasure/ExploreHeroChooseContent", transContent);
			}
			
			return _heroChoose;
		}
	}
	
	public ExploreReportContent ReportContent
	{
		get
		{
			if(_reportContent == null)
			{
				_reportContent = UnityHelper.CreateContent<ExploreReportContent>(this, "UI/Components/Treasure/ExploreReportContent", transContent);
			}
			
			return _reportContent;
		}
	}
	
	public TreasureMapListContent MapListContent
	{
		get
		{
			if(_listContent == null)
			{
				_listContent = UnityHelper.CreateContent<TreasureMapListContent>(this, "UI/Components/Treasure/TreasureMapListContent", transContent);
			}
			
			return _listContent;
		}
	}

}
