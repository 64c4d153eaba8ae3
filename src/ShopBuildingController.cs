/*
 * Drives a shop building window that sends shop and reputation requests to the server and updates
 * its shop views when matching game events come back. Start binds the controller to the client
 * notifier and OnDestroy unbinds it. Initialize loads the shop data and may check a tab from its
 * first argument. OnTabChange acts only on checked tabs: it re-queries the regular shop or fills
 * the special-market content. Completed starts a looped ambient sound and keeps its handle so
 * OnDestroy can fade it out.
 */
using Destiny.Framework;
using Destiny.Game;
using System.Collections.Generic;
using UnityEngine;

public class ShopBuildingController : BuildUIBase {
	public UISprite spNPC;
	public ShopContent ShopContent;
	public SPShopContent spShopContent;
	public UIGrid gridTabOuter;
	public List<TabButtonBase> listTabs = new List<TabButtonBase>();
	private int currentTabTag = -1;
	private string curAmbientSound = string.Empty;

	private void Start() {
		// Paired with Unbind in OnDestroy, so the notifier stops dispatching to this controller
		// once it is gone.
		ClientNotifier.GetInstance().Bind(this);
	}

	private void OnDestroy() {
		ClientNotifier.GetInstance().Unbind(this);
		SoundManager.Instance.FadeForUniqueSound(curAmbientSound, 0f); //停止音效
	}

	public override void Initialize(params object[] vars) {
		ShopContent.InitData();
		// With no arguments the tag is 0 and no tab is checked here. For example, passing 3 checks
		// the tab whose Value is 3.
		int tag = vars.Length <= 0 ? 0 :
			(int)CollectionHelper.Get(vars, 0);
		if (tag > 0) {
			// If no tab has this Value, Find returns null and the assignment throws.
			listTabs.Find(t => t.Value == tag).Checked = true;
		}
	}

	public override void Completed() {
		base.Completed();
		ShopContent.RenewPosition();
		this._refreshPoint();
		// The returned handle is what OnDestroy fades, so it must be stored here.
		this.curAmbientSound = SoundManager.Instance.PlaySoundReturnUniqueByType(SoundTriggerType.ShopAmbient, true); //播放音效
	}

	public void OnTabChange(TabButtonBase tab) {
		// Deselecting a tab also raises this callback, so only the newly checked tab does any
		// work.
		if (!tab.Checked) {
			return;
		}

		this.renewNPC(tab.Value);

		// Tab 1 re-queries the regular shop's current ID. Tabs 2 to 4 load a market type into the
		// special content. Any other value only calls renewNPC.
		switch (tab.Value) {
			case 1:
				this.QueryShop(ShopContent.CurrentShopID);
				break;
			case 2:
				spShopContent.InitData(ShopType.PowerSourceMarket);
				break;
			case 3:
				spShopContent.InitData(ShopType.OmnesMarket);
				break;
			case 4:
				spShopContent.InitData(ShopType.FashionCoinMarket);
				break;
		}
	}

	private void renewNPC(int tab) {
	}

	//声望
	public void QueryReputation() {
		ClientHelper.SendRequest(this, GameRequestType.ReputationQuery);
	}

	public void ReputationGainReward(int reputationID, int level) {
		ClientHelper.SendRequest(this,
			GameRequestType.ReputationGainReward, reputationID, level);
	}

	public void SetReputationCrown(int reputationID) {
		if (reputationID == LocalCache.Gamer.ReputationData.CrownReputationID) {
			return;
		}
	}

	public void QueryShop(int shopID) {
		ClientHelper.SendRequest(this,
			GameRequestType.ShopQuery, shopID);
	}

	public void Buy(int shopID, int itemIndex) {
		ClientHelper.SendRequest(this,
			GameRequestType.ShopBuy, shopID, itemIndex);
	}

	public void Refresh(int shopID) {
		ClientHelper.SendRequest(this,
			GameRequestType.ShopRefresh, shopID);
	}

	[Observer(GameLogType.ShopQuery)]public void ShopQuery(GameEvent evt) {
		int shopID = (int)evt.getArgs()[0];
		// A response for a shop that is hidden or no longer shown is ignored.
		if (ShopContent.isActiveAndEnabled && ShopContent.CurrentShopID == shopID) {
			ShopContent.RenewShop(shopID);
		}
	}

	[Observer(GameLogType.ShopBuyItem)]public void ShopItemBuy(GameEvent evt) {
		int shopID = (int)evt.getArgs()[0];
		int itemIndex = (int)evt.getArgs()[1];
		// The item is renewed only when the bought item's shop is the one on screen. Argument 0 is
		// the shop ID and argument 1 is the item index.
		if (ShopContent.isActiveAndEnabled && ShopContent.CurrentShopID == shopID) {
			ShopContent.TryRenewItem(shopID, itemIndex);
		}

		// The NPC work voice plays only when the inherited mob data is set.
		if (mobData != null)
			MobHelper.TriggerUniqueVoice(mobData, VoiceTriggerType.Voice_NPC_Work, 100f, null, string.Empty, "NPCWork");
	}

	/// <summary>
	/// A deposit gain or a deposit payment both re-evaluate the shop items' status.
	/// </summary>
	[Observer(GameLogType.DepositGain)]
	[Observer(GameLogType.DepositPay)]public void OnDepostiRenew(GameEvent evt) {
		ShopContent.RenewItemStatus();
	}

	private void _refreshPoint() {
	}
}
