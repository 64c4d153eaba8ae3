/*
 * Names three kinds: None is 0, Buff is 1 and Debuff is 2.
 */
namespace Destiny.Game
{
  public enum StoneTempType
  {
    None,
    Buff,
    Debuff
  }
}
