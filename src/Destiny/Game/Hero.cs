namespace Destiny.Game
{
    using System;
    using System.Collections.Generic;
    using Destiny.Framework;
    using ProtoBuf;

    /// <summary>
    /// A hero the gamer owns: its levels, equipment and abilities; AttributeTable is worked out on the client.
    /// </summary>
    [ProtoContract]
    public class Hero
    {
        [ProtoMember(1)]
        public int HeroID;

        [ProtoMember(2)]
        public int Level;

        [ProtoMember(3)]
        public int Exp;

        [ProtoMember(4)]
        public int Rank;

        [ProtoMember(5)]
        public int StarLevel;

        [ProtoMember(6)]
        public int Fighting;

        [ProtoMember(7)]
        public List<Equip> EquipList = new List<Equip>();

        [ProtoMember(8)]
        public List<Ability> AbilityList = new List<Ability>();

        [ProtoMember(9)]
        public int LifeChartLevel;

        [ProtoMember(10)]
        public List<int> FeatureList = new List<int>();

        [ProtoMember(11)]
        public int RoleID;

        [ProtoMember(12)]
        public int RoleLevel;

        [ProtoMember(13)]
        public int FashionID;

        [ProtoMember(14)]
        public DateTime AwakenEndTime;

        [ProtoMember(15)]
        public int AwakenLevel;

        public int AddExp;
        public int MaxLevel;
        public bool IsShadow;
        public bool IgnoreNotice;
        public List<MoJing> MoJingList_PvE = new List<MoJing>();
        public List<MoJing> MoJingList_PvP = new List<MoJing>();
        public List<AttributeValue> AttributeTable = new List<AttributeValue>();

        public HeroSource Data { get { return SourceCache<HeroSource>.GetSource(this.HeroID); } }

        public MobSource Mob { get { return Data == null ? null : Data.MobData; } }

        public RoleSource Role { get { return SourceCache<RoleSource>.GetSource(this.RoleID); } }

        public bool IsAwaken { get { return TimeHelper.GetRemainTime(AwakenEndTime) > 0; } }
    }
}
