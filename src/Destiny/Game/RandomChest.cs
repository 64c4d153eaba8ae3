namespace Destiny.Game
{
    /// <summary>
    /// A chest a copy may drop at random: what it holds, its two values and how many drop.
    /// </summary>
    public class RandomChest
    {
        public ChestType Type;

        public int Value1;

        public int Value2;

        public int MinNumber;

        public int MaxNumber;
    }
}
