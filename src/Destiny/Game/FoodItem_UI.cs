/*
 * Describes one food item for feeding: ID, count, ratio and base experience.
 */
namespace Destiny.Game
{
    public class FoodItem_UI
    {
        public FoodItem_UI()
        {

        }

        /// <summary>
        /// 物品ID
        /// </summary>
        public int ItemID { get; set; }

        /// <summary>
        /// 物品数量
        /// </summary>
        public int Number { get; set; }

        /// <summary>
        /// 比率
        /// </summary>
        public int Ratio { get; set; }

        /// <summary>
        /// 基础经验
        /// </summary>
        public int BaseExp { get; set; }


        public Item Item
        {
            get
            {
                // Built fresh on each access, so edits to the returned Item do not change ItemID
                // or Number.
                return new Item(ItemID, Number);
            }
        }
    }
}
