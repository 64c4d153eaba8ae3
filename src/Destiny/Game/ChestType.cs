/*
 * Unknown is 0; HP, Energy, Money and Item take 1 to 4.
 */
namespace Destiny.Game
{
    public enum ChestType
    {
        Unknown = 0,
        HP,
        Energy,
        Money,
        Item
    }
}
