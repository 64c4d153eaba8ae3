/*
 * Names three display kinds: Always is 0 and the default, Server is 1 and GamerRandom is 2.
 */
namespace Destiny.Game
{
  public enum ShopDisplayType
  {
    Always,
    Server,
    GamerRandom
  }
}
