/*
 * Pairs a favourite food entry with a hero definition.
 */
namespace Destiny.Game
{
    public class FavouriteFood_UI
    {
        public FavouriteFood food;
        public HeroSource heroData;
    }
}
