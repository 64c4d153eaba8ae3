/*
 * D is 0 and SSS is 6, so comparing values orders the rarities from D upward.
 */
namespace Destiny.Game
{
  public enum QuestRarity
  {
    D,
    C,
    B,
    A,
    S,
    SS,
    SSS
  }
}
