/*
 * Pairs a hero with an equipment item for a wear screen.
 */
namespace Destiny.Game
{
    public class EquipWear_UI
    {
        public EquipWear_UI()
        {

        }

        public Hero HeroData { get; set; }

        public Item EquipItem { get; set; }
    }
}
