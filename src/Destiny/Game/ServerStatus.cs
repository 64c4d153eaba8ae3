/*
 * Closed is 0 and so is the default, while Unknow sits at 3, not at zero.
 */
namespace Destiny.Game
{
  public enum ServerStatus
  {
    Closed,
    OnGoing,
    Hot,
    Unknow,
    Open,
    ComingSoon
  }
}
