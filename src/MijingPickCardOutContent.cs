/*
 * Shows the result panel of an automatic mijing run. It fills the card slots and the
 * remaining-score label from an AutoMiJingData, previews the reward the leftover score converts
 * into, and sends pick, redrop and reward requests. SetData refreshes everything, while RenewCard
 * updates matching slots by Index; both recompute the score, the reward preview and the redrop
 * button. The cardLock flag is set when a pick request is sent and cleared by the observer methods
 * on listed failures or pick/renew logs, so card clicks are ignored while it is set. The observers
 * are bound to ClientNotifier only while the component is enabled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Destiny.Framework;
using Destiny.Game;
using UnityEngine;

public class MijingPickCardOutContent : EffectAnimator {

	public UILabel ScoreLabel;
	public List<MijingCardItem> CardList;
	public ItemIcon MoneyIcon;
	public GameObject BtnOK;
	public GameObject RemainItem;
	public ButtonBase btnRedrop;

	public UIGrid gridBtnOuter;

	AutoMiJingData mMiJingData;
	/// <summary>
	/// Holds the last alpha tween on RemainItem so it can be reset before the next fade starts.
	/// </summary>
	TweenAlpha ta;

	/// <summary>
	/// True after a pick request is sent; onCardClick ignores clicks until OnPickCardErrorRelock or
	/// OnOnPickCardRelock clears it.
	/// </summary>
	bool cardLock;

	void Start()
	{
		UIEventListener.Get(BtnOK).onClick = onOKClick;

		// Each slot forwards its own MiJingCard to onCardClick.
		for (int i = 0, max = CardList.Count; i < max; i++) {
			CardList[i].OnCardClick = onCardClick;
		}
		UIEventListener.Get(btnRedrop.gameObject).onClick = onReDropClick;
		btnRedrop.SetButtonEnable(true, false, false);

		MoneyIcon.ShowTip = true;
	}

	protected override void OnEnable ()
	{
		base.OnEnable ();
		// Binding routes the [Observer] methods below to this panel; unbinding on disable stops
		// them while it is inactive.
		ClientNotifier.GetInstance().Bind(this);
	}

	protected override void OnDisable ()
	{
		base.OnDisable();
		ClientNotifier.GetInstance().Unbind(this);
	}

	public void SetData(AutoMiJingData miJingData) {

		mMiJingData = miJingData;
		// Slots are matched to cards by position, and the slot count comes from this component's
		// CardList, not from the data.
		for (int i = 0, max = CardList.Count; i < max; i++) {
			MijingCardItem item = CardList[i];
			MiJingCard card = miJingData.CardList.Get(i);
			item.SetData(card, false, false);
		}
		int totalScore = miJingData.TotalScore;
		// For example, TotalScore 300 and UsedScore 180 give 120, which drives both the label and
		// the reward preview.
		int remainScore = totalScore - miJingData.UsedScore;
		ScoreLabel.text = remainScore.ToString();
		double scoreRatio = FormulaHelper.GetMiJingScoreRatio(MiJingMode.Single, miJingData.Difficulty);
		SetRemainReward(mMiJingData.Data.Type, remainScore, scoreRatio, miJingData.MiJingID);

		gridBtnOuter.Reposition();

		checkRedropCard();
	}

	public void RenewCard(MiJingCard card, bool costRenew) {
		if (mMiJingData == null) {
			return;
		}

		int totalScore = mMiJingData.TotalScore;
		int remainScore = totalScore - mMiJingData.UsedScore;
		ScoreLabel.text = remainScore.ToString();

		for (int i = 0, max = CardList.Count; i < max; i++) {
			MijingCardItem cardItem = CardList[i];
			// Only a slot whose current card has the same Index is updated, and empty slots are
			// skipped. If nothing matches, just the score, reward and button refresh.
			if (cardItem.data == null || cardItem.data.Index != card.Index) {
				continue;
			}
			cardItem.SetData(card, true, costRenew);
		}

		double scoreRatio = FormulaHelper.GetMiJingScoreRatio(MiJingMode.Single, mMiJingData.Difficulty);
		SetRemainReward(mMiJingData.Data.Type, remainScore, scoreRatio, mMiJingData.MiJingID);

		gridBtnOuter.Reposition();

		checkRedropCard();
	}

	void SetRemainReward(MiJingType type, int remainScore, double scoreRatio, int mjID) {
		MoneyIcon.NeedNum = true;
		switch (type)
		{
		case MiJingType.Hero:
			// For remainScore 120 and scoreRatio 1.5 this gives Floor(180 / 10) = 18, with a
			// minimum of 1. The Money case gives Round(120 * 1.5 * 75) = 13500. The Equip case
			// gives Round(180) = 180 and has no minimum, so a score of 0 yields 0.
			int jiheValue = Math.Max(1, (int)Math.Floor(remainScore * scoreRatio / 10));
			MoneyIcon.SetData(new Item(1051, jiheValue));
			break;
		case MiJingType.Money:
			int moneyValue = (int)Math.Round(remainScore * scoreRatio * 75);
			MoneyIcon.SetGameValue(new GameValue(GameValueType.Money, moneyValue));
			break;
		case MiJingType.Equip:
			int coinValue = (int)Math.Round(remainScore * scoreRatio);
			MoneyIcon.SetGameValue(new GameValue(GameValueType.ForgeCoin, coinValue));
			break;
		case MiJingType.Ability:
			int changeValue = Math.Max(1, (int)Math.Floor(remainScore * scoreRatio / 25));
			MoneyIcon.SetData(new Item(1690, changeValue));
			break;
		case MiJingType.Treasure:
			// Treasure ignores scoreRatio: it uses Floor(remain / 5) for mijing 38 and
			// Floor(remain / 20) otherwise, both at least 1, so 120 gives 24 or 6.
			if (mjID == 38) {
				int smithyCoin = Math.Max(1, (int)Math.Floor(remainScore / 5d));
				MoneyIcon.SetGameValue(new GameValue(GameValueType.SmithyCoin, smithyCoin));
			} else {
				int rmb = Math.Max(1, (int)Math.Floor(remainScore / 20d));
				MoneyIcon.SetGameValue(new GameValue(GameValueType.RMB, rmb));
			}
			break;
		}

		if (ta != null) {
			ta.ResetToBeginning();
		}
		// Setting from to 0 after Begin makes the reward fade in from transparent to opaque over
		// one second on every refresh.
		ta = TweenAlpha.Begin(RemainItem, 1f, 1f);
		ta.from = 0f;
	}
		
	void checkRedropCard() {
		// The button stays disabled when there is no data or when no card holds an Item.
		bool enable = false;
		if (mMiJingData != null) {
			// 是否有必须重抽的卡片
			List<MiJingCard> redropList = mMiJingData.CardList.Where(c => c.Item != null).ToList();
			enable = redropList.Count > 0;
		}
		btnRedrop.SetButtonEnable(enable, false, false);
	}

	public override void OnCloseFinished ()
	{
		base.OnCloseFinished ();
		// The panel destroys itself once the close animation has finished.
		Destroy(gameObject);
	}

	void onOKClick(GameObject go) {
		if (mMiJingData == null) {
			return;
		}

		// Without an RMB card, the player must confirm leaving first; the same request and close
		// run inside the callback.
		if (mMiJingData.HasPickedRMBCard) { // 已抽到高级卡
			ClientHelper.SendRequest(this, GameRequestType.GetAutoMiJingReward);
			Close(null);
		} else {
			// Msg_LKMJBLQJLM 离开秘境将不会获得奖励，是否退出？
			Confirm.Show(TranslationHelper.Translate("Msg_MJJS"), TranslationHelper.Translate("Msg_LKMJBLQJLM") + "?", delegate()
			{
				ClientHelper.SendRequest(this, GameRequestType.GetAutoMiJingReward);
				Close(null);
			}, null, string.Empty, string.Empty);
		}

	}

	void onCardClick(MiJingCard card) {
		if (card == null || cardLock) {
			return;
		}
		// RMB-cost cards show their cost for confirmation, and the lock is set only in the
		// callback, so cancelling leaves clicks open.
		if (card.CostType == GameValueType.RMB) {
			// Msg_GMQR 购买确认
			// Msg_ConfirmCostToPickCard 是否先消耗{0}翻开该卡，将有机率抽到高级卡？
			string msg = string.Format(TranslationHelper.Translate("Msg_ConfirmCostToPickCard"),
				TranslationHelper.Translate(UnityHelper.EnumToString(card.CostType)));
			Confirm.Show(TranslationHelper.Translate("Msg_GMQR"), msg, card.CostType, 
				card.CostValue, delegate() {
					ClientHelper.SendRequest(this, GameRequestType.PickAutoMiJingCard, card.Index);
					cardLock = true;
				});
		} else {
			ClientHelper.SendRequest(this, GameRequestType.PickAutoMiJingCard, card.Index);
			cardLock = true;
		}
	}

	void onReDropClick(GameObject go)
	{
		// This runs before the empty check, so even a refused click starts the delay.
		btnRedrop.mSetDuration(3); // 设置限制，防止重复请求

		if (mMiJingData != null) {
			List<MiJingCard> redropList = mMiJingData.CardList.Where(c => c.Item != null).ToList();
			if (redropList.Count == 0) {
				UIManager.ShowTransMessage(this, "GameExceptionType_MiJingNoCardNeedRedrop");
				return;
			}
			// The cost is computed from the run's RedropTimes and Difficulty.
			int cost = FormulaHelper.GetMiJingRedropCardCost(mMiJingData.RedropTimes, mMiJingData.Difficulty);
			// Msg_SXJL 刷新卡片
			// Msg_SXJLTS 是否确定花费刷新一次所有秘境道具卡片？
			Confirm.Show(TranslationHelper.Translate("Msg_SXJL"), TranslationHelper.Translate("Msg_SXJLTS"), GameValueType.RMB, cost,  delegate() {
				ClientHelper.SendRequest(this, GameRequestType.RedropAutoMiJingCard, 
					mMiJingData.UniqueID.ToString());
			});
		}
	}


	#region 请求错误

	[Observer(GameLogType.Fail)]
	public void OnPickCardErrorRelock(GameEvent e) {
		int gameException = e.GetInt(0);
		// Unknown codes are ignored, and only the listed failures release the lock; any other
		// failure leaves card clicks blocked.
		if (Enum.IsDefined(typeof(GameExceptionType), gameException)) {
			GameExceptionType exception = (GameExceptionType)gameException;
			switch (exception) 
			{
			case GameExceptionType.MiJingNotFound: 					// 没有开启秘境
			case GameExceptionType.InvalidParameter: 				// 参数格式不正确
			case GameExceptionType.MiJingMemberNotFound: 			// 玩家没有进入秘境
			case GameExceptionType.MiJingCardNotFound: 				// 没有找到卡牌
			case GameExceptionType.MiJingCannotPickCard: 			// 不能抽卡
			case GameExceptionType.MiJingMemberNotCalculated: 		// 玩家秘境积分还未计算
			case GameExceptionType.MiJingCardHasOpened: 			// 卡牌已经翻开
			case GameExceptionType.MiJingMemberHasPickedRMBCard:	// 玩家已经抽到RMB卡牌
			case GameExceptionType.MiJingScoreNotEnough: 			// 玩家积分不足
				cardLock = false;
				break;
			default:
				break;
			}
		}
	}


	[Observer(GameLogType.MiJingRenewHistory)]
	[Observer(GameLogType.MiJingMemberPickCardAuto)]
	public void OnOnPickCardRelock(GameEvent e) {
		// A MiJingMemberPickCardAuto log both releases the lock here and updates the card in
		// OnMiJingMemberPickCardAuto.
		cardLock = false;
	}

	#endregion


	#region 观察者

	[Observer(GameLogType.MiJingMemberPickCardAuto)]
	public void OnMiJingMemberPickCardAuto(GameEvent evt) {
		MiJingCard card = evt.GetObj<MiJingCard>(0);
		// This flag is passed through RenewCard to the slot's SetData.
		bool costRenew = evt.GetBool(1);
		RenewCard(card, costRenew);
	}

	[Observer(GameLogType.MiJingAutoCardRedrop)]
	public void OnMiJingAutoCardRedrop(GameEvent evt) {
		// This local list hides the CardList field. Each card is renewed separately, so the score,
		// reward and button refresh once per card.
		List<MiJingCard> CardList = evt.GetObj<List<MiJingCard>>(0);
		for (int i = 0; i < CardList.Count; i++){
			MiJingCard card = CardList.Get(i);
			RenewCard(card, false);
		}
	}

	[Observer(GameLogType.MiJingAutoCardRenew)]
	public void OnMiJingAutoCardRenew(GameEvent evt) {
		// A full renew reloads from LocalCache instead of reading the event payload.
		SetData(LocalCache.Gamer.MiJingData.AutoMiJingData);
	}


	#endregion
}
