/*
 * None is 0, so One through Three carry the values 1 to 3.
 */
namespace Destiny.Game
{
  public enum StoneGearType
  {
    None,
    One,
    Two,
    Three
  }
}
