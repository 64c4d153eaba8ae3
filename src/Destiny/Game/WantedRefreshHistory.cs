/*
 * Holds refresh bookkeeping for wanted targets, together with a protobuf record that pairs a
 * wanted ID with a refresh tick and looks up the source row on demand.
 */
using Destiny.Framework;
using ProtoBuf;

namespace Destiny.Game
{
    /// <summary>
    /// This class has no protobuf attributes, unlike WantedRefreshData, so its tick, cooldown and
    /// count fields are not serialized with it.
    /// </summary>
    public class WantedRefreshHistory : IRandom
    {
        public Rarity Rarity = Rarity.Unknown;
        public int WantedID = 0;

        public int LastRefreshTick = 0;
        public int RefreshCooldown = 0;
        public int RefreshTimes = 0;        //刷新的次数

        public int Chance { get; set; }     //概率权重
        
        public WantedRefreshHistory()
        {           
        }
    }

    [ProtoContract]
    public class WantedRefreshData
    {
        [ProtoMember(1)]
        public int WantedID = 0;
        [ProtoMember(2)]
        public int RefreshTick = 0;

        public WantedSource Data
        {
            get { return SourceCache<WantedSource>.GetSource(this.WantedID); }
        }

        public WantedRefreshData()
        {
            
        }
    }
}
