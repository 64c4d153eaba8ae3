/*
 * Hosts two production-line boards, feeding the left one the Normal line and the right one the
 * Higher line from the local gamer cache. Start binds the Observer-tagged methods to
 * ClientNotifier and OnDestroy unbinds them. The query, line-renew, line-reward and deposit events
 * each re-run RenewData. OnEnable switches the top info bar so that, of the three values it
 * toggles, only TechCoin is shown.
 */
using UnityEngine;
using Destiny.Game;

public class TechnologyModuleContent : MonoBehaviour
{
	public TechnologyModuleBoard leftBoard;
	public TechnologyModuleBoard rightBoard;

	public ButtonBase btnQuest;
	private TechnologyActiveContent	_activeContent;
	private TechnologyBreachBoard _breachContent;		// 前置见面

	void Start()
	{
		ClientNotifier.GetInstance().Bind(this);
		UIEventListener.Get(btnQuest.gameObject).onClick = onQuestClick;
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
			WindowManager.GamerInfoContent.ShowValueSprite(GameValueType.TechModule,false);
			WindowManager.GamerInfoContent.ShowValueSprite(GameValueType.TechCoin, true);
		}
	}

	public void RenewData()
	{
		// Either line may be missing; the board's RenewData then returns early, after its cost and
		// time steps return on null.
		TechnologyProductLine dataline = TechnologyHelper.GetTechProductLine(LocalCache.Gamer,TechnologyProductLineType.Normal);
		leftBoard.RenewData(dataline);
		dataline = TechnologyHelper.GetTechProductLine(LocalCache.Gamer,TechnologyProductLineType.Higher);
		rightBoard.RenewData(dataline);
	}

	// 服务器返回
	[Observer(GameLogType.TechQuery)]
	public void OnTechQueryReturn(GameEvent evt)
	{
		RenewData();
	}

	// 刷新状态
	[Observer(GameLogType.TechProductLineRenew)]
	public void OnTechRefresh(GameEvent evt)
	{
		RenewData();
	}
	// 建设奖励
	[Observer(GameLogType.TechProductLineReward)]
	public void OnTechBuyRenew(GameEvent evt)
	{
		RenewData();
	}
	// 获得科技
	[Observer(GameLogType.TechAdd)]
	public void OnTechAdd(GameEvent evt)
	{	

	}
	// 获得科技阶级
	[Observer(GameLogType.TechRankRenew)]
	public void OnTechRankRenew(GameEvent evt)
	{
	}

	/// <summary>
	/// Deposit gain and deposit pay share one handler, which refreshes both boards.
	/// </summary>
	[Observer (GameLogType.DepositGain)]
	[Observer (GameLogType.DepositPay)]
	public void OnDepositRenew(GameEvent evt)
	{
		RenewData();
	}
	[Observer (GameLogType.TechTempRefresh)]
	public void TechTempRefresh(GameEvent evt)
	{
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
	public TechnologyBreachBoard BreachContent
	{
		get 
		{
			if(_breachContent == null)
				_breachContent = UnityHelper.CreateContent<TechnologyBreachBoard>(this,"UI/Components/Academy/TechnologyBreachContent",transform);
			return _breachContent;
		}
	}

	void onQuestClick(GameObject go)
	{
		// 文本描述
		Tip.ShowNormalTip(TranslationHelper.Translate("Msg_MKSCSM"),TranslationHelper.Translate("Msg_MKSCTIPS"),go,TipPosition.Crosswise);
	}


}
