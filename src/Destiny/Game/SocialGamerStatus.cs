/*
 * Names four states numbered 0 to 3, with Friend as the zero default.
 */
namespace Destiny.Game
{
  public enum SocialGamerStatus
  {
    Friend,
    Delete,
    Apply,
    Search
  }
}
