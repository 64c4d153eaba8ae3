/*
 * Names three rows numbered 0 to 2, with FrontRow as the default.
 */
namespace Destiny.Game
{
  public enum RowMode
  {
    FrontRow,
    MiddleRow,
    BehindRow
  }
}
