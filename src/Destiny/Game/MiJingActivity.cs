/*
 * Describes a MiJing activity and its buffs as protobuf-net contracts. The source-based
 * constructor copies name, icon, daily limit, energy cost and open weekdays from a MiJingSource,
 * and opens the activity for the current server day. Data resolves the same configuration row
 * again from SourceCache on demand.
 */
using System;
using System.Collections.Generic;
using Destiny.Framework;
using ProtoBuf;

namespace Destiny.Game
{
    /// <summary>
    /// 卡密秘境活动
    /// </summary>
    [ProtoContract]
    public class MiJingActivity
    {
        /// <summary>
        /// Gives every list property an empty, non-null list for plain construction and for
        /// protobuf-net, which uses this constructor by default.
        /// </summary>
        public MiJingActivity()
        {
            OpenTimeList = new List<TimeDurationSpan>();
            BuffList = new List<MiJingBuff>();
            OpenWeekDays = new List<int>();
        }

        /// <summary>
        /// Builds an activity from configuration. SpanMaxTimes and IsFromKey are not taken from the
        /// source and keep their defaults of 0 and false.
        /// </summary>
        public MiJingActivity(MiJingSource source)
        {
            OpenTimeList = new List<TimeDurationSpan>();
            BuffList = new List<MiJingBuff>();
            OpenWeekDays = new List<int>();
            DateTime nowTime = TimeHelper.GetServerTime();
            MiJingID = source.MiJingID;
            UniqueID = Guid.Empty;
            Name = source.Name;
            Icon = source.Icon;
            OpenTimeList = new List<TimeDurationSpan>();
            // The window is midnight to midnight of the current server day: at a server time of
            // 15:30 it runs from 00:00 that day to 00:00 the next.
            StartTime = DateTimeHelper.GetTodayZero(nowTime);
            EndTime = StartTime.AddDays(1);
            DailyMaxTimes = source.DailyMaxTimes;
            EnergyCost = source.EnergyCost;
            BuffList = new List<MiJingBuff>();
            // Replaces the empty list made above with whatever list the source's OpenWeekDay
            // returns.
            OpenWeekDays = source.OpenWeekDay;
        }

        /// <summary>
        /// 对应的MiJing源表ID
        /// </summary>
        [ProtoMember(1)]
        public int MiJingID { get; set; }

        /// <summary>
        /// 平台级唯一ID
        /// </summary>
        [ProtoMember(2)]
        public Guid UniqueID { get; set; }

        /// <summary>
        /// 活动名
        /// </summary>
        [ProtoMember(3)]
        public string Name { get; set; }

        /// <summary>
        /// 活动图标
        /// </summary>
        [ProtoMember(4)]
        public string Icon { get; set; }

        /// <summary>
        /// 开放的时间
        /// </summary>
        [ProtoMember(5)]
        public List<TimeDurationSpan> OpenTimeList { get; set; }

        /// <summary>
        /// 活动开放开始时间（每天都有明细，但范围是同一个）
        /// </summary>
        [ProtoMember(6)]
        public DateTime StartTime { get; set; }

        /// <summary>
        /// 活动开放结束时间（每天都有明细，但范围是同一个）
        /// </summary>
        [ProtoMember(7)]
        public DateTime EndTime { get; set; }

        /// <summary>
        /// 单个成员每天可参与次数
        /// </summary>
        [ProtoMember(8)]
        public int DailyMaxTimes { get; set; }

        /// <summary>
        /// 单个成员单段时间内可参与次数
        /// </summary>
        [ProtoMember(9)]
        public int SpanMaxTimes { get; set; }

        /// <summary>
        /// 每次消耗精力
        /// </summary>
        [ProtoMember(10)]
        public int EnergyCost { get; set; }

        /// <summary>
        /// 副本自带的Buff列表
        /// </summary>
        [ProtoMember(11)]
        public List<MiJingBuff> BuffList { get; set; }

        /// <summary>
        /// 开放日期星
        /// </summary>
        [ProtoMember(12)]
        public List<int> OpenWeekDays { get; set; }

        /// <summary>
        /// 通过秘境钥匙参与
        /// </summary>
        [ProtoMember(13)]
        public bool IsFromKey { get; set; }

        /// <summary>
        /// 源表
        /// </summary>
        public MiJingSource Data
        {
            // Looked up by MiJingID on every read and not serialized.
            get { return SourceCache<MiJingSource>.GetSource(MiJingID); }
        }
    }

    /// <summary>
    /// 活动的BUFF
    /// </summary>
    [ProtoContract]
    public class MiJingBuff
    {
        public MiJingBuff()
        {
        }

        /// <summary>
        /// Convenience constructor for a buff of one activity type and value; the parameterless one
        /// serves deserialization.
        /// </summary>
        public MiJingBuff(MiJingActivityType type, int value)
        {
            Type = type;
            Value = value;
        }

        /// <summary>
        /// 类型
        /// </summary>
        [ProtoMember(1)]
        public MiJingActivityType Type { get; set; }

        /// <summary>
        /// 对应类型的值
        /// </summary>
        [ProtoMember(2)]
        public int Value { get; set; }
    }
}
