/*
 * Technology study page: it shows the tech level, the icons of the current and next rank, a
 * breakthrough board, and buttons for learned techs and reset. RenewData rebuilds all of this from
 * LocalCache.Gamer.TechData. Its event handlers call it for the bound tech and deposit events, but
 * skip the refresh while breachBoard reports HasEffect. Icon lists are pooled in listCacheCurIcon
 * and listCacheNextIcon through UnityHelper.ReShow, using the _getCurIcon and _getNextIcon
 * factories, and each icon's click can open the active research panel. Popups are created by their
 * properties the first time they are used.
 */
using System.Collections.Generic;
using UnityEngine;
using Destiny.Game;

public class TechnologyStudyContent : MonoBehaviour
{
	public	UILabel	  		 	txtLevel;				// 科技等级

	public	ButtonBase 	   		btnQuest;				// 帮助说明

	public	UITable				tableListOuter;			// 科技列表 - 外部

	public  UISprite			spCurrentBG;			// 当前科技底部图
	public	UILabel				txtCurOrder;			// 当前科技阶 (描述)
	public  UIGrid				tableCurOuter;			// 科技列表 （当前）

	public  UISprite			spNextOuter;			// 下一科技阶 
	public  UILabel				txtNextOrder;			// 下一科技阶( 描述)
	public  UILabel				txtNextRequireTech;		// 下一科技阶要求科技描述
	public  UIGrid				tableNextOuter;			// 科技列表（下一）

	public  TechnologyBreachBoard breachBoard;

	public ButtonBase btnLearned;						// 已学习科技
	public ButtonBase btnReset;							// 重置科技

	private TechnologyAlreadyContent	_alreadyContent;	// 已学习科技列表
	private TechnologyBreachBoard		_breachContent;		// 科技突破页面
	private TechnologyActiveContent		_activeContent;		// 主动研究科技
	private TechnologyResetPanel		_resetPanel;		// 重置面板

	/// <summary>
	/// Icon pools kept between refreshes, filled by the index-based factories at the end of the
	/// class.
	/// </summary>
	public List<TechnologyIcon> listCacheCurIcon = new List<TechnologyIcon>();
	public List<TechnologyIcon> listCacheNextIcon =new List<TechnologyIcon>();

	void Start()
	{
		UIEventListener.Get(btnQuest.gameObject).onClick = onQuestClick;
		UIEventListener.Get(btnLearned.gameObject).onClick = onLearnedClick;
		UIEventListener.Get(btnReset.gameObject).onClick = onResetClicK;

		ClientNotifier.GetInstance().Bind(this);

	}

    void OnDestroy()
    {
		ClientNotifier.GetInstance().Unbind(this);
    }

	void OnEnable()
	{
		if(WindowManager.GamerInfoContent != null)
		{
			WindowManager.GamerInfoContent.ShowValueSprite(GameValueType.Energy,false);
			WindowManager.GamerInfoContent.ShowValueSprite(GameValueType.TechCoin,false);
			WindowManager.GamerInfoContent.ShowValueSprite(GameValueType.TechModule, true);
		}

		// Grid and table layouts are recalculated on every enable, not only on a data refresh.
		tableCurOuter.Reposition();
		tableNextOuter.Reposition();
		tableListOuter.Reposition();
	}

	public void RenewData()
	{
		// 刷新科技等级，科技图标
		int level = LocalCache.Gamer.TechData.TechLevel;
		// A level of 0 shows as "--"; level 5 appends "5".
		txtLevel .text = TranslationHelper.Translate("Msg_KJDJ") + (level == 0 ? "--" : level.ToString());

		// 刷新当前科技阶和下一科技阶
		renewCurRank();
		renewNextRank();

		tableListOuter.Reposition();

		// 突破（刷新可否突破）
		breachBoard.RenewData();

		// 可否重置
		btnReset.SetButtonEnable(!LocalCache.Gamer.TechData.HasReset && LocalCache.Gamer.TechData.TechLevel > 0);

		// 界面刷新一遍
		tableListOuter.Reposition();
	}

	void renewCurRank()
	{
		int rank = LocalCache.Gamer.TechData.Rank;
		// Rank is zero-based in the data and shown one higher: rank 0 displays as 1.
		txtCurOrder.text = string.Format(TranslationHelper.Translate("Msg_JJKJ"),(rank+1)) + TranslationHelper.Translate("Msg_KHDQ");
		List<TechnologySource> curTeches = TechnologyHelper.GetTechnologyListByRank(rank,true);

		// 刷新科技列表
		UnityHelper.ReShow(listCacheCurIcon,curTeches,_getCurIcon);
		// The background sprite is hidden when the current rank has no techs.
		UnityHelper.SetGOActive(spCurrentBG,curTeches.Count > 0);
		tableCurOuter.Reposition();
	}
	void renewNextRank()
	{
		// The next rank is rank + 1 and is displayed as rank + 2; its required level comes from
		// FormulaHelper for that next rank.
		int rank = LocalCache.Gamer.TechData.Rank + 1;
		UIHelper.SetTransFormat(txtNextOrder,"Msg_JJKJ",rank+1);

		UIHelper.SetTransFormat(txtNextRequireTech,"Msg_XYKJDJ",FormulaHelper.GetTechUpgradeRankRequireLevel(rank));

		List<TechnologySource> nextTeches = TechnologyHelper.GetTechnologyListByRank(rank,false);
		// 刷新科技列表
		UnityHelper.ReShow(listCacheNextIcon,nextTeches,_getNextIcon);
		tableNextOuter.Reposition();
		UnityHelper.SetGOActive(spNextOuter,nextTeches.Count > 0);
	}
	// 描述 
	void onQuestClick(GameObject go)
	{
		Tip.ShowNormalTip(TranslationHelper.Translate("Msg_KJSM"),TranslationHelper.Translate("Msg_KJSMTIPS"),go,TipPosition.Crosswise);
	}
	// 已学习科技列表
	void onLearnedClick(GameObject go)
	{
		UnityHelper.SetGOActive(AlreadyContent,true);
		AlreadyContent.RenewData();
	}
	void onBreachClick(GameObject go)
	{
		UnityHelper.SetGOActive(BreachContent,true);
		BreachContent.RenewData();
	}
	// 重置科技
	void onResetClicK(GameObject go)
	{
		if(LocalCache.Gamer.TechData.TechLevel <= 0)
		{
			UIManager.ShowTransMessage(this,"TechnologyDoNotNeedReset");
			return;
		}
		if(LocalCache.Gamer.TechData.HasReset)
		{
			UIManager.ShowTransMessage(this,"GameExceptionType_TechHasReset");
			return;
		}

		UnityHelper.SetGOActive(ResetPanel,true);

		ResetPanel.RenewData();
	}
	// 科技图标点击
	void onTechIconClick(TechnologySource techData)
	{
		if(techData != null)
		{
			// Only a tech for which HasBaseTechnology returns false opens the active research
			// panel; otherwise the click does nothing.
			bool canClick = TechnologyHelper.HasBaseTechnology(LocalCache.Gamer.TechData,techData.TechnologyID);
			// 主动研究
			if(canClick)
				return;

			UnityHelper.SetGOActive(ActiveContent,true);
			ActiveContent.RenewData(techData);
		}
	}

	/// <summary>
	/// One handler serves several tech and deposit events; it skips the refresh while breachBoard
	/// reports HasEffect.
	/// </summary>
	[Observer(GameLogType.TechResetExcute)]
	// 科技升级
	[Observer(GameLogType.TechRefresh)]
	// 研究科技（消费储备）,
	[Observer(GameLogType.DepositGain)]
	// 重置科技 - DepositPay
	[Observer(GameLogType.TechReset)]
	[Observer(GameLogType.DepositPay)]

	// 获得科技
	[Observer(GameLogType.TechAdd)]
	public void OnTechRenew(GameEvent evt)
	{
		if(breachBoard.HasEffect)
			return;

		RenewData();
	}

	[Observer(GameLogType.ClientAnimatorEvent_Client)]
	public void OnCientEventNotify(GameEvent evt)
	{
		// The event's first object carries a log type; only TechRankRenew leads to a refresh, with
		// the same HasEffect check.
		GameLogType type = evt.GetObj<GameLogType>(0);
		switch(type)
		{
			case GameLogType.TechRankRenew:
			{
				if(breachBoard.HasEffect)
					return;
				RenewData();
			}
				break;
		}
	}

	TechnologyAlreadyContent AlreadyContent
	{
		get 
		{
			if(_alreadyContent == null)
				_alreadyContent = UnityHelper.CreateContent<TechnologyAlreadyContent>(this,"UI/Components/Academy/TechnologyAlreadyContent",transform);
			return _alreadyContent;
		}
	}
	public TechnologyBreachBoard BreachContent
	{
		get 
		{
			if(_breachContent == null)
				_breachContent = UnityHelper.CreateContent<TechnologyBreachBoard>(this,"UI/Components/Academy/TechnologyBreachContent",transform);
			return _breachContent;
		}
	}
	public TechnologyActiveContent ActiveContent
	{
		get 
		{
			if(_activeContent == null)
				_activeContent = UnityHelper.CreateContent<TechnologyActiveContent>(this,"UI/Components/Academy/TechnologyActiveContent",transform);
			return _activeContent;
		}
	}
	TechnologyResetPanel ResetPanel
	{
		get 
		{
			if(_resetPanel == null)
				_resetPanel = UnityHelper.CreateContent<TechnologyResetPanel>(this,"UI/Components/Academy/TechnologyResetPanel",transform);
			return _resetPanel;
		}
	}

	TechnologyIcon _getCurIcon(int index)
	{
		// Builds the icon for this index from the prefab under the current-rank grid and routes
		// its click to onTechIconClick; the next-rank factory does the same for its own list and
		// grid.
		TechnologyIcon icon = UnityHelper.CreateComponent<TechnologyIcon>(listCacheCurIcon,index
		                                                                  ,"UI/Components/Academy/TechnologyIcon",tableCurOuter.transform);
		icon.OnClickAction = onTechIconClick;
		return icon;
	}
	TechnologyIcon _getNextIcon(int index)
	{
		TechnologyIcon icon = UnityHelper.CreateComponent<TechnologyIcon>(listCacheNextIcon,index
		                                                                  ,"UI/Components/Academy/TechnologyIcon",tableNextOuter.transform);
		icon.OnClickAction = onTechIconClick;
		return icon;
	}
}
