/*
 * None is 0; AcademyProduceFast is last at 3.
 */
namespace Destiny.Game
{
    public enum MealBuffType
    {
        None,
        HeroAttributeUp,
        GodPowerUp,
        AcademyProduceFast
    }
}
