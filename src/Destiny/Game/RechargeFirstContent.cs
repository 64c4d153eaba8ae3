/*
 * Shows the first-charge reward: the first RewardSource of type ChargeRMB supplies the required
 * amount, the reward slot icons and a hero fragment icon, and the buttons switch between recharge
 * and claim based on RewardHelper. Prepare fills the icons through Init, and reward add or remove
 * events re-run only the button state.
 */
using UnityEngine;
using System;
using System.Collections;
using Destiny.Framework;
using System.Collections.Generic;
using Destiny.Core;
using System.Linq;
namespace Destiny.Game
{
	public class RechargeFirstContent : WindowBase
	{
		public ItemIcon HeroItem;
		public List<ItemIcon> listRewards;
		public UILabel TxtRelationRMB;
		public GameObject BtnRecharge;
		public GameObject BtnGetReward;
		public UILabel TxtBtnGetReward;

		/// <summary>
		/// Set only when Init finds a ChargeRMB reward; while it is null the buttons stay as they
		/// are and claim clicks do nothing.
		/// </summary>
		private RewardSource _reward;

		void OnDestroy ()
		{
			ClientNotifier.GetInstance ().Unbind (this);
		}

		void Start ()
		{
			ClientNotifier.GetInstance ().Bind (this);
			for (int index = 0; index < listRewards.Count; index++) {
				// Every slot shows tips and counts whether or not it is filled later.
				CollectionHelper.Get<ItemIcon> (listRewards, index).ShowTip = true;
				CollectionHelper.Get<ItemIcon> (listRewards, index).NeedNum = true;
			}

			UIEventListener.Get (BtnRecharge).onClick = OnChargeClick;
			UIEventListener.Get (BtnGetReward).onClick = OnGetRewardClick;
			OnReturn = delegate(GameObject gameObject) {
				WindowManager.CloseWindow (windowType, true, true, true);
			};
		}

		public override IEnumerator Prepare (params object[] vars)
		{
			Init ();
			return base.Prepare (vars);
		}

		private void Init ()
		{
			RewardSource reward = SourceCache<RewardSource>.GetSourceList ().ToList ().Find (t => t.Type == RewardType.ChargeRMB);
			if (reward == null) {
				return;
			}

			_reward = reward;

			TxtRelationRMB.text = reward.RelatedValue.ToString ();
			int currenbtNum = 0;
			// Game values fill the slots first, in order; currenbtNum is the next free slot, and
			// values beyond the slot count are dropped.
			for (int index = 0; index < reward.RewardValueList.Count; index++) {
				if (listRewards.Count > currenbtNum) {
					CollectionHelper.Get<ItemIcon> (listRewards, currenbtNum).SetGameValue (CollectionHelper.Get<GameValue> (reward.RewardValueList, index));
					CollectionHelper.Get<ItemIcon> (listRewards, currenbtNum).transform.localScale = Vector3.one;
					currenbtNum++;
				}
			}

			for (int index = 0; index < reward.RewardItemList.Count; index++) {
				Item item = CollectionHelper.Get<Item> (reward.RewardItemList, index);
				// Hero fragments go to HeroItem instead of a slot; with several fragments, the
				// last one stays shown.
				if(item.Data.Type == ItemType.HeroFragment)
				{
					HeroItem.SetData (item);
					HeroItem.ShowTip = true;
					HeroItem.NeedNum = true;
				}
				else if(listRewards.Count>currenbtNum)
				{
					ItemIcon icon = CollectionHelper.Get<ItemIcon>(listRewards, currenbtNum);
					icon.SetData (item);
					icon.transform.localScale = Vector3.one;
					currenbtNum++;
				}

			}
			// Unused slots are hidden by zero scale rather than deactivated; for example, 3 values
			// and 1 item with 6 slots hide the fifth and sixth.
			for(int index = currenbtNum;index < listRewards.Count;index++)
			{
				if (listRewards.Count > index) {
					CollectionHelper.Get<ItemIcon>(listRewards, index).transform.localScale = Vector3.zero;
				}

			}

			_refreshButtonStatus ();

		}

		private void _refreshButtonStatus ()
		{
			if (_reward == null) {
				return;
			}
			// Claimed shows a disabled claim button with the claimed text, claimable shows it
			// enabled with the claim text, and otherwise only the recharge button shows.
			if (RewardHelper.IsRewardGetted (_reward.RewardID)) {
				NGUITools.SetActive (BtnGetReward, true);
				NGUITools.SetActive (BtnRecharge, false);
				BtnGetReward.SetButtonEnable (false,false);
				TxtBtnGetReward.text ="["+TranslationHelper.Translate ("Msg_YLJ")+"]";
			} else if (RewardHelper.IsRewardCanGet (_reward.RewardID)) {
				NGUITools.SetActive (BtnGetReward, true);
				NGUITools.SetActive (BtnRecharge, false);
				BtnGetReward.SetButtonEnable (true,false);
				TxtBtnGetReward.text = "["+TranslationHelper.Translate ("Msg_LQJL")+"]";
			} else {
				NGUITools.SetActive (BtnGetReward, false);
				NGUITools.SetActive (BtnRecharge, true);
			}
		}

		private void OnChargeClick (GameObject go)
		{
			UIManager.OpenRMBShop ();
		}

		private void OnGetRewardClick (GameObject go)
		{
			if (_reward != null) {
				// A claimed reward shows a message instead of sending the request again.
				if (RewardHelper.IsRewardGetted (_reward.RewardID)) {
					UIManager.ShowTransMessage (this, "Msg_RewardHasGain");
				} else {
					ClientHelper.SendRequest (this, GameRequestType.GetReward, _reward.RewardID);
				}
			}
		}
		
		/// <summary>
		/// Any reward add or remove event refreshes the buttons.
		/// </summary>
		[Observer(GameLogType.RewardRemove)]
		[Observer(GameLogType.RewardRemove_UniqueID)]
		[Observer(GameLogType.RewardAdd)]
		public void OnGetRewardResponse (GameEvent evt)
		{
			_refreshButtonStatus ();
		}
	}
}
