/*
 * Blingbling is 4, so the explicit Astrology = 5 matches implicit order.
 */
namespace Destiny.Game
{
    public enum MiJingCardType
    {
        None,
        Copper,
        Silver,
        Gold,
        Blingbling,
        Astrology = 5,
    }
}
