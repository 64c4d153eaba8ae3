/*
 * Builds the per-NPC lists a dialogue needs by filtering the static quest, campaign and guard
 * tables from SourceCache against the player's live quest progress in LocalCache.Gamer.QuestList.
 * Quests the NPC can give pass through QuestHelper checks. Quests handed in to the NPC are split
 * between two lists the caller supplies. The talk, find and casting queries walk each progress
 * objective, respect ordered objectives, and map the objective back to its definition by code.
 * Methods that take a progressList append to it in step with the objectives they return, so the
 * entry at index n in both lists refers to the same match.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Destiny.Framework;

namespace Destiny.Game {
    /// <summary>
    /// npc帮助静态类
    /// </summary>
    public static class NPCHelper {
        #region 获得NPC身上的任务列表

        /// <summary>
        /// 获得NPC身上可接下的任务列表
        /// </summary>
        /// <param name="npcID">npc编号</param>
        /// <returns>可接任务列表</returns>
        public static List<QuestSource> GetNPCCanAcceptQuestList(Int32 npcID) {
            // Starts from every quest definition whose giver is this NPC; the two RemoveAll passes
            // below then narrow this list in place.
            List<QuestSource> list = Enumerable.Where(SourceCache<QuestSource>.GetSourceList(), q => {
                return q.FromNPCID == npcID;
            }).ToList();
            // 移除已有或已完成的
            list.RemoveAll(q => {
                // A quest the player is carrying now, or whose reward has already been claimed, is
                // dropped first, so CanAccept is only asked about quests the player has not taken.
                return QuestHelper.HasQuest(q.QuestID) || QuestHelper.HasRewardedQuest(q.QuestID);
            });
            // 移除不合格的
            list.RemoveAll(q => {
                // QuestHelper.CanAccept decides the remaining requirements; an NPC with no
                // eligible quests yields an empty list, never null.
                return !QuestHelper.CanAccept(q);
            });
            return list;
        }
        /// <summary>
        /// 获得NPC身上可提交的任务列表
        /// </summary>
        /// <param name="npcID">npc编号</param>
        /// <param name="canCompleteList">可提交任务列表</param>
        /// <param name="unCompleteList">未提交任务列表</param>
        public static void GetNPCCanCompleteQuestList(Int32 npcID, List<QuestProgress> canCompleteList, List<QuestProgress> unCompleteList) {
            // Results are appended to the caller's lists, which are never cleared here, so passing
            // lists that still hold earlier results would mix old and new entries.
            List<QuestProgress> _questProgressList = LocalCache.Gamer.QuestList;
            for (Int32 i = 0, c = _questProgressList.Count; i < c; i++) {
                QuestProgress progress = _questProgressList[i];
                // npc符合
                if (progress.Data.CompleteNPCID == npcID) {
                    // A quest goes to canCompleteList only when every progress objective is
                    // complete and QuestHelper.CanFinishQuest agrees; a quest with no objectives
                    // passes the first test because All is true on an empty sequence. Every other
                    // quest handed in to this NPC goes to unCompleteList.
                    if (Enumerable.All(progress.ObjectiveList, o => {
                        return o.IsComplete;
                    }) && QuestHelper.CanFinishQuest(progress.Data)) {
                        canCompleteList.Add(progress);
                    } else {
                        unCompleteList.Add(progress);
                    }
                }
            }
        }

        /// <summary>
        /// 获得NPC与我交谈的任务列表
        /// </summary>
        /// <param name="npcID">npc编号</param>
        /// <returns>与我交谈任务列表</returns>
        public static List<Objective> GetNPCChatQuestList(Int32 npcID) {
            List<Objective> list = new List<Objective>();
            // Quests are matched on the giver (FromNPCID), not on the NPC they are handed in to.
            List<QuestProgress> _questProgressList =  LocalCache.Gamer.QuestList;
            for (Int32 i = 0, c = _questProgressList.Count; i < c; i++) {
                QuestProgress progress = _questProgressList[i];
                // npc符合
                if (progress.Data.FromNPCID == npcID) {
                    // Walks the definition's objective list rather than the progress objectives,
                    // so talk entries are returned whether or not that objective is already done.
                    for (Int32 j = 0, o = progress.Data.ObjectiveList.Count; j < o; j++) {
                        // Only objectives with a non-empty talk title are kept, and null entries
                        // in the definition list are skipped.
                        Objective objective = progress.Data.ObjectiveList[j];
                        // 目标满足
                        if (objective != null && !String.IsNullOrEmpty(objective.ObjectiveNPCTalkTitle)) {
                            list.Add(objective);
                        }
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// 获得NPC身上和NPC交谈的任务列表
        /// </summary>
        /// <param name="npcID">npc编号</param>
        /// <param name="progressList">任务进度列表</param>
        /// <returns>任务列表</returns>
        public static List<Objective> GetNPCTalkQuestList(Int32 npcID, List<QuestProgress> progressList) {
            List<Objective> list = new List<Objective>();
            // Scans every carried quest regardless of its giver; the NPC is matched through each
            // objective's TriggerValue instead.
            List<QuestProgress> _questProgressList =  LocalCache.Gamer.QuestList;
            for (Int32 i = 0, c = _questProgressList.Count; i < c; i++) {
                QuestProgress progress = _questProgressList[i];
                for (Int32 j = 0, o = progress.ObjectiveList.Count; j < o; j++) {
                    ProgressObjective obt = progress.ObjectiveList[j];
                    // 目标类型符合
                    if (obt.TriggerType == ObjectiveTriggerType.FindNPC || obt.TriggerType == ObjectiveTriggerType.FindAreaNPC) {
                        // 完成的任务不显示
                        if (obt.IsComplete) {
                            continue;
                        }
                        // 顺序任务并且不是第一步并且前一步没做完不显示
                        if (progress.Data.IsObjectiveInOrder && j > 0 && !progress.ObjectiveList[j - 1].IsComplete) {
                            // With ordered objectives only the first unfinished step is offered:
                            // for steps [done, pending, pending], index 1 passes because index 0
                            // is complete, while index 2 is skipped because index 1 is not. Only
                            // the immediately preceding objective is checked.
                            continue;
                        }
                        // The progress objective is tied back to its definition by comparing Code
                        // with GetCode(); when no definition matches, the objective is ignored.
                        Objective objective = progress.Data.ObjectiveList.Find(o1 => {
                            return obt.Code == o1.GetCode();
                        });
                        // 目标满足
                        if (objective != null) {
                            Int32 targetID = objective.TriggerValue;
                            // npc符合
                            if (npcID == targetID) {
                                list.Add(objective);
                                // The progress is added once for each matching objective, so a
                                // quest with two FindNPC steps for this NPC would appear twice,
                                // keeping progressList aligned index for index with the returned
                                // objectives.
                                progressList.Add(progress);
                            }
                        }
                    }
                }
            }
            
            return list;
        }
        
        /// <summary>
        /// Does the same walk as GetNPCTalkQuestList but keeps only FindAreaNPC objectives, with
        /// the same ordering rule and the same paired output lists.
        /// </summary>
        public static List<Objective> GetFindNPCList(Int32 npcID, List<QuestProgress> progressList) {
            List<Objective> list = new List<Objective>();
            List<QuestProgress> _questProgressList =  LocalCache.Gamer.QuestList;
            for (Int32 i = 0, c = _questProgressList.Count; i < c; i++) {
                QuestProgress progress = _questProgressList[i];

                for (Int32 j = 0, o = progress.ObjectiveList.Count; j < o; j++) {
                    ProgressObjective obt = progress.ObjectiveList[j];
                    // 目标类型符合
                    if (obt.TriggerType == ObjectiveTriggerType.FindAreaNPC) {
                        // 完成的任务不显示
                        if (obt.IsComplete) {
                            continue;
                        }
                        // 顺序任务并且不是第一步并且前一步没做完不显示
                        if (progress.Data.IsObjectiveInOrder && j > 0 && !progress.ObjectiveList[j - 1].IsComplete) {
                            continue;
                        }
                        Objective objective = progress.Data.ObjectiveList.Find(o1 => {
                            return obt.Code == o1.GetCode();
                        });
                        Int32 targetID = objective.TriggerValue;
                            // npc符合
                            if (npcID == targetID) {
                                list.Add(objective);
                                progressList.Add(progress);
                            }
                    }
                }
            }
            return list;
        }
        #endregion
        #region 施法相关
        /// <summary>
        /// 获得施法NPC相关任务
        /// </summary>
        /// <param name="npcID">npc编号</param>
        /// <param name="progressList">任务进度列表</param>
        /// <returns>任务列表</returns>
        public static List<Objective> GetNPCCastingList(Int32 npcID, List<QuestProgress> progressList) {
            // Follows the same pattern for FindNPCAndCasting objectives: an objective is kept when
            // it is incomplete, unlocked by the ordering rule, and targets this NPC through
            // TriggerValue.
            List<Objective> list = new List<Objective>();
            List<QuestProgress> _questProgressList =  LocalCache.Gamer.QuestList;
            for (Int32 i = 0, c = _questProgressList.Count; i < c; i++) {
                QuestProgress progress = _questProgressList[i];

                for (Int32 j = 0, o = progress.ObjectiveList.Count; j < o; j++) {
                    ProgressObjective obt = progress.ObjectiveList[j];
                    // 目标类型符合
                    if (obt.TriggerType == ObjectiveTriggerType.FindNPCAndCasting) {
                        // 完成的任务不显示
                        if (obt.IsComplete) {
                            continue;
                        }
                        // 顺序任务并且不是第一步并且前一步没做完不显示
                        if (progress.Data.IsObjectiveInOrder && j > 0 && !progress.ObjectiveList[j - 1].IsComplete) {
                            continue;
                        }
                        Objective objective = progress.Data.ObjectiveList.Find(o1 => {
                            return obt.Code == o1.GetCode();
                        });
                        Int32 targetID = objective.TriggerValue;
                        // npc符合
                        if (npcID == targetID) {
                            list.Add(objective);
                            progressList.Add(progress);
                        }
                    }
                }
            }
            return list;
        }

        #endregion

        #region 剧情升级树相关
        /// <summary>
        /// 获得NPC剧情升级列表
        /// </summary>
        /// <param name="npcID">NPC编号</param>
        /// <returns>剧情列表</returns>
        public static List<CampaignSource> GetNPCCampaignList(Int32 npcID) {
            List<CampaignSource> list = new List<CampaignSource>();
            // Candidate campaigns are the table entries bound to this NPC; the loop decides which
            // of them to show.
            List<CampaignSource> _campaignList = Enumerable.Where(SourceCache<CampaignSource>.GetSourceList(), s => {
                return s.NPCID == npcID;
            }).ToList();
            for (Int32 i = 0, c = _campaignList.Count; i < c; i++) {
                CampaignSource source = _campaignList[i];
                // An entry with no required campaign, no required quest and no map position tag is
                // never listed.
                if (source.RequireCampaignID == 0 && source.RequireHasQuestID == 0 && String.IsNullOrEmpty(source.MapPosTag)) {
                    continue;
                }
                // 判断副本
                if (source.RequireMissonID > 0) {
                    // Entries that require a mission are left out of this list entirely.
                    continue;
                }
                // 判断显示
                Boolean iscomplete = CampaignHelper.CheckCampaignIsComplete(source.CampaignID);
                // Completion of the campaign itself and completion of its requirements are checked
                // separately through CampaignHelper.
                Boolean isOk = CampaignHelper.CheckCampaignRequireComplete(source.CampaignID);
                Boolean isvisible = iscomplete ? false : isOk;
                // Because && binds tighter than ||, an entry is listed when it is not yet complete
                // and its requirements are met, or when it is marked IsAlways and already
                // complete; an incomplete IsAlways entry with unmet requirements stays hidden.
                if (isvisible || source.IsAlways && iscomplete != false) {
                    list.Add(source);
                }
            }
            return list;
        }
        #endregion
        #region 守卫剑相关
        /// <summary>
        /// 获得NPC身上的守卫剑任务
        /// </summary>
        /// <param name="npcID">NPC编号</param>
        /// <returns>任务源</returns>
        public static QuestSource GetNPCGuardQuest(Int32 npcID) {
            // Candidates are the player's unfinished quests that have at least one NPCGuard
            // objective, projected to their definitions.
            List<QuestSource> questList = LocalCache.Gamer.QuestList.Where(a => {
                return !a.HasComplete && a.ObjectiveList.Has(o => {
                    return o.TriggerType == ObjectiveTriggerType.NPCGuard;
                });
            }).Select(a => {
                return a.Data;
            }).ToList();
            if (questList.Count > 0) {
                List<NPCGuardSource> guardList = Enumerable.Where(SourceCache<NPCGuardSource>.GetSourceList(), g => {
                    return g.NPCID == npcID;
                }).ToList();
                // A quest is removed if any of its NPCGuard objectives names, through
                // TriggerValue, a guard id that does not belong to this NPC, so only quests whose
                // guard objectives all target this NPC remain.
                questList.RemoveAll(a => {
                    return a.ObjectiveList.Has(o => {
                        return o.TriggerType == ObjectiveTriggerType.NPCGuard && !guardList.Has(g => {
                            return g.NPCGuardID == o.TriggerValue;
                        });
                    });
                });
            }
            // Returns the first remaining quest in quest-list order, or null when none remain.
            return questList.FirstOrDefault();
        }
        /// <summary>
        /// 获得守卫剑相关NPC
        /// </summary>
        /// <param name="npcID">npcID</param>
        /// <returns>NPC守卫剑源</returns>
        public static NPCGuardSource GetCurrentNPCGuard(Int32 npcID) {
            List<NPCGuardSource> guardList = Enumerable.Where(SourceCache<NPCGuardSource>.GetSourceList(), g => {
                return g.NPCID == npcID;
            }).ToList();

            // 如果该NPC身上有守卫剑任务
            List<QuestProgress> questList = LocalCache.Gamer.QuestList;

            // Returns the first guard of this NPC that some carried quest's definition names in an
            // NPCGuard objective, or null; unlike GetNPCGuardQuest, this check does not leave out
            // completed quests.
            return guardList.Find(g => {
                return questList.Has(q => {
                    return q.Data.ObjectiveList.Has(o => {
                        return o.TriggerType == ObjectiveTriggerType.NPCGuard && o.TriggerValue == g.NPCGuardID;
                    });
                });
            });
        }

        #endregion

        
    }
}
