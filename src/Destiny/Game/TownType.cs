/*
 * Names five town kinds numbered 0 to 4, with Town as the default.
 */
namespace Destiny.Game
{
  public enum TownType
  {
    Town,
    Adventure,
    Explore,
    Normal,
    Transport
  }
}
