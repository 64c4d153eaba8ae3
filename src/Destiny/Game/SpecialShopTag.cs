/*
 * Names four tags numbered 0 to 3, with None as zero.
 */
namespace Destiny.Game
{
  public enum SpecialShopTag
  {
    None,
    Advance,
    TimeLimit,
    Hot
  }
}
