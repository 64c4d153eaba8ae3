namespace Destiny.Game
{
  /// <summary>
  /// Normal = 0 is the default; MiJing = 1, RMBBuyRMB = 13, then the later activities.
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
    RMBBuyRMB,
    AchievementPiont,
    DragonTrain,
    VIPGiftAndDailyCharge,
    VallyRecharge
  }
}
