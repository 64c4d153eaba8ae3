/*
 * Names four titles numbered 0 to 3, with Unknown as zero.
 */
namespace Destiny.Game
{
  public enum Title
  {
    Unknown,
    Leader,
    Governor,
    Normal
  }
}
