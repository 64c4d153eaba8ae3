/*
 * Names three guard kinds: Normal is 0 and the default, Guard is 1 and Attack is 2.
 */
namespace Destiny.Game
{
  public enum NPCGuardType
  {
    Normal,
    Guard,
    Attack
  }
}
