/*
 * Names four stone kinds numbered 0 to 3, with Unknown as zero.
 */
namespace Destiny.Game
{
  public enum StoneType
  {
    Unknown,
    Normal,
    Special,
    Battlefield
  }
}
