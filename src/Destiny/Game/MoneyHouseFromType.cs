/*
 * Names three source kinds: Unknown is 0, Hero is 1 and Tech is 2.
 */
namespace Destiny.Game
{
  public enum MoneyHouseFromType
  {
    Unknown,
    Hero,
    Tech
  }
}
