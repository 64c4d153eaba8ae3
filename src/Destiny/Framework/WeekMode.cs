/*
 * Regular is 0, the default; four other week patterns follow it.
 */
using UnityEngine;

namespace Destiny.Framework
{
    public enum WeekMode
    {
        Regular,
        SingleWeek,
        DoubleWeek,
        FirstWeekOfMonth,
        LastWeekOfMonth
    }
}
