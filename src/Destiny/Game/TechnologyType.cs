/*
 * Names two kinds: Forever is 0 and the default, and Temp is 1.
 */
namespace Destiny.Game
{
  public enum TechnologyType
  {
    Forever,
    Temp
  }
}
