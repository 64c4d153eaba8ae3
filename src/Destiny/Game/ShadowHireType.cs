/*
 * Names four hire kinds numbered 0 to 3, with None as zero.
 */
namespace Destiny.Game
{
  public enum ShadowHireType
  {
    None,
    World,
    Friend,
    Guild
  }
}
