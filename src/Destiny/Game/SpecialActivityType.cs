namespace Destiny.Game
{
  /// <summary>
  /// Normal = 0 is the default; MiJing = 1, and the run ends at RMBBuyRMB = 13.
  /// </summary>
  public enum SpecialActivityType
  {
    Normal,
    MiJing,
    DailyLogin,
    DailyCharge,
    TotalCharge,
    TotalDailyCharge,
    DailyVIPBuy,
    FirstLotteryPayOff,
    LotteryExtraItem,
    LotteryOpen,
    CopyDropActivity,
    LoopReward,
    OnlyShow,
    RMBBuyRMB
  }
}
