/*
 * Names three minimap states; Hidden is 0 and the default, and Maximum is 2.
 */
namespace Destiny.Game
{
  public enum MiJingMiniMapStatus
  {
    Hidden,
    Minimum,
    Maximum
  }
}
