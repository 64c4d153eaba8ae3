using System.Collections.Generic;
using Destiny.Framework;

namespace Destiny.Game
{
    /// <summary>
    /// 悬赏NPC
    /// </summary>
    public class WantedHistoryNPC_UI
    {
        /// <summary>
        /// RefreshTick 0 means no refresh countdown has started.
        /// </summary>
        public List<WantedRefreshData> RefreshWantedList = new List<WantedRefreshData>();

        /// <summary>
        /// 刷新CD的时间 0没有开始刷新
        /// </summary>
        public int RefreshTick = 0;
    }

}
