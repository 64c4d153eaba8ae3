/*
 * Shows the revive panel. SetData fills one slot per gamer and reads how many revive items the
 * local player holds. Selection events raise or lower the needed count, and the button turns white
 * only when that count is between 1 and the amount held. Clicking either shows a message or opens
 * the confirm panel with the selected gamers and destroys this panel. Binding to ClientNotifier in
 * Awake is what delivers events to the observer method.
 */
using System.Collections.Generic;
using Destiny.Game;
using UnityEngine;

namespace Destiny.Mijing
{
	public class MijingUIRevive : EffectAnimator
	{
		public UIGrid Grid;
		public MijingTeamItem[] TeamItems;
		public ItemIcon ItemIconCom;
		public UISprite BtnRevive;
		public GameObject GoBtn;

		private int needAmount = 0;
		private int reviveItemAmount = 0;

		protected override void Awake()
		{
			base.Awake();
			ClientNotifier.GetInstance().Bind<MijingUIRevive>(this);

			UIEventListener.Get(GoBtn).onClick = ClickRevive;
		}

		void OnDestroy()
		{
			ClientNotifier.GetInstance().Unbind<MijingUIRevive>(this);
		}

		public void SetData()
		{
			reviveItemAmount = 0;
			needAmount = 0;
			// Slots are indexed by gamer position, so GamerList must not hold more gamers than
			// TeamItems has slots; any slots past the gamer count are hidden below.
			int gamerCount = MijingCache.Instance.MijingInfo.GamerList.Count;
			int i = 0;
			for (i = 0; i < gamerCount; i++)
			{
				MiJingGamer gamer = MijingCache.Instance.MijingInfo.GamerList[i];
				TeamItems[i].SetData(gamer, false, 0);
				if (!TeamItems[i].gameObject.activeSelf)
				{
					TeamItems[i].gameObject.SetActive(true);
				}

				// Only the local player's entry sets reviveItemAmount, taken from the first reward
				// item that matches the revive item ID; it stays 0 if none matches.
				if (gamer.GamerID.ToString() == LocalCache.Gamer.GamerID)
				{
					int rewardItemCount = gamer.RewardItemList.Count;
					for (int j = 0; j < rewardItemCount; j++)
					{
						if (gamer.RewardItemList[j].ItemID == MijingConfig.ReviveItemID)
						{
							reviveItemAmount = gamer.RewardItemList[j].Number;
							break;
						}
					}
				}
			}

			for (; i < TeamItems.Length; i++)
			{
				if (TeamItems[i].gameObject.activeSelf)
				{
					TeamItems[i].gameObject.SetActive(false);
				}
			}
			Grid.Reposition();

			// The icon starts at a need of 0 and the button starts black, because no team is
			// selected yet.
			Item item = new Item(MijingConfig.ReviveItemID, needAmount);
			ItemIconCom.SetData(item);
			ItemIconCom.ShowTip = true;
			ItemIconCom.NeedNum = true;
			BtnRevive.color = Color.black;
		}

		public override void OnCloseFinished()
		{
			base.OnCloseFinished();
			ClientNotifier.GetInstance().Notify<MijingOperationController>(GameLogType.MijingGetTouch, null);
			Destroy(gameObject);
		}

		[Observer(GameLogType.MijingSelectReviveTeam)]
		public void OnMijingSelectReviveTeam(GameEvent evt)
		{
			int index = evt.GetInt(0);
			bool isSelected = evt.GetBool(1);

			if (isSelected)
			{
				needAmount++;
			}
			else
			{
				needAmount--;
			}

			ItemIconCom.Item.Number = needAmount;
			ItemIconCom.SetItemNumber(needAmount.ToString());

			// Example with reviveItemAmount 2: a need of 1 or 2 turns the button white, while 0 or
			// 3 keeps it black.
			if (ItemIconCom.Item.Number <= reviveItemAmount)
			{
				if (ItemIconCom.Item.Number > 0)
				{
					BtnRevive.color = Color.white;
				}
				else
				{
					BtnRevive.color = Color.black;
				}
			}
			else
			{
				BtnRevive.color = Color.black;
			}
		}

		void ClickRevive(GameObject go)
		{
			if (ItemIconCom.Item.Number <= reviveItemAmount)
			{
				if (ItemIconCom.Item.Number == 0)
				{
					UIManager.ShowMessage(this, TextLocation.GetText("T0017"));
				}
				else
				{
					ShowReviveConfirm();
				}
			}
			else
			{
                // The message takes the amount held and then the amount needed as its two format
                // arguments.
                UIManager.ShowMessage(this, string.Format(TextLocation.GetText("T0016"), reviveItemAmount, ItemIconCom.Item.Number));
			}
		}

		void ShowReviveConfirm()
		{
			List<MiJingGamer> gamerList = new List<MiJingGamer>();
			int count = TeamItems.Length;
			for (int i = 0; i < count; i++)
			{
				if (TeamItems[i].GoSelect.activeSelf)
				{
					gamerList.Add(TeamItems[i].MijingGamer);
				}
			}

			Transform tran = MijingUIFactory.CreateNGUI("UI/Components/MiJing/MijingRevivePanel", Vector3.zero);
			MijingUIReviveConfirm confirm = tran.GetComponent<MijingUIReviveConfirm>();
			confirm.SetData(gamerList);

			Destroy(gameObject);
		}
	}
}
