/*
 * Names two unit kinds: Normal is 0 and the default, and Trigger is 1.
 */
namespace Destiny.Game
{
  public enum UnitType
  {
    Normal,
    Trigger
  }
}
