/*
 * Holds the configuration for one smithy: its name, the refresh time and cost of its shop, the
 * shop groups it draws from, the items it can take orders for and its research queues. SourceField
 * attributes give each member a title, and the three entity lists are marked for ISourceEntity
 * list serialization. Protobuf carries the same members by number. SourceID and SourceName expose
 * SmithyID and Name through ISource.
 */
using System;
using System.Collections.Generic;
using Destiny.Framework;

using ProtoBuf;

namespace Destiny.Game
{
    /// <summary>
    /// 铁匠铺（锻造坊
    /// </summary>
    [ProtoContract]
    public class SmithySource : ILanguage, ISource
    {
        /// <summary>
        /// Creates every list empty, so a freshly built instance has no null lists.
        /// </summary>
        public SmithySource()
        {
            TextList = new List<TagText>();
            ShopGroupList = new List<int>();
            ReserveItemList = new List<ReserveItem>();
            QueueList = new List<SystemQueueConfig>();
        }

        /// <summary>
        /// 版本号
        /// </summary>
        [ProtoMember(1)]
        [SourceField(Title="版本号")]
        public int SourceVersion
        {
            set;
            get;
        }

        /// <summary>
        /// 铁匠铺编号
        /// </summary>
        
        [SourceField(Title = "铁匠铺ID")]
        [ProtoMember(2)]
        public int SmithyID { get; set; }

        /// <summary>
        /// 铁匠铺名称
        /// </summary>
        [ProtoMember(3)]
        [SourceField(Title = "铁匠铺名称")]
        public string Name { get; set; }

        

        /// <summary>
        /// 商店物品列表刷新时间
        /// </summary>
        [SourceField(Title = "铁匠铺商店刷新时间")]
        [ProtoMember(4)]
        public int ShopRefreshTime { get; set; }

        /// <summary>
        /// 商店物品列表刷新花费
        /// </summary>
        [ProtoMember(5)]
        [SourceField(Title = "铁匠铺商店刷新花费")]
        public int ShopRefreshCost
        {
            get;
            set;
        }

        /// <summary>
        /// 文字列表
        /// </summary>
        [ProtoMember(6)]
        [SourceField(Title = "文字列表", SerializeType = SerializeType.ISourceEntityList, Type = typeof(TagText))]
        public List<TagText> TextList { get; set; }

        /// <summary>
        /// 商品组列表
        /// </summary>
        [ProtoMember(7)]
        [SourceField(Title = "商品组列表")]
        public List<int> ShopGroupList
        {
            // Holds plain integer IDs rather than entities, so its attribute carries no
            // SerializeType.
            get;
            set;
        }

        /// <summary>
        /// 订购列表
        /// </summary>
        [ProtoMember(8)]
        [SourceField(Title = "订购列表", SerializeType = SerializeType.ISourceEntityList, Type = typeof(ReserveItem))]
        public List<ReserveItem> ReserveItemList { get; set; }

        /// <summary>
        /// 队列列表
        /// </summary>
        [ProtoMember(9)]
        [SourceField(Title = "研究队列", SerializeType = SerializeType.ISourceEntityList, Type = typeof(SystemQueueConfig))]
        public List<SystemQueueConfig> QueueList { get; set; }

        #region ISource

        public int SourceID
        {
            // SourceID is another view of SmithyID: reading or writing either one touches the same
            // value.
            get { return SmithyID; }
            set { SmithyID = value; }
        }

        public string SourceName
        {
            get { return Name; }
        }

        /// <summary>
        /// Has nothing to prepare after loading.
        /// </summary>
        public void Initialize()
        {
        }
        #endregion

        
    }
}
