using System;

namespace Destiny.Game
{
    /// <summary>
    /// The fighting power of an equipment piece: the sum of the attribute values it gives.
    /// </summary>
    public static class FightingHelper
    {
        /// <summary>
        /// The fighting power of the item's base attributes; 0 for an unknown item.
        /// </summary>
        public static int GetFighting(ItemSource source)
        {
            if (source == null || source.AttributeTable == null)
            {
                return 0;
            }
            double total = 0;
            foreach (AttributeValue attribute in source.AttributeTable)
            {
                total += attribute.Value;
            }
            return (int)Math.Round(total);
        }

        public static int GetFighting(Item item)
        {
            return item == null ? 0 : GetFighting(item.Data);
        }

        /// <summary>
        /// A worn piece counts its base attributes and its refine attributes.
        /// </summary>
        public static int GetFighting(Equip equip)
        {
            if (equip == null)
            {
                return 0;
            }
            double total = GetFighting(equip.Data);
            foreach (RefineAttributeValue attribute in equip.RefineAttributeTable)
            {
                total += attribute.AttributeValue;
            }
            return (int)Math.Round(total);
        }
    }
}
