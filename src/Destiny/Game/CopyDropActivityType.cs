/*
 * None is 0; the two hero-fragment kinds are 1 and 2.
 */
namespace Destiny.Game
{
    public enum CopyDropActivityType
    {
        None,
        HeroFragmentChance,
        HeroFragmentNumberRatio
    }
}
