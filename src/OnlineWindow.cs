/*
 * Window for the online-time reward. Prepare loads the current reward into the grid and, if there
 * is one, asks the server for it. The GamerOnlineRewardGet event then passes the grid its result
 * and locks the button until the grid's animation ends. The gained values stay cached in
 * LocalCache until the reward button or the window's destruction applies them through sendReward.
 */
using UnityEngine;
using System.Collections;
using Destiny.Game;
using Destiny.Framework;

public class OnlineWindow : WindowBase {

	public UILabel txtTitle;
	public OnlineRewardGrid gridBoard;
	public UILabel txtTime;
	public ButtonBase btnReward;

	private OnlineRewardSource mOnlineData;
	private int mRewardTime;

	#region 基础事件
	private void Start()
	{
		ClientNotifier.GetInstance().Bind<OnlineWindow>(this);

		txtTitle.text = TranslationHelper.Translate("Msg_ZXJL");
		btnReward.Text = TranslationHelper.Translate("Msg_LQ");

		UIEventListener.Get(btnReward.gameObject).onClick = onRewardClick;

		gridBoard.OnAniEndAction = onEffectEndNotify;
	}

	private void OnDestroy()
	{
		ClientNotifier.GetInstance().Unbind<OnlineWindow>(this);

		TimerManager.RemoveTask(onOnlineTimeRefresh);
		// Applies any cached reward even if the window closes without a click. A click followed by
		// destruction still applies it only once, because sendReward removes what it applies.
		sendReward();
	}

	public override IEnumerator Prepare(params object[] vars)
	{
		renewData();

		LocalCache.IsOnlineRewardNotify = false;

		if(mOnlineData != null)
		{
			ClientHelper.SendRequest(this, GameRequestType.GetOnlineReward, mOnlineData.OnlineRewardID);
		}

		return base.Prepare(vars);
	}

	public override void Initialize(params object[] vars)
	{
		base.Initialize(vars);
	}
	#endregion

	private void renewData()
	{
		btnReward.SetButtonEnable(true, true, false);
		mOnlineData = ActivityUIHelper.GetCurrentOnlineReward();

		if(mOnlineData == null) return;

		gridBoard.RenewData(mOnlineData.RewardList);
	}

	private void onRewardClick(GameObject go)
	{
		WindowManager.CloseWindow(windowType, true, true, true);
		LocalCache.IsOnlineRewardNotify = false;

		sendReward();
	}

	private void onEffectEndNotify()
	{
		btnReward.SetButtonEnable(true, true, false);
	}

	private void onOnlineTimeRefresh()
	{
		// Remaining seconds, for example 600 - 540 = 60. Once the value is negative, the timer
		// task stops and the reward button is shown.
		var seconds = mRewardTime - LocalCache.Gamer.RewardOnlineTime;
	
		txtTime.text = TranslationHelper.Translate("Msg_SYSJ") + ":" + TimeHelper.GetRemainTimeStr3(seconds);

		if(seconds < 0)
		{
			TimerManager.RemoveTask(onOnlineTimeRefresh);
			txtTime.text = string.Empty;
			UnityHelper.SetGOActive(btnReward, true);
		}
	}

	#region 业务逻辑
	[Observer(GameLogType.GamerOnlineRewardGet)]
	public void OnGamerOnlineRewardGet(GameEvent evt)
	{
		int value = evt.GetInt(LocalKey.Value);
		gridBoard.RenewResult(value);

		btnReward.SetButtonEnable(false, true, false);
	}

	[ContextMenu("test")]
	public void Test()
	{
		UnityHelper.SetGOActive(this, false);
		UnityHelper.SetGOActive(this, true);

		var value = MathHelper.GetRandom(0, 3);
		gridBoard.RenewResult(value);
	}
	#endregion

	private void sendReward()
	{
		// Only the first matching entry is applied, while every entry of this type is removed
		// afterwards.
		var getValue = LocalCache.CacehGainValue.Find(v => v.DepositType == DepositType.GetOnlineReward);
		if(getValue != null)
		{
			GamerHelper.GainGameValue(getValue);
			LocalCache.CacehGainValue.RemoveAll(v => v.DepositType == DepositType.GetOnlineReward);
		}
	}
}
