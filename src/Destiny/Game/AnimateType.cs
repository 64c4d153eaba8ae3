/*
 * Animation names, all implicitly numbered: default(AnimateType) is Attack01 (0), while None is
 * 14. Inserting a name renumbers every name after it, e.g. Walk is 31.
 */
namespace Destiny.Game
{
    public enum AnimateType
    {
        Attack01,
        Attack02,
        Dead,
        Idle,
        Run,
        Skill01,
        Skill02,
        Skill03,
        Skill04,
        Skill05,
        Skill06,
        Skill07,
        Takeattack,
        Win,
        None,
        Attack03,
        Attack04,
        Attack05,
        Attack06,
        Attack07,
        Attack08,
        Attack09,
        Attack10,
        Plot01,
        Plot02,
        Plot03,
        stunt,
        stunt1,
        Idle01,
        Idle02,
        Plot04,
        Walk
    }
}
