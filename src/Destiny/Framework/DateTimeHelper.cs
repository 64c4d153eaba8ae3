/*
 * Extension and static helpers for calendar checks, week arithmetic, Unix-style second and day
 * counts, and readable time differences. The relative checks (IsToday, IsYesterday, the
 * minute-based IsBetween and ToDiffDisplay) compare against TimeHelper.Now or TimeHelper.Today, so
 * their results depend on that clock. There are two epoch fields. epoch is UTC midnight of 1970
 * and serves the Unix-time and day-count methods. time1970 is a local counterpart used only by
 * GetTimeStamp and CreateTimeByTimeStamp, so values from one pair should not be fed to the other.
 * Several methods drop the time of day through GetTodayZero, which yields a DateTime of
 * Unspecified kind.
 */
using System;
namespace  Destiny.Framework
{
    public static class DateTimeHelper
    {
        /// <summary>
        /// UTC midnight of 1 January 1970, the base that GetUnixTime, GetDateTimeForUnixTime,
        /// GetDay and GetDate count from.
        /// </summary>
        public static DateTime epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
        /// <summary>
        /// Local-time form of midnight 1970, computed once when the class is first used, so a
        /// time-zone change while running is not seen by GetTimeStamp or CreateTimeByTimeStamp.
        /// </summary>
        private static DateTime time1970 = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));

        /// <summary>
        /// 是否是今天
        /// </summary>
        /// <param name="time"></param>
        /// <returns></returns>
        public static bool IsToday(this DateTime time, int fixHour = 0)
        {
            // MinValue and MaxValue are rejected first because AddHours below could step outside
            // the DateTime range and throw.
            if (time == DateTime.MinValue || time == DateTime.MaxValue)
            {
                return false;
            }
            // Only the tested time is shifted back by fixHour, which lets a day start at that
            // hour: with fixHour 5, 03:00 on the 10th becomes 22:00 on the 9th and counts as the
            // 9th. TimeHelper.Now is compared unshifted.
            var newTime = time.AddHours(-fixHour);
            return newTime.Year == TimeHelper.Now.Year && newTime.Month == TimeHelper.Now.Month && newTime.Day == TimeHelper.Now.Day;
        }

        /// <summary>
        /// 是否是昨天
        /// </summary>
        /// <param name="time"></param>
        /// <returns></returns>
        public static bool IsYesterday(this DateTime time, int fixHour = 0)
        {
            if (time == DateTime.MinValue || time == DateTime.MaxValue)
            {
                return false;
            }
            var newTime = time.AddHours(-fixHour);
            // True when the shifted weekday is exactly one before today's, with
            // Saturday-before-Sunday as the wrap case, and the two moments are less than two days
            // apart. For example, Now Monday 10:00 and time Sunday 23:00 give a weekday difference
            // of 1 and about 0.5 days, so the result is true.
            return ((int)TimeHelper.Now.DayOfWeek - (int)newTime.DayOfWeek == 1 || (TimeHelper.Now.DayOfWeek == DayOfWeek.Sunday && newTime.DayOfWeek == DayOfWeek.Saturday)) && (TimeHelper.Now - newTime).TotalDays < 2;
        }
        /// <summary>
        /// 检查当前时间是否处于开始时间和结束时间范围内 分钟
        /// </summary>
        /// <param name="time"></param>
        /// <param name="startTime"></param>
        /// <param name="endTime"></param>
        /// <returns></returns>
        public static bool IsBetween(this DateTime time, int startTime, int endTime)
        {
            // Minutes are offsets from today's midnight, so 480 and 1080 mean 08:00 to 18:00; a
            // start after the end never matches.
            return IsBetween(time, TimeHelper.Today.AddMinutes(startTime), TimeHelper.Today.AddMinutes(endTime));
        }

        /// <summary>
        /// 检查当前时间是否处于开始时间和结束时间范围内
        /// </summary>
        /// <param name="time"></param>
        /// <param name="startTime"></param>
        /// <param name="endTime"></param>
        /// <returns></returns>
        public static bool IsBetween(this DateTime time, DateTime startTime, DateTime endTime)
        {
            // Both bounds are inclusive.
            return time >= startTime && time <= endTime;
        }

        /// <summary>
        /// 计算当月的第几周
        /// </summary>
        /// <param name="day"></param>
        /// <returns></returns>
        public static int WeekOfMonth(this DateTime day)
        {
            // Weeks start on Monday, and week 1 is the possibly partial week that contains the 1st
            // of the month.
            day = day.Date;
            DateTime newDay = new DateTime(day.Year, day.Date.Month, 1);
            int num = (int)newDay.DayOfWeek;
            // DayOfWeek gives Sunday as 0; mapping it to 7 makes Monday 1 through Sunday 7.
            if (num == 0)
            {
                num = 7;
            }

            // If the 1st is a Wednesday (num 3), days 1 to 5 give (day+1)/7+1 = 1, and Monday the
            // 6th gives 7/7+1 = 2.
            return ((day.Date.Day + num - 2) / 7) + 1;
        }
        /// <summary>
        /// 计算当月有几周
        /// </summary>
        /// <param name="day"></param>
        /// <returns></returns>
        public static int WeekInMonth(this DateTime day)
        {
            day = day.Date;
            DateTime firstDay = new DateTime(day.Year, day.Date.Month, 1);
            // The first day plus one month minus one day is the month's last day, so February of a
            // leap year gives the 29th; that day's week number is the week count.
            var lastDay = firstDay.AddMonths(1).AddDays(-1);
            return WeekOfMonth(lastDay);
        }
        /// <summary>
        /// DateTime类型时间转换为unix时间戳
        /// </summary>
        /// <param name="datetime">DateTime</param>
        /// <returns>int 型秒数</returns>
        public static int GetUnixTime(DateTime datetime)
        {
            // Converts to UTC first, then the cast truncates fractional seconds toward zero.
            return (int)(datetime.ToUniversalTime() - epoch).TotalSeconds;
        }
        public static DateTime GetDateTimeForUnixTime(long unixTime)
        {
            // Returns local time, the inverse of GetUnixTime for local inputs.
            return epoch.AddSeconds(unixTime).ToLocalTime();
        }

        public static string ReplaceDateAMPM(string dateStr)
        {
            // Plain case-sensitive replacement of every "AM" and "PM" anywhere in the string, not
            // only the time marker.
            dateStr = dateStr.Replace("AM", TranslationHelper.Translate("Msg_AM"));
            dateStr = dateStr.Replace("PM", TranslationHelper.Translate("Msg_PM"));
            return dateStr;
        }
        public static DateTime GetWeekZero(this DateTime date)        
        {
            var todayZero = GetTodayZero(date);
            // Gives Monday midnight of the week containing date. Sunday steps back six days and
            // any other day steps back DayOfWeek-1, so a Wednesday (3) moves back two days.
            if (todayZero.DayOfWeek == DayOfWeek.Sunday)
            {
                return todayZero.AddDays(-6);
            }

            return todayZero.AddDays(-((int)todayZero.DayOfWeek) + 1);
        }
        public static int GetDay(DateTime datetime)
        {
            // Whole days since epoch. The subtraction ignores Kind and TimeSpan.Days truncates
            // toward zero, so a time 12 hours before epoch gives 0.
            return (datetime - epoch).Days;
        }
        public static DateTime GetTodayZero(this DateTime datetime)
        {
            // This constructor leaves Kind as Unspecified, whatever the input's kind was.
            return new DateTime(datetime.Year, datetime.Month, datetime.Day, 0, 0, 0);
        }
        public static DateTime GetDate(int days)
        {
            // Inverse of GetDay; the result is midnight with UTC kind.
            return epoch.AddDays(days);
        }

        public static string ToDisplay(this DateTime datetime, string format = "yyyy-MM-dd HH:mm:ss")
        {
            return datetime.ToString(format);
        }

        public static string ToDiffDisplay(this DateTime specifyTime, int maxDetailLevel = 2)
        {
            // Only magnitudes are used, so one hour ahead and one hour behind give the same text;
            // equal times give an empty string.
            var ts = specifyTime - TimeHelper.Now;
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            // Counts the units emitted. A zero unit is skipped without using a level, so 1 day 0
            // hours 5 minutes 30 seconds with the default of 2 gives "1天5分钟".
            int detailLevel = 0;
            int day = Math.Abs(ts.Days);
            if (day > 0)
            {
                sb.Append(day).Append("天");
                ++detailLevel;
            }
            int hour = Math.Abs(ts.Hours);
            if (hour > 0 && detailLevel < maxDetailLevel)
            {
                sb.Append(hour).Append("小时");
                ++detailLevel;
            }
            int minute = Math.Abs(ts.Minutes);
            if (minute > 0 && detailLevel < maxDetailLevel)
            {
                sb.Append(minute).Append("分钟");
                ++detailLevel;
            }
            int second = Math.Abs(ts.Seconds);
            if (second > 0 && detailLevel < maxDetailLevel)
            {
                sb.Append(second).Append("秒");
                ++detailLevel;
            }
            return sb.ToString();
        }
        
        public static string ToDiffDisplay2(this DateTime specifyTime, DateTime startTime, int maxDetailLevel = 2)
        {
            // Same unit selection as ToDiffDisplay, but measured from startTime instead of
            // TimeHelper.Now.
            var ts = specifyTime - startTime;
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            int detailLevel = 0;
            int day = Math.Abs(ts.Days);
            if (day > 0)
            {
                sb.Append(day).Append("天");
                ++detailLevel;
            }
            int hour = Math.Abs(ts.Hours);
            if (hour > 0 && detailLevel < maxDetailLevel)
            {
                sb.Append(hour).Append("小时");
                ++detailLevel;
            }
            int minute = Math.Abs(ts.Minutes);
            if (minute > 0 && detailLevel < maxDetailLevel)
            {
                sb.Append(minute).Append("分钟");
                ++detailLevel;
            }
            int second = Math.Abs(ts.Seconds);
            if (second > 0 && detailLevel < maxDetailLevel)
            {
                sb.Append(second).Append("秒");
                ++detailLevel;
            }
            return sb.ToString();
        }
        public static DateTime GetWeekDay(this DateTime date, DayOfWeek dow, int lastOrNext, bool includeToday = false)
        {
            // With includeToday, a matching date returns its own midnight. Otherwise the search
            // starts one day away, so the result is always a different date.
            if (date.DayOfWeek == dow && includeToday)
            {
                return date.GetTodayZero();
            }
            // A negative lastOrNext searches backwards; zero or positive searches forwards.
            if (lastOrNext < 0)
            {
                // Stepping a day before MinValue would throw, so MinValue is returned unchanged.
                if (date == DateTime.MinValue)
                {
                    return date;
                }
                // Seven steps reach every weekday, so the exception after ten steps is reached
                // only when dow is not one of the seven defined values.
                int count = 10;
                var temp = date;
                while (count > 0)
                {
                    count--;
                    temp = temp.AddDays(-1);
                    if (temp.DayOfWeek == dow)
                    {
                        return temp.GetTodayZero();
                    }
                }
                throw new Exception(string.Format("invalid date: {0}, {1}, {2}, {3}", date, dow, lastOrNext, includeToday));
            }
            else
            {
                // Stepping past MaxValue would throw, so MaxValue is returned unchanged.
                if (date == DateTime.MaxValue)
                {
                    return date;
                }
                int count = 10;
                var temp = date;
                while (count > 0)
                {
                    count--;
                    temp = temp.AddDays(1);
                    if (temp.DayOfWeek == dow)
                    {
                        return temp.GetTodayZero();
                    }
                }
                throw new Exception(string.Format("invalid date: {0}, {1}, {2}, {3}", date, dow, lastOrNext, includeToday));
            }         
        }
        public static DateTime GetNextMonthDay(this DateTime date, int dayOfMonth)
        {
            int month = date.Month;
            int day = date.Day;
            // The target day is clamped to the month's length, and a date already on or past it
            // rolls to next month. Example: 31 January with dayOfMonth 30 clamps to 30; 31 is not
            // below it, so the result is 28 or 29 February.
            if (day < Math.Min(dayOfMonth, DateTime.DaysInMonth(date.Year, month)))
            {
                return new DateTime(date.Year, month, Math.Min(dayOfMonth, DateTime.DaysInMonth(date.Year, month)));
            }
            else if (month < 12)
            {
                return new DateTime(date.Year, month+1, Math.Min(dayOfMonth, DateTime.DaysInMonth(date.Year, month + 1)));
            }
            else
            {
                // December rolls over to January of the following year; all results carry no time
                // of day.
                return new DateTime(date.Year+ 1, 1, Math.Min(dayOfMonth, DateTime.DaysInMonth(date.Year + 1, 1)));
            }
        }
        /// <summary>
        /// Seconds relative to time1970 with no Kind conversion, so the input is taken as local
        /// time; fractional seconds are truncated.
        /// </summary>
        public static long GetTimeStamp(DateTime dateTime)
        {
            //默认时区
            return (long)(dateTime - time1970).TotalSeconds;
        }
        /// <summary>
        /// Inverse of GetTimeStamp; the result is in the same local frame as time1970.
        /// </summary>
        public static DateTime CreateTimeByTimeStamp(long seconds)
        {
            //默认时区
            return time1970.AddSeconds(seconds);
        }
    }
}
