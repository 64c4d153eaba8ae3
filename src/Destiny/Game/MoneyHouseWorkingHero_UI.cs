/*
 * Pairs a hero ID with its working status; both are set once by the constructor.
 */
namespace Destiny.Game
{
    public class MoneyHouseWorkingHero_UI
    {
        public MoneyHouseWorkingHero_UI(MoneyHouseWorkingHeroStatus status, int heroID)
        {
            Status = status;
            HeroID = heroID;
        }

        public MoneyHouseWorkingHeroStatus Status { get; set; }
        public int HeroID { get; set; }
    }
}
