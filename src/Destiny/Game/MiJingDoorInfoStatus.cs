/*
 * Names five door states as integers 0 to 4, with None as the zero default.
 */
namespace Destiny.Game
{
  public enum MiJingDoorInfoStatus
  {
    None,
    Open,
    Close,
    ReOpen,
    Broken
  }
}
