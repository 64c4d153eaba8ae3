/*
 * Names five effect kinds numbered 0 to 4, with Unknown as zero.
 */
namespace Destiny.Game
{
  public enum StoneEffectType
  {
    Unknown,
    Summon,
    Attack,
    Defence,
    Tactics
  }
}
