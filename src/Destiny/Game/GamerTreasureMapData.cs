namespace Destiny.Game
{
    using System.Collections.Generic;

    /// <summary>
    /// The gamer's treasure map expeditions: the queues listed, the maps queried and the queue counters.
    /// </summary>
    public class GamerTreasureMapData
    {
        public List<TreasuremapDisplay> MapDisplayList = new List<TreasuremapDisplay>();

        public List<Treasuremap> MapList = new List<Treasuremap>();

        public int BuyQueueNumber;

        public int DailyQuickFinishTimes;

        public bool HasData;

        /// <summary>
        /// The queues given at the start plus those bought.
        /// </summary>
        public int TotalQueueNumber { get { return GlobalVar.TreasuremapInitNumber + this.BuyQueueNumber; } }
    }
}
