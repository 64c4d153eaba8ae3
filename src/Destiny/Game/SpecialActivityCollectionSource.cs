/*
 * Defines a collection of special activities shown together: its name, icon, background image, the
 * activity IDs and gift pack IDs it contains, one exchange shop ID and an item ID to display for
 * exchange. Localised text goes through TranslateHelper under keys on this object. ShopData
 * resolves ShopID through the ShopSource cache. The constructor gives the three lists empty
 * instances, so they are not null on a new object.
 */
using System;
using System.Collections.Generic;
using Destiny.Framework;

using ProtoBuf;

namespace Destiny.Game
{
    /// <summary>
    /// 系统活动集合
    /// </summary>
    [ProtoContract]
    public class SpecialActivityCollectionSource : ILanguage, ISource
    {
        public SpecialActivityCollectionSource()
        {
            TextList = new List<TagText>();
            SpecialActivityList = new List<int>();
            SpecialShopList = new List<int>();
        }


        /// <summary>
        /// 版本号
        /// </summary>
        [ProtoMember(1)]
        [SourceField(Title="版本号")]
        public int SourceVersion { set; get; }

        /// <summary>
        /// 服务器活动集合编号
        /// </summary>
        [ProtoMember(2)]
        [SourceField(Title="服务器活动集合编号")]
        public int SpecialActivityCollectionID { get; set; }

        /// <summary>
        /// 服务器活动集合名称
        /// </summary>
        [ProtoMember(3)]
        [SourceField(Title="服务器活动集合名称")]
        public string Name { get; set; }

        /// <summary>
        /// 文字列表
        /// </summary>
        [ProtoMember(4)]
        [SourceField(Title="文字列表", SerializeType=SerializeType.ISourceEntityList, Type=typeof(TagText))]
        public List<TagText> TextList { get; set; }

        /// <summary>
        /// 图标
        /// </summary>
        [ProtoMember(5)]
        [SourceField(Title="图标")]
        public string Icon
        {
            get;
            set;
        }

        /// <summary>
        /// 背景图片
        /// </summary>
        [ProtoMember(6)]
        [SourceField(Title="背景图片")]
        public string BackgroudImage
        {
            get;
            set;
        }

        

        /// <summary>
        /// 活动列表
        /// </summary>
        [ProtoMember(7)]
        [SourceField(Title="活动列表")]
        public List<int> SpecialActivityList
        {
            // Holds plain integer IDs, so unlike TextList its attribute needs no entity
            // serialization type.
            get;
            set;
        }

        /// <summary>
        /// 兑换商店列表
        /// </summary>
        [ProtoMember(8)]
        [SourceField(Title = "兑换商店列表")]
        public int ShopID
        {
            get;
            set;
        }

        /// <summary>
        /// 礼包列表
        /// </summary>
        [SourceField(Title = "礼包列表")]
        [ProtoMember(9)]
        public List<int> SpecialShopList
        {
            get;
            set;
        }

        /// <summary>
        /// 显示兑换物品ID
        /// </summary>
        [SourceField(Title="显示兑换物品ID")]
        [ProtoMember(10)]
        public int ExchangeItemID
        {
            get;
            set;
        }

        #region ISource

        public int SourceID
        {
            // SourceID reads and writes SpecialActivityCollectionID, so ISource consumers and this
            // class share one key.
            get { return SpecialActivityCollectionID; }
            set { SpecialActivityCollectionID = value; }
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
            // Description is not a stored member. It is saved and loaded through TranslateHelper
            // under key "D" on this object, so its value is whatever text TranslateHelper holds
            // for this source.
            set { TranslateHelper.SaveText(this, "D", value); }
            get { return TranslateHelper.LoadText(this, "D"); }
        }

        #endregion

       

        public ShopSource ShopData
        {
            // Looks the shop up in the ShopSource cache on every read and stores nothing, so a
            // changed ShopID takes effect at once.
            get { return SourceCache<ShopSource>.GetSource(ShopID); }
        }
    }
}
