/*
 * Names three line kinds: None is 0, Normal is 1 and Higher is 2.
 */
namespace Destiny.Game
{
  public enum TechnologyProductLineType
  {
    None,
    Normal,
    Higher
  }
}
