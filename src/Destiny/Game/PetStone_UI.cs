/*
 * Pairs pet-stone data with the pet-stone entry for display.
 */
namespace Destiny.Game
{
    public class PetStone_UI
    {
        public PetStone_UI()
        {

        }

        /// <summary>
        /// 精灵石
        /// </summary>
        public PetStoneData PetStoneData { get; set; }

        /// <summary>
        /// 精灵
        /// </summary>
        public PetStone PetStone { get; set; }
    }
}
