/*
 * Picks a choice dialogue for a clicked mob and settles the player's answer. Init groups the
 * battle's explore entries by mob ID. DoChooseDialogue then picks the first entry for that mob
 * whose trigger fires and keeps it in curExplore. CreateBattleTalkList and ChooseOne both read
 * curExplore, so they must follow a DoChooseDialogue call that returned true. Click counts and the
 * chosen entry live in static fields shared by all callers. A matching answer, or the entry's
 * column 8 flag, finishes the entry's quest.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Destiny.Core;
using Destiny.Framework;
namespace Destiny.Game
{
	public static class ChooseDialogueManager
	{
		/// <summary>
		/// Explore entries keyed by column 2 of each entry; several entries may share one mob.
		/// </summary>
		private static Dictionary<int, List<ExploreSource>> dictExplore;

		/// <summary>
		/// Mob whose clicks clickTimes counts; clicking a different mob restarts the count at zero.
		/// </summary>
		private static int clickMobID;
		private static int clickTimes;
		private static ExploreSource curExplore;

		private static Transform chooseDialogue;
		private static bool isCorrect;

		static ChooseDialogueManager()
		{
		}

		/// <summary>
		/// Rebuilds the map from the battle's ChooseDialogueList, clearing any entries left from an
		/// earlier battle.
		/// </summary>
		public static void Init(BattleSource battleSource)
		{
			if(dictExplore != null)
			{
				dictExplore.Clear();
			}
			else
			{
				dictExplore = new Dictionary<int, List<ExploreSource>>();
			}
			int count = battleSource.ChooseDialogueList.Count;
			for(int i = 0; i < count; i++)
			{
                ExploreSource desData = SourceCache<ExploreSource>.GetSource(battleSource.ChooseDialogueList[i]);

                int mobID = desData.Value.GetInt(2);

                CollectionHelper.Add(dictExplore, mobID, desData, false);
			}
		}

		/// <summary>
		/// Keeps the click count only while the same mob is clicked again, but always drops the
		/// previous pick and answer.
		/// </summary>
		private static void ResetData(int mobid)
		{
			if(mobid != clickMobID)
			{
				clickMobID = mobid;
				clickTimes = 0;
			}

			curExplore = null;
			isCorrect = false;
		}

		public static bool DoChooseDialogue(int mobid)
		{
			ResetData(mobid);

			bool haveDialogue = false;

			// A mob with no entries yields null, so no dialogue is offered.
			List<ExploreSource> desDataList = CollectionHelper.Get(dictExplore, mobid, default(List<ExploreSource>));

			if(desDataList == null)
			{
				return haveDialogue;
			}

			int count = desDataList.Count;
			// Entries are tried in list order and the first one that triggers wins.
			for(int i = 0; i < count; i++)
			{
				if(CheckTriggerDialogue(desDataList[i]))
				{
					curExplore = desDataList[i];
					haveDialogue = true;
					break;
				}
			}

			return haveDialogue;
		}

		/// <summary>
		/// An entry whose quest in column 3 is already rewarded never triggers. Column 0 holds the
		/// trigger type, and any type without a case here returns false.
		/// </summary>
		private static bool CheckTriggerDialogue(ExploreSource explore)
		{
			bool Is = false;

            int qid = explore.Value.GetInt(3);
			if(QuestHelper.HasRewardedQuest(qid))
			{
				return Is;
			} 
			TriggerExploreType triggerType = explore.Value.GetEnum<TriggerExploreType>(0);
            switch (triggerType)
            {
                case TriggerExploreType.BeforeCreateTeam:
                    if (LocalCache.Gamer != null && !LocalCache.Gamer.HasCreated)
                    {
                        Is = true;
                    }
                    break;
                case TriggerExploreType.ClickTimes:
                    // The shared counter rises once for every ClickTimes entry checked. With
                    // needTimes 3 and a single such entry, the third click on the same mob
                    // triggers it.
                    clickTimes++;
                    int needTimes = explore.Value.GetInt(1);
                    if (clickTimes >= needTimes)
                    {
                        Is = true;
                    }
                    break ;
            }

			return Is;
		}

		public static string CreateBattleTalkList(MobController mob, List<BattleTalkModel> listBattleTalk)
		{
			listBattleTalk.Clear();
            // Column 6 holds the options separated by ';', one talk model per option, and column 5
            // is returned to the caller.
            string[] talks = curExplore.Value.GetString(6).Split(';');
            int count = talks.Length;
            for (int i = 0; i < count; i++)
            {
                // The option index is set before the story lookup, and ConditionManager's
                // ChooseDialogueAfter case compares against it. Setting it to -1 after the loop
                // clears it.
                BattleCache.GetInstance().ChooseDialogueIndex = i;
                BattleTalkModel talkModel = new BattleTalkModel();
                talkModel.Type = BattleTalkType.ChooseDialogue;
                talkModel.Index = listBattleTalk.Count;
                string strCondition = 11.ToString();
                talkModel.Content = talks[i];
                StoryPreData storyPre = StoryPreManager.GetStoryPreDataByCondition(mob.MobModel.mobID, mob.MobModel.unitTag, mob.Category, strCondition);
                if (storyPre != null)
                {
                    talkModel.StoryAfterToServer = storyPre.StoryAfterToServer;
                    talkModel.UseStory = true;
                    talkModel.ListStep = storyPre.ListDialogue;
                }
                listBattleTalk.Add(talkModel);
            }
            BattleCache.GetInstance().ChooseDialogueIndex = -1;
            return curExplore.Value.GetString(5);
		}

		/// <summary>
		/// Column 7 holds the index of the right option; a different index still finishes the
		/// dialogue, only without marking it correct.
		/// </summary>
		public static void ChooseOne(int index)
		{
            int right = curExplore.Value.GetInt(7);
			if(right  == index)
			{
				isCorrect = true;
			}

			ChooseFinish();
		}

		private static bool ChooseFinish()
		{
            GameControl.Instance.state = GameState.Normal;
            // Column 8 lets the quest finish even on a wrong answer.
            bool clientHandleRight = curExplore.Value.GetBool(8);
            if (isCorrect || clientHandleRight)
            {
                int qid = curExplore.Value.GetInt(3);
                GameControl.Instance.FinishQuest(qid);
                int npcid = curExplore.Value.GetInt(2);
                if (npcid == 13)
                {
                    NoviceManager.Controller.NoviceTrigger(NoviceTriggerType.ClickTownKaYi, string.Empty);
                }

            }
			return true;
		}


	}
}
