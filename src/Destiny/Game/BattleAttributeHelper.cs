using System.Collections.Generic;

namespace Destiny.Game
{
    /// <summary>
    /// Copies of attribute values, so a battle's changes leave the tables' values alone.
    /// </summary>
    public static class BattleAttributeHelper
    {
        public static AttributeValue Clone(AttributeValue source)
        {
            return new AttributeValue(source.Type, source.Value, source.PercentageValue, source.Flag);
        }

        public static List<AttributeValue> Clone(List<AttributeValue> source)
        {
            return source.ConvertAll(Clone);
        }
    }
}
