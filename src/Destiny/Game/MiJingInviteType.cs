/*
 * Names three invite kinds: None is 0, Friend is 1 and Guild is 2.
 */
namespace Destiny.Game
{
  public enum MiJingInviteType
  {
    None,
    Friend,
    Guild
  }
}
