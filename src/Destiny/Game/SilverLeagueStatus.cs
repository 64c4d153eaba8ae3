/*
 * Names seven states numbered 0 to 6 in the order listed, with None as zero.
 */
namespace Destiny.Game
{
  public enum SilverLeagueStatus
  {
    None,
    Melee,
    WaitEliminationPhase1,
    EliminationPhase1,
    WaitEliminationPhase2,
    EliminationPhase2,
    ShowResult
  }
}
