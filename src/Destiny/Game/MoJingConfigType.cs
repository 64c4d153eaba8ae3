/*
 * Unknow is set to −1, so the zero default of this enum is Normal.
 */
namespace Destiny.Game
{
  public enum MoJingConfigType
  {
    Unknow = -1,
    Normal = 0,
    PvP = 1
  }
}
