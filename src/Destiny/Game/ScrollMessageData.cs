using System;

namespace Destiny.Game
{
    /// <summary>
    /// 跑马灯数据
    /// </summary>
    public class ScrollMessageData
    {
        /// <summary>
        /// Holds the announcement text with its play count and its start and end times.
        /// </summary>
        public ScrollMessageData()
        {
        }

        /// <summary>
        /// 消息代码
        /// </summary>
        public string Code { get; set; }

        /// <summary>
        /// 消息内容
        /// </summary>
        public string Message { get; set; }

        /// <summary>
        /// 播放次数
        /// </summary>
        public int PlayTimes { get; set; }

        /// <summary>
        /// 开始时间
        /// </summary>
        public DateTime StartTime { get; set; }

        /// <summary>
        /// 结束时间
        /// </summary>
        public DateTime EndTime { get; set; }
    }
}
