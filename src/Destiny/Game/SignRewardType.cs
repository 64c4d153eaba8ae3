/*
 * Names three reward kinds: Unknown is 0, Item is 1 and GameValue is 2.
 */
namespace Destiny.Game
{
  public enum SignRewardType
  {
    Unknown,
    Item,
    GameValue
  }
}
