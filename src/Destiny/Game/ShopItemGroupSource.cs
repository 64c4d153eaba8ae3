/*
 * Describes a group of shop items limited to a level range, as a protobuf contract exposing
 * ShopItemGroupID as its ISource ID. It implements ISource only, not ILanguage, and its Initialize
 * does nothing.
 */
namespace Destiny.Game
{
    // begin ProtoBuf

    using System;
    using System.Collections.Generic;
    using System.Xml.Serialization;
    using Destiny.Framework;
    using ProtoBuf;

    [ProtoContract]
    public class ShopItemGroupSource : ISource
    {
        public ShopItemGroupSource()
        {
            // ShopItemList starts empty, so items can be added without a null check.
            ShopItemList = new List<ShopItem>();
        }

        [ProtoMember(1), SourceField(Title = "版本号")]
        public Int32 SourceVersion { get; set; }

        [ProtoMember(2), SourceField(Title = "商品组编号")]
        public Int32 ShopItemGroupID { get; set; }

        [ProtoMember(3), SourceField(Title = "商品组名称")]
        public String Name { get; set; }

        [ProtoMember(4), SourceField(Title = "需要最低等级")]
        public Int32 MinLevel { get; set; }

        [ProtoMember(5), SourceField(Title = "需要最大等级")]
        public Int32 MaxLevel { get; set; }

        [ProtoMember(6), SourceField(Title = "商品列表", SerializeType = SerializeType.ISourceEntityList, Type = typeof(ShopItem))]
        public List<ShopItem> ShopItemList { get; set; }

        #region ISource Members
        /// <summary>
        /// SourceID is a two-way alias of ShopItemGroupID.
        /// </summary>
        public int SourceID { get { return ShopItemGroupID; } set { ShopItemGroupID = value; } }
        public string SourceName { get { return Name; } }
        #endregion

        public void Initialize()
        {
        }
    }
    // end ProtoBuf
}
