/*
 * Unknown is 0, so One through Four carry the values 1 to 4.
 */
namespace Destiny.Game
{
  public enum MoJingType
  {
    Unknown,
    One,
    Tow,
    Three,
    Four
  }
}
