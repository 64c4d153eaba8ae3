/*
 * Names nine refresh kinds numbered 0 to 8, with None as zero.
 */
using System;

namespace Destiny.Game
{
  public enum SpecialShopRefreshType
  {
    None,
    Daily,
    DayOfWeek,
    DayOfMonth,
    DayOfYear,
    LimitDays,
    LimitAndRefreshDaily,
    Interval,
    Scheduled
  }
}
