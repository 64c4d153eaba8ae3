/*
 * Builds the data behind the secret-land screens from the static source tables in SourceCache and
 * the player's state in LocalCache.Gamer. GetMiJingList joins each source with the player's
 * activity and history. It then asks IsMiJingActive, IsMijingEnableChallenge and
 * getMiJingActivityStatus for the flags that drive sorting and display. Those checks share the
 * same gates: weekday, date window, daily time window, player level, reputation and a prerequisite
 * secret land, looked up through GetHistory. Other helpers format requirement text, map difficulty
 * to enemy level and rarity, shape best-record and ladder data, and expand key materials into
 * single-unit items.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Destiny.Game;
using Destiny.Framework;

public static class SecretLandUIHelper
{
    public static List<MiJingActivity_UI> GetMiJingList()
    {
        List<MiJingActivity_UI> list = new List<MiJingActivity_UI>();
        List<MiJingSource> mijingSources = SourceCache<MiJingSource>.GetSourceList().ToList();
        List<MiJingActivity> myMijingList = LocalCache.Gamer.MiJingList;
        for (int i = 0; i < mijingSources.Count; i++)
        {
            MiJingSource source = mijingSources[i];

            // Find returns the first activity with the same MiJingID, or null. With no match, the
            // history lookup gets Guid.Empty, which GetHistory treats as "any history for this
            // ID".
            MiJingActivity mijing = myMijingList.Find(s => { return s.MiJingID == source.MiJingID; });
            Guid mijingID = mijing != null ? mijing.UniqueID : Guid.Empty;

            MiJingHistory history = GetHistory(source.MiJingID, mijingID);
            // A source the player has no activity for gets a fresh MiJingActivity built from that
            // source, so the checks below always have an object to read.
            MiJingActivity mijingData = mijing ?? new MiJingActivity(source);
            bool isActive = IsMiJingActive(mijingData);
            // Challenge availability for the list is judged at difficulty 0 only; higher
            // difficulties are not considered here.
            bool challenge = IsMijingEnableChallenge(mijingData, history, 0);
            int status = getMiJingActivityStatus(mijingData, history);

            list.Add(new MiJingActivity_UI
            {
                Source = source,
                MiJing = mijingData,
                History = history,

                EnableChallenge = challenge,
                IsActive = isActive,
                Status = status,
            });
        }

        // Ordering a bool descending puts true first, and LINQ ordering is stable. Entries that
        // are both active and challengeable move to the top, and each group keeps the source-table
        // order.
        list = (from t in list orderby t.IsActive && t.EnableChallenge descending select t).ToList();
        return list;
    }

    /// <summary>
    /// A secret land whose StartTime and EndTime are both DateTime.MinValue has no date window and
    /// counts as active. If either bound is set, the server time must fall between them as
    /// DateTimeHelper.IsBetween judges it.
    /// </summary>
    public static bool IsMiJingActive(MiJingActivity secretLand)
    {
        DateTime now = TimeHelper.GetServerTime();
        if (secretLand.StartTime != DateTime.MinValue || secretLand.EndTime != DateTime.MinValue)
        {
            if (!DateTimeHelper.IsBetween(now, secretLand.StartTime, secretLand.EndTime))
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Extension returning the time left until EndTime, truncated to int by the cast; a secret land
    /// with no EndTime returns 0.
    /// </summary>
    public static int GetSecretLandEndTime(this MiJingActivity mijing)
    {
        if (mijing.EndTime != DateTime.MinValue)
        {
            return (int)TimeHelper.GetRemainTime(mijing.EndTime);
        }
        return 0;
    }

    /// <summary>
    /// 星期几开放
    /// </summary>
    public static string GetOpenWeekText(MiJingActivity_UI ui_data)
    {
        // Returns an empty string when no weekdays are configured. Otherwise it places the weekday
        // names between two translated fragments, appending "、" after each name.
        if (ui_data.MiJing.OpenWeekDays.Count > 0)
        {
            string week = string.Empty + TranslationHelper.Translate("Msg_Z") + string.Empty;
            for (int i = 0, c = ui_data.MiJing.OpenWeekDays.Count; i < c; i++)
            {
                week += TimeHelper.ToWeekDayText(ui_data.MiJing.OpenWeekDays[i],String.Empty) + "、";
            }
            week += string.Empty + TranslationHelper.Translate("Msg_KQ") + string.Empty;
            return week;
        }
        return String.Empty;
    }

    /// <summary>
    /// Collects one display line per requirement in a fixed order: open weekdays, daily open
    /// windows, player level, reputation, then prerequisite secret land. Requirements that are not
    /// set add no line, so the list can be empty.
    /// </summary>
    public static List<string> GetRequireText(MiJingActivity_UI ui_data)
    {
        List<string> list = new List<string>();
        
        if (ui_data.MiJing.OpenWeekDays.Count > 0)
        {
            string week = string.Empty + TranslationHelper.Translate("Msg_MZ") + string.Empty;
            for (int i = 0, c = ui_data.MiJing.OpenWeekDays.Count; i < c; i++)
            {
                week += TimeHelper.ToWeekDayText(ui_data.MiJing.OpenWeekDays[i], String.Empty);
                // The separator is skipped after the final weekday, so three days produce two "、".
                if (i != c - 1)
                {
                    week += "、";
                }
            }
            week += string.Empty + TranslationHelper.Translate("Msg_HKQMJ") + string.Empty;
            list.Add(week);
        }

        if (ui_data.MiJing.OpenTimeList.Count > 0)
        {
            int c = ui_data.MiJing.OpenTimeList.Count;
            string time = string.Empty + TranslationHelper.Translate("Msg_MR") + string.Empty;
            for (int i = 0; i < c; i++)
            {
                // StartMinute and EndMinute are minute counts; each is multiplied by 60 before
                // formatting, so 540 becomes 32400.
                int start = ui_data.MiJing.OpenTimeList[i].StartMinute;
                int end = ui_data.MiJing.OpenTimeList[i].EndMinute;
                time += TimeHelper.GetRemainTimeStr4(start*60) + string.Empty + TranslationHelper.Translate("Msg_Dnnn") + string.Empty + TimeHelper.GetRemainTimeStr4(end*60) + "、";
            }
            time += string.Empty + TranslationHelper.Translate("Msg_KQMJ") + string.Empty;
            list.Add(time);
        }

        //需求等级
        DifficultRequireInt level = ui_data.Source.RequireLevel.Get(0);
        // The text reads the Source tables and only their Get(0) entry, not the entry for each
        // difficulty. A missing entry or a Require of 0 adds no line.
        if (level != null && level.Require > 0)
        {
            list.Add(string.Empty + TranslationHelper.Translate("Msg_XQLTDJ") + string.Empty + level.Require);
        }

        //需求声望
        if (ui_data.Source.RequireReputationID > 0)
        {
            ReputationSource source = SourceCache<ReputationSource>.GetSource(ui_data.Source.RequireReputationID);
            // When no reputation level entry exists, the text falls back to level 1.
            int reqLv = ui_data.Source.RequireReputationLevel.Get(0) == null ? 1 : ui_data.Source.RequireReputationLevel.Get(0).Require;
            list.Add(string.Format(string.Empty + TranslationHelper.Translate("Msg_XQ") + "{0}" + TranslationHelper.Translate("Msg_SWDD") + "{1}" + TranslationHelper.Translate("Msg_J") + string.Empty, source.Name, reqLv));
        }

        //需求通关秘境
        if (ui_data.Source.RequireMiJingID > 0)
        {
            MiJingSource source = SourceCache<MiJingSource>.GetSource(ui_data.Source.RequireMiJingID);
            list.Add(string.Format(string.Empty + TranslationHelper.Translate("Msg_XQWCMJ") + "“{0}”", source.Name));
        }

        return list;
    }

    /// <summary>
    /// Gates run in the order weekday, date window, daily time window, player level, reputation,
    /// prerequisite; the first failure returns false.
    /// </summary>
    public static bool IsMijingEnableChallenge(MiJingActivity data, MiJingHistory history, int difficulty)
    {
        DateTime now = TimeHelper.GetServerTime();
        // DayOfWeek casts to Sunday = 0 through Saturday = 6, so OpenWeekDays must use that
        // numbering (Wednesday is 3). An empty list opens every day.
        if (data.OpenWeekDays.Count > 0 && !data.OpenWeekDays.Contains((int)now.DayOfWeek))
        {
            return false;
        }

        if (data.StartTime != DateTime.MinValue || data.EndTime != DateTime.MinValue)
        {
            if (!DateTimeHelper.IsBetween(now, data.StartTime, data.EndTime))
            {
                return false;
            }
        }

        //时间段开启
        if (data.OpenTimeList.Count > 0)
        {
            // The gate passes only while now lies inside one of the listed daily spans; an empty
            // OpenTimeList skips it.
            var timeSpan = data.OpenTimeList.getCurrentTimeSpan(now);
            if (timeSpan == null)
            {
                return false;
            }
        }

        //人物等级
        DifficultRequireInt level = data.Data.RequireLevel.Find(r => r.DifficultyLevel == difficulty);
        // Level requirements are looked up per difficulty; no entry, or a Require of 0 or less,
        // means no level gate.
        if (level != null && level.Require > 0)
        {
            if (LocalCache.Gamer.Level < level.Require)
            {
                return false;
            }
        }

        //需求声望
        if (data.Data.RequireReputationID > 0)
        {
            Reputation reputation = ReputationUIHelper.GetReputation(data.Data.RequireReputationID);
            DifficultRequireInt reqLv = data.Data.RequireReputationLevel.Find(r => r.DifficultyLevel == difficulty);
            // Unlike the level gate, a missing reputation record or a missing requirement entry
            // for this difficulty fails the check.
            if (reputation == null || reqLv == null || reputation.Level < reqLv.Require)
            {
                return false;
            }
        }

        //需求通关秘境
        if (data.Data.RequireMiJingID > 0)
        {
            // Passing Guid.Empty makes GetHistory match any history recorded for the prerequisite
            // ID.
            MiJingHistory mijing = GetHistory(data.Data.RequireMiJingID, Guid.Empty);
            if (!hasCompleteSecretLand(mijing))
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Returns 0 when a player requirement, the weekday or the date window fails. Returns 1 when
    /// only the daily time window is closed, and 2 when the secret land is open now. Player
    /// requirements are checked before time, so a locked entry reports 0 even during open hours.
    /// </summary>
    public static int getMiJingActivityStatus(MiJingActivity data, MiJingHistory history, int difficulty = 0)
    {
        //人物等级
        DifficultRequireInt level = data.Data.RequireLevel.Find(r => r.DifficultyLevel == difficulty);
        if (level != null && level.Require > 0)
        {
            if (LocalCache.Gamer.Level < level.Require)
            {
                return 0;
            }
        }

        //需求声望
        if (data.Data.RequireReputationID > 0)
        {
            Reputation reputation = ReputationUIHelper.GetReputation(data.Data.RequireReputationID);
            DifficultRequireInt reqLv = data.Data.RequireReputationLevel.Find(r => r.DifficultyLevel == difficulty);
            if (reputation == null || reqLv == null || reputation.Level < reqLv.Require)
            {
                return 0;
            }
        }

        //需求通关秘境
        if (data.Data.RequireMiJingID > 0)
        {
            MiJingHistory mijing = GetHistory(data.Data.RequireMiJingID, Guid.Empty);
            if (!hasCompleteSecretLand(mijing))
            {
                return 0;
            }
        }
        DateTime now = TimeHelper.GetServerTime();
        if (data.OpenWeekDays.Count > 0 && !data.OpenWeekDays.Contains((int)now.DayOfWeek))
        {
            //时间不对
            return 0;
        }

        if (data.StartTime != DateTime.MinValue || data.EndTime != DateTime.MinValue)
        {
            if (!DateTimeHelper.IsBetween(now, data.StartTime, data.EndTime))
            {
                //时间不对
                return 0;
            }
        }

        //时间段开启
        if (data.OpenTimeList.Count > 0)
        {
            var timeSpan = data.OpenTimeList.getCurrentTimeSpan(now);
            if (timeSpan == null)
            {
                //时间不对
                return 1;
            }
        }
        return 2;
    }

    /// <summary>
    /// Returns the first span whose StartMinute-to-EndMinute range contains the given time
    /// according to DateTimeHelper.IsBetween, or null when none does.
    /// </summary>
    private static TimeDurationSpan getCurrentTimeSpan(this List<TimeDurationSpan> spanList,DateTime time)
    {
        var data = spanList.Find(s => { return DateTimeHelper.IsBetween(time, s.StartMinute, s.EndMinute); });
        return data;
    }

    private static bool hasCompleteSecretLand(MiJingHistory history)
    {
        return false;
    }

    /// <summary>
    /// With Guid.Empty, the first history entry for the ID is returned whatever its UniqueID;
    /// otherwise both IDs must match. Either way, Find yields null when nothing matches.
    /// </summary>
    public static MiJingHistory GetHistory(int secretLandID, Guid uniqueID)
    {
        if (uniqueID == Guid.Empty)
        {
            return LocalCache.Gamer.MiJingData.SingleHistoryList.Find(
            s => { return s.MiJingID == secretLandID; }
            );
        }

        MiJingHistory history = LocalCache.Gamer.MiJingData.SingleHistoryList.Find(
            s => { return s.MiJingID == secretLandID && s.UniqueID == uniqueID; }
            );
        return history;
    }

    /// <summary>
    /// Walks difficulties from 4 down to 0 and returns the first, and so highest, one whose level,
    /// reputation and prerequisite gates pass, or -1 when none do; time windows are not checked.
    /// For example, with level requirements of 60 at difficulty 4 and 40 at difficulty 3, a
    /// level-50 player gets 3 if the other gates pass.
    /// </summary>
    public static int GetEnableChallengeDifficultyLevel(MiJingSource source)
    {
        for (int difficulty = 4; difficulty >= 0; difficulty--)
        {
            //需求等级
            DifficultRequireInt level = source.RequireLevel.Find(r => r.DifficultyLevel == difficulty);
            if (level != null && level.Require > 0)
            {
                if (LocalCache.Gamer.Level < level.Require)
                {
                    continue;
                }
            }

            //需求声望
            if (source.RequireReputationID > 0)
            {
                Reputation reputation = ReputationUIHelper.GetReputation(source.RequireReputationID);
                DifficultRequireInt reqLv = source.RequireReputationLevel.Find(r => r.DifficultyLevel == difficulty);
                if (reputation == null || reqLv == null || reputation.Level < reqLv.Require)
                {
                    continue;
                }
            }

            //需求通关秘境
            if (source.RequireMiJingID > 0)
            {
                MiJingHistory mijing = GetHistory(source.RequireMiJingID, Guid.Empty);
                if (!hasCompleteSecretLand(mijing))
                {
                    continue;
                }
            }

            return difficulty;
        }
        return -1;
    }

    /// <summary>
    /// Every difficulty leaves the level unchanged, and any other difficulty does too. The result
    /// is only clamped to at least 1, so a level of 0 or below returns 1.
    /// </summary>
    public static int getDifficultEnemyLv(int difficulty, int level)
    {
        int lv = level;
        switch (difficulty)
        {
            case 0: lv = level; break;
            case 1: lv = level; break;
            case 2: lv = level; break;
            case 3: lv = level; break;
            case 4: lv = level; break;
        }
        return System.Math.Max(1, lv);
    }

    /// <summary>
    /// Maps difficulty and elite type to a rarity; for example, difficulty 3 gives Rare for
    /// EliteType.Active and Epic for any other type. A difficulty outside 0 to 4 keeps Common.
    /// </summary>
    public static Rarity getDifficultEnemyRarity(int difficulty, EliteType type)
    {
        Rarity rarity = Rarity.Common;
        switch (difficulty)
        {
            case 0: 
                if (type == EliteType.Active)
                {
                    rarity = Rarity.Common;
                }
                else
                {
                    rarity = Rarity.Uncommon;
                }
                break;
            case 1:
                if (type == EliteType.Active)
                {
                    rarity = Rarity.Common;
                }
                else
                {
                    rarity = Rarity.Rare;
                }
                break;
            case 2: 
                if (type == EliteType.Active)
                {
                    rarity = Rarity.Uncommon;
                }
                else
                {
                    rarity = Rarity.Rare;
                }
                break;
            case 3: 
                if (type == EliteType.Active)
                {
                    rarity = Rarity.Rare;
                }
                else
                {
                    rarity = Rarity.Epic;
                }
                break;
            case 4: 
                if (type == EliteType.Active)
                {
                    rarity = Rarity.Epic;
                }
                else
                {
                    rarity = Rarity.Legendary;
                }
                break;
        }
        return rarity;
    }

    /// <summary>
    /// 只取秘境里面的数据
    /// </summary>
    public static List<MiJingBestRecord> GetBestRecordList(List<MiJingBestRecord> list)
    {
        List<MiJingBestRecord> records = new List<MiJingBestRecord>();

        List<MiJingSource> mijingSources = SourceCache<MiJingSource>.GetSourceList().ToList();
        for (int i = 0; i < mijingSources.Count; i++)
        {
            MiJingSource source = mijingSources[i];
            // Only secret lands with a non-negative SourceVersion, not in GuildBoss mode, not of
            // Treasure type and for a single member get a record. Input records for any other
            // secret land are dropped.
            if (source.SourceVersion < 0 
                || source.Mode == MiJingMode.GuildBoss 
                || source.Type == MiJingType.Treasure
                || source.MemberNumber > 1 )
            {
                continue;
            }

            MiJingBestRecord record = list.Find(h => h.MiJingID == source.MiJingID);
            // A secret land with no record gets a placeholder at difficulty 0 with score 0, so
            // each kept source appears exactly once.
            if (record == null)
            {
                records.Add(new MiJingBestRecord
                {
                    MiJingID = source.MiJingID,
                    DifficultyLevel = 0,
                    Score = 0,
                });
            }
            else
            {
                records.Add(record);
            }
        }

        // Sorted by Score descending. The stable ordering keeps zero-score placeholders in
        // source-table order.
        records = (from s in records orderby s.Score descending select s).ToList();
        return records;
    }

    /// <summary>
    /// Returns true when no time is stored for this ID, or once the stored time is earlier than
    /// DateTime.Now. This compares against the local clock, not the TimeHelper.GetServerTime used
    /// elsewhere in this class.
    /// </summary>
    public static bool RequireLadderQuery(int mijingID)
    {
        var dic = LocalCache.MiJingQueryLadderTimeTable;
        if (!dic.ContainsKey(mijingID))
        {
            return true;
        }
        return dic[mijingID] < DateTime.Now;
    }

    /// <summary>
    /// Returns null when no ladder is cached for the ID or it is empty. Otherwise it returns the
    /// entry whose Key, as a string, equals the player's GamerID, or null if there is none.
    /// </summary>
    public static MiJingLadder GetMyLadder(int mijingID)
    {
        List<MiJingLadder> table = LocalCache.MiJingLadderTable.Get(mijingID, null);
        if (table == null || table.Count == 0)
        {
            return null;
        }

        return table.Find(l => l.Key.ToString() == LocalCache.Gamer.GamerID);
    }

    /// <summary>
    /// True only when the item points to an existing secret land of type Treasure; a null item, a
    /// MiJingID of 0 or an unknown ID gives false.
    /// </summary>
    public static bool IsTreausreKey(this ItemSource item)
    {
        if (item == null || item.MiJingID == 0)
        { 
            return false;
        }
        MiJingSource mijing = SourceCache<MiJingSource>.GetSource(item.MiJingID);
        if (mijing == null)
        {
            return false;
        }
        return mijing.Type == MiJingType.Treasure;
    }

    /// <summary>
    /// Returns null for a null item or a MiJingID of 0; otherwise returns whatever SourceCache
    /// holds for that ID.
    /// </summary>
    public static MiJingSource GetMiJingByKey(ItemSource item)
    {
        if (item == null || item.MiJingID == 0)
        {
            return null;
        }

        return SourceCache<MiJingSource>.GetSource(item.MiJingID);
    }

    /// <summary>
    /// Expands materials in list order into Items of quantity 1, one per unit of Number. For
    /// example, a single material with Number 7 yields five items, since its loop stops once total
    /// passes 4.
    /// </summary>
    public static List<Item> ToKeyMaterialItemList(this List<MaterialItem> materialList)
    {
        List<Item> list = new List<Item>();

        int total = 0;

        for (int i = 0, c = materialList.Count; i < c; i++)
        {
            MaterialItem mat = materialList.Get(i);
            for (int j = 0; mat.Number > j; j++)
            {
                list.Add(new Item(mat.ItemID, 1));
                total++;
                if (total > 4)
                {
                    break;
                }
            }
        }
        return list;

    }
}
