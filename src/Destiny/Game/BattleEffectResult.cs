using System.Collections.Generic;

namespace Destiny.Game
{
    /// <summary>
    /// What one battle effect did: its value and the units it touched.
    /// </summary>
    public class BattleEffectResult
    {
    }
}
