/*
 * Names three ball kinds: Unknown is 0, HP is 1 and Energy is 2.
 */
namespace Destiny.Game
{
  public enum RandomBallType
  {
    Unknown,
    HP,
    Energy
  }
}
