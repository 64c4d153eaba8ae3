/*
 * A lendable hero slot with lent and locked flags.
 */
namespace Destiny.Game
{
    public class LendHero_UI
    {
        public bool IsLended;
        public bool IsLocked;
        public Hero Hero;
    }
}
