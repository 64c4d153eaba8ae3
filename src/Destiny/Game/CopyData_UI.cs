namespace Destiny.Game
{
    public class CopyData_UI
    {

        public CopyData_UI()
        {
        }

        /// <summary>
        /// 副本ID
        /// </summary>
        public int CopyID { get; set; }

        /// <summary>
        /// Looked up on every access; returns whatever the cache holds for CopyID.
        /// </summary>
        public CopySource Data
        {
            get
            {
                return Destiny.Framework.SourceCache<CopySource>.GetSource(CopyID);
            }
        }


        /// <summary>
        /// 地图返回的X坐标
        /// </summary>
        public int MapX { get; set; }

        /// <summary>
        /// 地图返回的Y坐标
        /// </summary>
        public int MapY { get; set; }

        /// <summary>
        /// 副本的星级
        /// </summary>
        public int StarLevel { get; set; }

        /// <summary>
        /// 当日挑战次数
        /// </summary>
        public int DailyTimes { get; set; }

        /// <summary>
        /// 当天购买的挑战次数
        /// </summary>
        public int DailyBuyTimes { get; set; }

        /// <summary>
        /// 已经完成的星级
        /// </summary>
        public int MaxFinishedLevel { get; set; }
    }
}
