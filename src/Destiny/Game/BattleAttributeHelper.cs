using System.Collections.Generic;
using System.Linq;

namespace Destiny.Game
{
    /// <summary>
    /// Copies of attribute values, so that adding to them leaves the table rows they came from unchanged.
    /// </summary>
    public static class BattleAttributeHelper
    {
        public static AttributeValue Clone(this AttributeValue value)
        {
            return new AttributeValue(value.Type, value.Value, value.PercentageValue, value.Flag);
        }

        public static List<AttributeValue> Clone(this List<AttributeValue> list)
        {
            return list.Select(t => t.Clone()).ToList();
        }
    }
}
