using System.Collections.Generic;

namespace Destiny.Game
{
    /// <summary>
    /// The totals one status or ability made, for the battle statistics.
    /// </summary>
    public class BattleStatisticBuffControl
    {
    }
}
