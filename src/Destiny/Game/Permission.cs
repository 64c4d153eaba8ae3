/*
 * Values run from 1 to 6, which leaves the zero default without a name.
 */
namespace Destiny.Game
{
  public enum Permission
  {
    ChangeTitle = 1,
    Kick,
    ChangeAnnouncement,
    Approval,
    Dissolve,
    ChangeIcon
  }
}
