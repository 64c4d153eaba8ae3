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
        [ProtoMember(18)]
        public bool IgnoreNotice;
        // The crystals the hero wears in its two setups (the login's heroes carry them).
        [ProtoMember(19)]
        public List<MoJing> MoJingList_PvE = new List<MoJing>();
        [ProtoMember(20)]
        public List<MoJing> MoJingList_PvP = new List<MoJing>();
        public List<MoJing> MoJingList_Old = new List<MoJing>();
        public List<AttributeValue> AttributeTable = new List<AttributeValue>();

        public HeroSource Data { get { return SourceCache<HeroSource>.GetSource(this.HeroID); } }

        public MobSource Mob { get { return Data == null ? null : Data.MobData; } }

        public RoleSource Role { get { return SourceCache<RoleSource>.GetSource(this.RoleID); } }

        public bool IsAwaken { get { return TimeHelper.GetRemainTime(AwakenEndTime) > 0; } }

        [ProtoMember(16)]
        public List<HeroEquipPosition> PositionList = new List<HeroEquipPosition>();

        [ProtoMember(17)]
        public List<MoJingConfig> MoJingConfigList = new List<MoJingConfig>();

        public List<MoJingSuit> MoJingSuitList_PvE = new List<MoJingSuit>();
        public List<MoJingSuit> MoJingSuitList_PvP = new List<MoJingSuit>();

        public BasicRoleSource BasicRole { get { return Data == null ? null : Data.BasicRole; } }

        /// <summary>
        /// The experience that fills MaxLevel.
        /// </summary>
        public int MaxExp { get { return Calculation.Instance().GetLevelExp(MaxLevel, ExpType.Hero); } }

        public object ToUIData()
        {
            return new Hero_UI(this, HeroUIType.Normal);
        }

        public Hero NewClone()
        {
            return (Hero)MemberwiseClone();
        }

        /// <summary>
        /// A hero may rise as high as the gamer's level, and at least to 5.
        /// </summary>
        public int GetMaxLevel(int gamerLevel)
        {
            return Math.Max(5, gamerLevel);
        }

        /// <summary>
        /// Adds experience up to what fills MaxLevel, raises the level it reaches, and returns the experience taken.
        /// </summary>
        public int GainExp(int exp, ExpType type)
        {
            int gain = Math.Max(0, Math.Min(exp, Calculation.Instance().GetLevelExp(MaxLevel, type) - Exp));
            Exp += gain;
            while (Level < MaxLevel && Exp >= Calculation.Instance().GetLevelExp(Level, type))
            {
                Level++;
            }
            return gain;
        }

        public bool IsHeroCanUpgradeRole()
        {
            return HeroHelper.IsHeroCanUpgradeRole(this);
        }
    }
}
