using System.Collections.Generic;
using ProtoBuf;

namespace Destiny.Game
{
    /// <summary>
    /// A hero taking part in a battle, with what his attributes are built from.
    /// </summary>
    [ProtoContract]
    public class BattleHeroInfo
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
        public int Star;

        [ProtoMember(6)]
        public int RoleID;

        [ProtoMember(7)]
        public int RoleLevel;

        [ProtoMember(8)]
        public int LifeChartLevel;

        /// <summary>
        /// Scales the hero's attributes when above 0.
        /// </summary>
        [ProtoMember(9)]
        public float AttrRatio;

        [ProtoMember(10)]
        public List<Equip> EquipList = new List<Equip>();

        [ProtoMember(11)]
        public List<HeroEquipPosition> EquipPositionList = new List<HeroEquipPosition>();

        [ProtoMember(12)]
        public List<Ability> AbilityList = new List<Ability>();

        [ProtoMember(13)]
        public List<MoJing> MoJingList = new List<MoJing>();

        [ProtoMember(14)]
        public List<MoJingSuit> MoJingSuitList = new List<MoJingSuit>();
    }
}
