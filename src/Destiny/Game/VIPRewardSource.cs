/*
 * Describes one limited-purchase reward entry tied to a VIP level: an item list, a charged price,
 * a displayed original price and a reward type. Fields are serialized by protobuf member number
 * and labeled by SourceField titles for editing.
 */
using Destiny.Framework;
using ProtoBuf;
using System;
using System.Collections.Generic;

namespace Destiny.Game
{
    [ProtoContract]
    public class VIPRewardSource : ISource
    {
        public VIPRewardSource()
        {
            // ItemList starts empty rather than null, so code that walks a record with no items
            // sees zero entries.
            ItemList = new List<ItemReward>();
        }

        [SourceField(Title = "版本号")]
        [ProtoMember(1)]
        public int SourceVersion { get; set; }

        [SourceField(Title = "限购编号")]
        [ProtoMember(2)]
        public int VIPRewardID { get; set; }

        [SourceField(Title = "限购名")]
        [ProtoMember(3)]
        public string Name { get; set; }
       
        [SourceField(Title = "物品列表", SerializeType = SerializeType.ISourceEntityList, Type = typeof(ItemReward))]
        [ProtoMember(4)]
        public List<ItemReward> ItemList { get; set; }

        [SourceField(Title = "实际价格")]
        [ProtoMember(5)]
        public int Price { get; set; }

        /// <summary>
        /// ShowPrice is a float while Price is an int, so the displayed original price can hold a
        /// fraction that the charged price cannot.
        /// </summary>
        [SourceField(Title = "原价")]
        [ProtoMember(6)]
        public float ShowPrice { get; set; }

        [SourceField(Title = "对应VIP等级")]
        [ProtoMember(7)]
        public int VIPLevel { get; set; }

        [SourceField(Title = "类型")]
        [ProtoMember(8)]
        public VIPRewardType Type { get; set; }

        #region 获取数据源方法

        public int SourceID
        {
            get { return VIPRewardID; }
            set { VIPRewardID = value; }
        }

        public string SourceName
        {
            get { return Name; }
        }

        #endregion

        public void Initialize()
        {

        }
    }
}
