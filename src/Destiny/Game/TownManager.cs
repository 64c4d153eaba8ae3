/*
 * Moves the player's hero into a town, either to a recorded spot or next to a unit found in the
 * town's setup steps. The Enter methods read the town's first battle and that battle's first
 * dialogue, then scan its steps for a matching unit. On a match they store a position string in
 * LastTownPos and a map index in LastTownMapIndex. TeleportorToTown then either moves the hero
 * inside the already current town, or flags the return and sends an enter-town message. It also
 * sets MovingToTown, which makes RecordHeroPosition do nothing until that flag is cleared.
 */
using System;
using System.Collections.Generic;
using Destiny.Framework;

namespace Destiny.Game
{
	public static class TownManager
	{
		public static void RecordHeroPosition()
		{
			// The check is skipped mid-move so that the spot set by a search is not overwritten
			// with the hero's current position.
			if(BattleCache.GetInstance().MovingToTown)return;
			var p = GameControl.Instance.heroAnchor.transform.position;
			var x = (p.x - BattleCache.GetInstance().curMapIndex * 0).ToString();
			var z = p.z.ToString();
			// The string layout is x|z|angle|last field, with the angle fixed at 0 and the last
			// field at 1. SetHeroPosByTargetTransform writes the same layout.
			var pos = x + "|" + z + "|" + "0" + "|" +"1";
			BattleCache.GetInstance().LastTownPos = pos;
			BattleCache.GetInstance().LastTownMapIndex = BattleCache.GetInstance().curMapIndex;
		}

		public static void EnterTown(int townID, bool returnToPos)
		{
			TeleportorToTown(townID, false, true, returnToPos);
		}
		public static void EnterMijingInTown(int townID, BattleItemType itemType = BattleItemType.Mijing)
		{
			TownSource townSource = SourceCache<TownSource>.GetSource(townID);

			if(townSource!=null)
			{
				// Only the first battle and its first dialogue are searched, and an empty list
				// there throws instead of returning false.
				BattleSource battleSourece = SourceCache<BattleSource>.GetSource(townSource.BattleList[0]);
				StorySource storySource = SourceCache<StorySource>.GetSource(battleSourece.DialogueList[0]);
				List<Step> stepList = storySource.StepList;

				bool found = FindMijingUnit(stepList, itemType);
				// A miss still enters the town, but with ReturnTown set to false, because
				// returnToPos is passed as false.
				TeleportorToTown(townID, found, true, false);
			}
		}
		public static void EnterNPCInTown(int townID, int npcID)
		{
			TownSource townSource = SourceCache<TownSource>.GetSource(townID);

			if (townSource != null)
			{
				BattleSource battleSourece = SourceCache<BattleSource>.GetSource(townSource.BattleList[0]);
				StorySource storySource = SourceCache<StorySource>.GetSource(battleSourece.DialogueList[0]);
				List<Step> stepList = storySource.StepList;
				bool found = FindNPCUnit(stepList, npcID);
				TeleportorToTown(townID, found, true, false);
			}
		}
		public static void EnterToUnitByUnitTagInTown(int townID, string unitTag,bool sendMsg = true)
		{
			TownSource townSource = SourceCache<TownSource>.GetSource(townID);

			if (townSource != null)
			{
				BattleSource battleSourece = SourceCache<BattleSource>.GetSource(townSource.BattleList[0]);
				StorySource storySource = SourceCache<StorySource>.GetSource(battleSourece.DialogueList[0]);
				List<Step> stepList = storySource.StepList;
				bool found = FindNPCUnitByUnitTag(stepList, unitTag);
				TeleportorToTown(townID, found, sendMsg, false);
			}
		}

		private static bool FindNPCUnit(List<Step> list, int npcID)
		{
			bool found = false;
			for (int i = 0, iCnt = list.Count; i < iCnt; ++i)
			{
				if (list[i].Type == StepType.Global_CreateUnit)
				{
					// Field 16 holds the NPC ID as text, so it is compared against npcID's string
					// form, and the first match wins.
					string sNPCID = list[i].ListData.GetString(16, string.Empty);
					if (!string.IsNullOrEmpty(sNPCID))
					{
						if (sNPCID == npcID.ToString())
						{
							string pos = list[i].ListData.GetString(4, string.Empty);
							SetHeroPosByTargetTransform(pos);
							int mapIndex = list[i].ListData.GetInt(14);
							// A map index of -1 in the step data is treated as map 0.
							if (mapIndex == -1) mapIndex = 0;
							BattleCache.GetInstance().LastTownMapIndex = mapIndex;
							found = true;
							break;
						}
					}
				}
			}
			return found;
		}

		private static bool FindNPCUnitByUnitTag(List<Step> list, string UnitTag)
		{
			bool found = false;
			for (int i = 0, iCnt = list.Count; i < iCnt; ++i)
			{
				string tag = string.Empty;
				string pos = string.Empty;
				int mapIndex = 0;
				StepType type = list[i].Type;
				// Each step type keeps its tag, position and map index in different fields. Any
				// other step type leaves tag empty and is skipped.
				switch (type)
				{
				case StepType.Global_CreateUnit:
					tag = list[i].ListData.GetString(2, string.Empty);
					pos = list[i].ListData.GetString(4, string.Empty);
					mapIndex = list[i].ListData.GetInt(14);
					break;
				case StepType.Global_CreateTeleporter:
					tag = list[i].ListData.GetString(1, string.Empty);
					pos = list[i].ListData.GetString(2, string.Empty);
					mapIndex = list[i].ListData.GetInt(4);
					break;
				case StepType.Global_CreateWanted:
					tag = list[i].ListData.GetString(0, string.Empty);
					pos = list[i].ListData.GetString(1, string.Empty);
					mapIndex = list[i].ListData.GetInt(3);
					break;
				}

				if (!string.IsNullOrEmpty(tag))
				{
					if (tag == UnitTag)
					{
						SetHeroPosByTargetTransform(pos);
						if (mapIndex == -1) mapIndex = 0;
						BattleCache.GetInstance().LastTownMapIndex = mapIndex;
						found = true;
						break;
					}
				}
			}
			return found;
		}

		private static bool FindMijingUnit(List<Step> list, BattleItemType itemType)
		{
            bool found = false;
			int MAX = list.Count;
            for (int i = 0; i < MAX; ++i)
            {
                if (list[i].Type == StepType.Global_CreateUnit)
                {
                    // Tag "2" marks an item unit whose BattleItemType is in field 10. A missing
                    // tag defaults to "0", so it never matches.
                    string tag = list[i].ListData.GetString(2, "0");
                    if (tag == "2")
                    {
                        BattleItemType mijingType = list[i].ListData.GetEnum<BattleItemType>(10);
                        if (mijingType == itemType)
                        {
                            string pos = list[i].ListData.GetString(4, string.Empty);
							SetHeroPosByTargetTransform(pos);
                            int mapIndex = list[i].ListData.GetInt(14);
							if (mapIndex == -1) mapIndex = 0;
							BattleCache.GetInstance().LastTownMapIndex = mapIndex;
                            found = true;
                            break;
                        }
                    }
                }
            }
			return found;
        }

		private static void TeleportorToTown(int townID, bool found, bool sendmsg, bool returnToPos = false)
		{
            // The local sendMsg means a town load is needed. It is separate from the sendmsg
            // parameter, which decides whether the message may be sent.
            bool sendMsg = false;
			BattleCache.GetInstance().MovingToTown = true;
            if (found == true)
            {
				// A load is needed when no town is current, when a different town is current, or
				// when there is no GameControl to move the hero with.
				if (BattleCache.GetInstance().TownInfo == null || 
					(BattleCache.GetInstance().TownInfo != null && BattleCache.GetInstance().TownInfo.TownID != townID) ||
					GameControl.Instance == null)
				{
					BattleCache.GetInstance().ReturnTown = true;
					sendMsg = true;
				}
				else
				{
					if (sendmsg)
					{
                        // For the same town, an added ChangeHeroPosInTownController moves the hero
                        // to the just-stored LastTownPos on LastTownMapIndex, and all windows
                        // close. No message is sent and ReturnTown is left unchanged.
                        ChangeHeroPosInTownController cHPIt = GameControl.Instance.gameObject.AddComponent<ChangeHeroPosInTownController>();
                        TransformData pos = UnitContainer.Instance.GetPosition(BattleCache.GetInstance().LastTownPos);
                        cHPIt.ChangePos(pos.Position, BattleCache.GetInstance().LastTownMapIndex);
                        WindowManager.CloseAllWindow();
					}
					else
					{
						BattleCache.GetInstance().ReturnTown = true;
						sendMsg = true;
					}
				}
            }
            else
            {
				// With no match, ReturnTown follows returnToPos, so EnterTown(id, true) goes back
				// to the spot RecordHeroPosition saved.
				if(returnToPos)
				{
					BattleCache.GetInstance().ReturnTown = true;
					sendMsg = true;
				}
				else
				{
					BattleCache.GetInstance().ReturnTown = false;
					sendMsg = true;
				}
            }
            // Every load path clears LastTownID. The message goes out only if the caller allowed
            // it, so with sendmsg false the flags change but nothing is sent.
            if (sendMsg)
            {
				BattleCache.GetInstance().LastTownID = 0;
            }
			if(sendMsg)
			{
				if(sendmsg)
				{
					BattleMessageControl.GetInstance().SendEnterTown(townID);
				}
			}
		}

		public static void ClearReturnTownData()
		{
            if (!string.IsNullOrEmpty(LoadManager.LoadSceneName))
            {
                SoundManager.Instance.RemoveVoiceSheet();
                SoundManager.Instance.RemoveBattleSheet();
            }
			BattleCache.GetInstance().PreBattleType = BattleType.Town;
			BattleCache.GetInstance().LastTownID = 0;
			BattleCache.GetInstance().LastCampaignID = 0;
			BattleCache.GetInstance().ReturnTown = false;
		}

		public static void ExitTown()
		{
			ClearReturnTownData();
			BattleMessageControl.GetInstance().SendTownLeave();
		}

		private static void SetHeroPosByTargetTransform(string pos)
		{
			TransformData animTrans = UnitContainer.Instance.GetPosition(pos);
			var vec3 = animTrans.EulerAngles;
			// The spot is shifted 3 units along z and the angle is turned by 180 degrees. For
			// example, angle 180 gives z - 3 and angle 0, while angle 30 gives z + 3 and angle
			// -150.
			if (vec3.y >= 90 && vec3.y <= 270)
			{
				animTrans.Position.z -= 3;
			}
			else
			{
				animTrans.Position.z += 3;
			}
			animTrans.EulerAngles.y -= 180;
			// The x field is always written as 0, and only z and the angle come from the target.
			BattleCache.GetInstance().LastTownPos = "0" + "|" + animTrans.Position.z + "|" + animTrans.EulerAngles.y + "|" + "1";
		}
	}
}
