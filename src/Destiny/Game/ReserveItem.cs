/*
 * Describes one orderable item: its cost, how long it takes, which drop group it feeds and how
 * many material items it consumes. Serialize and Deserialize turn the first six protobuf members
 * into a caret string and read them back by position. Data resolves ItemID through the ItemSource
 * cache, and CostItemList builds the material cost as Item objects.
 */
using System.Text;
using Destiny.Framework;

using ProtoBuf;

namespace Destiny.Game
{
    /// <summary>
    /// 可订购物品
    /// </summary>
    [ProtoContract]
    public class ReserveItem : ISourceEntity
    {

        /// <summary>
        /// 物品编号
        /// </summary>
        [ProtoMember(1)]
        public int ItemID
        {
            get;
            set;
        }

        /// <summary>
        /// 持续时间(配表,小时)
        /// </summary>
        [ProtoMember(2)]
        public int Duration
        {
            get;
            set;
        }

        /// <summary>
        /// 花费类型
        /// </summary>
        [ProtoMember(3)]
        public GameValueType CostType
        {
            get;
            set;
        }

        /// <summary>
        /// 花费的数值
        /// </summary>
        [ProtoMember(4)]
        public int CostValue
        {
            get;
            set;
        }

        /// <summary>
        /// 掉落组编号
        /// </summary>
        [ProtoMember(5)]
        public int DropGroupID
        {
            get;
            set;
        }

        /// <summary>
        /// 是否是研究
        /// </summary>
        [ProtoMember(6)]
        public bool IsSpecial
        {
            get;
            set;
        }

        /// <summary>
        /// 消耗材料
        /// </summary>
        [ProtoMember(7)]
        public int UseNumber
        {
            get;
            set;
        }

        /// <summary>
        /// 禁止直接完成
        /// </summary>
        [ProtoMember(8)]
        public bool ForbidFast
        {
            get;
            set;
        }

        #region 属性
        public ItemSource Data
        {
            get { return SourceCache<ItemSource>.GetSource(ItemID); }
        }

        #endregion

        #region 方法

        #region 序列化

        /// <summary>
        /// 序列化
        /// </summary>
        /// <returns></returns>
        public string Serialize()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(ItemID).Append("^");
            sb.Append(Duration).Append("^");
            // The enum is written as its integer and cast back in Deserialize, so renumbering
            // GameValueType values would change what stored strings mean.
            sb.Append((int)CostType).Append("^");
            sb.Append(CostValue).Append("^");
            sb.Append(DropGroupID).Append("^");
            // The flag is written through ToInt and read back as true only when slot 5 equals 1.
            sb.Append(IsSpecial.ToInt()).Append("^");
            return sb.ToString();
        }

        /// <summary>
        /// 反序列化
        /// </summary>
        /// <returns></returns>
        public void Deserialize(string data)
        {
            // Slots are read by position in the same order Serialize appends them: ItemID,
            // Duration, CostType, CostValue, DropGroupID, IsSpecial.
            string[] infos = data.SplitTrim("^");
            ItemID = infos.GetInt(0, 0);
            Duration = infos.GetInt(1, 0);
            CostType = (GameValueType)infos.GetInt(2, 0);
            CostValue = infos.GetInt(3, 0);
            DropGroupID = infos.GetInt(4, 0);
            IsSpecial = infos.GetInt(5, 0) == 1;
        }

        #endregion

        #endregion

        public System.Collections.Generic.List<Item> CostItemList
        {
            get 
            {
                // Builds a fresh list on every read. With ItemID 5 and UseNumber 3 it holds one
                // Item(5, 3). ItemID 0, or UseNumber 0 or below, gives an empty list, never null.
                if (ItemID != 0 && UseNumber > 0)
                {
                    var list = new System.Collections.Generic.List<Item>();
                    list.Add(new Item(ItemID, UseNumber));
                    return list;
                }
                return new System.Collections.Generic.List<Item>(); 
            }
        }
    }
}
