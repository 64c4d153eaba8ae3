/*
 * Names reward sources numbered 0 to 34 with no gaps, since no member sets a value.
 */
namespace Destiny.Game
{
  /// <summary>
  /// The DefaultValue attribute is only metadata; default(RewardType) is 0 regardless, and 0 is
  /// Unknown here too.
  /// </summary>
  [System.ComponentModel.DefaultValue(RewardType.Unknown)]
  public enum RewardType
  {
    Unknown,
    Sign,
    Arena,
    ArenaRank,
    ArenaKingsRank,
    FriendGift,
    ArenaBestRank,
    TotalSign,
    ChargeRMB,
    MonthVIPCompensate,
    DailyActivePoint,
    VoidTestRank,
    MonthVIPDaily,
    GuildWant,
    GuildWantFail,
    NewFiveDaysEnd,
    MoJingBagFull,
    HireHero,
    SetShadowHero,
    MiJingReward,
    BindMobile,
    LotteryExtra,
    Achievement,
    SDKGift,
    ArenaDailyWin,
    RankingMatchDailyWin,
    MiJingBossReward,
    MiJingBossTicketPayback,
    DailyActivity,
    MiJingBase,
    Share,
    GuildPointDaily,
    ShareCodeBind,
    ShareCodeBuddyLevelUp,
    ArenaBestKingsRank
  }
}
