/*
 * Names four share kinds numbered 0 to 3, with None as zero.
 */
namespace Destiny.Game
{
  public enum ShareType
  {
    None,
    GainHero,
    ZoneClear,
    GainFashion
  }
}
