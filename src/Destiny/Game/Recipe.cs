/*
 * Holds the protobuf-serializable records for a recipe. RecipeSource is a configuration entry
 * keyed by RecipeID. It owns lists of TagText, ShopFood and Redirection entries and a list of hero
 * IDs, and its three entity lists are tagged with SourceField as ISourceEntityList lists of their
 * element type. ShopFood turns its seven numeric fields into one '^'-separated string and back in
 * a fixed slot order, and it looks up its item name through SourceCache<ItemSource>. Recipe
 * carries only an ID, and RecipeSource's Description is read and written through TranslateHelper
 * rather than stored as a field.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using Destiny.Core;
using Destiny.Framework;

using ProtoBuf;

namespace Destiny.Game
{


    [ProtoContract]
    public class RecipeSource : ILanguage, ISource
    {
        #region 构造函数
        /// <summary>
        /// Every list starts empty rather than null, so a freshly built record can be enumerated or
        /// appended to without null checks.
        /// </summary>
        public RecipeSource()
        {
            TextList = new List<TagText>();
            ShopFoodList = new List<ShopFood>();
            FavourateHeroList = new List<int>();
            RedirectionList = new List<Redirection>();
        }
        #endregion

        #region [Property]SourceVersion
        /// <summary>
        /// 资源版本号
        /// </summary>
        [SourceField(Title = "版本号")]
        [ProtoMember(1)]
        public int SourceVersion { get; set; }
        #endregion

        #region [Property]RecipeID
        /// <summary>
        /// 物品编号
        /// </summary>
        [SourceField(Title = "物品编号")]
        [ProtoMember(2)]
        public int RecipeID { get; set; }
        #endregion 

        #region [Property]Name
        /// <summary>
        /// 物品名称
        /// </summary>
        [SourceField(Title = "物品名称")]
        [ProtoMember(3)]
        public string Name { get; set; }
        #endregion

        #region 文字列表
        /// <summary>
        /// 文字列表
        /// </summary>
        [SourceField(Title = "文字列表", SerializeType = SerializeType.ISourceEntityList, Type = typeof(TagText))]
        [ProtoMember(4)]
        public List<TagText> TextList { get; set; }
        #endregion

        #region 食品列表
        /// <summary>
        /// 食品列表
        /// </summary>
        [SourceField(Title = "食品列表", SerializeType = SerializeType.ISourceEntityList, Type = typeof(ShopFood))]
        [ProtoMember(5)]
        public List<ShopFood> ShopFoodList { get; set; }
        #endregion

        #region [Property]Icon
        /// <summary>
        /// 图标
        /// </summary>
        [SourceField(Title = "图标")]
        [ProtoMember(6)]
        public string Icon { get; set; }
        #endregion

        #region 喜爱英雄
        /// <summary>
        /// 喜爱英雄
        /// </summary>
        [SourceField(Title = "喜爱英雄")]
        [ProtoMember(7)]
        public List<int> FavourateHeroList { get; set; }
        #endregion

        #region 来源列表
        /// <summary>
        /// 来源列表
        /// </summary>
        [SourceField(Title = "来源列表", SerializeType = SerializeType.ISourceEntityList, Type = typeof(Redirection))]
        [ProtoMember(8)]
        public List<Redirection> RedirectionList { get; set; }
        #endregion

        #region 国家
        /// <summary>
        /// 国家
        /// </summary>
        [SourceField(Title = "所属国家")]
        [ProtoMember(9)]
        public int Nation { get; set; }
        #endregion

        #region ISourceLink 成员

        /// <summary>
        /// SourceID is an alias of RecipeID: reading or writing either one touches the same stored
        /// value, which is protobuf field 2.
        /// </summary>
        public int SourceID
        {
            get
            {
                return RecipeID;
            }
            set
            {
                RecipeID = value;
            }
        }


        /// <summary>
        /// This is a read-only view of Name with no setter of its own, so a rename has to go
        /// through Name.
        /// </summary>
        public string SourceName
        {
            get { return Name; }
        }

        #endregion

        #region ISource 成员
        public void Initialize() { }
        #endregion

        #region Description
        /// <summary>
        /// 描述
        /// </summary>
        public string Description
        {
            get
            {
                // The description is not a stored field and has no ProtoMember. It is loaded
                // through TranslateHelper for this record under the tag "D", and the setter saves
                // it back under the same tag.
                return TranslateHelper.LoadText(this, "D");
            }
            set
            {
                TranslateHelper.SaveText(this, "D", value);
            }
        }
        #endregion

    }

    /// <summary>
    /// Holds only a recipe ID, serialized as protobuf field 1. Unlike the other record types here,
    /// it has no Data lookup.
    /// </summary>
    [ProtoContract]
    public class Recipe
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public Recipe() { }

        /// <summary>
        /// 配方编号
        /// </summary>
        [ProtoMember(1)]
        public int RecipeID { get; set; }

    }


    /// <summary>
    /// An entry that pairs an item ID with a chance, a count, a level range and a cost given as a
    /// GameValueType plus an amount. It travels either as protobuf or as the '^' text form built by
    /// Serialize.
    /// </summary>
    [ProtoContract]
    public class ShopFood : ISourceEntity
    {
        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public ShopFood() { }
        #endregion

        #region [Property]ItemID
        /// <summary>
        /// 道具编号
        /// </summary>
        [ProtoMember(1)]
        public int ItemID { get; set; }
        #endregion

        #region [Property]Chance
        /// <summary>
        /// 获取概率
        /// </summary>
        [ProtoMember(2)]
        public int Chance { get; set; }
        #endregion

        #region [Property]Number
        /// <summary>
        /// 道具数量
        /// </summary>
        [ProtoMember(3)]
        public int Number { get; set; }
        #endregion

        #region [Property]MinLevel
        /// <summary>
        /// 最低等级
        /// </summary>
        [ProtoMember(4)]
        public int MinLevel { get; set; }
        #endregion 

        #region [Property]MaxLevel
        /// <summary>
        /// 最大等级
        /// </summary>
        [ProtoMember(5)]
        public int MaxLevel { get; set; }
        #endregion

        #region [Property]CostType
        /// <summary>
        /// 消耗类型
        /// </summary>
        [ProtoMember(6)]
        public GameValueType CostType { get; set; }
        #endregion

        #region [Property]CostValue
        /// <summary>
        /// 消耗值
        /// </summary>
        [ProtoMember(7)]
        public int CostValue { get; set; }
        #endregion

        #region [Property]ItemName
        /// <summary>
        /// 道具名称
        /// </summary>
        public string ItemName
        {
            get
            {
                // Looks the item up in SourceCache<ItemSource> and returns an empty string, not
                // null, when no item with ItemID is cached. On a hit the lookup runs twice, once
                // for the check and once for Name.
                return SourceCache<ItemSource>.GetSource(ItemID) == null ? string.Empty
                     : SourceCache<ItemSource>.GetSource(ItemID).Name;
            }
        }
        #endregion

        #region Serialize
        /// <summary>
        /// 序列化
        /// </summary>
        /// <returns></returns>
        public string Serialize()
        {
            // Writes the fields in the fixed order ItemID, Chance, Number, MinLevel, MaxLevel,
            // CostType, CostValue, joined by '^'. For example, ItemID 2001, Chance 50, Number 3,
            // levels 1 to 10, a CostType whose integer value is 2 and CostValue 100 give
            // "2001^50^3^1^10^2^100".
            StringBuilder sb = new StringBuilder();
            sb.Append(ItemID).Append("^");
            sb.Append(Chance).Append("^");
            sb.Append(Number).Append("^");
            sb.Append(MinLevel).Append("^");
            sb.Append(MaxLevel).Append("^");
            // The enum is written as its integer value, so renumbering GameValueType members
            // changes what already stored strings mean.
            sb.Append((int)CostType).Append("^");
            sb.Append(CostValue);
            return sb.ToString();
        }
        #endregion

        #region Deserialize
        /// <summary>
        /// 反序列化
        /// </summary>
        /// <param name="data"></param>
        public void Deserialize(string data)
        {
            // Reads the slots by position in the same order Serialize writes them, so the two
            // methods must change together. The string "2001^50^3^1^10^2^100" restores ItemID
            // 2001, Chance 50 and so on through CostValue 100.
            var values = data.SplitTrim("^");
            ItemID = values.GetInt(0, 0);
            Chance = values.GetInt(1, 0);
            Number = values.GetInt(2, 0);
            MinLevel = values.GetInt(3, 0);
            MaxLevel = values.GetInt(4, 0);
            // Slot 5 is cast straight back to GameValueType, so whatever integer sits there
            // becomes the enum value.
            CostType = (GameValueType)values.GetInt(5, 0);
            CostValue = values.GetInt(6, 0);
        }
        #endregion
    }
}
