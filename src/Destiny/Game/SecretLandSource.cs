/*
 * Defines the configuration of a secret land and the runtime SecretLand built from it, all as
 * protobuf contracts. SecretLandSource carries energy cost, level, quest and reputation
 * requirements, battles, drop groups, a weekday schedule and per-difficulty data. Its entity types
 * QuestDropGroup, QuestBattle and DifficultyData each write themselves as a caret-separated string
 * and parse it back in the same field order. Name lookups such as TownName, DropGroupName and
 * QuestName go through SourceCache and give an empty string when nothing is found. A SecretLand
 * copies selected fields from a SecretLandSource and opens a one-day window from server time, and
 * SecretLandBuff pairs a buff type with an integer value.
 */
namespace Destiny.Game
{
    // begin ProtoBuf

    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using System.Xml.Serialization;
    using Destiny.Framework;
    using ProtoBuf;

    [ProtoContract]
    public class SecretLandSource : ILanguage, ISource
    {
        public SecretLandSource()
        {
            // Every list member is created here, so a new source never holds a null list and
            // entries can be appended directly.
            TextList = new List<TagText>();
            BattleList = new List<int>();
            RewardValueList = new List<GameValue>();
            OpenWeekDay = new List<int>();
            DropItemList = new List<int>();
            EnemyList = new List<CopyEnemy>();
            QuestDropGroupList = new List<QuestDropGroup>();
            QuestBattleList = new List<QuestBattle>();
            DifficultyDataList = new List<DifficultyData>();
        }

        /// <summary>
        /// ProtoMember numbers are the wire tags; changing or reusing one makes existing serialized
        /// data map into a different property.
        /// </summary>
        [ProtoMember(1), SourceField(Title = "版本号")]
        public Int32 SourceVersion { get; set; }

        [ProtoMember(2), SourceField(Title = "秘境编号")]
        public Int32 SecretLandID { get; set; }

        [ProtoMember(3), SourceField(Title = "秘境名称")]
        public String Name { get; set; }

        [ProtoMember(4), SourceField(Title = "图标")]
        public String Icon { get; set; }

        [ProtoMember(5), SourceField(Title = "文字列表", SerializeType = SerializeType.ISourceEntityList, Type = typeof(TagText))]
        public List<TagText> TextList { get; set; }

        [ProtoMember(6), SourceField(Title = "消耗体力")]
        public Int32 EnergyCost { get; set; }

        [ProtoMember(7), SourceField(Title = "战斗列表")]
        public List<Int32> BattleList { get; set; }

        [ProtoMember(8), SourceField(Title = "掉落组")]
        public Int32 ItemDropGroupID { get; set; }

        [ProtoMember(9), SourceField(Title = "奖励数值列表", SerializeType = SerializeType.ISourceEntityList, Type = typeof(GameValue))]
        public List<GameValue> RewardValueList { get; set; }

        [ProtoMember(10), SourceField(Title = "需要等级")]
        public Int32 RequireLevel { get; set; }

        [ProtoMember(11), SourceField(Title = "秘境类型")]
        public SecretLandType Type { get; set; }

        [ProtoMember(12), SourceField(Title = "每周开启时间", Note = "只有Always的才会生效")]
        public List<Int32> OpenWeekDay { get; set; }

        /// <summary>
        /// DailyMaxTimes (tag 13) and MaxDailyTimes (tag 24) are separate members that the
        /// SecretLand constructor copies into different targets.
        /// </summary>
        [ProtoMember(13), SourceField(Title = "每日最大次数", Note = "默认值, 优先级低于GM工具")]
        public Int32 DailyMaxTimes { get; set; }

        [ProtoMember(14), SourceField(Title = "需求任务编号")]
        public Int32 RequireQuestID { get; set; }

        [ProtoMember(15), SourceField(Title = "需求前置秘境")]
        public Int32 RequireSecretLandID { get; set; }

        [ProtoMember(16), SourceField(Title = "所属小镇")]
        public Int32 TownID { get; set; }

        [ProtoMember(17), SourceField(Title = "所属小镇")]
        public Int32 RequireReputationID { get; set; }

        [ProtoMember(18), SourceField(Title = "所属小镇")]
        public Int32 RequireReputationLevel { get; set; }

        [ProtoMember(19), SourceField(Title = "展示敌方怪物列表", SerializeType = SerializeType.ISourceEntityList, Type = typeof(CopyEnemy))]
        public List<CopyEnemy> EnemyList { get; set; }

        [ProtoMember(20), SourceField(Title = "展示掉落物品")]
        public List<Int32> DropItemList { get; set; }

        [ProtoMember(21), SourceField(Title = "任务掉落组", SerializeType = SerializeType.ISourceEntityList, Type = typeof(QuestDropGroup))]
        public List<QuestDropGroup> QuestDropGroupList { get; set; }

        [ProtoMember(22), SourceField(Title = "需求完成战役")]
        public int RequireCampaignID { get; set; }

        [ProtoMember(23), SourceField(Title = "任务战斗组", SerializeType = SerializeType.ISourceEntityList, Type = typeof(QuestBattle))]
        public List<QuestBattle> QuestBattleList { get; set; }

        [ProtoMember(24), SourceField(Title = "每日最大挑战次数")]
        public int MaxDailyTimes { get; set; }

        [ProtoMember(25), SourceField(Title = "是否每日重置次数")]
        public Boolean IsDailyReset { get; set; }

        [ProtoMember(26), SourceField(Title = "难度配置", SerializeType = SerializeType.ISourceEntityList, Type = typeof(DifficultyData))]
        public List<DifficultyData> DifficultyDataList { get; set; }

        [ProtoMember(27), SourceField(Title = "推荐战斗力")]
        public int AdvanceFighting { get; set; }

        [ProtoMember(28), SourceField(Title = "需求接取任务")]
        public Int32 RequireAcceptQuest { get; set; }

        #region ISource Members
        /// <summary>
        /// SourceID reads and writes SecretLandID, so the two always hold the same value.
        /// </summary>
        public int SourceID { get { return SecretLandID; } set { SecretLandID = value; } }
        public string SourceName { get { return Name; } }
        #endregion

        #region ILanguage Methods
        public void Initialize()
        {
        }
        public string Description
        {
            // No field backs this text; it goes through TranslateHelper under the key "D" for this
            // object.
            get { return TranslateHelper.LoadText(this, "D"); }
            set { TranslateHelper.SaveText(this, "D", value); }
        }
        #endregion

        public string TownName
        {
            get
            {
                // Returns an empty string when TownID has no cached town.
                TownSource source = SourceCache<TownSource>.GetSource(TownID);
                return source == null ? string.Empty : source.Name;
            }
        }
    }

    #region former
    /// <summary>
    /// 秘境任务掉落组
    /// </summary>
    [ProtoContract]
    public class QuestDropGroup : ISourceEntity
    {
        public QuestDropGroup() { }

        [ProtoMember(1)]
        public int DropGroupID { get; set; }

        [ProtoMember(2)]
        public int RequireQuestID { get; set; }

        /// <summary>
        /// Not a ProtoMember, so it is looked up again on every read and never serialized.
        /// </summary>
        public string DropGroupName
        {
            get
            {
                ItemDropGroupSource source = SourceCache<ItemDropGroupSource>.GetSource(DropGroupID);
                return source == null ? string.Empty : source.Name;
            }
        }

        /// <summary>
        /// Same pattern as DropGroupName, but resolved from RequireQuestID through the quest cache.
        /// </summary>
        public string QuestName
        {
            get
            {
                QuestSource source = SourceCache<QuestSource>.GetSource(RequireQuestID);
                return source == null ? string.Empty : source.Name;
            }
        }

        #region ISourceEntity Members
        /// <summary>
        /// Joins the two IDs with a single "^" and no trailing separator; DropGroupID 5 and
        /// RequireQuestID 20 give "5^20".
        /// </summary>
        public string Serialize()
        {
            StringBuilder sb = new StringBuilder();

            sb.Append(DropGroupID).Append("^");
            sb.Append(RequireQuestID);

            return sb.ToString();
        }

        public void Deserialize(string data)
        {
            // Parses in Serialize's order: index 0 into DropGroupID, index 1 into RequireQuestID.
            string[] s = StringHelper.SplitTrim(data, "^");

            DropGroupID = LinqHelper.GetInt(s, 0, 0);
            RequireQuestID = LinqHelper.GetInt(s, 1, 0);
        }
        #endregion

        /// <summary>
        /// Returns whatever the cache holds for DropGroupID, with no empty fallback; DropGroupName
        /// is the variant that handles a missing entry.
        /// </summary>
        public ItemDropGroupSource Data
        {
            get { return SourceCache<ItemDropGroupSource>.GetSource(DropGroupID); }
        }
    }

    /// <summary>
    /// 秘境任务战斗
    /// </summary>
    [ProtoContract]
    public class QuestBattle : ISourceEntity
    {
        /// <summary>
        /// BattleList starts as an empty list so Serialize can join it straight away.
        /// </summary>
        public QuestBattle() { this.BattleList = new List<Int32>(); }

        [ProtoMember(1)]
        public Int32 QuestID { get; set; }

        [ProtoMember(2)]
        public List<Int32> BattleList { get; set; }

        #region ISourceEntity Members
        /// <summary>
        /// 数据持久化方法(序列化)
        /// </summary>
        public String Serialize()
        {
            StringBuilder sb = new StringBuilder();

            // 任务编号
            sb.Append(QuestID).Append("^");
            // Battle IDs are comma-joined after the "^"; QuestID 7 with battles 101 and 102 gives
            // "7^101,102", and an empty list gives "7^".
            sb.Append(string.Join(",", BattleList.Select(i => i.ToString()).ToArray()));

            return sb.ToString();
        }

        /// <summary>
        /// 数据持久化方法(反序列化)
        /// </summary>
        public void Deserialize(String data)
        {
            String[] s = StringHelper.SplitTrim(data, "^");
            this.QuestID = LinqHelper.GetInt(s, 0, 0);
            // The second "^" field is split again on "," into the battle IDs, replacing the list
            // object the constructor created.
            this.BattleList = LinqHelper.GetListInt(s, 1, ",");
        }
        #endregion
    }

    [ProtoContract]
    public class DifficultyData : ISourceEntity
    {
        public DifficultyData() { }

        [ProtoMember(1)]
        public int DifficultyLevel { get; set; }

        [ProtoMember(2)]
        public int DropGroupID { get; set; }

        [ProtoMember(3)]
        public int HPRatio { get; set; }

        [ProtoMember(4)]
        public int RequireLevel { get; set; }

        #region ISourceEntity Members

        public string Serialize()
        {
            StringBuilder sb = new StringBuilder();

            // Each of the four values is followed by "^", in the order DifficultyLevel,
            // DropGroupID, HPRatio, RequireLevel; values 2, 300, 150 and 40 give "2^300^150^40^".
            sb.Append(DifficultyLevel).Append("^");
            sb.Append(DropGroupID).Append("^");
            sb.Append(HPRatio).Append("^");
            sb.Append(RequireLevel).Append("^");

            return sb.ToString();
        }

        public void Deserialize(string data)
        {
            // Reads indexes 0 to 3 in the same order Serialize writes them, so reordering either
            // method alone breaks reading stored strings.
            string[] s = StringHelper.SplitTrim(data, "^");

            DifficultyLevel = LinqHelper.GetInt(s, 0, 0);
            DropGroupID = LinqHelper.GetInt(s, 1, 0);
            HPRatio = LinqHelper.GetInt(s, 2, 0);
            RequireLevel = LinqHelper.GetInt(s, 3, 0);
        }
        #endregion
    }
    #endregion


    [ProtoContract]
    public class SecretLand
    {
        /// <summary>
        /// Parameterless form, used by protobuf, sets the three lists; OpenWeekDays starts empty
        /// until filled.
        /// </summary>
        public SecretLand() { this.OpenTimeList = new List<TimeDurationSpan>(); this.BuffList = new List<SecretLandBuff>(); this.OpenWeekDays = new List<int>(); }
        /// <summary>
        /// Copies selected fields from the source; SpanMaxTimes is not set and stays 0, and
        /// UniqueID starts as Guid.Empty until a caller assigns one.
        /// </summary>
        public SecretLand(SecretLandSource source)
        {
            // Server time is read once, so StartTime and EndTime come from the same instant.
            DateTime serverNow = TimeHelper.GetServerTime();

            this.SecretLandID = source.SecretLandID;
            this.UniqueID = Guid.Empty;
            this.Name = source.Name;
            this.Icon = source.Icon;
            this.OpenTimeList = new List<TimeDurationSpan>();
            this.StartTime = DateTimeHelper.GetTodayZero(serverNow);
            // The window is exactly one day long: a StartTime at 00:00 on one day gives an EndTime
            // at 00:00 on the next.
            this.EndTime = StartTime.AddDays(1);
            this.DailyMaxTimes = source.DailyMaxTimes;
            this.EnergyCost = source.EnergyCost;
            this.BuffList = new List<SecretLandBuff>();
            // This assigns the source's list object itself, so an edit through OpenWeekDays or
            // through source.OpenWeekDay shows in both.
            this.OpenWeekDays = source.OpenWeekDay;
            this.Type = source.Type;
            // TotalMaxTimes takes the source's MaxDailyTimes, while DailyMaxTimes above takes the
            // source's DailyMaxTimes.
            this.TotalMaxTimes = source.MaxDailyTimes;
        }

        [ProtoMember(1)]
        public Int32 SecretLandID { get; set; }

        [ProtoMember(2)]
        public Guid UniqueID { get; set; }

        [ProtoMember(3)]
        public string Name { get; set; }

        [ProtoMember(4)]
        public string Icon { get; set; }

        [ProtoMember(5)]
        public List<TimeDurationSpan> OpenTimeList { get; set; }

        [ProtoMember(6)]
        public DateTime StartTime { get; set; }

        [ProtoMember(7)]
        public DateTime EndTime { get; set; }

        [ProtoMember(8)]
        public int DailyMaxTimes { get; set; }

        [ProtoMember(9)]
        public int SpanMaxTimes { get; set; }

        [ProtoMember(10)]
        public int EnergyCost { get; set; }

        [ProtoMember(11)]
        public List<SecretLandBuff> BuffList { get; set; }

        [ProtoMember(12)]
        public List<int> OpenWeekDays { get; set; }

        [ProtoMember(13)]
        public SecretLandType Type { get; set; }

        [ProtoMember(14)]
        public int TotalMaxTimes { get; set; }

        /// <summary>
        /// Looked up by SecretLandID on each read and not serialized.
        /// </summary>
        public SecretLandSource Data { get { return SourceCache<SecretLandSource>.GetSource(SecretLandID); } }
        /// <summary>
        /// True only when both OpenWeekDays and OpenTimeList are empty; a single entry in either
        /// list makes it false.
        /// </summary>
        public Boolean IsAllDay { get { return OpenWeekDays.Count <= 0 && !(this.OpenTimeList.Count > 0); } }
    }

    [ProtoContract]
    public class SecretLandBuff
    {
        public SecretLandBuff() { }
        /// <summary>
        /// Convenience form; the parameterless constructor leaves Type and Value at their defaults.
        /// </summary>
        public SecretLandBuff(SecretLandBuffType type, int value) { this.Type = type; this.Value = value; }

        [ProtoMember(1)]
        public SecretLandBuffType Type { get; set; }

        [ProtoMember(2)]
        public Int32 Value { get; set; }
    }
    // end ProtoBuf
}
