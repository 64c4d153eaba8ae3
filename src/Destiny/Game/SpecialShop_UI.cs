/*
 * Wraps a special shop source definition passed in at construction.
 */
using Destiny.Framework;

namespace Destiny.Game
{
    public class SpecialShop_UI
    {
        public SpecialShopSource ItemData;

        public SpecialShop_UI(SpecialShopSource argData)
        {
            ItemData = argData;
        }
    }
}
