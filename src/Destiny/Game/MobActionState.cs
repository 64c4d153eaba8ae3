/*
 * Values run from 1 to 10, so the zero default has no name here.
 */
namespace Destiny.Game
{
  public enum MobActionState
  {
    Idle = 1,
    Walk = 2,
    Run = 3,
    Atk = 4,
    Die = 5,
    Destroy = 6,
    CastSkill = 7,
    Win = 8,
    Default = 9,
    SpecialAnimate = 10, 
  }
}
