/*
 * Idle is set to −1, so the zero default is None rather than Idle, and Reviving ends the list at
 * 5.
 */
namespace Destiny.Game
{
  public enum TreasuremapGamerStatus
  {
    Idle = -1,
    None,
    Prepare,
    Path,
    Node,
    Done,
    Reviving
  }
}
