/*
 * Names three ranks: Normal is 0 and the default, Elite is 1 and Boss is 2.
 */
namespace Destiny.Game
{
  public enum UnitEliteType
  {
    Normal,
    Elite,
    Boss
  }
}
