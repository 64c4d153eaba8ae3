/*
 * AttributeType aliases share keys: PhysicalDefend and PhysicalDefense both map to 12.
 */
using System.Collections.Generic;

namespace Destiny.Game
{
    public interface ICombatUser
    {
        Dictionary<AttributeType, AttributeValue> AttributeTable { get; set; }
    }
}
