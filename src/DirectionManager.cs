/*
 * Keeps one shared list of navigation targets that points the player toward the NPC, copy,
 * campaign boss, secret land or town where a quest next needs them, and broadcasts each change as
 * an NPCGuideRenew message carrying that list. Callers pick a quest with SetGuideQuest or
 * SetWorldQuest, or let AutoRenewDirection choose one by falling back through drama-branch and
 * drama quests. The two ToGuide extensions build a target from a quest's progress or from its
 * static data. When that target lies outside LocalCache.CacheZoneID, GetTransNPCByZone and
 * SearchForNPCTrans walk transport NPCs across zones and substitute an NPC in the current zone.
 * All state is static: targetList and CurrentHandGuideQuest.
 */
using System.Collections.Generic;
using Destiny.Framework;
using Destiny.Game;
using System.Linq;

public static class DirectionManager
{
    /// <summary>
    /// Guides currently offered to the player. Set methods leave a single entry, but clearTargets
    /// may keep several board guides, and SetWorldQuest in non-copy modes leaves the list
    /// untouched. Reset and clearTargets assign a new list, so a list obtained earlier from
    /// GetGuideList stops reflecting later changes.
    /// </summary>
    private static List<QuestGuide> targetList = new List<QuestGuide>();
    /// <summary>
    /// Quest ID picked through SetGuideQuest; 0 means none, which makes
    /// RefreshGuideQuestWhenChangeZone do nothing and makes AutoRenewDirection look up quest 0.
    /// </summary>
    private static int CurrentHandGuideQuest = 0;

    /// <summary>
    /// Replaces both fields without sending a notification, so listeners keep the last list they
    /// were sent.
    /// </summary>
    public static void Reset()
    {
        targetList = new List<QuestGuide>();
        CurrentHandGuideQuest = 0;
    }

    /// <summary>
    /// Rebuilds with needRefresh so the early-exit check is bypassed and any transport-NPC
    /// substitution is recomputed against the new current zone.
    /// </summary>
    public static void RefreshGuideQuestWhenChangeZone()
    {
        if (CurrentHandGuideQuest == 0)
            return;
        SetGuideQuest(CurrentHandGuideQuest, true);
    }

    /// <summary>
    /// Prefers the player's active progress for the quest; without progress, only Drama or
    /// DramaBranch static quests become a target, and any other type returns with the list
    /// unchanged and no notification.
    /// </summary>
    public static void SetGuideQuest(int questID, bool needRefresh = false)
    {
        QuestProgress quest = QuestHelper.GetQuest(questID);
        QuestSource source = SourceCache<QuestSource>.GetSource(questID);
        // Skips the rebuild, and the notification, when this quest is already the first target and
        // no refresh was requested.
        if (!needRefresh && targetList.Count > 0 && targetList.Get(0).QuestID == questID)
        {
            return;
        }

        // Recorded before the type check below, so a rejected non-drama quest still becomes the
        // quest that AutoRenewDirection and zone refreshes look up.
        CurrentHandGuideQuest = questID;
        if (quest != null)
        {
            targetList.Clear();
            targetList.Add(quest.ToGuide());
        }
        else
        {
            if (source.Type != QuestType.Drama && source.Type != QuestType.DramaBranch)
                return;

            targetList.Clear();
            // Uses the default isBoardGuide of true, so clearTargets keeps this guide until the
            // player gains progress on the quest.
            targetList.Add(source.ToGuide());
        }

        notify();
    }

    /// <summary>
    /// Only ChallengeCopy mode replaces the list; other modes leave targetList as it is but still
    /// notify. The guide has QuestID 0 and IsBoardGuide false, so the next clearTargets drops it.
    /// </summary>
    public static void SetWorldQuest(WorldQuest worldQuest)
    {
        if (worldQuest.QuestMode == WorldQuestBaseMode.ChallengeCopy)
        {
            targetList.Clear();
            QuestGuide guide = new QuestGuide();
            CopySource copySource = SourceCache<CopySource>.GetSource(worldQuest.CopyID);
            guide.Type = QuestGuideType.Copy;
            guide.SourceID = copySource.CopyID;
            int chapterID = CopyHelper.GetCopyChapter(copySource.CopyID);
            // The copy is reached through the Copy-type NPC whose CopyChapterID matches the copy's
            // chapter; NPCID stays 0 when no such NPC exists.
            NPCSource npcSource =
                SourceCache<NPCSource>.GetSourceList().Find(n => n.Type == NPCType.Copy && n.CopyChapterID == chapterID);
            guide.NPCID = npcSource != null ? npcSource.NPCID : 0;
            if (LocalCache.CacheZoneID > 0 && npcSource != null && npcSource.ZoneID != LocalCache.CacheZoneID)
            {
                // No middle NPC is passed, so the route search starts from every transport NPC in
                // the current zone.
                NPCSource transNPC = GetTransNPCByZone(npcSource.ZoneID);
                if (transNPC != null)
                {
                    guide.Type = QuestGuideType.NPC;
                    guide.SourceID = transNPC.NPCID;
                    guide.NPCID = transNPC.NPCID;
                }
            }

            targetList.Add(guide);
        }

        notify();
    }

    public static List<QuestGuide> GetGuideList()
    {
        // Returns the live list, not a copy, so callers see later in-place edits.
        return targetList;
    }

    public static bool HasNoDirectGuide()
    {
        return targetList.Has(n => n.IsNoDirect);
    }

    public static bool IsNPCGuiding(int npcID)
    {
        // Matches either the target NPC or the recorded middle NPC. This and IsNPCNoDirect split
        // on IsNoDirect, so for any single guide at most one of them can be true.
        return targetList.Has(n => (n.NPCID == npcID || n.TransferToZoneNPCID == npcID) && !n.IsNoDirect);
    }

    public static bool IsNPCNoDirect(int npcID)
    {
        return targetList.Has(n => (n.NPCID == npcID || n.TransferToZoneNPCID == npcID) && n.IsNoDirect);
    }

    /// <summary>
    /// Returns an NPC in the current zone that leads toward zoneID, or null when zoneID is the
    /// current zone or fails its requirement. A middle NPC in the current zone is returned
    /// directly. A middle NPC elsewhere makes its zone the new search goal. Example: current zone
    /// 1, target zone 3, middle NPC in zone 2 gives a search for a route to zone 2.
    /// </summary>
    private static NPCSource GetTransNPCByZone(int zoneID, int middleNPCID = 0)
    {
        if (zoneID == LocalCache.CacheZoneID)
            return null;
        if (!MapHelper.ValidateZoneRequirement(zoneID))
            return null;
        if (middleNPCID > 0)
        {
            NPCSource middleNPC = SourceCache<NPCSource>.GetSource(middleNPCID);
            if (middleNPC == null)
                return null;
            if (middleNPC.ZoneID != LocalCache.CacheZoneID)
            {
                if (zoneID == middleNPC.ZoneID)
                {
                    // When the target zone is the middle NPC's own zone, the route is a
                    // current-zone NPC that transports to the middle NPC's town, whose town lies
                    // in that zone, and whose TagName is not empty.
                    return SourceCache<NPCSource>.GetSourceList().Find(a =>
                        a.ZoneID == LocalCache.CacheZoneID && a.TransportTownID > 0 && a.TransportTownID == middleNPC.TownID &&
                        SourceCache<TownSource>.GetSource(a.TransportTownID).ZoneID == zoneID &&
                        !string.IsNullOrEmpty(a.TagName));
                }
                zoneID = middleNPC.ZoneID;
            
                // The substituted zone is checked again because it replaces the one validated
                // above.
                if (!MapHelper.ValidateZoneRequirement(zoneID))
                {
                    return null;
                }
            }
            else
            {
                return middleNPC;
            }
        }

        // Candidates are current-zone NPCs that transport somewhere; the first, in source-list
        // order, whose chain reaches zoneID wins. Where is lazy, so Count() and ElementAt rerun
        // the filter on every loop step.
        var npcList = SourceCache<NPCSource>.GetSourceList()
            .Where(a => a.ZoneID == LocalCache.CacheZoneID && a.TransportZoneID > 0);
        for (int i = 0; i < npcList.Count(); i++)
        {
            // Each candidate starts with a fresh visited list, so an NPC explored under one
            // candidate can be explored again under the next.
            if (SearchForNPCTrans(zoneID, npcList.ElementAt(i), new List<int>()) > 0)
            {
                return npcList.ElementAt(i);
            }
        }

        return null;
    }


    /// <summary>
    /// Depth-first search that returns the ID of the first NPC along the chain whose
    /// TransportZoneID equals zoneID, or 0. Example: A in zone 1 goes to zone 2, B in zone 2 goes
    /// to zone 3; searching for zone 3 from A returns B's ID, and GetTransNPCByZone then returns A.
    /// </summary>
    private static int SearchForNPCTrans(int zoneID, NPCSource npc, List<int> _searchedNPCIDList)
    {
        // The shared visited list stops cycles between NPCs that transport to each other's zones.
        if (_searchedNPCIDList.Contains(npc.NPCID))
        {
            return 0;
        }

        // An NPC with a zone but no town and no TagName is not part of a route; it is rejected
        // before being marked visited.
        if (npc.TownID == 0 && npc.ZoneID > 0 && string.IsNullOrEmpty(npc.TagName))
        {
            return 0;
        }
        
        _searchedNPCIDList.Add(npc.NPCID);
        
        if (npc.TransportZoneID == zoneID)
        {
            
            return npc.NPCID;
        }

        // Next hops are NPCs in the zone this NPC leads to. The last condition empties the set
        // when that zone is the current zone, so routes never pass back through the start zone.
        var npcList = SourceCache<NPCSource>.GetSourceList()
            .Where(a => a.ZoneID == npc.TransportZoneID && a.TransportZoneID > 0 &&
                        !(npc.TransportZoneID == LocalCache.CacheZoneID));
        for (int i = 0; i < npcList.Count(); i++)
        {
            int npcID = SearchForNPCTrans(zoneID, npcList.ElementAt(i), _searchedNPCIDList);
            if (npcID > 0)
            {
                return npcID;
            }
        }

        return 0;
    }


    public static void ClearGuideQuest()
    {
        // Clears the list in place without sending a notification.
        targetList.Clear();
        CurrentHandGuideQuest = 0;
    }

    /// <summary>
    /// Prunes first, and only when no board guide survives picks a new target, in this order:
    /// progress on the hand-picked quest; the last finishable DramaBranch quest in progress that
    /// allows direction; the first acceptable unrewarded DramaBranch quest that is shown in the
    /// panel; the last Drama quest in progress; the first acceptable unrewarded Drama quest. It
    /// notifies even when nothing changed.
    /// </summary>
    public static void AutoRenewDirection()
    {
        clearTargets();
        if (targetList.Count == 0)
        {
            QuestProgress targetQuest = QuestHelper.GetQuest(CurrentHandGuideQuest);
            if (targetQuest != null)
            {
                targetList.Add(targetQuest.ToGuide());
            }
            else
            {
                List<QuestProgress> branchCompletedQuests = LocalCache.Gamer.QuestList
                    .Where(q => q != null && q.Data != null && q.Data.Type == QuestType.DramaBranch && !q.Data.IsNoDirect)
                    .ToList();
                // Despite the variable name, the list holds in-progress branch quests, narrowed to
                // those QuestHelper.CanFinishQuest accepts; the last in QuestList order is used.
                branchCompletedQuests.RemoveAll(q => !QuestHelper.CanFinishQuest(q.Data));
                if (branchCompletedQuests.Count > 0)
                {
                    QuestProgress a = branchCompletedQuests.LastOrDefault();
                    targetList.Add(a.ToGuide());
                }
                else
                {
                    List<QuestSource> branchGuideQuests = SourceCache<QuestSource>.GetSourceList()
                        .Where(q => q != null && q.Type == QuestType.DramaBranch)
                        .ToList();
                    branchGuideQuests.RemoveAll(q => QuestHelper.HasRewardedQuest(q.QuestID));
                    branchGuideQuests.RemoveAll(q => !QuestHelper.CanAccept(q));
                    // One fixed quest ID is excluded here and in the Drama search below.
                    branchGuideQuests.RemoveAll(q => q.QuestID == 760);
                    branchGuideQuests.RemoveAll(q => q.IsHideInPanel);
                    if (branchGuideQuests.Count > 0)
                    {
                        // Passing false marks the guide as not a board guide, so the next
                        // clearTargets drops it and the choice is made again.
                        targetList.Add(branchGuideQuests[0].ToGuide(false));
                    }
                    else
                    {
                        // Unlike the branch case, in-progress Drama quests are not filtered by
                        // CanFinishQuest or IsNoDirect.
                        List<QuestProgress> dramaComepletedQuests = LocalCache.Gamer.QuestList
                            .Where(q => q != null && q.Data != null && q.Data.Type == QuestType.Drama)
                            .ToList();
                        if (dramaComepletedQuests.Count > 0)
                        {
                            QuestProgress a = dramaComepletedQuests.LastOrDefault();
                            targetList.Add(a.ToGuide());
                        }
                        else
                        {
                            List<QuestSource> dramaGuideQuests = SourceCache<QuestSource>.GetSourceList()
                                .Where(q => q != null && q.Type == QuestType.Drama)
                                .ToList();
                            dramaGuideQuests.RemoveAll(q => QuestHelper.HasRewardedQuest(q.QuestID));
                            dramaGuideQuests.RemoveAll(q => !QuestHelper.CanAccept(q));
                            dramaGuideQuests.RemoveAll(q => q.QuestID == 760);
                            if (dramaGuideQuests.Count > 0)
                            {
                                targetList.Add(dramaGuideQuests[0].ToGuide(false));
                            }
                        }
                    }
                }
            }
        }

        notify();
    }

    /// <summary>
    /// Starts aimed at the quest's completion NPC. With no objectives, it clears NPCID when the
    /// player lacks the required items or game values. Otherwise the first incomplete objective
    /// that has a definition decides the target, and most branches return at once. NPCGuard breaks
    /// out, and a finished loop falls through to the final zone correction on NPCID.
    /// </summary>
    private static QuestGuide ToGuide(this QuestProgress quest)
    {
        QuestGuide guide = new QuestGuide
        {
            QuestID = quest.SourceID,
            Type = QuestGuideType.NPC,
            NPCID = quest.Data.CompleteNPCID,
            SourceID = quest.SourceID,
            IsBoardGuide = false,
            TransferToZoneNPCID = 0,
            IsNoDirect = quest.Data.IsNoDirect
        };
        int i = 0, count = quest.ObjectiveList.Count;
        if (count == 0)
        {
            if (quest.Data.CompleteRequirement.Count > 0)
            {
                var itemList = ItemHelper.ToItemList(quest.Data.CompleteRequirement);
                var gameValList = ItemHelper.ToGameValueList(quest.Data.CompleteRequirement);
                if (itemList.Count > 0 && !ItemHelper.ValidateItemList(LocalCache.Gamer.ItemList, itemList))
                {
                    guide.NPCID = 0;
                    return guide;
                }

                if (gameValList.Count > 0 && !GamerValidateHelper.ValidateCost(LocalCache.Gamer, gameValList))
                {
                    guide.NPCID = 0;
                    return guide;
                }
            }
        }
        else
        {
            for (; i < count; i++)
            {
                ProgressObjective obj = quest.ObjectiveList[i];
                if (obj.IsComplete)
                {
                    continue;
                }

                // Progress objectives are matched to their definitions by code; any without a
                // definition are skipped.
                var oobj = quest.Data.ObjectiveList.Find(o => o.GetCode() == obj.Code);
                if (null == oobj)
                {
                    continue;
                }

                // A WantedFinish objective leaves no NPC to walk to.
                if (obj.TriggerType == ObjectiveTriggerType.WantedFinish)
                {
                    guide.NPCID = 0;
                    return guide;
                }

                // All three types target the NPC in TriggerValue, but FindAreaNPC skips the
                // cross-zone redirection.
                if (obj.TriggerType == ObjectiveTriggerType.FindNPC ||
                    obj.TriggerType == ObjectiveTriggerType.FindAreaNPC ||
                    obj.TriggerType == ObjectiveTriggerType.FindNPCAndCasting)
                {
                    guide.Type = QuestGuideType.NPC;
                    guide.NPCID = oobj.TriggerValue;
                    guide.SourceID = oobj.TriggerValue;
                    if (obj.TriggerType == ObjectiveTriggerType.FindNPC ||
                        obj.TriggerType == ObjectiveTriggerType.FindNPCAndCasting)
                    {
                        NPCSource s = SourceCache<NPCSource>.GetSource(oobj.TriggerValue);
                        int zoneID = s.ZoneID;
                        // An NPC with ZoneID 0 takes its zone from its town.
                        if (zoneID == 0)
                        {
                            TownSource town = SourceCache<TownSource>.GetSource(s.TownID);
                            zoneID = town.ZoneID;
                        }
                        if (LocalCache.CacheZoneID > 0 && zoneID != LocalCache.CacheZoneID)
                        {
                            NPCSource transNPC = GetTransNPCByZone(zoneID, quest.Data.TransferToZoneNPCID);
                            if (transNPC != null)
                            {
                                guide.Type = QuestGuideType.NPC;
                                guide.SourceID = transNPC.NPCID;
                                guide.NPCID = transNPC.NPCID;
                                guide.TransferToZoneNPCID = quest.Data.TransferToZoneNPCID;
                            }
                        }
                    }
					
                    return guide;
                }

                // A campaign that is some town's boss campaign targets that town as CampaignBoss
                // without zone redirection; otherwise the campaign's NPC is the target. An unknown
                // campaign moves on to the next objective.
                if (obj.TriggerType == ObjectiveTriggerType.CompleteCampaign)
                {
                    CampaignSource camp = SourceCache<CampaignSource>.GetSource(oobj.TriggerValue);
                    if (camp == null)
                        continue;
                    TownSource townSource = SourceCache<TownSource>.GetSourceList()
                        .Find(a => a.BossCampaignID == camp.CampaignID);
                    if (townSource != null)
                    {
                        guide.Type = QuestGuideType.CampaignBoss;
                        guide.SourceID = townSource.SourceID;
                        guide.NPCID = camp.NPCID;
                        return guide;
                    }

                    guide.Type = QuestGuideType.NPC;
                    guide.SourceID = camp.SourceID;
                    guide.NPCID = camp.NPCID;
                    NPCSource n = SourceCache<NPCSource>.GetSource(camp.NPCID);
                    if (LocalCache.CacheZoneID > 0 && n != null && n.ZoneID != LocalCache.CacheZoneID)
                    {
                        NPCSource transNPC = GetTransNPCByZone(n.ZoneID, quest.Data.TransferToZoneNPCID);
                        if (transNPC != null)
                        {
                            guide.Type = QuestGuideType.NPC;
                            guide.SourceID = transNPC.NPCID;
                            guide.NPCID = transNPC.NPCID;
                            guide.TransferToZoneNPCID = quest.Data.TransferToZoneNPCID;
                        }
                    }

                    return guide;
                }

                if (obj.TriggerType == ObjectiveTriggerType.CompleteCopy)
                {
                    CopySource copySource = SourceCache<CopySource>.GetSource(oobj.TriggerValue);
                    guide.Type = QuestGuideType.Copy;
                    guide.SourceID = copySource.CopyID;
                    int chapterID = CopyHelper.GetCopyChapter(copySource.CopyID);
                    // Same Copy-NPC lookup as SetWorldQuest, but the quest's TransferToZoneNPCID
                    // is passed as the middle NPC.
                    NPCSource npcSource =
                        SourceCache<NPCSource>.GetSourceList()
                            .Find(n => n.Type == NPCType.Copy && n.CopyChapterID == chapterID);
                    guide.NPCID = npcSource != null ? npcSource.NPCID : 0;
                    if (LocalCache.CacheZoneID > 0 && npcSource != null && npcSource.ZoneID != LocalCache.CacheZoneID)
                    {
                        NPCSource transNPC = GetTransNPCByZone(npcSource.ZoneID, quest.Data.TransferToZoneNPCID);
                        if (transNPC != null)
                        {
                            guide.Type = QuestGuideType.NPC;
                            guide.SourceID = transNPC.NPCID;
                            guide.NPCID = transNPC.NPCID;
                            guide.TransferToZoneNPCID = quest.Data.TransferToZoneNPCID;
                        }
                    }

                    return guide;
                }

                if (obj.TriggerType == ObjectiveTriggerType.CompleteSecretLand)
                {
                    SecretLandSource zoneSource = SourceCache<SecretLandSource>.GetSource(oobj.TriggerValue);
                    // Returns before the final zone correction, with no NPC to walk to.
                    guide.Type = QuestGuideType.SecretLand;
                    guide.SourceID = zoneSource.SourceID;
                    guide.NPCID = 0;
                    return guide;
                }

                if (obj.TriggerType == ObjectiveTriggerType.TownInvestigate)
                {
                    //实现在村庄探索的引导  村子的话引导直接去村子里

                    guide.Type = QuestGuideType.TownInvestigate;
                    guide.SourceID = oobj.TriggerValue;
                    ;
                    int townID = oobj.TriggerValue;
                    TownSource tsource = SourceCache<TownSource>.GetSource(townID);

                    if (LocalCache.CacheZoneID > 0 && tsource.ZoneID != LocalCache.CacheZoneID)
                    {
                        NPCSource transNPC = GetTransNPCByZone(tsource.ZoneID, quest.Data.TransferToZoneNPCID);

                        if (transNPC != null)
                        {
                            guide.Type = QuestGuideType.NPC;
                            guide.SourceID = transNPC.NPCID;
                            guide.NPCID = transNPC.NPCID;
                            guide.TransferToZoneNPCID = quest.Data.TransferToZoneNPCID;
                        }
                    }

                    return guide;
                }

                // A found guard breaks instead of returning, so the final block below runs on the
                // chosen NPC; an unknown guard source moves on to the next objective.
                if (obj.TriggerType == ObjectiveTriggerType.NPCGuard)
                {
                    NPCGuardSource source = SourceCache<NPCGuardSource>.GetSource(oobj.TriggerValue);
                    if (source != null)
                    {
                        guide.Type = QuestGuideType.NPC;
                        guide.SourceID = source.NPCID;
                        guide.NPCID = source.NPCID;
                        var sourceNPC = SourceCache<NPCSource>.GetSource(source.NPCID);
                        if (LocalCache.CacheZoneID > 0 && sourceNPC.ZoneID != LocalCache.CacheZoneID)
                        {
                            NPCSource transNPC = GetTransNPCByZone(sourceNPC.ZoneID, quest.Data.TransferToZoneNPCID);
                            if (transNPC != null)
                            {
                                guide.Type = QuestGuideType.NPC;
                                guide.SourceID = transNPC.NPCID;
                                guide.NPCID = transNPC.NPCID;
                                guide.TransferToZoneNPCID = quest.Data.TransferToZoneNPCID;
                            }
                        }
                        break;
                    }
                }
            }
        }

        // Final correction for the completion NPC or guard NPC. Only NPCID and TransferToZoneNPCID
        // change here, while Type and SourceID keep their earlier values. If NPCID already names a
        // current-zone transport NPC, the zone check fails and nothing changes.
        NPCSource npc = SourceCache<NPCSource>.GetSource(guide.NPCID);
        if (npc != null)
        {
            if (npc.TownID > 0)
            {
                int zoneID = npc.ZoneID;
                // Town NPCs with ZoneID 0 take their zone from the town, as in the FindNPC branch.
                if (zoneID == 0)
                {
                    TownSource town = SourceCache<TownSource>.GetSource(npc.TownID);
                    zoneID = town.ZoneID;
                }

                if (LocalCache.CacheZoneID > 0 && zoneID != LocalCache.CacheZoneID)
                {
                    NPCSource transNPC = GetTransNPCByZone(zoneID, quest.Data.TransferToZoneNPCID);
                    if (transNPC != null)
                    {
                        guide.NPCID = transNPC.NPCID;
                        guide.TransferToZoneNPCID = quest.Data.TransferToZoneNPCID;
                    }
                }
            }
            else if (LocalCache.CacheZoneID > 0 && npc.ZoneID != LocalCache.CacheZoneID)
            {
                NPCSource transNPC = GetTransNPCByZone(npc.ZoneID, quest.Data.TransferToZoneNPCID);
                if (transNPC != null)
                {
                    guide.NPCID = transNPC.NPCID;
                    guide.TransferToZoneNPCID = quest.Data.TransferToZoneNPCID;
                }
            }
        }

        return guide;
    }

    /// <summary>
    /// Aims at the quest's giver, FromNPCID. It marks a board guide unless told otherwise and
    /// redirects through a transport NPC when the giver is in another zone.
    /// </summary>
    private static QuestGuide ToGuide(this QuestSource quest, bool isBoardGuide = true)
    {
        QuestGuide guide = new QuestGuide
        {
            QuestID = quest.SourceID,
            Type = QuestGuideType.NPC,
            NPCID = quest.FromNPCID,
            SourceID = quest.SourceID,
            IsBoardGuide = isBoardGuide,
            TransferToZoneNPCID = 0,
            IsNoDirect = quest.IsNoDirect
        };
        NPCSource npc = SourceCache<NPCSource>.GetSource(quest.FromNPCID);
        if (npc != null && LocalCache.CacheZoneID > 0 && npc.ZoneID != LocalCache.CacheZoneID)
        {
            NPCSource transNPC = GetTransNPCByZone(npc.ZoneID, quest.TransferToZoneNPCID);
            if (transNPC != null)
            {
                guide.Type = QuestGuideType.NPC;
                guide.SourceID = transNPC.NPCID;
                guide.NPCID = transNPC.NPCID;
                guide.TransferToZoneNPCID = quest.TransferToZoneNPCID;
            }
        }

        return guide;
    }

    /// <summary>
    /// Keeps only board guides for quests the player has no progress on; every other guide is
    /// dropped so AutoRenewDirection can rebuild it. Example: a board guide for an unaccepted quest
    /// stays, and once the quest is accepted it is removed and rebuilt from progress.
    /// </summary>
    private static void clearTargets()
    {
        int i = 0, count = targetList.Count;
        List<QuestGuide> temp = new List<QuestGuide>();
        for (; i < count; i++)
        {
            QuestGuide target = targetList[i];
            QuestProgress quest = QuestHelper.GetQuest(target.QuestID);
            if (quest == null && target.IsBoardGuide)
            {
                temp.Add(target);
            }
        }

        targetList = temp;
    }

    private static void notify()
    {
        // Sends the live list as the event argument to every listener.
        GameEvent evt = new GameEvent();
        evt.addArgs(targetList);
        Message msg = new Message(GameLogType.NPCGuideRenew);
        MessageHelper.NotifyAll(msg, evt);
    }
}

/// <summary>
/// One navigation target. SourceID's meaning depends on Type: an NPC, copy, town source, secret
/// land source or town ID. NPCID 0 means there is no NPC to walk to.
/// </summary>
public class QuestGuide
{
    public int QuestID;
    public int SourceID;
    public int NPCID;
    public QuestGuideType Type;
    /// <summary>
    /// True only for guides built from static quest data with the default argument; these survive
    /// clearTargets while the quest has no progress.
    /// </summary>
    public bool IsBoardGuide;
    /// <summary>
    /// Middle NPC ID recorded when the target was redirected through a transport NPC; 0 otherwise.
    /// </summary>
    public int TransferToZoneNPCID;
    public bool IsNoDirect;
}
