/*
 * Names three modes: None is 0, Normal is 1 and StrongHero is 2.
 */
namespace Destiny.Game
{
  public enum SciamachyMode
  {
    None,
    Normal,
    StrongHero
  }
}
