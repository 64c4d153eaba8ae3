/*
 * Protobuf contract for one special-shop offer: its time window, purchase cap, display flags and
 * the items sold. Data fetches the offer's definition from SourceCache by SpecialShopID on each
 * read, and IsActivityGift and IsSpecialCollectionShop both derive from that definition. IsSoldOut
 * combines MaxTimes with the purchase record that ActivityUIHelper returns for this offer.
 */
using System;
using System.Collections.Generic;
using Destiny.Framework;
using ProtoBuf;

namespace Destiny.Game
{
    [ProtoContract]
    public class SpecialShop
    {
        [ProtoMember(1)]
        public int SpecialShopID;
        /// <summary>
        /// ChargeIndex has no ProtoMember, so protobuf leaves it out; tag 2 is taken by SaleList
        /// further down.
        /// </summary>
        public int ChargeIndex;
        [ProtoMember(3)]
        public float Cash;
        [ProtoMember(4)]
        public DateTime StartDate;
        [ProtoMember(5)]
        public DateTime EndDate;
        [ProtoMember(6)]
        public DateTime ShowDate;
        [ProtoMember(7)]
        public SpecialShopTag Tag;
        [ProtoMember(8)]
        public int MaxTimes;
        [ProtoMember(9)]
        public DateTime HistoryRenewDate;
        [ProtoMember(10)]
        public int Order;

        [ProtoMember(11)]
        public string Name;
        [ProtoMember(12)]
        public string Description;
        [ProtoMember(13)]
        public string Icon;
        [ProtoMember(14)]
        public bool IsAdvance;
        [ProtoMember(15)]
        public bool IsLimit;
        [ProtoMember(16)]
        public bool IsHot;
        [ProtoMember(17)]
        public int CurrentGroupNumber;
        [ProtoMember(18)]
        public int Rank;
        [ProtoMember(2)]
        public List<ItemReward> SaleList = new List<ItemReward>();
        public SpecialShop()
        {
            
        }

        public SpecialShopSource Data
        {
            get { return SourceCache<SpecialShopSource>.GetSource(this.SpecialShopID); }
        }
        public bool IsExpired
        {
            // The comparison is strict, so at the exact EndDate moment the offer is not yet
            // expired.
            get { return this.EndDate < TimeHelper.Now; }
        }
        public bool IsWillActive
        {
            get { return this.StartDate > TimeHelper.Now; }
        }
        public bool IsSoldOut
        {
            get
            {
                var history = ActivityUIHelper.GetSpecialShopHistory(this);
                // MaxTimes 0 means no cap and never sold out; otherwise MaxTimes 5 with BuyTimes 5
                // leaves 0 and is sold out, BuyTimes 3 leaves 2, and with no record the full
                // MaxTimes remains.
                return this.MaxTimes != 0 && (history != null ? this.MaxTimes - history.BuyTimes : this.MaxTimes) <= 0;
            }
        }

        public bool IsActivityGift
        {
            get { return this.Data != null && this.Data.RefreshType == SpecialShopRefreshType.LimitDays; }
        }
        //是否是特权商店
        public bool IsSpecialCollectionShop
        {
            // Reads the definition's ChargeIndex, not this object's own field, and tests the
            // inclusive range 43 to 48.
            get { return Data != null && (Data.ChargeIndex >= 43 && Data.ChargeIndex <= 48); }
        }
    }
}
