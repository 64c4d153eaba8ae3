namespace Destiny.Game
{
    using System.Collections.Generic;
    using Destiny.Framework;
    using ProtoBuf;

    /// <summary>
    /// One money house of the gamer: the heroes working in it, its output and what it has stored.
    /// </summary>
    [ProtoContract]
    public class MoneyHouseData
    {
        [ProtoMember(1)]
        public int HouseID;

        [ProtoMember(2)]
        public int Level;

        [ProtoMember(3)]
        public int Fighting;

        [ProtoMember(4)]
        public List<int> HeroList = new List<int>();

        [ProtoMember(5)]
        public List<HouseBuff> BuffList = new List<HouseBuff>();

        [ProtoMember(6)]
        public double Speed;

        [ProtoMember(7)]
        public double SingleValue;

        [ProtoMember(8)]
        public double MaxSingleValue;

        [ProtoMember(9)]
        public double TotalReward;

        [ProtoMember(10)]
        public double MaxStorageValue;

        public MoneyHouseSource Data { get { return SourceCache<MoneyHouseSource>.GetSource(this.HouseID); } }
    }
}
