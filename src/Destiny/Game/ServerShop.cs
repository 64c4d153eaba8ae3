using System;
using Destiny.Framework;

using ProtoBuf;

namespace Destiny.Game
{
    /// <summary>
    /// 服务器商店【以激活的
    /// </summary>
    [ProtoContract]
    public class ServerShop
    {
        /// <summary>
        /// 商店配置文件编号
        /// </summary>
        [ProtoMember(1)]
        public int ShopID;

        /// <summary>
        /// 开启时间
        /// </summary>
        [ProtoMember(2)]
        public System.DateTime StartTime;

        /// <summary>
        /// 结束时间
        /// </summary>
        [ProtoMember(3)]
        public System.DateTime EndTime;

        /// <summary>
        /// 数据
        /// </summary>
        public ShopSource Data
        {
            // The shop is looked up on every read, so the result follows whatever the source cache
            // holds right now.
            get { return SourceCache<ShopSource>.GetSource(ShopID); }
        }

        /// <summary>
        /// 是否失效
        /// </summary>
        public bool HasExpired
        {
            // The shop counts as expired from EndTime itself, not only once that time has passed.
            get { return TimeHelper.Now >= EndTime; }
        }
    }
}
