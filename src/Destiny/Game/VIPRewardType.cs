/*
 * Names four reward kinds numbered 0 to 3, with None as zero.
 */
namespace Destiny.Game
{
  public enum VIPRewardType
  {
    None,
    Once,
    Daily,
    DailyActivity
  }
}
