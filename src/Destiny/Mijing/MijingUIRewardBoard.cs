/*
 * Keeps the list of the local player's reward items in step with the data. Whenever the item count
 * changes, it destroys the old rows and creates one row per item. It refreshes the gold label from
 * the first money value whenever that value differs.
 */
using System.Collections.Generic;
using Destiny.Game;
using UnityEngine;

namespace Destiny.Mijing
{
	public class MijingUIRewardBoard : MonoBehaviour
	{
		public UITable RewardContainer;
		public UILabel LableGold;
		public Transform RewardBottom;

		int gold;
		int rewardCount;
		MiJingGamer gamer;
		List<GameObject> listGo;

		void Start()
		{
			LableGold.text = "0";

			if (MijingCache.Instance.DictGamerIDToData != null 
				&& MijingCache.Instance.DictGamerIDToData.ContainsKey(LocalCache.Gamer.GamerID))
			{
				gamer = MijingCache.Instance.DictGamerIDToData[LocalCache.Gamer.GamerID];
			}

			listGo = new List<GameObject>();
		}

		void Update()
		{
			if (gamer != null)
			{
				if (rewardCount != gamer.RewardItemList.Count)
				{
					Clear();
					// RewardBottom is moved out while the rows are created and then moved back
					// into the container, so among its children it comes after the new rows.
					RewardBottom.parent = this.transform;
					rewardCount = 0;
					while (rewardCount < gamer.RewardItemList.Count)
					{
						Transform tr = MijingUIFactory.CreateNGUI("UI/Components/SecretLand/SecretLandRewardItem",
										MijingUIFactory.DefaultPos,
										RewardContainer.transform);
						MijingUIRewardItem item = tr.GetComponent<MijingUIRewardItem>();
						Item itemData = gamer.RewardItemList[rewardCount];
						item.Init(itemData.Data.Name, itemData.Number, rewardCount, (int)itemData.Data.Rarity);
						listGo.Add(tr.gameObject);
						rewardCount++;
					}

					RewardBottom.parent = RewardContainer.transform;
				}

				RewardContainer.Reposition();

				int valueCount = gamer.RewardValueList.Count;

				for (int i = 0; i < valueCount; i++)
				{
					if (gamer.RewardValueList[i].Type == GameValueType.Money)
					{
						if (gold != gamer.RewardValueList[i].Value)
						{
							gold = gamer.RewardValueList[i].Value;
							LableGold.text = gold.ToString();
						}
						// Only the first money entry is used.
						break;
					}
				}
			}
		}

		void Clear()
		{
			// Rows already destroyed elsewhere are skipped by the null check, and the list is
			// emptied afterward.
			int count = listGo.Count;
			for (int i = 0; i < count; i++)
			{
				if (listGo[i] != null)
				{
					Destroy(listGo[i]);
					listGo[i] = null;
				}
			}
			listGo.Clear();
		}
	}
}
