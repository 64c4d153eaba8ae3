/*
 * Values run from 0 to 7; AbilityForbidden is then set to 9, which leaves 8 unnamed, and the
 * remaining members count up to 13.
 */
namespace Destiny.Game
{
  public enum RankingMatchScuffleMode
  {
    None,
    BasicRoleForbidden,
    BasicRoleRequire,
    MaleRequire,
    FemaleRequire,
    HeroRequire,
    AbilityCoolDownDouble,
    CanNotUseDestiny,
    AbilityForbidden = 9,
    IntervalExplode,
    FormationExchange,
    DamageCritical,
    SummonBloodOne
  }
}
