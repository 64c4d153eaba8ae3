/*
 * Names four NPC kinds; Normal is 0 and the default, and Event is 3.
 */
namespace Destiny.Game
{
  public enum MiJingNPCType
  {
    Normal,
    Revive,
    Shop,
    Event
  }
}
