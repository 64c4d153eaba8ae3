using System;

namespace Destiny.Game
{
    /// <summary>
    /// One change of a unit's HP: damage (negative) or healing, and where it came from.
    /// </summary>
    public class BattleDamage
    {
    }
}
