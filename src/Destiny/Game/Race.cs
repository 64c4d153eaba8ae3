/*
 * Names four races numbered 0 to 3, with Unknown as the default.
 */
namespace Destiny.Game
{
  public enum Race
  {
    Unknown,
    Human,
    UnDeadType,
    Demon
  }
}
