/*
 * Names two trigger kinds: None is 0 and TriggerByWanted is 1.
 */
namespace Destiny.Game
{
  public enum MiJingTriggerType
  {
    None,
    TriggerByWanted
  }
}
