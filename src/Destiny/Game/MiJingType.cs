/*
 * Names seven kinds numbered 0 to 6, with None as zero.
 */
namespace Destiny.Game
{
  public enum MiJingType
  {
    None,
    Hero,
    Money,
    Equip,
    Ability,
    Treasure,
    Guild
  }
}
