/*
 * Reads the cached quest table to build the novice activity's data: root quests (chain order 0)
 * for the tabs, the quest rows under one root paired with progress and a sortable status, and
 * cumulative reward stages in steps of ten quests. The status and stage flags read
 * LocalCache.Gamer, so results reflect whatever the gamer cache holds at call time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Destiny.Framework;
using UnityEngine;
namespace Destiny.Game
{
	public static class NoviceQuestHelper
	{
		public static List<QuestSource> GetNoviceRootQuest ()
		{
			// Roots are sorted by Order, the same field the overload below matches against days.
			List<QuestSource> questList = SourceCache<QuestSource>.GetSourceList ().ToList ()
                .Where (t => t.Type == QuestType.NewGamerQuest && t.QuestChainOrder == 0).OrderBy (t => t.Order).ToList ();
			return questList;
		}

		/// <summary>
		/// Returns only roots whose Order equals days, unsorted; the list is empty if none match.
		/// </summary>
		public static List<QuestSource> GetNoviceRootQuest (int days)
		{
			List<QuestSource> questList = SourceCache<QuestSource>.GetSourceList ().ToList ()
                .Where (t => t.Type == QuestType.NewGamerQuest && t.QuestChainOrder == 0 && t.Order == days).ToList ();
			return questList;
		}

		public static List<Quest_UI> GetNoviceRewardQuest (int root)
		{
			List<Quest_UI> list = new List<Quest_UI> ();
			// Collects every novice quest under the given root in cache order; sorting by status
			// happens after the rows are built.
			List<QuestSource> sources = SourceCache<QuestSource>.GetSourceList ().ToList ().Where (t => t.Type == QuestType.NewGamerQuest && t.RootQuestID == root).ToList ();
			for (int index = 0; index < sources.Count; index++) {
				QuestProgress progress = QuestHelper.GetFiveQuest (sources [index].QuestID);
				list.Add (new Quest_UI {
					QuestSource = sources [index],
					Progress = progress,
					Status = getProgressStatus (sources [index].QuestID, progress)
				});
			}
			// Descending status puts claimable rows (1) first, unclaimed ones (0) next and
			// rewarded ones (-1) last; OrderByDescending is stable, so ties keep cache order.
			list = list.OrderByDescending (t => t.Status).ToList ();
			return list;
		}

		/// <summary>
		/// The rewarded check runs first, so a rewarded quest never reports 1 even when its
		/// progress is complete.
		/// </summary>
		private static int getProgressStatus (int questID, QuestProgress progress)
		{
			if (QuestHelper.HasRewardedQuest (questID)) {
				return -1;
			} else if (progress == null) {
				return 0;
			} else if (progress != null && progress.HasComplete && progress.Data.Order <= LocalCache.Gamer.NoviceRewardDays) {
				return 1;
			} else {
				return 0;
			}
		}

		/// <summary>
		/// Stage i has threshold i*10 capped at maxNum; for example, maxNum 25 with 3 stages gives
		/// thresholds 10, 20 and 25.
		/// </summary>
		public static List<NoviceTotalReward_UI> GetTotalRewardList (int stage, int maxNum, int completeNum)
		{
			List<NoviceTotalReward_UI> rewardList = new List<NoviceTotalReward_UI> ();

			for (int i = 1; i <= stage; i++) {
				NoviceTotalReward_UI reward = new NoviceTotalReward_UI ();
				reward.Stage = i;
				reward.MaxNum = maxNum;
				reward.CompleteNum = completeNum;


				int progressNum = i * 10;
				if (progressNum > maxNum)
					progressNum = maxNum;
				reward.ProgressNum = progressNum;

				// The item count is the size of this stage's slice: 10 for a full stage, or the
				// remainder for a capped last stage (25 gives 5, 20 gives 10).
				int num = progressNum % 10 != 0 ? progressNum % 10 : 10;
				reward.Item = new Item (GlobalVar.NewGamerActivityItemID, num);

				int hasRewarded = LocalCache.Gamer.SpecialActivityData.HasRewardedFiveDaysNum;
				// A stage counts as rewarded once HasRewardedFiveDaysNum reaches its threshold.
				reward.HasRewarded = hasRewarded>= progressNum;

				int minNum = Mathf.Min (progressNum, completeNum);
				// The Min is true here exactly when completeNum >= progressNum; completeNum 17
				// makes stage 1 (10) claimable but not stage 2 (20).
				reward.CanReward = minNum >= progressNum && !reward.HasRewarded;

				rewardList.Add (reward);
			}
			// Sorting on the bool puts unrewarded stages (false) first, and stage order is kept
			// within each group.
			rewardList = rewardList.OrderBy (t => t.HasRewarded).ToList ();
			return rewardList;
		}
	}
}
