/*
 * Names seven progress kinds numbered 0 to 6, with Unknown as zero.
 */
namespace Destiny.Game
{
  public enum ProgressType
  {
    Unknown,
    Quest,
    Achievement,
    SpecialActivity,
    WorldQuest,
    AdventureGuide,
    DailyActivity
  }
}
