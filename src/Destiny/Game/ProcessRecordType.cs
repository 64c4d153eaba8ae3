/*
 * Names two kinds: None is 0 and Hero is 1.
 */
namespace Destiny.Game
{
  public enum ProcessRecordType
  {
    None,
    Hero
  }
}
