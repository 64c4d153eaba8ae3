/*
 * Sets explicit, contiguous values from 0 to 6, and Unknown is the zero default.
 */
namespace Destiny.Game
{
  public enum MobAttributeType
  {
    Unknown = 0,
    Defend = 1,
    PhysicalShortRange = 2,
    PhysicalLongRange = 3,
    MagicLongRange = 4,
    MagicShortRange = 5,
    Assist = 6
  }
}
