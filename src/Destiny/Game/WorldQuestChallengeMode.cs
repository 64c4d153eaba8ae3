namespace Destiny.Game
{
  /// <summary>
  /// The condition on the team a world quest's challenge copy is fought with.
  /// </summary>
  public enum WorldQuestChallengeMode
  {
    None,
    NumberLimit,
    BasicRoleForbidden,
    BasicRoleRequire,
    HeroRequire,
    FemaleRequire,
    MaleRequire
  }
}
