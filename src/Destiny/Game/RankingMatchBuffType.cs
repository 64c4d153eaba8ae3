/*
 * Names three buff kinds: None is 0, IncreaseDamage is 1 and IncreaseTakingDamage is 2.
 */
namespace Destiny.Game
{
  public enum RankingMatchBuffType
  {
    None,
    IncreaseDamage,
    IncreaseTakingDamage
  }
}
