/*
 * Names two skill kinds: GodAttackSkill is 0 and the default, and GodDefendSkill is 1.
 */
namespace Destiny.Game
{
  public enum MobToGodType
  {
    GodAttackSkill,
    GodDefendSkill
  }
}
