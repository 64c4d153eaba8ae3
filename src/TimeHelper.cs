/*
 * Provides a server-aligned clock and turns times and second counts into display text. Now derives
 * server time from cached LocalCache values and Unity's realtime clock, and the remaining-time,
 * Unix-time and day helpers read time through Now or GetServerTime. The formatting methods split a
 * second count into units and join the numbers with unit words from TranslationHelper.Translate,
 * so their output depends on the loaded translation table. The class keeps no fields of its own.
 */
using System;

public static class TimeHelper
{
    #region  判断/获取时间

    /// <summary>
    /// 是否已经超时
    /// </summary>
    /// <param name="dt"></param>
    /// <returns></returns>
    public static bool IsTimeOut(DateTime dt)
    {
        // Equality counts as timed out, so a deadline equal to the current server time already
        // reports true.
        int comp = DateTime.Compare(Now, dt);
        if (comp >= 0)
            return true;
        return false;
    }

    public static double GetRemainTime(this DateTime dt)
    {
        // Positive while dt is still ahead of server time and negative once it has passed; a
        // deadline 90 seconds ahead gives 90.0.
        return (dt - Now).TotalSeconds;
    }

    public static double GetTotalTime(DateTime dt1, DateTime dt2)
    {
        // The absolute value makes argument order irrelevant: times 30 seconds apart give 30
        // either way.
        return Math.Abs((dt2 - dt1).TotalSeconds);
    }

    public static DateTime GetServerTime()
    {
        return Now;
    }

    /// <summary>
    /// 获取当前服务器时间
    /// </summary>
    /// <returns></returns>
    public static DateTime Now
    {
        get
        {
            // Now has two sources: the device clock plus the cached offset, or the cached server
            // time advanced by Unity's realtime clock since ClientStartTime. _getCurrentOffset
            // recomputes the offset from the second source. When the two offsets differ by 30
            // seconds or more, the device clock has moved since the offset was stored, so the
            // realtime-based value is used because it does not follow device clock changes.
            var offsetTime = (float)LocalCache.ClientOffsetTime;
            if (Math.Abs(_getCurrentOffset - offsetTime) >= 30)
            {
                return LocalCache.ServerDateTime.AddSeconds(UnityEngine.Time.realtimeSinceStartup - LocalCache.ClientStartTime);
            }
            else
            {
                // Within the 30-second tolerance the result follows the device clock shifted by
                // the cached offset; an offset of -5 gives device time minus five seconds.
                return DateTime.Now.AddSeconds(offsetTime);
            }
        }
    }

    /// <summary>
    /// Seconds by which the realtime-extrapolated server time is ahead of the device clock,
    /// compared against LocalCache.ClientOffsetTime in Now.
    /// </summary>
    private static double _getCurrentOffset
    {
        get
        {
            var tt = UnityEngine.Time.realtimeSinceStartup - LocalCache.ClientStartTime;
            var dt = LocalCache.ServerDateTime.AddSeconds(tt);
            return (dt - DateTime.Now).TotalSeconds;
        }
    }

    /// <summary>
    /// 获取时间Unix
    /// </summary>
    /// <returns></returns>
    public static long GetUnixTime()
    {
        long result = 0;
        // The Unix epoch is converted to local time so it can be subtracted from Now, a
        // local-clock value; the long cast drops the fractional second.
        System.DateTime startTime = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));
        result = (long)(TimeHelper.GetServerTime() - startTime).TotalSeconds;
        return result;
    }


    //获取指定时间的Unix
    public static long GetUnixTimeByTime(System.DateTime time)
    {
        long result = 0;
        System.DateTime startTime = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));
        // Same epoch handling as GetUnixTime, so time is expected in the device's local zone.
        result = (long)(time - startTime).TotalSeconds;
        return result;
    }

    /// <summary>
    /// 获取当前服务器日期(零点)
    /// </summary>
    public static DateTime Today
    {
        get
        {
            return Now.Date;
        }
    }
    #endregion


    #region 时间文字描述

    /// <summary>
    /// 获取剩余时间的文字显示
    /// </summary>
    /// <param name="remainSeconds">剩余秒数</param>
    /// <returns></returns>
    public static string GetRemainTimeStr(int remainSeconds)
    {
        // hour and minute are totals, not remainders. The branch order keeps them small: hour is
        // read only when day is 0, so it is under 24, and minute only when hour is 0, so it is
        // under 60.
        int day = remainSeconds / (24 * 60 * 60);
        int hour = remainSeconds / (60 * 60);
        int minute = remainSeconds / 60;

        var day_str = TranslationHelper.Translate("Msg_T");
        var hour_str = TranslationHelper.Translate("Msg_XS");
        var minute_str = TranslationHelper.Translate("Msg_FZ");
        // Buckets give an upper bound: 100000 seconds is day 1 and gives "<2" days, 3700 seconds
        // gives "<2" hours, 59 seconds gives "<1" minute. Exactly 30 days falls in the "<30"
        // bucket, since only more than 30 takes the first branch.
        if (day > 30)
            return string.Format(">30{0}", day_str);
        else if (day >= 15)
            return string.Format("<30{0}", day_str);
        else if (day >= 7)
            return string.Format("<15{0}", day_str);
        else if (day >= 1)
            return string.Format("<{0}{1}", day + 1, day_str);
        else if (hour > 0)
            return string.Format("<{0}{1}", hour + 1, hour_str);
        else
            return string.Format("<{0}{1}", minute + 1, minute_str);
    }


    /// <summary>
    /// 获取剩余时间的文字显示
    /// </summary>
    /// <param name="remainSeconds">剩余秒数</param>
    /// <returns></returns>
    public static string GetRemainTimeText(int remainSeconds)
    {
        int day = remainSeconds / (24 * 60 * 60);
        int hour = remainSeconds / (60 * 60);
        int minute = remainSeconds / 60;

        // There are three tiers: whole hours with the hour word (7199 gives 1), mm:ss through
        // GetRemainTimeStr2 from one minute up to an hour, and a bare two-digit second count below
        // a minute (7 gives "07").
        if (hour >= 1)
            return string.Format("{0}" + TranslationHelper.Translate("Msg_XS") + "", hour);
        else if (minute >= 1)
            return GetRemainTimeStr2(remainSeconds);
        else
            return remainSeconds >= 10 ? remainSeconds.ToString() : "0" + remainSeconds;
    }

    /// <summary>
    /// 获取剩余时间的文字显示
    /// </summary>
    /// <param name="remainTime">剩余秒数</param>
    /// <returns></returns>
    public static string GetRemainTimeStr2(int remainTime)
    {
        var minute = remainTime / 60;
        int second = remainTime % 60;
        // Minutes are not wrapped at 60, so 3725 seconds gives "62:05".
        return string.Format("{0}:{1}", minute >= 10 ? minute.ToString() : "0" + minute, second >= 10 ? second.ToString() : "0" + second);
    }


    /// <summary>
    /// 获取剩余时间的文字显示
    /// </summary>
    /// <param name="remainTime">剩余秒数</param>
    /// <returns></returns>
    public static string GetRemainTimeStr3(this int remainTime)
    {
        // Negative input clamps to 00:00:00, and hours are not wrapped at 24, so 90061 seconds
        // gives "25:01:01".
        remainTime = Math.Max(0, remainTime);
        int sec = remainTime % 60;
        int min = remainTime / 60 % 60;
        int hour = remainTime / 60 / 60;
        return string.Format("{0}:{1}:{2}", hour.ToString("00"), min.ToString("00"), sec.ToString("00"));
    }

    /// <summary>
    /// 获取剩余时间的文字显示
    /// </summary>
    /// <param name="remainTime">剩余秒数</param>
    /// <returns></returns>
    public static string GetRemainTimeStr4(int remainTime)
    {
        int min = remainTime / 60 % 60;
        int hour = remainTime / 60 / 60;
        // Seconds are dropped rather than rounded: 3725 seconds gives "01:02".
        return string.Format("{0}:{1}", hour.ToString("00"), min.ToString("00"));
    }

    /// <summary>
    /// 获取剩余时间的文字显示
    /// </summary>
    /// <param name="remainSeconds">剩余秒数</param>
    /// <returns></returns>
    public static string GetRemainTimeStr5(int remainSeconds)
    {
        // Each field is a remainder within its larger unit; 93784 seconds splits into 1 day, 2
        // hours, 3 minutes, 4 seconds.
        int second = remainSeconds % 60;
        int minute = remainSeconds / 60 % 60;
        int hour = remainSeconds / 60 / 60 % 24;
        int day = remainSeconds / 60 / 60 / 24;
        var day_str = TranslationHelper.Translate("Msg_T");
        var hour_str = TranslationHelper.Translate("Msg_XS");
        var minute_str = TranslationHelper.Translate("Msg_F");
        var second_str = TranslationHelper.Translate("Msg_M");
        // Shows the two largest units, so 93784 gives only the day and hour parts. The day branch
        // keeps the hour even when it is 0, while the hour and minute branches drop a zero
        // trailing unit.
        if (day >= 1)
            return string.Format("{0}{1}{2}{3}", day, day_str, hour, hour_str);
        else if (hour > 0)
        {
            if (minute > 0)
                return string.Format("{0}{1}{2}{3}", hour, hour_str, minute, minute_str);
            else
                return string.Format("{0}{1}", hour, hour_str);
        }
        else
        {
            if (second > 0)
                return string.Format("{0}{1}{2}{3}", minute, minute_str, second, second_str);
            else
                return string.Format("{0}{1}", minute, minute_str);
        }

    }


    /// <summary>
    /// 获取剩余时间的文字显示
    /// </summary>
    /// <param name="endTime">结束时间</param>
    /// <returns></returns>
    public static string GetRemainTimeStr6(DateTime endTime)
    {
        TimeSpan ts1 = new TimeSpan(GetServerTime().Ticks);
        TimeSpan ts2 = new TimeSpan(endTime.Ticks);
        // Duration makes the span absolute, so an endTime already past shows elapsed time in the
        // same format.
        TimeSpan ts3 = ts1.Subtract(ts2).Duration();

        // Each branch lists every unit from the largest non-zero one down to seconds, zeros
        // included.
        if (ts3.Days > 0)
        {
            return string.Format(
                "{0}" + TranslationHelper.Translate("Msg_T") + "{1}" + TranslationHelper.Translate("Msg_XS") + "{2}" + TranslationHelper.Translate("Msg_F") + "{3}" + TranslationHelper.Translate("Msg_M") + "", ts3.Days,
                ts3.Hours, ts3.Minutes, ts3.Seconds);
        }
        else if (ts3.Hours > 0)
        {
            return string.Format(
                "{0}" + TranslationHelper.Translate("Msg_XS") + "{1}" + TranslationHelper.Translate("Msg_F") + "{2}" + TranslationHelper.Translate("Msg_M") + "", ts3.Hours, ts3.Minutes,
                ts3.Seconds);
        }
        else
        {
            return string.Format(
                "{0}" + TranslationHelper.Translate("Msg_F") + "{1}" + TranslationHelper.Translate("Msg_M") + "", ts3.Minutes,
                ts3.Seconds);
        }
    }


    /// <summary>
    /// 获取剩余时间的文字显示
    /// </summary>
    /// <param name="remainSeconds">剩余秒数</param>
    /// <returns></returns>
    public static string GetRemainTimeStr7(int remainSeconds)
    {
        //第7种样式，例如3天. 或者 12小时  或者 8分钟
        int hour = remainSeconds / (60 * 60);
        // day stays fractional so the last branch rounds instead of truncating: 138240 seconds is
        // 1.6 days and prints "2".
        float day = (float)remainSeconds / 60 / 60 / 24;
        int minute = remainSeconds / 60;

        // Under an hour this shows whole minutes (59 seconds gives 0), under a day whole hours
        // from 1 to 23, otherwise the rounded day count.
        if (hour < 1)
        {
            return minute + "" + TranslationHelper.Translate("Msg_FZ") + "";
        }
        else if (day < 1)
        {
            return hour + "" + TranslationHelper.Translate("Msg_XS") + "";
        }
        else
        {
            return day.ToString("f0") + "" + TranslationHelper.Translate("Msg_T") + "";
        }
    }

    /// <summary>
    /// 比较两个时间是否是同一天
    /// </summary>
    /// <param name="time1"></param>
    /// <param name="time2"></param>
    /// <returns></returns>
    public static bool IsTimeOneDay(System.DateTime time1, System.DateTime time2)
    {
        // Compares calendar fields only, so the time of day and DateTimeKind are ignored.
        return time1.Year == time2.Year && time1.Month == time2.Month && time1.Day == time2.Day;
    }
    #endregion



    /// <summary>
    /// 获取星期文字
    /// </summary>
    /// <param name="week"></param>
    /// <param name="defaultText"></param>
    /// <returns></returns>
    public static string ToWeekDayText(int week, string defaultText = "")
    {
        // Only the empty string selects the translated default prefix; a null prefix is kept and
        // concatenates as empty.
        if (defaultText == string.Empty)
            defaultText = TranslationHelper.Translate("Msg_Z");
        // One subtraction folds 7 to 13 back onto 0 to 6; values of 14 or more, or below 0, match
        // no case and return the prefix alone.
        if (week > 6)
        {
            week -= 7;
        }
        string fileText = string.Empty;
        switch (week)
        {
            case 0: fileText = string.Empty + TranslationHelper.Translate("Msg_RI") + ""; break;
            case 1: fileText = string.Empty + TranslationHelper.Translate("Msg_Y") + ""; break;
            case 2: fileText = string.Empty + TranslationHelper.Translate("Msg_E") + ""; break;
            case 3: fileText = string.Empty + TranslationHelper.Translate("Msg_S") + ""; break;
            case 4: fileText = string.Empty + TranslationHelper.Translate("Msg_SI") + ""; break;
            case 5: fileText = string.Empty + TranslationHelper.Translate("Msg_W") + ""; break;
            case 6: fileText = string.Empty + TranslationHelper.Translate("Msg_L") + ""; break;
        }

        return defaultText + fileText;
    }

    /// <summary>
    /// 获取时间范围文本
    /// </summary>
    /// <param name="spanTime"></param>
    /// <returns></returns>
    public static string GetTimeDurationSpanTxt(Destiny.Game.TimeDurationSpan spanTime)
    {
        return string.Format("{0}" + TranslationHelper.Translate("Msg_D") + "~{1}" + TranslationHelper.Translate("Msg_D") + "", spanTime.StartMinute / 60, spanTime.EndMinute / 60);
    }


    //项目获取当前时间显示格式 
    public static string ToTimeDisplay(this DateTime datetime, string format = "")
    {
        // An empty format selects the default month-day and hour:minute pattern, with translated
        // unit words embedded in the format string.
        if (format == string.Empty)
            format = "MM" + TranslationHelper.Translate("Msg_YUE") + "dd" + TranslationHelper.Translate("Msg_RI") + "  HH:mm";
        return datetime.ToString(format);
    }


    //项目显示年月日
    public static string ToYearDisplay(this DateTime datetime)
    {
        string format = string.Format("yy{0}MM{1}dd{2}", TranslationHelper.Translate("Msg_NIAN"), TranslationHelper.Translate("Msg_YUE"), TranslationHelper.Translate("Msg_RI"));
        return datetime.ToString(format);
    }


    /// <summary>
    /// 获取剩余的天数
    /// </summary>
    /// <param name="datetime"></param>
    /// <returns></returns>
    public static int GetRemainDays(this DateTime datetime)
    {
        double timeLeft = TimeHelper.GetRemainTime(datetime);
        // Ceiling counts any partial day as a full one: 90000 seconds left gives 2, one second
        // gives 1, and a passed deadline gives 0 or less.
        int day = (int)Math.Ceiling((timeLeft / 60 / 60 / 24));
        return day;
    }


    public static string GetLastTime(this DateTime datetime)
    {
        // Elapsed seconds are absolute, so a future datetime is measured the same way as a past
        // one.
        int remainingSecond = (int)TimeHelper.GetTotalTime(datetime, TimeHelper.GetServerTime());
        int day = remainingSecond / (24 * 60 * 60);
        int hour = remainingSecond / (60 * 60);
        int minute = remainingSecond / 60;
        string day_str = TranslationHelper.Translate(string.Empty + TranslationHelper.Translate("Msg_T") + "");
        string hour_str = TranslationHelper.Translate(string.Empty + TranslationHelper.Translate("Msg_XS") + "");
        string minute_str = TranslationHelper.Translate(string.Empty + TranslationHelper.Translate("Msg_FZ") + "");

        // Only the largest non-zero unit is shown, followed by the Msg_YQ text. Under a minute,
        // the raw second count uses Msg_MYQ instead.
        if (day > 0)
            return string.Format("{0}{1}" + TranslationHelper.Translate("Msg_YQ") + "", day, day_str);
        if (hour > 0)
            return string.Format("{0}{1}" + TranslationHelper.Translate("Msg_YQ") + "", hour, hour_str);
        if (minute > 0)
            return string.Format("{0}{1}" + TranslationHelper.Translate("Msg_YQ") + "", minute, minute_str);
        return string.Format("{0}" + TranslationHelper.Translate("Msg_MYQ") + "", remainingSecond);
    }


    /// <summary>
    /// 获取剩余时间的文字显示
    /// </summary>
    /// <param name="remainSeconds">剩余秒数</param>
    /// <returns></returns>
    public static string GetTimeText(int remainSeconds)
    {
        int second = remainSeconds % 60;
        int minute = remainSeconds / 60 % 60;
        int hour = remainSeconds / 60 / 60 % 24;
        int day = remainSeconds / 60 / 60 / 24;

        var day_str = TranslationHelper.Translate("Msg_T");
        var hour_str = TranslationHelper.Translate("Msg_XS");
        var minute_str = TranslationHelper.Translate("Msg_F");
        var second_str = TranslationHelper.Translate("Msg_M");
        // Only the largest non-zero unit is shown, truncated: 7199 seconds gives 1 hour and 0
        // gives 0 seconds.
        if (day >= 1)
            return string.Format("{0}{1}", day, day_str);
        else if (hour > 0)
            return string.Format("{0}{1}", hour, hour_str);
        else if (minute > 0)
            return string.Format("{0}{1}", minute, minute_str);
        else
            return string.Format("{0}{1}", second, second_str);
    }

    /// <summary>
    /// 取得时间,精确到小时
    /// </summary>
    /// <param name="remainSeconds"></param>
    /// <returns></returns>
    public static string GetTimeText2(int remainSeconds)
    {
        int minute = remainSeconds / 60 % 60;
        int hour = remainSeconds / 60 / 60 % 24;
        int day = remainSeconds / 60 / 60 / 24;

        var day_str = TranslationHelper.Translate("Msg_T");
        var hour_str = TranslationHelper.Translate("Msg_XS");
        var minute_str = TranslationHelper.Translate("Msg_FZ");
        // Seconds are ignored, and below an hour the minute count is raised to at least 1, so 30
        // seconds shows as 1 minute.
        if (day >= 1)
            return string.Format("{0}{1}", day, day_str);
        else if (hour > 0)
            return string.Format("{0}{1}", hour, hour_str);

        //最低时间1分钟
        minute = UnityEngine.Mathf.Max(1, minute);
        return string.Format("{0}{1}", minute, minute_str);
    }
}
