/*
 * Protobuf contract counting purchases of one special-shop offer along with a record time; Data
 * resolves the offer's definition from SourceCache by SpecialShopID on every read.
 */
using System;
using Destiny.Framework;
using ProtoBuf;

namespace Destiny.Game
{
    [ProtoContract]
    public class SpecialShopHistory
    {
        [ProtoMember(1)]
        public int SpecialShopID;
        [ProtoMember(2)]
        public int BuyTimes;
        [ProtoMember(3)]
        public DateTime RecordTime;

        public SpecialShopHistory()
        {
            
        }

        public SpecialShopSource Data
        {
            get { return SourceCache<SpecialShopSource>.GetSource(this.SpecialShopID); }
        }
    }
}
