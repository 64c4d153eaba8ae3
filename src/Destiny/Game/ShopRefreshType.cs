/*
 * Names three refresh kinds: None is 0, Interval is 1 and Exactly is 2.
 */
namespace Destiny.Game
{
  public enum ShopRefreshType
  {
    None,
    Interval,
    Exactly
  }
}
