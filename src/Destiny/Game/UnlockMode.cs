/*
 * Names nine unlock modes numbered 0 to 8, with None as zero.
 */
namespace Destiny.Game
{
  public enum UnlockMode
  {
    None,
    Level,
    Quest,
    LoginDays,
    GainStone,
    SilverArenaWin,
    AchivementPoint,
    Items,
    RedeemCode
  }
}
