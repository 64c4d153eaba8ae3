/*
 * Names three team kinds: None is 0, MiJing is 1 and Duel is 2.
 */
namespace Destiny.Game
{
  public enum TeamType
  {
    None,
    MiJing,
    Duel
  }
}
