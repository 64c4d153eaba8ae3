/*
 * Names three states: None is 0, Active is 1 and Locked is 2.
 */
namespace Destiny.Game
{
  public enum PetStoneConfigStatus
  {
    None,
    Active,
    Locked
  }
}
