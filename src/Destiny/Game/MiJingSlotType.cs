/*
 * Names two slot kinds: None is 0 and SingleActivity is 1.
 */
namespace Destiny.Game
{
  public enum MiJingSlotType
  {
    None,
    SingleActivity
  }
}
