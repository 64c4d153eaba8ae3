/*
 * Names two kinds: Quest is 0 and the default, and SpecialActivity is 1.
 */
namespace Destiny.Game
{
  public enum ProgressTrackType
  {
    Quest,
    SpecialActivity
  }
}
