/*
 * Spawns battle pickups, namely chests, gold piles, HP and energy balls and item icons, as prefab
 * instances carrying a DropItemController, and tracks them in two static lists: dropList for loot
 * and itemList for story items. Init resets the lists, takes a gold budget from the battle's Money
 * values and ball budgets from the battle source. DropItem spends those budgets kill by kill and
 * hands out DropList entries one at a time, while FinalDrop puts whatever is left into one chest
 * that opens at once. CheckHasDropItem prunes dropList and reports whether loot is still waiting.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Destiny;

namespace Destiny.Game
{
	class DropItemManager
	{
		/// <summary>
		/// Next unused entry of BattleInfo.DropList; DropItem and FinalDrop both advance it.
		/// </summary>
		private static int dropIndex = 0;
		/// <summary>
		/// Gold still to hand out, shrinking with each random gold drop.
		/// </summary>
		private static int gold;
		private static int minHpAmount;
		/// <summary>
		/// Counts of HP and energy balls still allowed; each ball drop spends one.
		/// </summary>
		private static int maxHpAmount;
		private static int minEnergyAmount;
		private static int maxEnergyAmount;

		private static List<DropItemController> dropList = new List<DropItemController>();

		/// <summary>
		/// Story items, searched by tag in SetDropItemSpecialCount; CheckHasDropItem does not look
		/// here.
		/// </summary>
		private static List<DropItemController> itemList = new List<DropItemController>();

		/// <summary>
		/// Set by SetAutoGetDropItem and cleared only by Init.
		/// </summary>
		private static bool autoGetDropItem;

		public static void Init()
		{
			dropIndex = 0;
			dropList = new List<DropItemController>();
			itemList = new List<DropItemController>();
			autoGetDropItem = false;
			gold = 0;
			List<GameValue> valueList = BattleCache.GetInstance().BattleInfo.ValueList;
			int count = valueList.Count;
			for (int i = 0; i < count; i++)
			{
				if (valueList[i].Type == GameValueType.Money)
				{
					gold += valueList[i].Value;
				}
			}
			InitBall();
		}

		/// <summary>
		/// Sums MinNum and MaxNum of every HP and energy RandomBall in the current battle's source;
		/// a missing source leaves all four at zero. DropItem reads only the max totals.
		/// </summary>
		private static void InitBall()
		{
			minHpAmount = 0;
			maxHpAmount = 0;
			minEnergyAmount = 0;
			maxEnergyAmount = 0;
			BattleSource source = Destiny.Framework.SourceCache<BattleSource>.GetSource(BattleCache.GetInstance().CurrentBattleID);
			if (source != null)
			{
				List<RandomBall> randomBallList = source.RandomBallList;
				int count = randomBallList.Count;
				for (int i = 0; i < count; i++)
				{
					if (randomBallList[i].Type == RandomBallType.HP)
					{
						minHpAmount += randomBallList[i].MinNum;
						maxHpAmount += randomBallList[i].MaxNum;
					}
					else if (randomBallList[i].Type == RandomBallType.Energy)
					{
						minEnergyAmount += randomBallList[i].MinNum;
						maxEnergyAmount += randomBallList[i].MaxNum;
					}
				}
			}
		}

		public static void DropStoryItem(BattleDropItemData data)
		{
			if (data == null)
			{
				return;
			}
			// An empty Path falls back to the generic chest prefab; a null Path is not replaced.
			if (data.Path == string.Empty)
			{
				data.Path = "Battle/Common/Item/baoxiang";
			}
			GameObject gameObjectFromCache = AssetFactory.GetGameObjectFromCache(data.Path, false);
			GameObject itemObject = UnityEngine.Object.Instantiate(gameObjectFromCache, data.Position, Quaternion.identity) as GameObject;
			// The as-cast yields null if Instantiate returned no GameObject, and nothing is
			// tracked then.
			if (itemObject == null)
			{
				return;
			}
			itemObject.transform.localEulerAngles = data.EulerAngle;
			itemObject.transform.localScale = data.Scale;
			DropItemController dropItemController = itemObject.AddComponent<DropItemController>();
			dropItemController.ItemType = DropItemType.StoryItem;
			dropItemController.UnitTag = data.Tag;
			// With a fly target the item flies off carrying the special-rule amount; without one a
			// positive amount goes into BattleCache's SpecialRuleCount right away.
			if (data.FlyDisplayname != null && data.FlyDisplayname != string.Empty)
			{
				dropItemController.needFly = true;
				dropItemController.destMobID = data.FlyMobId;
				dropItemController.destUnitTag = data.FlyDisplayname;
				dropItemController.destCamp = data.FlyCamp;
				dropItemController.waitTime = data.FlyWaitTime;
				dropItemController.addSpecialAmount = data.AddSpecailRule;
				dropItemController.Fly();
			}
			else
			{
				dropItemController.needFly = false;
				if (data.AddSpecailRule > 0)
				{
					BattleCache.GetInstance().SpecialRuleCount += data.AddSpecailRule;
				}
			}
			itemList.Add(dropItemController);
		}

		public static void SetDropItemSpecialCount(string itemTag, int specialCount)
		{
			// Updates every story item with this tag, not just the first.
			int count = itemList.Count;
			for (int i = 0; i < count; i++)
			{
				if (itemList[i].UnitTag == itemTag)
				{
					itemList[i].SpecialCount = specialCount;
				}
			}
		}

		/// <summary>
		/// Chest holding one unit of the given item, placed at position and tracked with the story
		/// items.
		/// </summary>
		public static void DropStoryItemByItemID(Vector3 position, int itemID)
		{
			GameObject gameObjectFromCache = AssetFactory.GetGameObjectFromCache("Battle/Common/Item/baoxiang", false);
			GameObject itemObject = UnityEngine.Object.Instantiate<GameObject>(gameObjectFromCache);
			DropItemController dropItemController = itemObject.AddComponent<DropItemController>();
			itemObject.transform.localPosition = position;
			dropItemController.ListItem.Add(new Item(itemID, 1));
			dropItemController.ListItemAmount.Add(1);
			dropItemController.ItemType = DropItemType.StoryItem;
			itemList.Add(dropItemController);
		}

		/// <summary>
		/// Fills the chest by type: items with their counts, or a single gold, HP or energy value;
		/// any other type leaves it empty. The chest joins neither tracked list.
		/// </summary>
		public static void DropChest(Vector3 pos, Chest chest)
		{
			GameObject gameObjectFromCache = AssetFactory.GetGameObjectFromCache("Battle/Common/Item/baoxiang", false);
			GameObject chestObject = UnityEngine.Object.Instantiate<GameObject>(gameObjectFromCache);
			DropItemController dropItemController = chestObject.AddComponent<DropItemController>();
			chestObject.transform.localPosition = pos;
			dropItemController.ItemType = DropItemType.Normal;
			dropItemController.ChestID = chest.ID;
			switch (chest.Type)
			{
			case ChestType.Item:
				for (int i = 0; i < chest.ItemList.Count; i++)
				{
					dropItemController.ListItem.Add(chest.ItemList[i]);
					dropItemController.ListItemAmount.Add(chest.ItemList[i].Number);
				}
				break;
			case ChestType.Money:
				dropItemController.Gold = chest.Value;
				break;
			case ChestType.HP:
				dropItemController.HPValue = chest.Value;
				break;
			case ChestType.Energy:
				dropItemController.EnergyValue = chest.Value;
				break;
			}
		}

		/// <summary>
		/// True only when isLast is set and exactly one enemy controller is a MobController flagged
		/// IsLast; two flagged mobs give false.
		/// </summary>
		private static bool CheckLastUnit(bool isLast)
		{
			bool result = false;
			int lastCount = 0;
			if (isLast)
			{
				List<BaseController> controllerFromCategory = UnitContainer.Instance.GetControllerFromCategory(FacadeCategoryEnum.Enemy, false, false, false, false);
				int count = controllerFromCategory.Count;
				for (int i = 0; i < count; i++)
				{
					MobController mobController = controllerFromCategory[i] as MobController;
					if (mobController != null && mobController.IsLast)
					{
						lastCount++;
					}
				}
				if (lastCount == 1)
				{
					result = true;
				}
			}
			return result;
		}

		/// <summary>
		/// Rolls one kill's drop; in Multiple mode or with PVP data nothing drops.
		/// </summary>
		public static void DropItem(Transform trans, bool isLast, bool dropNoChest)
		{
			if (LocalCache.BattleMode == BattleModeEnum.Multiple)
			{
				return;
			}
			if (BattleCache.GetInstance().IsPVPData)
			{
				return;
			}
			if (CheckLastUnit(isLast))
			{
				FinalDrop(trans);
				return;
			}
			bool dropChest = false;
			bool dropGold = false;
			bool dropHp = false;
			bool dropEnergy = false;
			BattleInfo battleInfo = BattleCache.GetInstance().BattleInfo;
			// Roll bands: under 30 nothing, 30 to 79 gold, 80 to 89 an HP ball, 90 to 99 an energy
			// ball; a band whose budget is spent drops nothing rather than moving on.
			if (dropNoChest)
			{
				int random = Destiny.Framework.MathHelper.GetRandom(0, 100);
				if (random < 30)
				{
					return;
				}
				if (random < 80)
				{
					if (gold > 0)
					{
						dropGold = true;
					}
				}
				else if (random < 90)
				{
					if (maxHpAmount > 0)
					{
						dropHp = true;
					}
				}
				else if (random < 100 && maxEnergyAmount > 0)
				{
					dropEnergy = true;
				}
			}
			else if (dropIndex < battleInfo.DropList.Count - 1)
			{
				dropChest = true;
			}
			if (dropChest)
			{
				GameObject chestPrefab = AssetFactory.GetGameObjectFromCache("Battle/Common/Item/baoxiang", false);
				GameObject chestObject = UnityEngine.Object.Instantiate<GameObject>(chestPrefab);
				DropItemController chestController = chestObject.AddComponent<DropItemController>();
				chestObject.transform.localPosition = trans.position;
				chestController.ItemType = DropItemType.Normal;
				chestController.ListItem.Add(battleInfo.DropList[dropIndex]);
				chestController.ListItemAmount.Add(battleInfo.DropList[dropIndex].Number);
				dropList.Add(chestController);
				dropIndex++;
				SoundManager.Instance.PlaySoundReturnUniqueByType(SoundTriggerType.ChestDrop, false, string.Empty, 1f, -1f, string.Empty);
			}
			else if (dropGold)
			{
				// Takes a random share of up to 60% of the remaining pool, truncated: with 100
				// gold and a share of 0.25 the pile holds 25 and 75 remain.
				int goldAmount = (int)(Destiny.Framework.MathHelper.GetRandom(0f, 0.6f) * gold);
				gold -= goldAmount;
				GameObject goldPrefab = AssetFactory.GetGameObjectFromCache("Battle/Common/Item/C_Z_6_ef", false);
				GameObject goldObject = UnityEngine.Object.Instantiate<GameObject>(goldPrefab);
				DropItemController goldController = goldObject.AddComponent<DropItemController>();
				goldController.Hide();
				goldObject.transform.position = trans.position;
				goldController.Gold = goldAmount;
				goldController.ItemType = DropItemType.Gold;
				dropList.Add(goldController);
				SoundManager.Instance.PlaySoundReturnUniqueByType(SoundTriggerType.GoldDrop, false, string.Empty, 1f, -1f, string.Empty);
			}
			else if (dropHp)
			{
				GameObject lifeBallPrefab = AssetFactory.GetGameObjectFromCache("Battle/Common/Effect/life_ball", false);
				GameObject lifeBallObject = UnityEngine.Object.Instantiate<GameObject>(lifeBallPrefab);
				DropItemController lifeBallController = lifeBallObject.AddComponent<DropItemController>();
				Vector3 position = trans.position;
				// Balls sit at world y 2 whatever the kill's height, each worth 1 and spending one
				// from its budget.
				position.y = 2f;
				lifeBallObject.transform.position = position;
				maxHpAmount--;
				lifeBallController.HPValue = 1;
				lifeBallController.ItemType = DropItemType.Ball;
				dropList.Add(lifeBallController);
			}
			else if (dropEnergy)
			{
				GameObject energyBallPrefab = AssetFactory.GetGameObjectFromCache("Battle/Common/Effect/energy_ball", false);
				GameObject energyBallObject = UnityEngine.Object.Instantiate<GameObject>(energyBallPrefab);
				DropItemController energyBallController = energyBallObject.AddComponent<DropItemController>();
				Vector3 position = trans.position;
				position.y = 2f;
				energyBallObject.transform.position = position;
				maxEnergyAmount--;
				energyBallController.EnergyValue = 1;
				energyBallController.ItemType = DropItemType.Ball;
				dropList.Add(energyBallController);
			}
		}

		public static void SetAutoGetDropItem()
		{
			autoGetDropItem = true;
		}

		public static bool CheckAutoGetDropItem()
		{
			return autoGetDropItem;
		}

		public static List<DropItemController> GetItemList()
		{
			return itemList;
		}

		public static List<DropItemController> GetDropList()
		{
			return dropList;
		}

		/// <summary>
		/// Prunes destroyed or dying drops from dropList. Returns true while any live, non-dying
		/// drop remains.
		/// </summary>
		public static bool CheckHasDropItem()
		{
			int count = dropList.Count;
			if (count <= 0)
			{
				return false;
			}
			bool result = false;
			// Walks backwards so RemoveAt never shifts an entry not yet checked; the null test
			// uses Unity's equality, which also matches destroyed objects.
			for (int index = count - 1; index >= 0; index--)
			{
				if (dropList[index] == null)
				{
					dropList.RemoveAt(index);
				}
				else if (!dropList[index].CheckIsDieing())
				{
					result = true;
				}
				else
				{
					dropList.RemoveAt(index);
				}
			}
			return result;
		}

		/// <summary>
		/// Spawns one UI icon per item under the UI root at the screen point of pos, each bound for
		/// destPos, plus one world gold pile when gold is positive. Here gold is the parameter,
		/// which hides the static pool, so the pool is not reduced.
		/// </summary>
		public static void DropMulty(Vector3 pos, bool autoGet, Vector3 destPos, List<Item> listItem, int gold, int rmb, int hp, int energy)
		{
			int count = listItem.Count;
			for (int i = 0; i < count; i++)
			{
				Transform uIRoot = UIContainer.Instance.UIRoot.transform;
				Transform iconTrans = BattleUIFactory.CreateBattleUI(BattleUIEnum.ItemIcon, Vector3.zero, string.Empty, 0, 0, null, uIRoot);
				ItemIcon component = iconTrans.GetComponent<ItemIcon>();
				component.ShowTip = false;
				component.NeedNum = false;
				component.SetData(listItem[i]);
				DropItemController dropItemController = iconTrans.gameObject.AddComponent<DropItemController>();
				Vector3 uIPosByWorld = BattleUIHelper.GetUIPosByWorld(pos, null);
				iconTrans.position = uIPosByWorld;
				dropItemController.DestPos = destPos;
				uIPosByWorld = iconTrans.localPosition;
				// Centres the icons 58 units apart: three items sit at -58, 0 and 58, two at -29
				// and 29.
				uIPosByWorld.x += (i - count / 2f + 0.5f) * 58f;
				iconTrans.localPosition = uIPosByWorld;
				dropItemController.ListItem.Add(listItem[i]);
				dropItemController.ListItemAmount.Add(listItem[i].Number);
				dropItemController.ItemType = DropItemType.MultyItem;
				dropList.Add(dropItemController);
			}
			if (gold > 0)
			{
				int goldAmount = gold;
				GameObject gameObjectFromCache = AssetFactory.GetGameObjectFromCache("Battle/Common/Item/C_Z_6_ef", false);
				GameObject goldObject = UnityEngine.Object.Instantiate<GameObject>(gameObjectFromCache);
				DropItemController goldController = goldObject.AddComponent<DropItemController>();
				goldController.Hide();
				goldObject.transform.position = pos;
				goldController.Gold = goldAmount;
				goldController.ItemType = DropItemType.Gold;
				dropList.Add(goldController);
			}
		}

		/// <summary>
		/// Puts every item and any positive gold, HP and energy into one chest bound for destPos;
		/// with autoGet it opens now, otherwise it waits for a click.
		/// </summary>
		public static void DropChestMulty(Vector3 pos, bool autoGet, Vector3 destPos, List<Item> listItem, int gold, int rmb, int hp, int energy)
		{
			GameObject gameObjectFromCache = AssetFactory.GetGameObjectFromCache("Battle/Common/Item/baoxiang", false);
			GameObject chestObject = UnityEngine.Object.Instantiate<GameObject>(gameObjectFromCache);
			DropItemController dropItemController = chestObject.AddComponent<DropItemController>();
			chestObject.transform.localPosition = pos;
			dropItemController.ItemType = DropItemType.Normal;
			int count = listItem.Count;
			for (int i = 0; i < count; i++)
			{
				dropItemController.ListItem.Add(listItem[i]);
				dropItemController.ListItemAmount.Add(listItem[i].Number);
			}
			if (gold > 0)
			{
				dropItemController.Gold = gold;
			}
			if (hp > 0)
			{
				dropItemController.HPValue = hp;
			}
			if (energy > 0)
			{
				dropItemController.EnergyValue = energy;
			}
			dropItemController.DestPos = destPos;
			dropItemController.CanClickInStory = true;
			dropList.Add(dropItemController);
			if (autoGet)
			{
				dropItemController.OpenChest();
			}
			else
			{
				dropItemController.WaitToClick = true;
			}
		}

		/// <summary>
		/// Does nothing when DropList is used up, the gold pool is empty and there are no mystic
		/// drops. Otherwise one chest takes every DropList entry from dropIndex on, the whole gold
		/// pool and every mystic drop, and opens at once.
		/// </summary>
		public static void FinalDrop(Transform trans)
		{
			BattleInfo battleInfo = BattleCache.GetInstance().BattleInfo;
			if (dropIndex >= battleInfo.DropList.Count && gold <= 0 && battleInfo.MysticDropList.Count <= 0)
			{
				return;
			}
			GameObject gameObjectFromCache = AssetFactory.GetGameObjectFromCache("Battle/Common/Item/baoxiang", false);
			GameObject chestObject = UnityEngine.Object.Instantiate<GameObject>(gameObjectFromCache);
			DropItemController dropItemController = chestObject.AddComponent<DropItemController>();
			chestObject.transform.localPosition = trans.position;
			dropItemController.ItemType = DropItemType.Normal;
			while (dropIndex < battleInfo.DropList.Count)
			{
				dropItemController.ListItem.Add(battleInfo.DropList[dropIndex]);
				dropItemController.ListItemAmount.Add(battleInfo.DropList[dropIndex].Number);
				dropIndex++;
			}
			if (gold > 0)
			{
				dropItemController.Gold = gold;
			}
			int count = battleInfo.MysticDropList.Count;
			for (int i = 0; i < count; i++)
			{
				dropItemController.ListItem.Add(battleInfo.MysticDropList[i]);
				dropItemController.ListItemAmount.Add(battleInfo.MysticDropList[i].Number);
			}
			dropList.Add(dropItemController);
			dropItemController.OpenChest();
		}
	}
}
