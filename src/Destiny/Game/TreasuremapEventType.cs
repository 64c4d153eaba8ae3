/*
 * Names five event kinds numbered 0 to 4, with Nothing as the default.
 */
namespace Destiny.Game
{
  public enum TreasuremapEventType
  {
    Nothing,
    Chest,
    Boss,
    Lucky,
    Trap
  }
}
