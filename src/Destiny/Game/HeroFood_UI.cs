/*
 * Pairs a hero with a food item for a feeding screen.
 */
namespace Destiny.Game
{
    public class HeroFood_UI
    {
        public HeroFood_UI()
        {
        }

        public Hero HeroData { get; set; }

        public Item ItemData { get; set; }
    }
}
