/*
 * Defines one special-offer shop entry: a cash price, the items it grants, a charge index, refresh
 * rules with their values, a purchase cap per period, tags, display tabs, sale times as text, an
 * icon, a sort priority and a gift tier. Everything is plain data carried by protobuf member
 * number and described for source loading by SourceField. Initialize does nothing. Description and
 * RankTitle are stored through TranslateHelper rather than as members.
 */
using System;
using System.Collections.Generic;
using Destiny.Framework;

using ProtoBuf;

namespace Destiny.Game
{
    /// <summary>
    /// 特惠商品
    /// </summary>
    [ProtoContract]
    public class SpecialShopSource : ILanguage, ISource
    {
        public SpecialShopSource()
        {
            // All four lists start empty, so reading RewardList, RefreshValue or DisplayTabs on a
            // fresh instance gives an empty list rather than null.
            TextList = new List<TagText>();
            RewardList = new List<ItemReward>();
            RefreshValue = new List<int>();
            DisplayTabs = new List<int>();
        }
        /// <summary>
        /// 版本号
        /// </summary>
        [ProtoMember(1)]
        [SourceField(Title="版本号")]
        public int SourceVersion { set; get; }

        /// <summary>
        /// 时限商城编号
        /// </summary>
        [ProtoMember(2)]
        [SourceField(Title="商店编号")]
        public int SpecialShopID { get; set; }

        /// <summary>
        /// 商店名称
        /// </summary>
        [ProtoMember(3)]
        [SourceField(Title="商店名称")]
        public string Name { get; set; }

        /// <summary>
        /// 文字列表
        /// </summary>
        [ProtoMember(4)]
        [SourceField(Title="文字列表", SerializeType=SerializeType.ISourceEntityList, Type=typeof(TagText))]
        public List<TagText> TextList { get; set; }

        /// <summary>
        /// 现金花费
        /// </summary>
        [ProtoMember(5)]
        [SourceField(Title="现金花费")]
        public float Cash
        {
            // Cash is a float, so a price such as 6.99 is not held exactly, and comparisons
            // against exact amounts need to allow for that.
            get;
            set;
        }

        /// <summary>
        /// 售卖列表
        /// </summary>
        [SourceField(Title="售卖列表", SerializeType=SerializeType.ISourceEntityList, Type=typeof(ItemReward))]
        [ProtoMember(6)]
        public List<ItemReward> RewardList
        {
            get;
            set;
        }

        /// <summary>
        /// 商品Index
        /// </summary>
        [ProtoMember(7)]
        [SourceField(Title="商品Index")]
        public int ChargeIndex
        {
            // ChargeIndex is a plain integer carried as member 7; nothing in this class ties it to
            // Cash or RewardList.
            get;
            set;
        }

        /// <summary>
        /// 刷新模式
        /// </summary>
        [ProtoMember(8)]
        [SourceField(Title="刷新模式")]
        public SpecialShopRefreshType RefreshType
        {
            get;
            set;
        }

        /// <summary>
        /// 商品标签(0默认标签、1推荐(热度)、2特价商品、3超值商品、4稀缺商品、5秒杀商品)
        /// </summary>
        [ProtoMember(9)]
        [SourceField(Title="商品标签")]
        public SpecialShopTag ShopTag
        {
            get;
            set;
        }

        /// <summary>
        /// 例如:("财神节大礼包,"8月25号开始销售")
        /// </summary>
        [SourceField(Title="显示时间")]
        [ProtoMember(10)]
        public string ShowTime
        {
            get;
            set;
        }

        /// <summary>
        /// 开售时间
        /// </summary>
        [ProtoMember(11)]
        [SourceField(Title="开售时间")]
        public string StartTime
        {
            // The start and end of sale are kept as unparsed strings; this class does no date
            // conversion and no range check between them.
            get;
            set;
        }

        /// <summary>
        /// 停售时间
        /// </summary>
        [ProtoMember(12)]
        [SourceField(Title="停售时间")]
        public string EndTime
        {
            get;
            set;
        }

        /// <summary>
        /// 周期内最大购买次数,周期由刷新类型与数据来源
        /// </summary>
        [ProtoMember(13)]
        [SourceField(Title="周期内最大购买次数")]
        public int MaxTimes
        {
            get;
            set;
        }

        /// <summary>
        /// 图标
        /// </summary>
        [ProtoMember(14)]
        [SourceField(Title="图标")]
        public string Icon
        {
            get;
            set;
        }

        /// <summary>
        /// 刷新值
        /// </summary>
        [ProtoMember(15)]
        [SourceField(Title="刷新值")]
        public List<int> RefreshValue
        {
            // Holds the numbers that go with RefreshType; this class does not check how many
            // entries a given type needs.
            get;
            set;
        }

        /// <summary>
        /// 优先级
        /// </summary>
        [ProtoMember(16)]
        [SourceField(Title="优先级", Note = "值越高越靠前")]
        public int Order
        {
            // Per the field note, a higher Order places the entry earlier; no sorting happens in
            // this class.
            get;
            set;
        }

        
        /// <summary>
        /// 配置显示那些二级标签
        /// 0:不显示
        /// 1:热销
        /// 2:限时
        /// </summary>
        [SourceField(Title="显示标签页（热销或者限时）")]
        [ProtoMember(17)]
        public List<int> DisplayTabs
        {
            // Because this is a list, one entry can appear under several tabs, for example [1, 2]
            // for both hot and limited-time.
            get;
            set;
        }


        /// <summary>
        /// 是否推荐
        /// </summary>
        [ProtoMember(18)]
        [SourceField(Title="是否推荐")]
        public bool IsAdvance
        {
            get;
            set;
        }


        /// <summary>
        /// 是否限时
        /// </summary>
        [ProtoMember(19)]
        [SourceField(Title="是否限时")]
        public bool IsLimit
        {
            get;
            set;
        }


        /// <summary>
        /// 是否热销
        /// </summary>
        [ProtoMember(20)]
        [SourceField(Title="是否热销")]
        public bool IsHot
        {
            get;
            set;
        }

        /// <summary>
        /// 几日礼包的档位
        /// </summary>
        [SourceField(Title="几日礼包的档位")]
        [ProtoMember(21)]
        public int Rank
        {
            get;
            set;
        }


        #region ISource

        public int SourceID
        {
            // SourceID is SpecialShopID under another name; setting either sets both.
            get { return SpecialShopID; }
            set { SpecialShopID = value; }
        }

        public string SourceName
        {
            get { return Name; }
        }

        public void Initialize()
        {
        }
        #endregion

        #region 语言

        public string Description
        {
            // Description uses key "D" and RankTitle uses key "RT" on this object, so the two
            // texts never collide.
            set { TranslateHelper.SaveText(this, "D", value); }
            get { return TranslateHelper.LoadText(this, "D"); }
        }

        public string RankTitle
        {
            set { TranslateHelper.SaveText(this, "RT", value); }
            get { return TranslateHelper.LoadText(this, "RT"); }
        }


        #endregion
    }
}
