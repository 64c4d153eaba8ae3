/*
 * Names three notice kinds: None is 0, System is 1 and Activity is 2.
 */
namespace Destiny.Game
{
  public enum NoticeType
  {
    None,
    System,
    Activity
  }
}
