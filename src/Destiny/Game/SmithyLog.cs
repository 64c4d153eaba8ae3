using System;
using ProtoBuf;

namespace Destiny.Game
{

    /// <summary>
    /// 铁匠系统日志
    /// </summary>
    [ProtoContract]
    public class SmithyLog
    {
        /// <summary>
        /// protobuf-net builds instances through this constructor. Field initializers such as
        /// NextRefreshTime = DateTime.MaxValue apply before deserialized values overwrite them.
        /// </summary>
        public SmithyLog()
        {
        }

        /// <summary>
        /// 铁匠系统编号
        /// </summary>
        [ProtoMember(1)]
        public int SmithyID;

        /// <summary>
        /// 刷新时间
        /// </summary>
        [ProtoMember(2)]
        public DateTime NextRefreshTime = DateTime.MaxValue;

        /// <summary>
        /// 当天已经刷新保存的次数
        /// 刷新一次，次数+1
        /// </summary>
        [ProtoMember(3)]
        public int DailyRefreshTimes;

        /// <summary>
        /// 已扩充的最大物品格子数
        /// 扩充一次，次数+1
        /// </summary>
        [ProtoMember(4)]
        public int ExpandReserveTimes;
    }

}
