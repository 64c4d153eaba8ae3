namespace Destiny.Game
{
    using System;
    using System.Collections.Generic;
    using Destiny.Framework;
    using ProtoBuf;

    /// <summary>
    /// One shop of the gamer: its goods on sale now, its refresh count and times.
    /// </summary>
    [ProtoContract]
    public class Shop
    {
        [ProtoMember(1)]
        public int ShopID;

        [ProtoMember(2)]
        public List<ShopSale> SaleList = new List<ShopSale>();

        [ProtoMember(3)]
        public int DailyRefreshTimes;

        [ProtoMember(4)]
        public DateTime NextRefreshTime;

        [ProtoMember(5)]
        public DateTime ExpireTime;

        public ShopSource Data { get { return SourceCache<ShopSource>.GetSource(this.ShopID); } }

        /// <summary>
        /// Manual refreshes left today.
        /// </summary>
        public int RemainTimes { get { return this.Data.RefreshTimes - this.DailyRefreshTimes; } }
    }
}
