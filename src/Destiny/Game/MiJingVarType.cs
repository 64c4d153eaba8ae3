/*
 * Names three variable kinds: None is 0, BattleTimes is 1 and WinTimes is 2.
 */
namespace Destiny.Game
{
  public enum MiJingVarType
  {
    None,
    BattleTimes,
    WinTimes
  }
}
