/*
 * Answers questions about secret-land dungeons by combining static SecretLandSource rows from
 * SourceCache with player state in LocalCache (level, per-dungeon history, server-sent instances)
 * and with the quest, campaign and reputation helpers. The unlock finders match one requirement
 * field against a just-reached ID and test the other requirements. The can-enter finders test
 * every requirement against current player state. GetHistory is the shared lookup, and
 * prerequisite checks call it with Guid.Empty so that any history row for a dungeon is accepted.
 * Time checks read TimeHelper.GetServerTime, so each result holds only for the moment it was
 * computed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Destiny.Framework;
using Destiny.Game;



/// <summary>
/// 秘境活动帮助类
/// </summary>
public static class DungeonsHelper
{
    /// <summary>
    /// 取得所有该城镇开放的秘境
    /// </summary>
    /// <param name="townID"></param>
    /// <returns></returns>
    public static List<SecretLandSource> GetSecretLandListByTownID(int townID)
    {
        // The town match is exact, so a townID of 0 returns only sources whose TownID is 0; unlike
        // the unlock finders, no SourceVersion filter is applied here.
        List<SecretLandSource> sourceList =
            SourceCache<SecretLandSource>.GetSourceList().Where(s => s.TownID == townID).ToList();

        return sourceList;
    }

    /// <summary>
    /// 取得所有通关该世界而开启的秘境
    /// </summary>
    /// <param name="campaignID">世界</param>
    /// <returns></returns>
    public static List<SecretLandSource> GetUnlockDungeonsListByCampaign(int campaignID)
    {
        // Rows with a negative SourceVersion are dropped before matching; the same filter opens
        // the other two unlock finders.
        List<SecretLandSource> sourceList =
            SourceCache<SecretLandSource>.GetSourceList()
                .Where(t => t.SourceVersion >= 0)
                .ToList();

        List<SecretLandSource> dungeonsList = new List<SecretLandSource>();
        //判断是否有通关世界来开启的秘境
        for (int i = 0, count = sourceList.Count; i < count; i++)
        {
            SecretLandSource sourceInfo = sourceList.Get(i);
            // The campaign requirement is matched by equality to the argument rather than tested
            // for completion, and each of the remaining three requirements passes when its field
            // is 0 or it is met. Example: RequireCampaignID 3, RequireQuestID 0,
            // RequireAcceptQuest 12 held by the player and RequireSecretLandID 0 give a hit for
            // campaignID 3.
            if (sourceInfo.RequireCampaignID == campaignID)
            {
                if (sourceInfo.RequireQuestID == 0 || QuestHelper.HasRewardedQuest(sourceInfo.RequireQuestID))
                {
                    // An accept-quest requirement is met while the quest is held or after it was
                    // rewarded, so turning the quest in does not relock the dungeon.
                    if (sourceInfo.RequireAcceptQuest == 0 || QuestHelper.HasQuest(sourceInfo.RequireAcceptQuest) || QuestHelper.HasRewardedQuest(sourceInfo.RequireAcceptQuest))
                    {
                        if (sourceInfo.RequireSecretLandID == 0 || IsSecretLandRewarded(sourceInfo.RequireSecretLandID))
                        {
                            dungeonsList.Add(sourceList.Get(i));
                        }
                    }
                }
            }
        }
        return dungeonsList;
    }



    /// <summary>
    /// 取得所有通关任务而开启的秘境
    /// </summary>
    /// <param name="questID">任务</param>
    /// <returns></returns>
    public static List<SecretLandSource> GetUnlockDungeonsListByQuestComplete(int questID)
    {
        List<SecretLandSource> sourceList =
            SourceCache<SecretLandSource>.GetSourceList()
                .Where(t => t.SourceVersion >= 0)
                .ToList();

        List<SecretLandSource> dungeonsList = new List<SecretLandSource>();
        //判断是否有通关任务来开启的秘境
        for (int i = 0, count = sourceList.Count; i < count; i++)
        {
            SecretLandSource sourceInfo = sourceList.Get(i);
            // This mirrors the campaign finder: the quest field is matched by equality, and the
            // campaign must now be complete.
            if (sourceInfo.RequireQuestID == questID)
            {
                if (sourceInfo.RequireCampaignID == 0 || CampaignHelper.CheckCampaignIsComplete(sourceInfo.RequireCampaignID))
                {
                    if (sourceInfo.RequireAcceptQuest == 0 || QuestHelper.HasQuest(sourceInfo.RequireAcceptQuest) || QuestHelper.HasRewardedQuest(sourceInfo.RequireAcceptQuest))
                    {
                        if (sourceInfo.RequireSecretLandID == 0 || IsSecretLandRewarded(sourceInfo.RequireSecretLandID))
                        {
                            dungeonsList.Add(sourceList.Get(i));
                        }
                    }
                }
            }
        }
        return dungeonsList;
    }


    /// <summary>
    /// 取得所有接取任务而开启的秘境
    /// </summary>
    /// <param name="questID">任务</param>
    /// <returns></returns>
    public static List<SecretLandSource> GetUnlockDungeonsListByQuestAccept(int questID)
    {
        List<SecretLandSource> sourceList =
            SourceCache<SecretLandSource>.GetSourceList()
                .Where(t => t.SourceVersion >= 0)
                .ToList();

        List<SecretLandSource> dungeonsList = new List<SecretLandSource>();
        //判断是否有接取任务来开启的秘境
        for (int i = 0, count = sourceList.Count; i < count; i++)
        {
            SecretLandSource sourceInfo = sourceList.Get(i);
            // Matching on RequireAcceptQuest lists a dungeon as soon as the quest is accepted,
            // provided its campaign, rewarded-quest and prerequisite-dungeon fields are 0 or met.
            if (sourceInfo.RequireAcceptQuest == questID)
            {
                if (sourceInfo.RequireCampaignID == 0 || CampaignHelper.CheckCampaignIsComplete(sourceInfo.RequireCampaignID))
                {
                    if (sourceInfo.RequireQuestID == 0 || QuestHelper.HasRewardedQuest(sourceInfo.RequireQuestID))
                    {
                        if (sourceInfo.RequireSecretLandID == 0 || IsSecretLandRewarded(sourceInfo.RequireSecretLandID))
                        {
                            dungeonsList.Add(sourceList.Get(i));
                        }
                    }
                }
            }
        }
        return dungeonsList;
    }

    /// <summary>
    /// 取得指定的历史数据，如果唯一ID为Empty则取得通用
    /// </summary>
    /// <param name="secretLandID">秘境编号</param>
    /// <param name="uniqueID">唯一编号值</param>
    public static SecretLandHistory GetHistory(int secretLandID, Guid uniqueID)
    {
        // With Guid.Empty, any history row for the dungeon qualifies and List.Find returns the
        // first one in list order, or null when there is none.
        if (uniqueID == Guid.Empty)
        {
            return LocalCache.Gamer.SecretLandData.SecretLandHistoryList.Find(s => s.SecretLandID == secretLandID);
        }

        // A non-empty ID must match the instance exactly, so history rows for other instances of
        // the same dungeon are ignored.
        SecretLandHistory info = LocalCache.Gamer.SecretLandData.SecretLandHistoryList.Find(s => s.SecretLandID == secretLandID && s.SecretLandUniqueID == uniqueID);
        return info;
    }

    /// <summary>
    /// Builds one UI row per source of the given type, pairing it with the server instance if one
    /// exists and otherwise with a SecretLand built from the source; a townID of 0 means all towns.
    /// </summary>
    public static List<SecretLand_UI> GetSecretLandList(int townID, SecretLandType activityType)
    {
        List<SecretLand_UI> list = new List<SecretLand_UI>();
        List<SecretLandSource> sourceList = SourceCache<SecretLandSource>.GetSourceList().Where(s =>
                (townID == 0 || s.TownID == townID) &&
                s.Type == activityType).ToList();
        List<SecretLand> activitySecretLandList = LocalCache.ServerSecretLandList;
        for (int i = 0, count = sourceList.Count; i < count; i++)
        {
            SecretLandSource source = sourceList[i];

            SecretLand server = activitySecretLandList.Find(s => s.SecretLandID == source.SecretLandID);
            // Without a server instance, the history lookup falls back to any row for the dungeon.
            Guid secretLandUID = server != null ? server.UniqueID : Guid.Empty;
            SecretLandHistory history = GetHistory(source.SecretLandID, secretLandUID);
            SecretLand data = server ?? new SecretLand(source);
            bool IsActive = IsSecretLandActive(data);
            bool enableChallengeSecretLand = EnableChallengeSecretLand(data, history);
            list.Add(new SecretLand_UI() { Source = source, SecretLand = data, History = history, EnableChallenge = enableChallengeSecretLand, IsActive = IsActive });
        }
        // Rows that are both active and challengeable sort first; LINQ ordering is stable, so each
        // group keeps source-cache order.
        list = list.OrderByDescending(t => t.IsActive && t.EnableChallenge).ToList();
        return list;
    }

    public static List<SecretLand> GetAllActivitySecretLand()
    {
        List<SecretLand> activitySecretLandList = LocalCache.ServerSecretLandList;
        // ToList copies the cached server list, so the Add calls below do not grow
        // LocalCache.ServerSecretLandList.
        List<SecretLand> activitySecretLands = activitySecretLandList.ToList();
        DateTime now = TimeHelper.GetServerTime();

        foreach (SecretLandSource source in SourceCache<SecretLandSource>.GetSourceList())
        {
            if (source.Type != SecretLandType.Activity) continue;
            // OpenWeekDay is compared against DayOfWeek numbers, where Sunday is 0. An Activity
            // source is added only when today's number is present, so an empty OpenWeekDay list
            // never adds it.
            if (source.OpenWeekDay.IndexOf((Int32)now.DayOfWeek) < 0) continue;
            activitySecretLands.Add(new SecretLand(source));
        }
        activitySecretLands = activitySecretLands.OrderBy(sl => sl.StartTime).ToList();
        return activitySecretLands;
    }

    /// <summary>
    /// 获得所有可进入秘境【当前等级可进入】
    /// </summary>
    /// <returns></returns>
    public static List<SecretLandSource> GetAllCanEnterSecretLand(IEnumerable<SecretLandSource> sourceList = null)
    {
        List<SecretLandSource> allEnter = new List<SecretLandSource>();

        // A null or empty argument falls back to the whole cache; Count() enumerates the sequence
        // once just to make this test.
        if (sourceList == null || sourceList.Count() == 0)
        {
            sourceList = SourceCache<SecretLandSource>.GetSourceList();
        }

        foreach (SecretLandSource source in sourceList)
        {
            // Only Always-type dungeons with a nonzero town are eligible, and each requirement
            // below skips the source when its field is positive and unmet.
            if (source.Type != SecretLandType.Always) continue;
            if (source.RequireLevel > 0 && LocalCache.Gamer.Level < source.RequireLevel) continue;//等级判断
            if (source.RequireReputationID > 0)//历程判断
            {
                Reputation reputation = ReputationUIHelper.GetReputation(source.RequireReputationID);
                if (reputation == null || reputation.Level < source.RequireReputationLevel) continue;
            }

            if (source.RequireSecretLandID > 0)//秘境判断
            {
                SecretLandHistory history = GetHistory(source.RequireSecretLandID, Guid.Empty);
                if (!HasCompleteSecretLand(history)) continue;
            }

            if (source.RequireQuestID > 0 && !QuestHelper.HasRewardedQuest(source.RequireQuestID)) continue;//任务判断
            if (source.RequireCampaignID > 0 && !CampaignHelper.CheckCampaignIsComplete(source.RequireCampaignID)) continue;//世界判断

            if (source.RequireAcceptQuest > 0 && !QuestHelper.HasQuest(source.RequireAcceptQuest)
                && !QuestHelper.HasRewardedQuest(source.RequireAcceptQuest)) continue; //接取任务能打开的副本

            if (source.TownID == 0) continue;

            // Any history row with a star rating removes the dungeon, which leaves only dungeons
            // the player can enter but has not yet cleared with stars.
            if (LocalCache.Gamer.SecretLandData.SecretLandHistoryList.Exists(a => a.SecretLandID == source.SecretLandID && a.StarLevel > 0)) continue;//通关的数据

            allEnter.Add(source);
        }

        // Highest AdvanceFighting comes first.
        allEnter = allEnter.OrderByDescending(sl => sl.AdvanceFighting).ToList();
        return allEnter;
    }

    /// <summary>
    /// 未三星通关的秘境
    /// </summary>
    /// <param name="sourceList"></param>
    /// <returns></returns>
    public static List<SecretLandSource> GetAllCanEnterNo3StarSecretLand(IEnumerable<SecretLandSource> sourceList = null)
    {
        List<SecretLandSource> allEnter = new List<SecretLandSource>();

        if (sourceList == null || sourceList.Count() == 0)
        {
            sourceList = SourceCache<SecretLandSource>.GetSourceList();
        }

        foreach (SecretLandSource source in sourceList)
        {
            if (source.Type != SecretLandType.Always) continue;
            if (source.RequireLevel > 0 && LocalCache.Gamer.Level < source.RequireLevel) continue;//等级判断
            if (source.RequireReputationID > 0)//历程判断
            {
                Reputation reputation = ReputationUIHelper.GetReputation(source.RequireReputationID);
                if (reputation == null || reputation.Level < source.RequireReputationLevel) continue;
            }

            if (source.RequireSecretLandID > 0)//秘境判断
            {
                SecretLandHistory history = GetHistory(source.RequireSecretLandID, Guid.Empty);
                if (!HasCompleteSecretLand(history)) continue;
            }

            if (source.RequireQuestID > 0 && !QuestHelper.HasRewardedQuest(source.RequireQuestID)) continue;//任务判断

            if (source.RequireAcceptQuest > 0 && !QuestHelper.HasQuest(source.RequireAcceptQuest)
                && !QuestHelper.HasRewardedQuest(source.RequireAcceptQuest)) continue; //接取任务能打开的副本

            if (source.RequireCampaignID > 0 && !CampaignHelper.CheckCampaignIsComplete(source.RequireCampaignID)) continue;//世界判断

            if (source.TownID == 0) continue;

            // Unlike GetAllCanEnterSecretLand, this filter requires a history row. A dungeon never
            // played has no row and is skipped, while a row with a StarLevel below 3, including 0,
            // keeps the dungeon.
            if (!LocalCache.Gamer.SecretLandData.SecretLandHistoryList.Exists(a => a.SecretLandID == source.SecretLandID && a.StarLevel < 3)) continue;//没有三星通关的数据

            allEnter.Add(source);
        }

        allEnter = allEnter.OrderByDescending(sl => sl.AdvanceFighting).ToList();
        return allEnter;
    }

    /// <summary>
    /// 是否有通关记录
    /// </summary>
    /// <param name="history"></param>
    /// <returns></returns>
    public static bool HasCompleteSecretLand(SecretLandHistory history)
    {
        // A history counts as completed only with at least one win; null means never played.
        return history != null && history.TotalWinTimes > 0;
    }

    /// <summary>
    /// 当前是否在开放时间内
    /// </summary>
    /// <param name="secretLand"></param>
    /// <returns></returns>
    public static bool IsSecretLandActive(SecretLand secretLand)
    {
        DateTime now = TimeHelper.GetServerTime();
        // When both bounds are MinValue there is no date window, so the dungeon is active. If
        // either bound is set, the current server time must fall within them.
        if (secretLand.StartTime != System.DateTime.MinValue || secretLand.EndTime != System.DateTime.MinValue)
        {
            if (!now.IsBetween(secretLand.StartTime, secretLand.EndTime))
                return false;
        }
        return true;
    }

    /// <summary>
    /// 进入秘境有没有条 件判断
    /// </summary>
    /// <param name="data"></param>
    /// <param name="history"></param>
    /// <returns></returns>
    public static bool EnableChallengeSecretLand(SecretLand data, SecretLandHistory history)
    {
        DateTime now = TimeHelper.GetServerTime();

        // The first failed check returns false, and the time gates run before the player
        // requirements. An empty OpenWeekDays list allows every weekday.
        if (data.OpenWeekDays.Count > 0)
        {
            if (!data.OpenWeekDays.Contains((int)now.DayOfWeek))
                return false;
        }
        if (data.StartTime != System.DateTime.MinValue || data.EndTime != System.DateTime.MinValue)
        {
            if (!now.IsBetween(data.StartTime, data.EndTime))
                return false;
        }

        // When daily slots exist, the current time must lie in one of them; an empty list means no
        // slot restriction.
        if (data.OpenTimeList.Count > 0)
        {
            TimeDurationSpan timeSpan = GetCurrentTimeSpan(data.OpenTimeList, now);
            if (timeSpan == null)
                return false;

            // This is the per-slot cap. With SpanMaxTimes 2, if the last finish lies in the
            // current slot and SpanFinishTimes is already 2, entry is refused; a last finish
            // outside the slot does not count against it.
            if (data.SpanMaxTimes > 0 && history != null && history.LastFinishTime.IsBetween(timeSpan.StartMinute, timeSpan.EndMinute)
                && history.SpanFinishTimes >= data.SpanMaxTimes)
            {
                return false;

            }
        }
        // The player requirements come from the source row in data.Data and repeat the can-enter
        // checks, except that no TownID is required here.
        if (data.Data.RequireLevel > 0 && LocalCache.Gamer.Level < data.Data.RequireLevel)
            return false;

        if (data.Data.RequireReputationID > 0)//历程判断
        {
            Reputation reputation = ReputationUIHelper.GetReputation(data.Data.RequireReputationID);
            if (reputation == null || reputation.Level < data.Data.RequireReputationLevel)
                return false;
        }

        if (data.Data.RequireSecretLandID > 0)//秘境判断
        {
            SecretLandHistory srcHistory = GetHistory(data.Data.RequireSecretLandID, Guid.Empty);
            if (!HasCompleteSecretLand(srcHistory)) return false;
        }
        if (data.Data.RequireQuestID > 0 && !QuestHelper.HasRewardedQuest(data.Data.RequireQuestID))
            return false;//任务判断
        if (data.Data.RequireAcceptQuest > 0 && !QuestHelper.HasQuest(data.Data.RequireAcceptQuest) && !QuestHelper.HasRewardedQuest(data.Data.RequireAcceptQuest))
            return false;
        if (data.Data.RequireCampaignID > 0 && !CampaignHelper.CheckCampaignIsComplete(data.Data.RequireCampaignID))
            return false;//世界判断

        return true;
    }

    public static string GetRequireText(SecretLandSource Source)
    {
        if(Source ==null)
            return string.Empty;
        string requireText = string.Empty;

        // Each requirement becomes one line that starts with the ◆ marker and ends with the two
        // characters backslash and n, not with a newline character.
        if (Source.Type == SecretLandType.Activity && Source.OpenWeekDay.Count > 0)
        {
            string weekdayStr = "◆" + TranslationHelper.Translate("Msg_Z") +"";
            for (int i = 0, count = Source.OpenWeekDay.Count; i < count; i++)
            {
                // Every weekday, including the last one, is followed by the 、 separator before the
                // closing text.
                weekdayStr += TimeHelper.ToWeekDayText(Source.OpenWeekDay.Get(i), "")+"、";
            }
            weekdayStr += "" + TranslationHelper.Translate("Msg_KQ") +"" + "\\n";
            requireText += weekdayStr;
        }

        if (Source.RequireLevel > 0)//等级判断
        {
            requireText += "◆"+TranslationHelper.Translate("Msg_XQLTDJ") +"" + Source.RequireLevel + "\\n";
        }
        if (Source.RequireReputationID > 0)//历程判断
        {
            ReputationSource reputationSource = SourceCache<ReputationSource>.GetSource(Source.RequireReputationID);
            // {0} is filled with the reputation's name and {1} with the required reputation level.
            requireText += string.Format("◆"+TranslationHelper.Translate("Msg_XQ") + "{0}"+TranslationHelper.Translate("Msg_SWDD") +"{1}"+TranslationHelper.Translate("Msg_J") +"", reputationSource.Name, Source.RequireReputationLevel) + "\\n";
        }

        //上一关卡难度
        if (Source.RequireSecretLandID > 0)
        {
            SecretLandSource beforeSecretLandSource = SourceCache<SecretLandSource>.GetSource(Source.RequireSecretLandID);
            requireText += string.Format("◆"+TranslationHelper.Translate("Msg_XQWCMJ") +" “{0}”", beforeSecretLandSource.Name) + "\\n";
        }

        if (Source.RequireQuestID > 0)//任务判断
        {
            QuestSource questSource = SourceCache<QuestSource>.GetSource(Source.RequireQuestID);
            requireText += string.Format("◆"+TranslationHelper.Translate("Msg_XQWCRW") +": {0}", questSource.Name) + "\\n";
        }

        if (Source.RequireAcceptQuest > 0)
        {
            QuestSource questSource = SourceCache<QuestSource>.GetSource(Source.RequireAcceptQuest);
            requireText += string.Format("◆"+TranslationHelper.Translate("Msg_XQJSRW") +": {0}", questSource.Name) + "\\n";    
        }
        return requireText;
    }

    /// <summary>
    /// Returns the minutes until the next daily slot opens. It returns 0 when now is outside the
    /// date window, when there are no slots, or when no later slot exists today. Example: at 13:20
    /// the minute of day is 800, and with slots starting at 720 and 900, the 900 slot is picked and
    /// 100 is returned.
    /// </summary>
    public static int IsSecretLandWillActive(this SecretLand secretLand)
    {
        DateTime now = TimeHelper.GetServerTime();
        if (secretLand.StartTime != System.DateTime.MinValue
            || secretLand.EndTime != System.DateTime.MinValue)
        {
            if (!now.IsBetween(secretLand.StartTime, secretLand.EndTime))
                return 0;
        }

        if (secretLand.OpenTimeList.Count > 0)
        {
            // Span bounds are minutes since midnight.
            int minuteOfDay = now.Hour * 60 + now.Minute;
            // This overload takes the first slot in list order that starts after now, so it yields
            // the nearest slot when OpenTimeList is in ascending StartMinute order.
            TimeDurationSpan timeSpan = GetCurrentTimeSpan(secretLand.OpenTimeList, minuteOfDay);
            if (timeSpan == null)
                return 0;

            return timeSpan.StartMinute - minuteOfDay;
        }
        return 0;
    }

    /// <summary>
    /// 根据两个Int值决定时间范围, 取出现在的时间范围
    /// </summary>
    /// <param name="spanList"></param>
    /// <param name="minute"></param>
    /// <returns></returns>
    private static TimeDurationSpan GetCurrentTimeSpan(this List<TimeDurationSpan> spanList, Int32 minute)
    {
        // The test is strictly greater, so a slot starting at this exact minute is not picked;
        // FirstOrDefault gives null when no slot qualifies.
        TimeDurationSpan timeSpan = spanList.FirstOrDefault(s => s.StartMinute > minute);
        return timeSpan;
    }

    private static TimeDurationSpan GetCurrentTimeSpan(this List<TimeDurationSpan> spanList, DateTime time)
    {
        // Unlike the int overload, this one looks for the slot containing the given time; Find
        // returns null when no slot does.
        TimeDurationSpan timeSpan = spanList.Find(s => time.IsBetween(s.StartMinute, s.EndMinute));
        return timeSpan;
    }

    public static string GetZoneNameBySecretLand(this SecretLandSource secretLandData)
    {
        // A missing zone gives "unknow". A missing town gives translated text for Activity
        // dungeons and "unknow" for any other type.
        TownSource townSource = Destiny.Framework.SourceCache<TownSource>.GetSource(secretLandData.TownID);
        if (townSource != null)
        {
            ZoneSource zoneSource = Destiny.Framework.SourceCache<ZoneSource>.GetSource(townSource.ZoneID);
            return zoneSource != null ? zoneSource.Name : "unknow";
        }
        else if (secretLandData.Type == SecretLandType.Activity)
        {
            return "" + TranslationHelper.Translate("Msg_MRMJ") +"";
        }
        return "unknow";
    }

    public static bool IsSecretLandRewarded(int secretLandID)
    {
        // Any history row with a win counts, whichever instance it belongs to.
        SecretLandHistory secretLandHistory = DungeonsHelper.GetHistory(secretLandID, Guid.Empty);
        return DungeonsHelper.HasCompleteSecretLand(secretLandHistory);
    }

    // Any history of the dungeon, whatever its instance.
    public static SecretLandHistory GetHistory(int secretLandID)
    {
        return GetHistory(secretLandID, Guid.Empty);
    }
}
