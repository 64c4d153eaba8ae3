/*
 * Describes one item a shop can sell: its item ID, cost type and amount, a chance value, a refresh
 * index and a quantity. Serialize writes these six values as a caret string, and Deserialize reads
 * them back by position. Name and Data both resolve ItemID through the ItemSource cache.
 */
using System;
using System.Text;

using Destiny.Framework;

namespace Destiny.Game
{
    //商店可售卖的物品
    [ProtoBuf.ProtoContract]
    public class ShopItem : IRandom, ISourceEntity
    {

        #region 属性

        [ProtoBuf.ProtoMember(1)]
        public int ItemID
        {
            get;
            set;
        }

        /// <summary>
        /// 价值
        /// </summary>
        [ProtoBuf.ProtoMember(2)]
        public GameValueType CostType
        {
            get;
            set;
        }

        /// <summary>
        /// 价值
        /// </summary>
        [ProtoBuf.ProtoMember(3)]
        public int CostValue
        {
            get;
            set;
        }

        [ProtoBuf.ProtoMember(4)]
        public int Chance
        {
            get;
            set;
        }

        [ProtoBuf.ProtoMember(5)]
        public int RefreshIndex
        {
            get;
            set;
        }

        [ProtoBuf.ProtoMember(6)]
        public int Number
        {
            get;
            set;
        }

        
        public string Name
        {
            get
            {
                ItemSource source = SourceCache<ItemSource>.GetSource(ItemID);
                // A missing item gives an empty string, so callers can show the name without a
                // null check.
                return source == null ? String.Empty : source.Name;
            }
        }
        #endregion

        #region 方法

        /// <summary>
        /// 序列化
        /// </summary>
        /// <returns></returns>
        public string Serialize()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(ItemID).Append("^");
            sb.Append((int)CostType).Append("^");
            sb.Append(CostValue).Append("^");
            sb.Append(Chance).Append("^");
            sb.Append(RefreshIndex).Append("^");
            // Number is the last slot and gets no trailing caret. ItemID 9, CostType 1, CostValue
            // 200, Chance 50, RefreshIndex 0 and Number 3 give "9^1^200^50^0^3".
            sb.Append(Number);
            return sb.ToString();
        }

        /// <summary>
        /// 反序列化
        /// </summary>
        /// <returns></returns>
        public void Deserialize(string data)
        {
            string[] infos = data.SplitTrim("^");
            ItemID = infos.GetInt(0, 0);
            CostType = (GameValueType)infos.GetInt(1, 0);
            CostValue = infos.GetInt(2, 0);
            Chance = infos.GetInt(3, 0);
            RefreshIndex = infos.GetInt(4, 0);
            Number = infos.GetInt(5, 0);
        }

        #endregion

        public ItemSource Data
        {
            // Returns the cached source exactly as looked up, with no null handling, unlike Name.
            get { return SourceCache<ItemSource>.GetSource(ItemID); }
        }
    }
}
