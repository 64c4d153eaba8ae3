/*
 * Names eight unlock conditions numbered 0 to 7, with None as zero.
 */
namespace Destiny.Game
{
  public enum SystemUnLockCondition
  {
    None,
    Campaign,
    Level,
    CreatedName,
    QuestComplete,
    AirPlane,
    QuestAccept,
    SpecialZuhe
  }
}
