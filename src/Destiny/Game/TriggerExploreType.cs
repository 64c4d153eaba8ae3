/*
 * Names two kinds: BeforeCreateTeam is 0 and the default, and ClickTimes is 1.
 */
namespace Destiny.Game
{
  public enum TriggerExploreType
  {
    BeforeCreateTeam,
    ClickTimes
  }
}
