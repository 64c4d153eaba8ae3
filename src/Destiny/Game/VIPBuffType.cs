/*
 * Names three buff kinds: None is 0, Money is 1 and Energy is 2.
 */
namespace Destiny.Game
{
  public enum VIPBuffType
  {
    None,
    Money,
    Energy
  }
}
