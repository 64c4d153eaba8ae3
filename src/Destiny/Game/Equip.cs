/*
 * Holds one piece of equipment's persistent state as a protobuf contract: item ID and slot, refine
 * level and attributes, potentials, reset, enchant and breakthrough counters, and a current and
 * temporary ability list. Only the ten tagged properties are serialized. IsEnchant, IsRefineMax,
 * Name and Data are computed on each read. Data resolves the static item definition from the
 * source cache by ItemID, and Name builds on it.
 */
using System.Collections.Generic;
using Destiny.Framework;
using ProtoBuf;

namespace Destiny.Game
{
    [ProtoContract]

    public class Equip
    {
        /// <summary>
        /// Creating the three lists here lets callers add refine attributes, potentials or
        /// temporary abilities to a new Equip without null checks.
        /// </summary>
        public Equip()
        {
            RefineAttributeTable = new List<RefineAttributeValue>();
            PotentialList = new List<EquipPotential>();
            TempAbilityList = new List<Ability>();
        }
        /// <summary>
        /// Sets the item and slot; RefineLevel and every counter keep their default of 0.
        /// </summary>
        public Equip(int itemID, EquipPosition pos)
        {
            ItemID = itemID;
            Position = pos;
            RefineAttributeTable = new List<RefineAttributeValue>();
            PotentialList = new List<EquipPotential>();
            TempAbilityList = new List<Ability>();
        }

        /// <summary>
        /// 装备物品ID
        /// </summary>
        [ProtoMember(1)]
        public int ItemID { get; set; }
        /// <summary>
        /// 装备位置
        /// </summary>
        [ProtoMember(2)]
        public EquipPosition Position { get; set; }
        /// <summary>
        /// 装备精炼等级
        /// </summary>
        [ProtoMember(3)]
        public int RefineLevel { get; set; }
        /// <summary>
        /// 装备精炼属性属性
        /// </summary>
        [ProtoMember(4)]
        public List<RefineAttributeValue> RefineAttributeTable { get; set; }
        /// <summary>
        /// 潜力列表
        /// </summary>
        [ProtoMember(5)]
        public List<EquipPotential> PotentialList { get; set; }
        /// <summary>
        /// 重置次数
        /// </summary>
        [ProtoMember(6)]
        public int ResetRefineTimes { get; set; }
        /// <summary>
        /// 临时洗炼属性
        /// </summary>
        [ProtoMember(7)]
        public List<Ability> TempAbilityList { get; set; }
        /// <summary>
        /// 当前洗炼属性
        /// </summary>
        [ProtoMember(8)]
        public Ability Ability { get; set; }

        /// <summary>
        /// 附魔次数计数
        /// </summary>
        [ProtoMember(9)]
        public int EnchantTimes { get; set; }
        /// <summary>
        /// 是否附魔
        /// </summary>
        public bool IsEnchant { get { return Ability != null; } }
        /// <summary>
        /// 突破次数
        /// </summary>
        [ProtoMember(10)]
        public int BreakthroughTimes { get; set; }

        /// <summary>
        /// 是否精炼最高级别
        /// </summary>
        public bool IsRefineMax
        {
            get
            {
                // True only when RefineLevel equals the maximum FormulaHelper computes for this
                // equipment, for example a level of 10 against a maximum of 10.
                int maxLevel = FormulaHelper.GetEquipMaxRefineLevel(this);
                return maxLevel == RefineLevel;
            }
        }
        /// <summary>
        /// 装备名称
        /// </summary>
        public string Name
        {
            // Falls back to an empty string when the cache has no definition for ItemID.
            get { return Data == null ? string.Empty: Data.Name; }
        }
        /// <summary>
        /// 装备源数据
        /// </summary>
        public ItemSource Data
        {
            get { return SourceCache<ItemSource>.GetSource(ItemID); }
        }
    }
}
