/*
 * Names three monster states: None is 0, Waiting is 1 and Fighting is 2.
 */
namespace Destiny.Game
{
  public enum MiJingMonsterStatus
  {
    None,
    Waiting,
    Fighting
  }
}
