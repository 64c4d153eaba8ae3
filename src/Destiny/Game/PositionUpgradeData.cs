/*
 * Protobuf-net data for one upgrade level of one equipment slot: the slot and level it applies to,
 * the attributes it gives, and the game values and material items it costs.
 */
using ProtoBuf;
using System.Collections.Generic;

namespace Destiny.Game
{
    /// <summary>
    /// One upgrade level of an equipment slot of a basic role.
    /// </summary>
    [ProtoContract]
    public class PositionUpgradeData
    {
        public PositionUpgradeData()
        {
            AttributeList = new List<AttributeValue>();
            CostValueList = new List<GameValue>();
            // The three lists start empty, so a level with no cost reads as empty lists.
            MaterialItemList = new List<MaterialItem>();
        }

        [ProtoMember(1)]
        public EquipPosition Position { get; set; }

        [ProtoMember(2)]
        public int Level { get; set; }

        [ProtoMember(3)]
        public List<AttributeValue> AttributeList { get; set; }

        [ProtoMember(4)]
        public List<GameValue> CostValueList { get; set; }

        [ProtoMember(5)]
        public List<MaterialItem> MaterialItemList { get; set; }
    }
}
