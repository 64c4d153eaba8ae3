/*
 * Window for one running treasure exploration: Prepare sends a query for the map's unique ID, and
 * the reply reaches the Observer methods through the notifier binding made in Start, which call
 * RenewExploreMap. That method draws the map prefab for the map's MapID, restarts a one-second
 * countdown of the remaining time and prices the quick-finish button. The interrupt and
 * quick-finish buttons send a request after confirmation and close the window, while the log
 * button opens a panel built on first use.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Destiny.Framework;
using Destiny.Game;

public class TreasureMapDetailContent : WindowBase
{
	public UILabel TxtMapName;
	public UILabel TxtRemainTime;
	public GameObject BtnLogger;
	public GameObject BtnInterrupt;
	public GameObject BtnComplete;
	public UISprite spCost;
	public UILabel txtCost;
	public Transform transMapOuter;

	private Treasuremap _map;
	private int _sec;
	private DailyReportContent _loggerContent;
	/// <summary>
	/// One instantiated map prefab per MapID, so repeated query replies reuse the same layout
	/// instead of creating another.
	/// </summary>
	private Dictionary<int, TreasureMapPrefab> MapDics = new Dictionary<int, TreasureMapPrefab>();
	
	private void Start()
	{
		ClientNotifier.GetInstance().Bind(this);
		
		OnReturn = OnReturnHandler;
		
		UIEventListener.Get(BtnInterrupt).onClick = OnInterruptClick;
		UIEventListener.Get(BtnLogger).onClick = OnLoggerClick;
		UIEventListener.Get(BtnComplete).onClick = OnCompleteClick;
	}
	
	public override IEnumerator Prepare(params object[] vars)
	{
		// The first argument must be the map's unique ID as a string, or the cast fails.
		string mapUniqueID = (string)vars.Get(0);
		QueryTreasuremap(mapUniqueID);
		return base.Prepare(vars);
	}
	
	void OnDestroy()
	{
		ClientNotifier.GetInstance().Unbind(this);
		// Removing the countdown stops the timer from calling into this destroyed window.
		TimerManager.RemoveTask(_refreshTime);
	}
	
	void RenewExploreMap(Treasuremap map)
	{
		_map = map;
		TxtMapName.text = map.Data.Name;
		TreasureMapPrefab Map = _getMap(map.MapID);
		if(Map != null)
		{
			Map.RenewMap(map);
		}
		// Remaining seconds are truncated to int; an expired map hides the label by scaling it to
		// zero, leaving its object active.
		int remain = (int)TimeHelper.GetRemainTime(map.ExpiredDate);
		if (remain > 0)
		{
			_sec = remain;
			TxtRemainTime.transform.localScale = Vector3.one;
			TxtRemainTime.text = TimeHelper.GetRemainTimeStr3(_sec);
			// Every query reply adds the one-second task again, so the earlier one is removed first.
			TimerManager.RemoveTask(_refreshTime);
			TimerManager.AddTask(1, _refreshTime);
		}
		else
		{
			TxtRemainTime.transform.localScale = Vector3.zero;
		}
		
		// The cost grows with today's quick-finish count, and the button is disabled when the
		// gamer can't pay it.
		GameValue costValue = FormulaHelper.GetTreasureMapQuickFinishCost(LocalCache.Gamer.TreasuremapData.DailyQuickFinishTimes);
		spCost.spriteName = UIHelper.GetCostTypeSpriteName(costValue.Type);
		txtCost.text = MathHelper.ToDigital(costValue.Value);
		UIHelper.SetButtonEnable(BtnComplete, GamerValidateHelper.ValidateCost(LocalCache.Gamer, costValue));
	}

	void _refreshTime()
	{
		// Example: with _sec at 3 the label shows 2, then 1, then 0, at which point it is hidden
		// and the task removed.
		_sec--;
		TxtRemainTime.text = TimeHelper.GetRemainTimeStr3(_sec);
		if(_sec <= 0)
		{
			TxtRemainTime.transform.localScale = Vector3.zero;
			TimerManager.RemoveTask(_refreshTime);
		}
	}
	
	void OnReturnHandler(GameObject go)
	{
		WindowManager.CloseWindow(this.windowType, true, true, true);
	}
	
	//中断地图
	void OnInterruptClick(GameObject go)
	{
		if (_map == null)
			return;
		
		string msg = "" + TranslationHelper.Translate("Msg_TXHWWCxQDYZDTXM")+"？\n"+ TranslationHelper.Translate("Msg_NHKYTXGDDDHQBCY")+"~";
		Confirm.Show("" + TranslationHelper.Translate("Msg_ZDTS"), msg, () =>
		{
			// The request uses whichever map is loaded at the moment the dialog is confirmed.
			InterruptExplore(_map.UniqueID.ToString());
			WindowManager.CloseWindow(this.windowType, true, true, true);
		});
	}
	
	//打开探索日志
	void OnLoggerClick(GameObject go)
	{
		NGUITools.SetActive(LoggerContent.gameObject, true);
		LoggerContent.RenewMap(_map);
	}
	
	//快速完成
	void OnCompleteClick(GameObject go)
	{
		if(_map == null)
			return;
		
		// Example: a daily limit of 5 with 3 used leaves 2; at 0 or less only a message is shown.
		int completeNumber = GlobalVar.TreasuremapQuickFinishDailyTimes - LocalCache.Gamer.TreasuremapData.DailyQuickFinishTimes;
		if(completeNumber <= 0)
		{
			UIManager.ShowMessage(this, TranslationHelper.Translate("GameExceptionType_TreasuremapQuickFinishOverDailyMaxTimes"), false);
			return;
		}
		GameValue value = FormulaHelper.GetTreasureMapQuickFinishCost(LocalCache.Gamer.TreasuremapData.DailyQuickFinishTimes);
		// Only RMB costs redirect to the shop when unaffordable; other cost types go on to the
		// confirmation dialog.
		if(value.Type == GameValueType.RMB && !GamerValidateHelper.ValidateCost(LocalCache.Gamer, value.Type, value.Value))
		{
			UIManager.OpenRMBShop();
			return;
		}
		string strMsg = "" + TranslationHelper.Translate("Msg_LKWCBCTS") + "\n\n（" + TranslationHelper.Translate("Msg_JRKWCCS") + "：" + completeNumber + "/" + GlobalVar.TreasuremapQuickFinishDailyTimes +"）\n" + TranslationHelper.Translate("Msg_LKWCJGSZGMCSEZJ")+"";
		Confirm.Show(""+TranslationHelper.Translate("Msg_LJWC")+"", strMsg, () =>
		{
			ClientHelper.SendRequest(this, GameRequestType.TreasuremapQuickFinish, new object[]{_map.UniqueID.ToString()});
			WindowManager.CloseWindow(this.windowType, true, true, true);
		});
	}
	
	//查询寻宝数据
	public void QueryTreasuremap(string uniqueID)
	{
		ClientHelper.SendRequest(this, GameRequestType.TreasuremapQuery, new object[] {uniqueID});
	}
	
	//查询寻宝时间轴数据
	public void QueryTreasureEvent()
	{
		if(_map == null)
			return;
		
		string mapID = _map.UniqueID.ToString();
		// Sends the position of the last event already held, Count - 1, which is -1 when the list
		// is empty.
		int index = _map.EventList.Count - 1;
		ClientHelper.SendRequest(this, GameRequestType.TreasuremapEventQuery, new object[] {mapID, index});
	}
	
	//中断寻宝探险
	public void InterruptExplore(string mapID)
	{
		ClientHelper.SendRequest(this, GameRequestType.TreasuremapStop, new object[] {mapID});
	}
	
	[Observer(GameLogType.TreasuremapQuery)]
	public void OnTreasureMapQuery(GameEvent evt)
	{
		// Replies without a map object are ignored.
		Treasuremap map = evt.GetObj<Treasuremap>(0);
		if (map != null)
		{
			RenewExploreMap(map);
		}
	}

	[Observer(GameLogType.TreasuremapEventQuery)]
	public void OnTreasureEventQuery(GameEvent evt)
	{
		// Event-query replies redraw the whole window exactly as a full query does.
		Treasuremap map = evt.GetObj<Treasuremap>(0);
		if (map != null)
		{
			RenewExploreMap(map);
		}
	}

	public DailyReportContent LoggerContent
	{
		get
		{
			if(_loggerContent == null)
			{
				_loggerContent = UnityHelper.CreateContent<DailyReportContent>(this, "UI/Components/Treasure/DailyReportContent", transform);
			}
			
			return _loggerContent;
		}
	}
	
	TreasureMapPrefab _getMap(int mapID)
	{
		// Reuse the cached prefab for this map ID.
		if(MapDics.ContainsKey(mapID))
		{
			return MapDics.Get(mapID,null);
		}
		else
		{
			// The ID is padded to two digits, so mapID 3 loads "Map03" and 12 loads "Map12".
			TreasureMapPrefab tempMap = UnityHelper.CreateContent<TreasureMapPrefab>(this, "UI/Components/Treasure/Map/Map" + mapID.ToString().PadLeft(2,'0'), transMapOuter);
			MapDics.Add(mapID,tempMap);
			return tempMap;
		}
	}
}
