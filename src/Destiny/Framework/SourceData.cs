/*
 * Protobuf-contract data types for game source records, with a caret-delimited text form for
 * GameEffect and Period and a day filter over Period lists. Serialize writes the fields in a fixed
 * order joined by '^', and GameEffect joins its values with '|'. Deserialize reads them back by
 * position. PeriodHelper.AllowDate accepts a day if any one period matches it, where each period
 * requires all of its set conditions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using ProtoBuf;

namespace Destiny.Framework
{
    /// <summary>
    /// 效果（buff、powerup、skill、equipment）
    /// </summary>
    [ProtoContract]
    public class GameEffect : ISourceEntity
    {
        public GameEffect()
        {
            // Keeps Serialize from calling ToArray on a null list.
            this.EffectValues = new List<string>();
        }

        /// <summary>
        /// 分组标识
        /// </summary>
        [ProtoMember(1)]
        public int Group { get; set; }

        /// <summary>
        /// 顺序（在同一组内的位置）
        /// </summary>
        [ProtoMember(2)]
        public int Order { get; set; }

        /// <summary>
        /// 效果标识
        /// </summary>
        [ProtoMember(3)]
        public int EffectID { get; set; }

        /// <summary>
        /// 效果参数值
        /// </summary>
        [ProtoMember(4)]
        public List<string> EffectValues { get; set; }

        /// <summary>
        /// Example: Group 1, Order 2, EffectID 30 and values a and b give "1^2^30^a|b". Values
        /// containing '^' or '|' would be split apart when read back.
        /// </summary>
        public string Serialize()
        {
            StringBuilder data = new StringBuilder();

            data.Append(Group).Append("^");
            data.Append(Order).Append("^");
            data.Append(EffectID).Append("^");
            data.Append(string.Join("|", EffectValues.ToArray()));

            return data.ToString();
        }

        public void Deserialize(string data)
        {
            string[] strData = data.SplitTrim("^");
            this.Group = strData.GetInt(0, 0);
            this.Order = strData.GetInt(1, 0);
            this.EffectID = strData.GetInt(2, 0);
            this.EffectValues = strData.GetString(3, string.Empty).SplitTrim("|").ToList();
        }
    }

    [ProtoContract]
    public class KeyValueString
    {
        [ProtoMember(1)]
        public string Key;

        [ProtoMember(2)]
        public string Value;

        public KeyValueString()
        {
        }

        public KeyValueString(string key, object value)
        {
            this.Key = key;
            // A null value throws NullReferenceException.
            this.Value = value.ToString();
        }
    }

    [ProtoContract]
    public class KeyValueInt
    {
        public KeyValueInt()
        {
        }

        public KeyValueInt(int key, int value)
        {
            this.Key = key;
            this.Value = value;
        }

        [ProtoMember(1)]
        public int Key { get; set; }

        [ProtoMember(2)]
        public int Value { get; set; }
    }

    [ProtoContract]
    public class Period : IJSON, ISourceEntity
    {
        public Period()
        {
        }

        [ProtoMember(1)]
        public WeekMode WeekMode { get; set; }

        [ProtoMember(2)]
        public int DayOfWeek { get; set; }

        [ProtoMember(3)]
        public int Month { get; set; }

        [ProtoMember(4)]
        public int DayOfMonth { get; set; }

        [ProtoMember(5)]
        public string Date { get; set; }

        public virtual string Serialize()
        {
            StringBuilder data = new StringBuilder();

            // WeekMode is written as its number. Example: mode 1 and day-of-week 3 with no other
            // fields give "1^3^0^0^".
            data.Append((int) this.WeekMode).Append("^");
            data.Append(this.DayOfWeek).Append("^");
            data.Append(this.Month).Append("^");
            data.Append(this.DayOfMonth).Append("^");
            data.Append(this.Date);

            return data.ToString();
        }

        public virtual void Deserialize(string data)
        {
            string[] strData = data.SplitTrim("^");
            this.WeekMode = (WeekMode) strData.GetInt(0, 0);
            this.DayOfWeek = strData.GetInt(1, 0);
            this.Month = strData.GetInt(2, 0);
            this.DayOfMonth = strData.GetInt(3, 0);
            this.Date = strData.GetString(4, string.Empty);
        }

        /// <summary>
        /// Returns an anonymous object with WeekMode as an int.
        /// </summary>
        public object ToJSON()
        {
            return new
            {
                WeekMode = (int) this.WeekMode,
                DayOfWeek = this.DayOfWeek,
                Month = this.Month,
                DayOfMonth = this.DayOfMonth,
                Date = this.Date
            };
        }
    }

    public static class PeriodHelper
    {
        public static bool AllowDate(this List<Period> periodList, DateTime today)
        {
            // An empty list allows every day.
            if (periodList.Count == 0)
            {
                return true;
            }

            // 0 on the last day of the month and negative before it. In a 30-day month, day 29
            // gives -1. A negative DayOfMonth therefore counts back from the last day, which
            // itself cannot be chosen this way because 0 means no filter.
            int halfMonthDay = today.Day - DateTime.DaysInMonth(today.Year, today.Month);
            int weekInMonth = today.WeekOfMonth();
            int totalWeekInMonth = today.WeekInMonth();

            foreach (Period period in periodList)
            {
                if (!string.IsNullOrEmpty(period.Date))
                {
                    // The whole date is compared, year included. Parsing uses the current culture.
                    if (Convert.ToDateTime(period.Date).Date != today.Date)
                    {
                        continue;
                    }
                }

                if (period.Month > 0)
                {
                    if (today.Month != period.Month)
                    {
                        continue;
                    }
                }

                if (period.DayOfMonth != 0)
                {
                    if (period.DayOfMonth > 0)
                    {
                        if (today.Day != period.DayOfMonth)
                        {
                            continue;
                        }
                    }
                    else
                    {
                        if (halfMonthDay != period.DayOfMonth)
                        {
                            continue;
                        }
                    }
                }

                // Sunday maps to 7, so days run from Monday 1 to Sunday 7.
                int dayOfWeek = today.DayOfWeek == DayOfWeek.Sunday ? 7 : (int) today.DayOfWeek; //周天转换
                if (period.DayOfWeek > 0)
                {
                    if (dayOfWeek != period.DayOfWeek)
                    {
                        continue;
                    }
                }

                // SingleWeek needs an odd week number and DoubleWeek an even one. Modes not listed
                // here add no condition.
                switch (period.WeekMode)
                {
                    case WeekMode.SingleWeek:
                        if (weekInMonth%2 != 1)
                        {
                            continue;
                        }
                        break;
                    case WeekMode.DoubleWeek:
                        if (weekInMonth%2 != 0)
                        {
                            continue;
                        }
                        break;
                    case WeekMode.FirstWeekOfMonth:
                        if (weekInMonth != 1)
                        {
                            continue;
                        }
                        break;
                    case WeekMode.LastWeekOfMonth:
                        if (weekInMonth != totalWeekInMonth)
                        {
                            continue;
                        }
                        break;
                }

                // The first period that passes every check allows the day.
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// 资源变更项
    /// </summary>
    [ProtoContract]
    public class SourceChangeLog
    {
        [ProtoMember(1)]
        public string SourceType;

        [ProtoMember(2)]
        public List<int> SourceIDList;
    }

    /// <summary>
    /// 资源包
    /// </summary>
    [ProtoContract]
    public class SourcePack
    {
        [ProtoMember(1)]
        public string UniqueID;

        [ProtoMember(2)]
        public List<SourceData> SourceList = new List<SourceData>();

        [ProtoMember(3)]
        public List<SourceChangeLog> ChangeList = new List<SourceChangeLog>();

        /// <summary>
        /// This field has no ProtoMember, so protobuf-net does not serialize it.
        /// </summary>
        public int VersionOrder;

        [ProtoMember(4)]
        public string Note;

        [ProtoMember(5)]
        public DateTime CreatedTime;
    }
}
