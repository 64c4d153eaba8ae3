/*
 * Reads drama quest data from the static QuestSource and TownSource caches and combines it with
 * the player's quest state from LocalCache and QuestHelper. Chains are walked either by following
 * the first entry of each NextQuestList until it is 0, or by grouping sources under a shared
 * RootQuestID ordered by QuestChainOrder. Town reward boxes are thresholds on how many drama
 * quests have been rewarded, and a box counts as claimed once its Number is in the town's
 * RewardedNumberList.
 */
using Destiny.Framework;
using Destiny.Game;
using System;
using System.Collections.Generic;
using System.Linq;

    public static class DramaQuestHelper
    {
        //取任务链最后一个任务的奖励列表
        public static List<GameValue> GetFinalRewardGameValueList(int questID)
        {
            // Walks forward through the first next quest of each link until that entry is 0,
            // leaving source on the chain's last quest, or null when questID itself is 0.
            var id = questID;
            QuestSource source = null;
            while (id != 0)
            {
                source = SourceCache<QuestSource>.GetSource(id);
                id = source.NextQuestList.Get(0);
            }
            return source != null ? source.RewardValueList : new List<GameValue>();
        }
        /// <summary>
        /// Same chain walk as GetFinalRewardGameValueList, but returns the last quest's reward
        /// items converted with ToItemList(1).
        /// </summary>
        public static List<Item> GetFinalRewardItemList(int questID)
        {
            var id = questID;
            QuestSource source = null;
            while (id != 0)
            {
                source = SourceCache<QuestSource>.GetSource(id);
                id = source.NextQuestList.Get(0);
            }
            return source != null ? source.RewardItemList.ToItemList(1) : new List<Item>();
        }

        public static bool HasDramaKeyRequireQuestCompleted(int questID)
        {
			return false;
        }

        //获取剧情任务链
        public static List<QuestSource> GetQuestChainList(this QuestSource questData)
        {
            var result = new List<QuestSource>();
            if (questData == null)
            {
                return result;
            }
            // A quest with RootQuestID 0 matches only itself through the first clause; otherwise
            // every source sharing its root is returned, plus any root-less source with the same
            // QuestID, sorted by QuestChainOrder.
            result = SourceCache<QuestSource>.GetSourceList().Where(t => (t.RootQuestID == 0 && t.QuestID == questData.QuestID)
                                                                         || (t.RootQuestID != 0 && t.RootQuestID == questData.RootQuestID)).OrderBy(t => t.QuestChainOrder).ToList();
            return result;
        }

        //剧情是否有前置剧情任务
        public static bool HasDramaFrontQuestCompleted(int questID)
        {
            var srcs = SourceCache<QuestSource>.GetSourceList().ToList();
            // The first source whose NextQuestList contains questID is taken as the predecessor;
            // with none the quest counts as unlocked, otherwise that predecessor's reward must
            // have been collected.
            var requireQuest = srcs.Find(t => t.NextQuestList.IndexOf(questID) != -1);
            if (requireQuest == null || QuestHelper.HasRewardedQuest(requireQuest.QuestID))
            {
                return true;
            }
            return false;
        }

        public static void RenewNextQuestNew(int questID)
        {
            var quest = SourceCache<QuestSource>.GetSource(questID);
            if (quest == null)
                return;
            if (quest.NextQuestList.Count > 0)
                LocalCache.NewQuestList.AddRange(quest.NextQuestList);
        }

        #region 剧情箱子

        //判断任务是否为任务链最后一环
        public static bool IsQuestAtChainLast(this QuestSource quest)
        {
            var quests = SourceCache<QuestSource>.GetSourceList().ToList();
            // A quest with no root is a one-quest chain; otherwise it is last when no quest under
            // the same root has a higher QuestChainOrder, e.g. orders 1, 2, 3 make only 3 the
            // last.
            if (quest.RootQuestID == 0)
            {
                return true;
            }
            return
                !quests.Has(
                    t => t.RootQuestID == quest.RootQuestID && t.QuestChainOrder > quest.QuestChainOrder);
        }

        //剧情是否已领取
        public static bool IsDramaQuestRewardGetted(int townID, int number)
        {
            // False when the town has no source or no history entry; true only when number is
            // among the town's claimed thresholds.
            var townHistory = LocalCache.Gamer.QuestData.TownDramaQuestHistoryList.Find(r => r.TownID == townID);
            var townData = SourceCache<TownSource>.GetSource(townID);
			if (townData == null) {
				return false;
			}
            if (townHistory == null)
            {
                return false;
            }

            if (townHistory.RewardedNumberList.Has(n => n == number))
            {
                return true;
            }
            return false;
        }

        //检测城镇是否有剧情宝箱可领取
        public static bool IsDramaQuestHasRewardBox(int townID)
        {
            var townData = SourceCache<TownSource>.GetSource(townID);
            if (townData == null)
            {
                return false;
            }
            var townHistory = LocalCache.Gamer.QuestData.TownDramaQuestHistoryList.Find(r => r.TownID == townID);
		    var rewardList = new List<Quest_UI>();
		    if (townData != null && townData.HasWantedBoard)
		    {
			    rewardList = QuestHelper.GetRewardedQuestInZone(townData.ZoneID);
		    }
		    else
		    {
			    rewardList = QuestHelper.GetRewardedBranchQuest(townID);
		    }    
            
            // Boxes are unlocked by the count of rewarded quests, zone-wide for towns with a
            // wanted board and the town's branch quests otherwise. For example, thresholds 3, 6, 9
            // with 7 rewarded and only 3 claimed return true through 6.
            var completeNumber = rewardList.Count;
            var rewards = townData.QuestRewardList;
            for (int index = 0, len = rewards.Count; index < len; index++)
            {
                var number = rewards.Get(index).Number;
                if (townHistory != null && townHistory.RewardedNumberList.Has(n => n == number))
                {
                    continue;
                }
                if (number <= completeNumber)
                {
                    return true;
                }
            }
            return false;
        }
        #endregion
    }
