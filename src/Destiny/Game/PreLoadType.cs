/*
 * Names ten preload kinds numbered 0 to 9, with None as zero.
 */
namespace Destiny.Game
{
  public enum PreLoadType
  {
    None,
    BattleMap,
    Effect,
    Model,
    Other,
    Tower,
    UI,
    ZoneEffect,
    ZoneMap,
    ZoneUnit
  }
}
