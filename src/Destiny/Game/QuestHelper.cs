/*
 * Answers quest questions for the locally cached player by combining live progress in
 * LocalCache.Gamer with static quest definitions from SourceCache<QuestSource>. Methods filter
 * quests into UI lists, decide whether a quest can be accepted or finished, work out a drama
 * quest's status, and tell map views whether a town, zone or secret land is a current objective
 * target. The checks build on each other: HasQuest and HasRewardedQuest feed CanAccept and
 * IsQuestUnlock, and GetDramaQuestStatus and GetQuestUnlockText both depend on IsQuestUnlock. The
 * drama list builders wrap definitions and held progress into Quest_UI through the two
 * ToQuestDramaList overloads. Every method reads the cache again on each call and returns freshly
 * built lists, flags or counts.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Destiny.Framework;

namespace Destiny.Game
{
    public static class QuestHelper
    {
        private static List<int> _LastMissionQuestList = null;

        private static List<int> _LastQuestList = null;

        /// <summary>
        /// Maps a UI tab tag to a quest subset: -1 all, 0 drama, 1 daily, 2 main, 3 guild. Any
        /// other tag falls through the switch and returns the empty list created below.
        /// </summary>
        public static List<QuestProgress> GetQuestListByTag(int tag)
        {
            // Read only by the daily case.
            DateTime nowTime = TimeHelper.GetServerTime();
            List<QuestProgress> sourceList = new List<QuestProgress>();

            switch (tag)
            {
                //所有
                case -1:
                    // Unlike the other cases, this one hands back QuestList itself with no
                    // filtering.
                    sourceList = LocalCache.Gamer.QuestList;
                    break;

                //奇迹大陆
                case 0:
                    // Drama and DramaBranch quests are sorted by descending enum value, so
                    // whichever of the two types has the higher value comes first.
                    sourceList = LocalCache.Gamer.QuestList
                        .Where(q => q.Data.Type == QuestType.Drama || q.Data.Type == QuestType.DramaBranch)
                        .OrderByDescending(q => q.Data.Type)
                        .ToList();

                    // DramaKey quests are added after the sorted block, and only when
                    // DramaQuestHelper reports that their key requirements are done.
                    var wonderQuestList = LocalCache.Gamer.QuestList
                        .Where(t => t.Data.Type == QuestType.DramaKey && DramaQuestHelper.HasDramaKeyRequireQuestCompleted(t.SourceID)).ToList();
                    sourceList.AddRange(wonderQuestList);
                    break;

                //每日
                case 1:
                    // A daily quest whose DisplayTime is on or after its EndTime is always listed.
                    // Otherwise it is listed only while the server time falls between the two.
                    sourceList = LocalCache.Gamer.QuestList.FindAll(q => q.Data.Type == QuestType.Daily && (q.Data.DisplayTime >= q.Data.EndTime || nowTime.IsBetween(q.Data.DisplayTime, q.Data.EndTime)));
                    break;

                //主线
                case 2:
                    sourceList = LocalCache.Gamer.QuestList.FindAll(q => q.Data.Type == QuestType.Main);
                    break;

                //公会
                case 3:
                    sourceList = LocalCache.Gamer.QuestList.FindAll(t => t.Data.Type == QuestType.Guild);
                    break;
            }

            return sourceList;
        }

        /// <summary>
        /// Returns a mixed list for callers to type-test: first every QuestProgress passed in, then
        /// plain int IDs of rewarded Main quests that have no NextQuestList entries. For example,
        /// with history [101, 205] where only 205 is a Main quest with no next quest, the list ends
        /// in the int 205.
        /// </summary>
        public static List<object> GetAchievementQuestList(this List<QuestProgress> listQuest)
        {
            List<object> questList = new List<object>();

            questList.AddRange(listQuest.Select(t => (object)t).ToList());

            List<int> questHistoryIDList = LocalCache.Gamer.QuestHistoryList;
            for (int i = 0; i < questHistoryIDList.Count; i++)
            {
                QuestSource quest = SourceCache<QuestSource>.GetSource(questHistoryIDList.Get(i));
                if (quest.Type == QuestType.Main && quest.NextQuestList.Count == 0)
                {
                    questList.Add(questHistoryIDList.Get(i));
                }
            }
            return questList;
        }
        /// <summary>
        /// Linear scan that returns the first held quest with a matching SourceID, or null. Several
        /// other methods use a non-null result to mean "currently held".
        /// </summary>
        public static QuestProgress GetQuest(int questID)
        {
            for (int i = 0, n = LocalCache.Gamer.QuestList.Count; i < n; i++)
            {
                QuestProgress quest = LocalCache.Gamer.QuestList[i];
                if (quest.SourceID == questID)
                {
                    return quest;
                }
            }
            return null;
        }

        /// <summary>
        /// 五线任 判断是否接取该任务
        /// </summary>
        /// <param name="questID"></param>
        /// <returns></returns>
        public static QuestProgress GetFiveQuest(int questID)
        {
            // Same first-match scan as GetQuest, but it searches only NoviceQuestList, so a quest
            // held only in QuestList gives null here.
            for (int i = 0, n = LocalCache.Gamer.NoviceQuestList.Count; i < n; i++)
            {
                QuestProgress quest = LocalCache.Gamer.NoviceQuestList[i];
                if (quest.SourceID == questID)
                {
                    return quest;
                }
            }
            return null;
        }

        public static bool HasQuest(int questID)
        {
            // Counts a quest as held whether or not it is complete. The rewarded state lives
            // separately in QuestHistoryList.
            return LocalCache.Gamer.QuestList.ToList().Has(a => a.SourceID == questID);
        }
        public static bool IsQuestComplete(int questID)
        {
            // Only a quest still present in QuestList can give true. An ID found only in the
            // reward history gives false.
            var quest = GetQuest(questID);
            return quest != null && quest.HasComplete;
        }
        public static bool HasRewardedQuest(int questID)
        {
            // QuestHistoryList is the record every prerequisite check in this class tests against.
            return LocalCache.Gamer.QuestHistoryList.Has(qid => qid == questID);
        }

        /// <summary>
        /// Lists DramaBranch definitions for the town that the player could take from a board now.
        /// Campaign and reputation requirements are not checked here, unlike in CanAccept.
        /// </summary>
        public static List<QuestSource> GetAllBoardDramaQuestList(int townID)
        {
            List<QuestSource> list = SourceCache<QuestSource>.GetSourceList().Where(a => a.Type == QuestType.DramaBranch && a.TownID == townID).ToList();
            // Each pass prunes one reason: an unrewarded prerequisite, already rewarded, already
            // held, or level too low. Only definitions that pass all four remain.
            list.RemoveAll(q => q.RequireQuestList.Exists(a => !HasRewardedQuest(a)));
            list.RemoveAll(q => HasRewardedQuest(q.QuestID));
            list.RemoveAll(q => QuestHelper.GetQuest(q.QuestID) != null);
            list.RemoveAll(q => q.RequireLevel > LocalCache.Gamer.Level);
            return list;
        }

        /// <summary>
        /// Checks run in order: held, rewarded, level, prerequisites, campaigns, then reputation.
        /// The first failure returns false, and empty requirement lists pass.
        /// </summary>
        public static bool CanAccept(QuestSource quest)
        {
            if (QuestHelper.HasQuest(quest.QuestID))
            {
                return false;
            }
            else if (QuestHelper.HasRewardedQuest(quest.QuestID))
            {
                return false;
            }
            else if (quest.RequireLevel > LocalCache.Gamer.Level)
            {
                return false;
            }
            else if (quest.RequireQuestList.Count > 0)
            {
                if (quest.RequireQuestList.Exists(q => !HasRewardedQuest(q)))
                {
                    return false;
                }
            }
            if (quest.RequireCampaignList.Count > 0)
            {
                if (quest.RequireCampaignList.Has(c => !CampaignHelper.CheckCampaignIsComplete(c)))
                {
                    return false;
                }
            }
            if (quest.RequireReputationID > 0)
            {
                // A missing reputation record counts as failing. For example, with
                // RequireReputationID 3 and RequireReputationLevel 2, a player at level 1 of
                // reputation 3 gives false.
                var reputation = ReputationUIHelper.GetReputation(quest.RequireReputationID);
                if (reputation == null || reputation.Level < quest.RequireReputationLevel)
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// town Drama 红点
        /// </summary>
        /// <param name="townID"></param>
        /// <returns></returns>
        public static bool HasDramaQuestInTown(int townID)
        {
            // Counts Drama and DramaBranch definitions whose NPC is in this town and that
            // CanAccept allows.
            int allTownDramaQuesNumt = SourceCache<QuestSource>.GetSourceList().Where(a => (a.Type == QuestType.DramaBranch || a.Type == QuestType.Drama) && a.NPCTownID == townID && QuestHelper.CanAccept(a)).ToList().Count;
            // Counts held Drama and DramaBranch quests whose NPC is in this town. The sort and the
            // Quest_UI conversion do not change the count.
            int allAcceptedTownDramaQuestNum = LocalCache.Gamer.QuestList.Where(q => (q.Data.Type == QuestType.DramaBranch || q.Data.Type == QuestType.Drama) && q.Data.NPCTownID == townID).OrderByDescending(q => q.HasComplete).ToList().ToQuestDramaList().Count;
            // Always evaluated, even when the counts alone would settle the result. With true, it
            // considers only Drama and DramaKey quests.
            bool complteTown = IsTownInQuestTarget(townID,true);
            // If there is any acceptable or held quest, the result is true. Otherwise it falls
            // back to whether a held drama quest's FindNPC objective points at this town.
            return (allTownDramaQuesNumt + allAcceptedTownDramaQuestNum > 0) ? true : complteTown;
        }

        /// <summary>
        /// Builds the town's branch quest list in three groups, in this order: board-acceptable
        /// definitions with null Progress, held DramaBranch quests with completed ones first, and
        /// chain roots (RootQuestID equals QuestID) that are still blocked, unrewarded and not
        /// held.
        /// </summary>
        public static List<Quest_UI> GetAllDramaQuestList(int townID)
        {
            List<Quest_UI> list = new List<Quest_UI>();

            List<Quest_UI> boardQuestList = QuestHelper.GetAllBoardDramaQuestList(townID).ToQuestDramaList();
            list.AddRange(boardQuestList);

            // Filtered by TownID, whereas HasDramaQuestInTown filters by NPCTownID.
            List<Quest_UI> progressQuestList = LocalCache.Gamer.QuestList
                .Where(q => q.Data.Type == QuestType.DramaBranch && q.Data.TownID == townID)
                .OrderByDescending(q => q.HasComplete).ToList().ToQuestDramaList();
            list.AddRange(progressQuestList);

            List<QuestSource> sourceQuestList = SourceCache<QuestSource>.GetSourceList().Where(a => a.Type == QuestType.DramaBranch && a.TownID == townID && a.RootQuestID == a.QuestID).ToList();

            List<QuestSource> liebiaoQuestList = sourceQuestList.Where(q => QuestHelper.IsQuestUnlock(q) && !QuestHelper.HasRewardedQuest(q.SourceID)).ToList();

            // Drops roots the player already holds, because held quests are already in the second
            // group.
            liebiaoQuestList.RemoveAll(q => QuestHelper.GetQuest(q.QuestID) != null);
            list.AddRange(liebiaoQuestList.ToQuestDramaList());

            return list;
        }
        /// <summary>
        /// Returns true while something still blocks the quest: an incomplete campaign, too low a
        /// level, or an unrewarded prerequisite. It returns false once all are met.
        /// GetDramaQuestStatus turns true into Locked. Held, rewarded and reputation state are not
        /// considered.
        /// </summary>
        public static bool IsQuestUnlock(QuestSource quest)
        {
            if (quest.RequireCampaignList.Exists(t => !CampaignHelper.CheckCampaignIsComplete(t)))
            {
                return true;
            }
            if (quest.RequireLevel > LocalCache.Gamer.Level)
            {
                return true;
            }
            if (quest.RequireQuestList.Exists(t => !HasRewardedQuest(t)))
            {
                return true;
            }
            return false;
        }

        public static List<Quest_UI> GetRewardedBranchQuest(int townID)
        {
            // Rewarded DramaBranch definitions in the town that
            // DramaQuestHelper.IsQuestAtChainLast accepts, wrapped with null Progress.
            return SourceCache<QuestSource>.GetSourceList().Where(a => a.Type == QuestType.DramaBranch && a.TownID == townID && QuestHelper.HasRewardedQuest(a.QuestID) && DramaQuestHelper.IsQuestAtChainLast(a)).ToList().ToQuestDramaList();
        }

        /// <summary>
        /// Counts chain roots defined for the town from definitions alone, so the player's state
        /// never changes the result.
        /// </summary>
        public static int GetAllDramaBranchQuestByTown(int townID)
        {
            List<QuestSource> sourceQuestList = SourceCache<QuestSource>.GetSourceList().Where(a => a.Type == QuestType.DramaBranch && a.TownID == townID && a.RootQuestID == a.QuestID).ToList();
            return sourceQuestList.Count;
        }

        /// <summary>
        /// Null Progress is how GetDramaQuestStatus tells a definition-only entry from a held one.
        /// </summary>
        public static List<Quest_UI> ToQuestDramaList(this List<QuestSource> questList)
        {
            return questList.Select(q => new Quest_UI()
            {
                QuestSource = q,
                Progress = null
            }).ToList();
        }

        /// <summary>
        /// Pairs each held progress with its definition, looked up by SourceID.
        /// </summary>
        public static List<Quest_UI> ToQuestDramaList(this List<QuestProgress> progressList)
        {
            return progressList.Select(p => new Quest_UI()
            {
                QuestSource = SourceCache<QuestSource>.GetSource(p.SourceID),
                Progress = p
            }).ToList();
        }

        /// <summary>
        /// Rewarded wins over everything else. With no Progress, the result is Locked or UnGet
        /// depending on IsQuestUnlock. A held quest that is not complete is OnGoing.
        /// </summary>
        public static QuestStatus GetDramaQuestStatus(this Quest_UI drama)
        {
            if (HasRewardedQuest(drama.QuestSource.SourceID))
            {
                return QuestStatus.Rewarded;
            }

            if (drama.Progress == null)
            {
                if (IsQuestUnlock(drama.QuestSource))
                {
                    return QuestStatus.Locked;
                }
                else
                {
                    return QuestStatus.UnGet;
                }
            }
            else
            {
                if (drama.Progress.HasComplete)
                {
                    QuestSource source = drama.QuestSource;
                    // A quest whose objectives are done still reports OnGoing while the player
                    // lacks the required items or cannot pay the required GameValue costs. This is
                    // the same requirement check as CanFinishQuest, minus its level test.
                    if (source.CompleteRequirement.Count > 0)
                    {
                        List<Item> itemList = source.CompleteRequirement.ToItemList(1);
                        List<GameValue> costList = source.CompleteRequirement.ToGameValueList();
                        if (itemList.Count > 0 && !ItemHelper.ValidateItemList(LocalCache.Gamer.ItemList, itemList))
                        {
                            return QuestStatus.OnGoing;
                        }

                        if (costList.Count > 0 && !GamerValidateHelper.ValidateCost(LocalCache.Gamer, costList))
                        {
                            return QuestStatus.OnGoing;
                        }
                    }
                    return QuestStatus.Complete;
                }
                else
                {
                    return QuestStatus.OnGoing;
                }
            }
        }
        /// <summary>
        /// 剧情副本
        /// </summary>
        /// <param name="townID"></param>
        /// <returns></returns>
        public static bool IsTownInQuestTarget(int townID,bool judgeDrama = false)
        {
            // Walks held quests and returns true on the first one whose objective codes point at
            // this town.
            List<QuestProgress> questList = LocalCache.Gamer.QuestList;
            for (int i = 0, n = questList.Count; i < n; i++)
            {
                QuestProgress q = questList[i];
                //剧情系列任务的卷宗不应该被剧情 追踪 
                if (q.IsPause)
                {
                    continue;
                }
                // Only quests with at least one FindNPC objective can mark a town, but once one
                // qualifies, every objective's code is compared below.
                if (!q.ObjectiveList.Has(o => o.TriggerType == ObjectiveTriggerType.FindNPC))
                {
                    continue;
                }

                if (judgeDrama)
                {
                    // With judgeDrama set, only Drama and DramaKey quests count.
                    if (q.Data.Type != QuestType.Drama && q.Data.Type != QuestType.DramaKey)
                    {
                        continue;
                    }
                }

                // A held quest with an unrewarded prerequisite is treated as not yet trackable.
                if (q.Data.RequireQuestList.Exists(a => !HasRewardedQuest(a)))
                {
                    continue;
                }

                List<string> targetValueList = q.ObjectiveList.Select(o => o.CodeValue).ToList();
                // The first ':'-separated field of a CodeValue is read as the town ID, so a value
                // such as "12:3" is compared by its 12. The player's level must also reach
                // CompleteRequireLevel. Completed quests are not skipped.
                if (targetValueList.Has(c => c.SplitTrim(":").GetInt(0, 0) == townID) && q.Data.CompleteRequireLevel <= LocalCache.Gamer.Level)
                {
                    return true;
                }
            }

            return false;
        }


        /// <summary>
        /// 在地图上追踪秘境剧情副本任务
        /// </summary>
        /// <param name="townID"></param>
        /// <returns></returns>
        public static bool IsTownSecretLandInQuestTarget(int townID)
        {
            // Paused, completed and daily quests never count. A quest matches either through
            // secret land objectives or through required items obtainable in the town's secret
            // lands.
            List<QuestProgress> questList = LocalCache.Gamer.QuestList;
            for (int i = 0, n = questList.Count; i < n; i++)
            {
                QuestProgress q = questList[i];
                //剧情系列任务的卷宗不应该被剧情 追踪 
                if (q.IsPause)
                {
                    continue;
                }

                if (q.HasComplete)
                {
                    continue;
                }

                if (q.Data.Type == QuestType.Daily)
                {
                    continue;
                }

                if (q.ObjectiveList.Has(o => o.TriggerType == ObjectiveTriggerType.CompleteSecretLand))
                {
                    // The code list is built from ObjectiveList in the same order, so index k
                    // addresses the same objective in both lists.
                    List<string> targetSecretLandIDValueList = q.ObjectiveList.Select(o => o.CodeValue).ToList();
                    for (int k = 0, l = targetSecretLandIDValueList.Count; k < l; k++)
                    {
                        if (q.ObjectiveList[k].TriggerType != ObjectiveTriggerType.CompleteSecretLand)
                        {
                            continue;
                        }

                        int secretLandID = targetSecretLandIDValueList[k].SplitTrim(":").GetInt(0, 0);
                        // A first field that yields 0 is skipped and never looked up as a secret
                        // land.
                        if (secretLandID > 0)
                        {
                            // The objective's secret land is mapped to its town through
                            // SecretLandSource.
                            int townid = SourceCache<SecretLandSource>.GetSource(secretLandID).TownID;
                            if (townid == townID)
                            {
                                return true;
                            }
                        }
                    }
                }
                else if (q.Data.CompleteRequirement.Count > 0)
                {
                    if (q.ObjectiveList.Has(o => o.TriggerType == ObjectiveTriggerType.FindNPC))
                    {
                        // Secret land IDs are turned into strings because the item source IDs in
                        // FromList are compared as strings.
                        List<string> secretLandList = SourceCache<SecretLandSource>.GetSourceList().Where(s => s.TownID == townID).Select(s => s.SecretLandID.ToString()).ToList();
                        List<Item> itemList = q.Data.CompleteRequirement.ToItemList(1);

                        // True when any required item lists a Dungeons source that is one of this
                        // town's secret lands.
                        if (itemList.Count > 0 && itemList.Has(item => item.Data.FromList.Has(f => f.Type == RedirectionType.Dungeons && secretLandList.IndexOf(f.ID) >= 0)))
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        //各类任务完成秘境的接口统计过的 再补一个小地图上的
        public static bool IsSecretLandInQuestTarget(int secretlandID)
        {
            List<QuestProgress> questList = LocalCache.Gamer.QuestList;
            for (int i = 0, n = questList.Count; i < n; i++)
            {
                QuestProgress q = questList[i];
                //剧情系列任务的卷宗不应该被剧情 追踪 
                if (q.IsPause)
                {
                    continue;
                }

                if (q.ObjectiveList.Has(o => o.TriggerType == ObjectiveTriggerType.CompleteSecretLand))
                {
                    // Every objective's first code field is compared, not only those of
                    // CompleteSecretLand objectives.
                    List<string> targetSecretLandIDValueList = q.ObjectiveList.Select(o => o.CodeValue).ToList();

                    for (int k = 0, l = targetSecretLandIDValueList.Count; k < l; k++)
                    {
                        int secretLandID = targetSecretLandIDValueList[k].SplitTrim(":").GetInt(0, 0);
                        if (secretLandID == secretlandID)
                        {
                            return true;
                        }
                    }
                }
                else if (q.Data.CompleteRequirement.Count > 0)
                {
                    if (q.ObjectiveList.Has(o => o.TriggerType == ObjectiveTriggerType.FindNPC))
                    {
                        List<Item> itemList = q.Data.CompleteRequirement.ToItemList(1);

                        // The integer ID is turned into a string to match the string IDs in the
                        // item's Dungeons sources.
                        if (itemList.Count > 0 && itemList.Has(item => item.Data.FromList.Has(f => f.Type == RedirectionType.Dungeons && f.ID == secretlandID.ToString())))
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }
        
        /// <summary>
        /// Counts matches instead of stopping at the first. Each matching objective code adds one,
        /// while the item path adds at most one per quest. For example, two held quests that each
        /// have one objective for secret land 7 give 2.
        /// </summary>
        public static int CountSecretLandInQuestTarget(int secretLandID)
        {
            int num = 0;
            List<QuestProgress> questList = LocalCache.Gamer.QuestList;
            for (int i = 0, n = questList.Count; i < n; i++)
            {
                QuestProgress q = questList[i];
                //剧情系列任务的卷宗不应该被剧情 追踪 
                if (q.IsPause)
                {
                    continue;
                }

                if (q.ObjectiveList.Has(o => o.TriggerType == ObjectiveTriggerType.CompleteSecretLand))
                {
                    List<string> targetSecretLandIDValueList = q.ObjectiveList.Select(o => o.CodeValue).ToList();

                    for (int k = 0, l = targetSecretLandIDValueList.Count; k < l; k++)
                    {
                        int secretLandList = targetSecretLandIDValueList[k].SplitTrim(":").GetInt(0, 0);
                        if (secretLandList == secretLandID)
                        {
                            num++;
                        }
                    }
                }
                else if (q.Data.CompleteRequirement.Count > 0)
                {
                    if (q.ObjectiveList.Has(o => o.TriggerType == ObjectiveTriggerType.FindNPC))
                    {
                        List<Item> itemList = q.Data.CompleteRequirement.ToItemList(1);

                        if (itemList.Count > 0 && itemList.Has(item => item.Data.FromList.Has(f => f.Type == RedirectionType.Dungeons && f.ID == secretLandID.ToString())))
                        {
                            num++;
                        }
                    }
                }
            }
            return num;
        }

        /// <summary>
        /// 判断地区任务是否全部完成
        /// </summary>
        /// <param name="zoneID"></param>
        /// <returns></returns>
        public static bool IsZoneQuestAllFinished(int zoneID)
        {
            // Returns false as soon as any held quest with a FindNPC objective has an objective
            // code whose town lies in the zone. An empty quest list gives true. Paused and
            // completed quests are not skipped.
            List<QuestProgress> questList = LocalCache.Gamer.QuestList;
            for (int i = 0, n = questList.Count; i < n; i++)
            {
                QuestProgress q = questList[i];
                if (!q.ObjectiveList.Has(o => o.TriggerType == ObjectiveTriggerType.FindNPC))
                {
                    continue;
                }
                // Distinct means each town is looked up only once per quest.
                List<int> targetValueList = q.ObjectiveList.Select(o => o.CodeValue.SplitTrim(":").GetInt(0, 0)).Distinct().ToList();
                if (targetValueList.Has(t => SourceCache<TownSource>.GetSource(t).ZoneID == zoneID))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Tests the level against CompleteRequireLevel rather than RequireLevel. An empty
        /// CompleteRequirement passes once the level is met.
        /// </summary>
        public static bool CanFinishQuest(QuestSource questSource)
        {
            //判断等级
            if (questSource.CompleteRequireLevel > LocalCache.Gamer.Level)
            {
                return false;
            }

            if (questSource.CompleteRequirement.Count > 0)
            {
                // Items and GameValue costs are split out of the same requirement list, and each
                // is checked only when that part is non-empty.
                List<Item> itemList = questSource.CompleteRequirement.ToItemList(1);
                List<GameValue> gameValueList = questSource.CompleteRequirement.ToGameValueList();
                
                if (itemList.Count > 0 && !ItemHelper.ValidateItemList(LocalCache.Gamer.ItemList, itemList))
                {
                    return false;
                }

                if (gameValueList.Count > 0 && !GamerValidateHelper.ValidateCost(LocalCache.Gamer, gameValueList))
                {
                    return false;
                }
            }
            return true;
        }

        public static bool IsFirstDramaQuest(int questID)
        {
            // Returns true when no definition of any type lists questID in its NextQuestList. An
            // ID with no definition at all also gives true.
            List<QuestSource> list = SourceCache<QuestSource>.GetSourceList().ToList(); ;
            return !list.Has(t => t.NextQuestList.Has(q => q == questID));
        }


        /// <summary>
        /// Zone counterpart of GetAllDramaQuestList, using the Drama type and NPCZoneID. Its third
        /// group takes every blocked, unrewarded, unheld Drama definition of the zone, not only
        /// chain roots.
        /// </summary>
        public static List<Quest_UI> GetAllDramaQuestListInZone(int zoneID)
        {
            List<Quest_UI> list = new List<Quest_UI>();

            List<Quest_UI> boardQuestList = QuestHelper.GetAllBoardDramaQuestListInZone(zoneID).ToQuestDramaList();
            list.AddRange(boardQuestList);

            List<Quest_UI> progressQuestList = LocalCache.Gamer.QuestList
                .Where(q => q.Data.Type == QuestType.Drama && q.Data.NPCZoneID == zoneID)
                .OrderByDescending(q => q.HasComplete).ToList().ToQuestDramaList();
            list.AddRange(progressQuestList);

            List<QuestSource> sourceQuestList = SourceCache<QuestSource>.GetSourceList().Where(a => a.Type == QuestType.Drama && a.NPCZoneID == zoneID).ToList();

            List<QuestSource> liebiaoQuestList = sourceQuestList.Where(q => QuestHelper.IsQuestUnlock(q) && !QuestHelper.HasRewardedQuest(q.SourceID)).ToList();

            liebiaoQuestList.RemoveAll(q => QuestHelper.GetQuest(q.QuestID) != null);
            list.AddRange(liebiaoQuestList.ToQuestDramaList());

            return list;
        }

        /// <summary>
        /// Same four pruning passes as GetAllBoardDramaQuestList, applied to Drama definitions in
        /// the zone that have CanAcceptFromBoard set.
        /// </summary>
        public static List<QuestSource> GetAllBoardDramaQuestListInZone(int zoneID)
        {
            List<QuestSource> list = SourceCache<QuestSource>.GetSourceList().Where(a => a.Type == QuestType.Drama && a.CanAcceptFromBoard && a.NPCZoneID == zoneID).ToList();
            list.RemoveAll(q => q.RequireQuestList.Exists(a => !HasRewardedQuest(a)));
            list.RemoveAll(q => HasRewardedQuest(q.QuestID));
            list.RemoveAll(q => QuestHelper.GetQuest(q.QuestID) != null);
            list.RemoveAll(q => q.RequireLevel > LocalCache.Gamer.Level);
            return list;
        }

        public static List<Quest_UI> GetRewardedQuestInZone(int zoneID)
        {
            // The result is rewarded Drama definitions in the zone that are not AutoComplete and
            // that IsQuestAtChainLast accepts, each wrapped with null Progress.
            List<QuestSource> lists = SourceCache<QuestSource>.GetSourceList().Where(a => a.Type == QuestType.Drama && !a.AutoComplete && a.NPCZoneID == zoneID).ToList();
            return lists.Where(q => q.AutoComplete == false && q.NPCZoneID == zoneID && QuestHelper.HasRewardedQuest(q.QuestID) && DramaQuestHelper.IsQuestAtChainLast(q)).ToList().ToQuestDramaList();
        }

        public static List<QuestSource> GetAllDramaQuestByQuest(int questID)
        {
            List<QuestSource> lists = new List<QuestSource>();
            // An unknown questID returns an empty list. Otherwise the result holds every Drama
            // definition sharing its NPC zone, excluding those marked IgnoreInZoneQuest, and that
            // can include the quest itself.
            QuestSource questData = SourceCache<QuestSource>.GetSource(questID);
            if (questData == null)
            {
                return lists;
            }
            lists = SourceCache<QuestSource>.GetSourceList().Where(t => t.Type == QuestType.Drama && t.NPCZoneID == questData.NPCZoneID && t.IgnoreInZoneQuest == false).ToList();
            return lists;
        }

        public static List<Quest_UI> GetAllDailyQuest()
        {
            List<Quest_UI> questList = new List<Quest_UI>();
            // Takes every Daily definition with SourceVersion of 0 or more. Unlike tag 1 of
            // GetQuestListByTag, there is no display window filter, and unheld quests are
            // included.
            List<QuestSource> temp = SourceCache<QuestSource>.GetSourceList().Where(t => t.SourceVersion >= 0 && t.Type == QuestType.Daily).ToList();
            for (int i = 0, n = temp.Count; i < n; i++)
            {
                QuestSource quest = temp.Get(i);
                Quest_UI action = new Quest_UI();
                action.QuestSource = quest;
                // Progress stays null when the player does not hold the quest.
                action.Progress = LocalCache.Gamer.QuestList.Find(t => t.SourceID == quest.QuestID);
                questList.Add(action);
            }
            return questList;
        }

        /// <summary>
        /// Returns "？？？" for a null entry, for any status other than Locked, and for a lock that
        /// neither a level nor a prerequisite explains, such as a campaign-only lock or a
        /// prerequisite with no definition.
        /// </summary>
        public static string GetQuestUnlockText(Quest_UI quest)
        {
            if (quest == null)
            {
                return "？？？";
            }
            var status = GetDramaQuestStatus(quest);
            if (status != QuestStatus.Locked)
            {
                return "？？？";
            }
            // The level reason is reported before any prerequisite reason.
            if (quest.QuestSource.RequireLevel > LocalCache.Gamer.Level) 
            {
                return string.Format(TranslationHelper.Translate("Msg_XSRWDJJS"), quest.QuestSource.RequireLevel);
            }
            if (quest.QuestSource.RequireQuestList.Exists(t => !HasRewardedQuest(t))) 
            {
                // Names only the first unrewarded prerequisite, even when several remain.
                int requireID = quest.QuestSource.RequireQuestList.Find(t => !HasRewardedQuest(t));
                QuestSource requireQuestData = SourceCache<QuestSource>.GetSource(requireID);
                if (requireQuestData != null)
                {
                    return string.Format(TranslationHelper.Translate("Msg_XSRWRWJS"), requireQuestData.Name);
                }
            }
            return "？？？";
        }

        public static int GetQuestMaxStatus(QuestSource progress)
        {
            // No definition, or no objectives, defaults to 1. Otherwise only the first objective's
            // MaxStatus is used.
            if (progress == null)
                return 1;

            if (progress.ObjectiveList.Count > 0)
                return progress.ObjectiveList.Get(0).MaxStatus;

            return 1;
        }


        /// <summary>
        /// 取得任务目标状态列表
        /// </summary>
        /// <returns>The progress list.</returns>
        /// <param name="objList">Object list.</param>
        public static List<ProgressObjective> GetProgressList(List<Objective> objList)
        {
            List<ProgressObjective> progressList = new List<ProgressObjective>();
            foreach (Objective o in objList)
            {
                // Creates fresh entries in the same order as the objectives, each starting at
                // Status 0 with its objective's MaxStatus.
                ProgressObjective progressObj = new ProgressObjective
                {
                    Code = o.GetCode(),
                    Status = 0,
                    MaxStatus = o.MaxStatus,
                };

                progressList.Add(progressObj);
            }
            return progressList;
        }

        /// <summary>
        /// Held now, or already rewarded.
        /// </summary>
        public static bool HasQuestOrEnded(int questID)
        {
            return HasQuest(questID) || HasRewardedQuest(questID);
        }

        public static bool HasForceExpressionQuest()
        {
            // Held entries with null Data are skipped rather than read.
            return LocalCache.Gamer.QuestList.Has(a => a.Data != null && a.Data.ForceExpression);
        }
    }
}
