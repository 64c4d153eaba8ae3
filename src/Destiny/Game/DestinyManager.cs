/*
 * Runs the pick-three offer cycle for destiny abilities in a battle, with all its state in static
 * fields. Init takes the main and addition entry lists from BattleCache, sorts the main list by
 * level, and unlocks level 1. GetDestinyData builds each offer from the pending special of the
 * current level, one entry of the level just unlocked, weighted random picks from unlocked
 * entries, and addition entries to fill up to three. SelectDestiny takes the chosen entry back,
 * ticks inner cooldowns, and raises CurrentLevel when the current level's special is chosen, so
 * SetCurrentListData unlocks the next band. MaxLevel is raised by GetLevelByPosition, which needs
 * the map that CreateDictPositionToLevel builds.
 */
using Destiny;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Destiny.Game
{
	public static class DestinyManager
	{
		public const int ShowAbilityNameTurn = 60;

		public static int CurShowAbilityNameTurn;

		public static string AbilityName;

		public static int AbilityColorType;

		public static int AbilityIndex;

		public static string AbilityDes;

		public static bool IsScaling;

		public static bool JustUseCenter;

		public static bool CanUse;

		/// <summary>
		/// Turns to wait before the next offer: 150 after Init, the chosen entry's CoolDown after
		/// SelectDestiny, and -1 when SetCurrentListData finds no unlocked and no addition entries.
		/// </summary>
		public static int WaitTurn;

		public static int LastAbilityID;

		public static int LastAbilityIDEnemy;

		public static int CurrentLevel;

		public static int MaxLevel;

		/// <summary>
		/// Indices into listData of unlocked entries: each non-special below CurrentLevel, plus
		/// each special once it has been chosen.
		/// </summary>
		private static List<int> currentDataList;

		/// <summary>
		/// Indices of non-special entries one level below CurrentLevel, added as that level unlocks
		/// and cleared at the start of every SelectDestiny, so they get one guaranteed slot in the
		/// next offer only.
		/// </summary>
		private static List<int> currentTopLevelList;

		/// <summary>
		/// Index of the current level's special waiting to be offered, or -1 when none is pending.
		/// </summary>
		public static int currentSpecialIndex;

		/// <summary>
		/// Position in the sorted listData where SetCurrentListData resumes its scan, so each
		/// lower-level entry is unlocked once.
		/// </summary>
		private static int lastSearchIndex;

		/// <summary>
		/// This is BattleCache's own list object, so the sort in Init and the Clear in Dispose act
		/// on the cached list too.
		/// </summary>
		private static List<DestinyData> listData;

		private static List<DestinyData> listDataAddition;

		private static Dictionary<int, int> dicPositionToLevel;

		/// <summary>
		/// Holds 0..n-1 for listDataAddition, rebuilt by GetDestinyAddtionIndex.
		/// </summary>
		private static List<int> listDataAdditionIndex;

		public static bool StartCD;

		public static bool isShowDestiny;

		public static BattleRecord BattleRecordTemp;

		public static int GodID;

		public static bool DragOut;

		public static bool DragEnd;

		public static Vector3 AbilityDestPos;

		public static System.Random DestinyRandom;

		public static void Init()
		{
			DestinyRandom = new System.Random(Destiny.Framework.MathHelper.GetRandomSeed());
			BattleRecordTemp = new BattleRecord();
			BattleRecordTemp.Value = new List<float>();
			BattleRecordTemp.ArrPara = new DestinyRecord();
			JustUseCenter = false;
			isShowDestiny = true;
			CanUse = false;
			currentDataList = new List<int>();
			currentTopLevelList = new List<int>();
			lastSearchIndex = 0;
			AbilityName = string.Empty;
			AbilityDes = string.Empty;
			IsScaling = false;
			currentSpecialIndex = -1;
			listDataAdditionIndex = new List<int>();
			listData = BattleCache.GetInstance().ListDestinyData;
			listDataAddition = BattleCache.GetInstance().ListDestinyAddition;
			GetDestinyAddtionIndex();
			if (listData.Count > 0)
			{
				// The doubled level comparison outweighs the special flag, and within one level
				// specials sort first: a level-1 special against a level-1 normal gives 0 - 1 =
				// -1, while any level-1 against level-2 pair stays negative.
				listData.Sort((DestinyData x, DestinyData y) => x.Level.CompareTo(y.Level) * 2 - x.isSpecial.CompareTo(y.isSpecial));
			}
			CurrentLevel = 1;
			WaitTurn = 150;
			// If a level-1 special exists, sorting puts it first and the scan stops on it, so the
			// first offer holds that special plus addition entries.
			SetCurrentListData();
			StartCD = true;
		}

		private static void GetDestinyAddtionIndex()
		{
			listDataAdditionIndex.Clear();
			int count = listDataAddition.Count;
			for (int i = 0; i < count; i++)
			{
				listDataAdditionIndex.Add(i);
			}
		}

		/// <summary>
		/// Exchange sort of the index list by ascending CurrentInnerCD of the referenced main
		/// entries, so entries closest to ready come first.
		/// </summary>
		private static void SortByInnerCD(List<int> listAll)
		{
			int count = listAll.Count;
			for (int i = 0; i < count; i++)
			{
				for (int j = i + 1; j < count; j++)
				{
					if (listData[listAll[i]].CurrentInnerCD > listData[listAll[j]].CurrentInnerCD)
					{
						int value = listAll[i];
						listAll[i] = listAll[j];
						listAll[j] = value;
					}
				}
			}
		}

		/// <summary>
		/// Builds an offer of up to three in this order: pending special, one random entry from
		/// currentTopLevelList, weighted picks from unlocked entries off inner cooldown, then
		/// weighted picks from the addition pool. Each chosen entry gets its list index written
		/// into its Index field, which SelectDestiny uses to find it again.
		/// </summary>
		public static List<DestinyData> GetDestinyData()
		{
			int needCount = 3;
			bool useInnerCDOrder = false;
			List<DestinyData> result = new List<DestinyData>();
			List<int> candidates = (from i in currentDataList
				select i).ToList();
			int count = ((candidates != null) ? candidates.Count : 0);
			int chanceSum = 0;
			List<int> chanceList = new List<int>();
			if (candidates != null)
			{
				count = candidates.Count;
				for (int index = count - 1; index >= 0; index--)
				{
					if (listData[candidates[index]].CurrentInnerCD > 0)
					{
						candidates.RemoveAt(index);
					}
				}
				if (currentSpecialIndex != -1)
				{
					result.Add(listData[currentSpecialIndex]);
					result[result.Count - 1].Index = currentSpecialIndex;
					needCount--;
				}
				// With too few ready entries, every unlocked entry is used, cooldown or not, taken
				// in ascending inner-cooldown order with no randomness, since pick stays 0.
				if (candidates.Count < needCount && currentDataList.Count >= 0)
				{
					candidates = (from i in currentDataList
						select i).ToList();
					SortByInnerCD(candidates);
					useInnerCDOrder = true;
				}
				int topLevelIndex = -1;
				if (currentTopLevelList.Count > 0)
				{
					int random = Destiny.Framework.MathHelper.GetRandom(0, currentTopLevelList.Count - 1, DestinyRandom);
					topLevelIndex = currentTopLevelList[random];
					result.Add(listData[currentTopLevelList[random]]);
					result[result.Count - 1].Index = currentTopLevelList[random];
					// The top-level pick leaves both lists so the weighted draw cannot offer it
					// twice; it is appended back to currentDataList at the end, so its position in
					// that list changes.
					currentDataList.Remove(topLevelIndex);
					candidates.Remove(topLevelIndex);
				}
				if (!useInnerCDOrder)
				{
					// chanceList holds running totals of Chance: weights 5, 3, 2 give [5, 8, 10]
					// with chanceSum 10.
					count = candidates.Count;
					for (int j = 0; j < count; j++)
					{
						chanceSum += listData[candidates[j]].Chance;
						chanceList.Add(chanceSum);
					}
				}
				while (result.Count < 3)
				{
					if (candidates.Count <= 0)
					{
						break;
					}
					int pick = 0;
					if (!useInnerCDOrder)
					{
						// The upper bound is the sum over the remaining candidates, so every roll
						// lands on one of their totals.
						int roll = Destiny.Framework.MathHelper.GetRandom(1, chanceSum, DestinyRandom);
						count = chanceList.Count;
						for (int k = 0; k < count; k++)
						{
							// The first total not below the roll wins: with [5, 8, 10] a roll of 7
							// picks index 1.
							if (roll <= chanceList[k])
							{
								pick = k;
								break;
							}
						}
					}
					result.Add(listData[candidates[pick]]);
					result[result.Count - 1].Index = candidates[pick];
					candidates.RemoveAt(pick);
					if (useInnerCDOrder)
					{
						continue;
					}
					// Removing the pick shrinks later totals by its own weight: taking index 1
					// from [5, 8, 10] removes 8 - 5 = 3, leaving [5, 7] and chanceSum 7.
					int removedChance = chanceList[pick];
					int previousChance = 0;
					if (pick > 0)
					{
						previousChance = chanceList[pick - 1];
					}
					removedChance -= previousChance;
					chanceSum -= removedChance;
					chanceList.RemoveAt(pick);
					count = chanceList.Count;
					for (int l = pick; l < count; l++)
					{
						chanceList[l] = chanceList[l] - removedChance;
					}
				}
				if (topLevelIndex != -1)
				{
					currentDataList.Add(topLevelIndex);
				}
			}
			// Remaining slots come from addition entries off inner cooldown, with the same
			// running-total draw; Index here refers to listDataAddition.
			if (result.Count < 3)
			{
				List<int> additionCandidates = (from i in listDataAdditionIndex
					select i).ToList();
				count = additionCandidates.Count;
				for (int index = count - 1; index >= 0; index--)
				{
					if (listDataAddition[additionCandidates[index]].CurrentInnerCD > 0)
					{
						additionCandidates.RemoveAt(index);
					}
				}
				chanceList.Clear();
				chanceSum = 0;
				count = additionCandidates.Count;
				for (int m = 0; m < count; m++)
				{
					chanceSum += listDataAddition[additionCandidates[m]].Chance;
					chanceList.Add(chanceSum);
				}
				while (result.Count < 3)
				{
					if (additionCandidates.Count <= 0)
					{
						break;
					}
					int roll = Destiny.Framework.MathHelper.GetRandom(1, chanceSum, DestinyRandom);
					count = chanceList.Count;
					int pick = 0;
					for (int n = 0; n < count; n++)
					{
						if (roll <= chanceList[n])
						{
							pick = n;
							break;
						}
					}
					result.Add(listDataAddition[additionCandidates[pick]]);
					result[result.Count - 1].Index = additionCandidates[pick];
					additionCandidates.RemoveAt(pick);
					int removedChance = chanceList[pick];
					int previousChance = 0;
					if (pick > 0)
					{
						previousChance = chanceList[pick - 1];
					}
					removedChance -= previousChance;
					chanceSum -= removedChance;
					chanceList.RemoveAt(pick);
					count = chanceList.Count;
					for (int o = pick; o < count; o++)
					{
						chanceList[o] = chanceList[o] - removedChance;
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Ticks inner cooldowns of unlocked and addition entries down by one, then gives the
		/// chosen entry its full InnerCD, so an entry with InnerCD 2 stays out of the ready pool
		/// for the next two offers and returns in the third.
		/// </summary>
		public static void SelectDestiny(DestinyData data)
		{
			currentTopLevelList.Clear();
			int count = currentDataList.Count;
			for (int index = count - 1; index >= 0; index--)
			{
				if (listData[currentDataList[index]].CurrentInnerCD > 0)
				{
					listData[currentDataList[index]].CurrentInnerCD--;
				}
			}
			count = listDataAdditionIndex.Count;
			for (int index = count - 1; index >= 0; index--)
			{
				if (listDataAddition[listDataAdditionIndex[index]].CurrentInnerCD > 0)
				{
					listDataAddition[listDataAdditionIndex[index]].CurrentInnerCD--;
				}
			}
			WaitTurn = data.CoolDown;
			// Index alone does not say which list the entry came from, so the main list is tried
			// first by matching AbilityID at that index, then the addition list.
			if (listData.Count > data.Index && listData[data.Index].AbilityID == data.AbilityID)
			{
				listData[data.Index].CurrentInnerCD = listData[data.Index].InnerCD;
			}
			else if (listDataAddition[data.Index].AbilityID == data.AbilityID)
			{
				listDataAddition[data.Index].CurrentInnerCD = listDataAddition[data.Index].InnerCD;
			}
			// Choosing the current level's special unlocks it, moves the scan past it and raises
			// the level; specials of other levels, or past MaxLevel, change nothing here.
			if (data.isSpecial && data.Level == CurrentLevel && CurrentLevel <= MaxLevel)
			{
				currentDataList.Add(currentSpecialIndex);
				lastSearchIndex++;
				CurrentLevel++;
			}
			currentSpecialIndex = -1;
			// At CurrentLevel MaxLevel + 1 one last scan unlocks the MaxLevel band, then
			// CurrentLevel becomes MaxLevel + 2, which stops later scans and keeps
			// currentSpecialIndex at -1 from then on.
			if (CurrentLevel <= MaxLevel + 1)
			{
				SetCurrentListData();
				if (CurrentLevel == MaxLevel + 1)
				{
					CurrentLevel++;
				}
			}
		}

		public static bool UseMaxSpecial()
		{
			return CurrentLevel >= MaxLevel;
		}

		/// <summary>
		/// Scans sorted listData from lastSearchIndex: entries below CurrentLevel are unlocked,
		/// those one level below also go to currentTopLevelList, and the scan stops at the current
		/// level's special or the first higher entry. Non-special entries of the current level are
		/// passed without moving lastSearchIndex, so the next scan sees them again.
		/// </summary>
		private static void SetCurrentListData(bool lessLevelSet = false)
		{
			int count = listData.Count;
			if (count > 0)
			{
				for (int i = lastSearchIndex; i < count; i++)
				{
					if (listData[i].Level == CurrentLevel)
					{
						if (listData[i].isSpecial)
						{
							currentSpecialIndex = i;
							lastSearchIndex = i;
							break;
						}
					}
					else if (listData[i].Level < CurrentLevel)
					{
						if (listData[i].Level == CurrentLevel - 1)
						{
							currentTopLevelList.Add(i);
						}
						currentDataList.Add(i);
						lastSearchIndex = i + 1;
					}
					else
					{
						lastSearchIndex = i;
						break;
					}
				}
			}
			if (currentDataList.Count == 0 && listDataAdditionIndex.Count == 0)
			{
				WaitTurn = -1;
			}
		}

		/// <summary>
		/// Subtracts turn from CoolDown of every main and addition entry, unlocked or not, with no
		/// floor at zero.
		/// </summary>
		public static void ReduceCD(int turn)
		{
			int count = listData.Count;
			for (int i = 0; i < count; i++)
			{
				listData[i].CoolDown -= turn;
			}
			count = listDataAddition.Count;
			for (int j = 0; j < count; j++)
			{
				listDataAddition[j].CoolDown -= turn;
			}
		}

		/// <summary>
		/// Maps CurrentLevel to 3, 5, 7 or 10 seconds for levels 1 to 4 and 15 for any other level,
		/// converted to turns: level 3 gives 7 * TurnPerSeconds.
		/// </summary>
		private static int GetWaitTurn()
		{
			int result = 0;
			switch (CurrentLevel)
			{
			case 1:
				result = 3 * TurnManager.TurnPerSeconds;
				break;
			case 2:
				result = 5 * TurnManager.TurnPerSeconds;
				break;
			case 3:
				result = 7 * TurnManager.TurnPerSeconds;
				break;
			case 4:
				result = 10 * TurnManager.TurnPerSeconds;
				break;
			default:
				result = 15 * TurnManager.TurnPerSeconds;
				break;
			}
			return result;
		}

		/// <summary>
		/// Sorts the cached source's stone list in place by RequireQuestID and numbers each
		/// distinct quest ID from 1, so quest IDs 10, 10, 20 give their positions levels 1, 1, 2.
		/// Dictionary.Add throws if two stones share a Position. A zero petID leaves the map and
		/// MaxLevel as they were.
		/// </summary>
		public static void CreateDictPositionToLevel(int petID)
		{
			if (petID != 0)
			{
				dicPositionToLevel = new Dictionary<int, int>();
				PetSource source = Destiny.Framework.SourceCache<PetSource>.GetSource(petID);
				source.StoneDataList.Sort(ComparerRequireLevel);
				int level = 0;
				int count = source.StoneDataList.Count;
				List<int> questIDs = new List<int>();
				for (int i = 0; i < count; i++)
				{
					if (!questIDs.Contains(source.StoneDataList[i].RequireQuestID))
					{
						questIDs.Add(source.StoneDataList[i].RequireQuestID);
						level++;
					}
					dicPositionToLevel.Add(source.StoneDataList[i].Position, level);
				}
				MaxLevel = 0;
			}
		}

		/// <summary>
		/// Never returns 0, so stones with equal quest IDs compare as greater and their relative
		/// order after sorting is not fixed.
		/// </summary>
		private static int ComparerRequireLevel(PetStoneData a, PetStoneData b)
		{
			if (a.RequireQuestID < b.RequireQuestID)
			{
				return -1;
			}
			return 1;
		}

		/// <summary>
		/// Position 0 gives level 0 without a lookup; any other position must be in the map from
		/// CreateDictPositionToLevel. Each lookup raises MaxLevel to the highest level seen, so
		/// MaxLevel covers only positions queried so far.
		/// </summary>
		public static int GetLevelByPosition(int position)
		{
			int level = 0;
			if (position == 0)
			{
				return level;
			}
			level = dicPositionToLevel[position];
			if (level > MaxLevel)
			{
				MaxLevel = level;
			}
			return level;
		}

		/// <summary>
		/// Only in Mystery mode: stamps Destiny2Manager's pending record with the local group,
		/// records it under its gamer ID, and shows the use banner for the local gamer.
		/// </summary>
		public static void SaveRecord()
		{
			BattleModeEnum battleMode = LocalCache.BattleMode;
			if (battleMode == BattleModeEnum.Mystery)
			{
				Destiny2Manager.BattleRecordTemp.ArrPara.Group = BattleCache.GetInstance().MyGroup;
				BattleRecordManager.Instance.Record(Destiny2Manager.BattleRecordTemp.GamerID, BattleRecordType.Destiny, Destiny2Manager.BattleRecordTemp.Value, Destiny2Manager.BattleRecordTemp.ArrPara);
				Destiny2Manager.ShowUseDestinyInfo(Destiny2Manager.BattleRecordTemp.ArrPara.Data, LocalCache.Gamer.GamerID);
			}
		}

		public static void SaveSyncRecord()
		{
			// An AbilityID of 0 means no destiny was chosen, so nothing is queued or sent.
			if (LocalCache.BattleMode == BattleModeEnum.Multiple)
			{
				if (Destiny2Manager.BattleRecordTemp.ArrPara.Data.AbilityID == 0)
				{
					return;
				}
				Destiny2Manager.BattleRecordTemp.ArrPara.Group = BattleCache.GetInstance().MyGroup;
				BattleSyncManager.AddRecord(BattleRecordType.Destiny, Destiny2Manager.BattleRecordTemp.ArrPara);
				BattleSyncManager.CheckAndSendRecord();
			}
		}

		public static void ShowUseDestinyInfo(DestinyData data, string gameID)
		{
			DestinyUseInfo useInfo = new DestinyUseInfo();
			useInfo.DestinyName = data.Name;
			useInfo.Icon = data.Icon;
			useInfo.ColorType = data.ColorType;
			useInfo.IsSpecial = data.isSpecial;
			BattleGroupInfo battleGroupInfo = BattleCache.GetInstance().BattleInfo.GetBattleGroupInfo(gameID);
			int side = 0;
			// Side 0 shows the banner as the local group's, 1 as the opponent's; an unknown gameID
			// keeps side 0 and leaves ControllerName unset.
			if (battleGroupInfo != null)
			{
				if (LocalCache.Gamer == null || !LocalCache.Gamer.HasCreated)
				{
					useInfo.ControllerName = TextLocation.GetText("T0003");
				}
				else
				{
					useInfo.ControllerName = battleGroupInfo.ControllerName;
				}
				if (battleGroupInfo.Group != BattleCache.GetInstance().MyGroup)
				{
					side = 1;
				}
			}
			GameControl.Instance.DestinyUseUI.UseDestiny(useInfo, side);
		}

		public static void SetJustUseCenter(bool justUse)
		{
			JustUseCenter = justUse;
		}

		public static void SetWaitTime(float seconds)
		{
			// The cast truncates toward zero, dropping any fractional turn.
			WaitTurn = (int)(seconds * TurnManager.TurnPerSeconds);
		}

		/// <summary>
		/// Replaces the pet's stones with five fixed stones, IDs 1 to 5 at positions 1, 4, 7, 10
		/// and 13.
		/// </summary>
		public static void CreateStoneForLayman(BattlePetInfo pet)
		{
			pet.StoneList.Clear();
			PetStone stone = new PetStone();
			stone.Position = 1;
			stone.StoneID = 1;
			pet.StoneList.Add(stone);
			stone = new PetStone();
			stone.Position = 4;
			stone.StoneID = 2;
			pet.StoneList.Add(stone);
			stone = new PetStone();
			stone.Position = 7;
			stone.StoneID = 3;
			pet.StoneList.Add(stone);
			stone = new PetStone();
			stone.Position = 10;
			stone.StoneID = 4;
			pet.StoneList.Add(stone);
			stone = new PetStone();
			stone.Position = 13;
			stone.StoneID = 5;
			pet.StoneList.Add(stone);
		}

		public static void Dispose()
		{
			if (currentDataList != null)
			{
				currentDataList.Clear();
			}
			currentDataList = null;
			// Clearing listData and listDataAddition empties BattleCache's lists as well, since
			// they are the same objects; Init must run again before any offer.
			if (listData != null)
			{
				listData.Clear();
			}
			listData = null;
			AbilityName = null;
			if (listDataAddition != null)
			{
				listDataAddition.Clear();
			}
			listDataAddition = null;
			if (dicPositionToLevel != null)
			{
				dicPositionToLevel.Clear();
			}
			dicPositionToLevel = null;
			if (listDataAdditionIndex != null)
			{
				listDataAdditionIndex.Clear();
			}
			MaxLevel = 1;
		}
	}
}
