/*
 * Defines a role configuration record and its per-level upgrade steps. RoleSource holds a list of
 * RoleUpgradeData entries, each with a level, attribute values, materials, numeric requirements
 * and an ability reference. Its MaxLevel is the highest Level among those entries, computed on
 * first read and cached in _maxLevel. RoleUpgradeData converts to and from a '$'-separated string
 * whose list slots are themselves '*'-separated. As in the other source records, SourceID aliases
 * the record's own ID and Description goes through TranslateHelper.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using Destiny.Core;
using Destiny.Framework;

using ProtoBuf;

using UnityEngine;

namespace Destiny.Game
{


    /// <summary>
    /// 职业
    /// </summary>
    [ProtoContract]
    public class RoleSource : ILanguage, ISource
    {
        /// <summary>
        /// 缓存变量
        /// </summary>
        int _maxLevel;

        /// <summary>
        /// _maxLevel starts at -1, a non-positive marker, so the first MaxLevel read computes it
        /// from UpgradeList.
        /// </summary>
        public RoleSource()
        {
            _maxLevel = -1;
            UpgradeList = new List<RoleUpgradeData>();
            TextList = new List<TagText>();
        }

        /// <summary>
        /// 版本号
        /// </summary>
        [ProtoMember(1)]
        [SourceField(Title = "版本号")]
        public int SourceVersion { get; set; }

        /// <summary>
        /// 职业编号
        /// </summary>
        [ProtoMember(2)]
        [SourceField(Title = "职业编号")]
        public int RoleID { get; set; }

        /// <summary>
        /// 职业名称
        /// </summary>
        [SourceField(Title = "职业名称")]
        [ProtoMember(3)]
        public string Name { get; set; }

        /// <summary>
        /// 职业类型
        /// </summary>
        [SourceField(Title = "基本职业类型")]
        [ProtoMember(4)]
        public RoleType RoleType { get; set; }

        /// <summary>
        /// 职业等级
        /// </summary>
        [ProtoMember(5)]
        [SourceField(Title = "职业等级")]
        public int RoleLevel { get; set; }

        /// <summary>
        /// 图标
        /// </summary>
        [ProtoMember(6)]
        [SourceField(Title = "图标")]
        public string Icon { get; set; }

        /// <summary>
        /// 升级数据
        /// </summary>
        [ProtoMember(7)]
        [SourceField(Title = "升级数据", SerializeType = SerializeType.ISourceEntityList, Type = typeof(RoleUpgradeData))]
        public List<RoleUpgradeData> UpgradeList { get; set; }

        /// <summary>
        /// 文字列表
        /// </summary>
        [SourceField(Title = "文字列表", SerializeType = SerializeType.ISourceEntityList, Type = typeof(TagText))]
        [ProtoMember(8)]
        public List<TagText> TextList { get; set; }

        /// <summary>
        /// 品质
        /// </summary>
        [SourceField(Title = "品质")]
        [ProtoMember(9)]
        public Rarity Rarity { get; set; }

        #region ISourceLink 成员

        /// <summary>
        /// SourceID is an alias of RoleID, protobuf field 2; writing either changes both.
        /// </summary>
        public int SourceID
        {
            get
            {
                return RoleID;
            }
            set
            {
                RoleID = value;
            }
        }


        public string SourceName
        {
            get { return Name; }
        }

        #endregion

        #region ISource 成员
        public void Initialize() { }
        #endregion


        /// <summary>
        /// 描述
        /// </summary>
        public string Description
        {
            get
            {
                // The description is loaded through TranslateHelper under the tag "D" rather than
                // stored, and the setter saves it back under the same tag.
                return TranslateHelper.LoadText(this, "D");
            }
            set
            {
                TranslateHelper.SaveText(this, "D", value);
            }
        }


        /// <summary>
        /// 可升级的最高等级
        /// </summary>
        public int MaxLevel
        {
            get
            {
                // The cache is used only when it is positive, so an empty UpgradeList, which
                // yields 0, is recomputed on every read. Once a positive value is stored, later
                // changes to UpgradeList are no longer seen.
                if (_maxLevel > 0)
                {
                    return _maxLevel;
                }
                // Takes the largest Level in UpgradeList, with a floor of 0. Levels 1, 5 and 3
                // give 5, and levels -2 and -1 give 0.
                _maxLevel = UpgradeList.Count == 0
                    ? 0 : Math.Max(0, UpgradeList.Max(d => d.Level));
                return _maxLevel;
            }
        }
    }


    /// <summary>
    /// 升级数据
    /// </summary>
    [ProtoContract]
    public class RoleUpgradeData : ISourceEntity
    {
        /// <summary>
        /// The lists start empty so Serialize can enumerate them on a new object.
        /// </summary>
        public RoleUpgradeData()
        {
            AttributeList = new List<AttributeValue>();
            MaterialList = new List<MaterialItem>();
            GameValueList = new List<GameValue>();
        }

        /// <summary>
        /// 升级等级
        /// </summary>
        [ProtoMember(1)]
        public int Level;

        /// <summary>
        /// 属性列表
        /// </summary>
        [ProtoMember(2)]
        public List<AttributeValue> AttributeList = new List<AttributeValue>();

        /// <summary>
        /// 升级材料
        /// </summary>
        [ProtoMember(3)]
        public List<MaterialItem> MaterialList = new List<MaterialItem>();

        /// <summary>
        /// 战斗力
        /// </summary>
        [ProtoMember(4)]
        public int Fighting;

        /// <summary>
        /// 要求领主等级
        /// </summary>
        [ProtoMember(5)]
        public int RequireLevel;

        /// <summary>
        /// 释放的技能ID
        /// </summary>
        [ProtoMember(6)]
        public int ReleaseAbilityID;

        /// <summary>
        /// 释放技能的顺序
        /// </summary>
        [ProtoMember(7)]
        public int ReleaseAbilityOrder;

        /// <summary>
        /// 产出列表
        /// </summary>
        [ProtoMember(8)]
        public List<GameValue> GameValueList = new List<GameValue>();


        /// <summary>
        /// 序列化
        /// </summary>
        /// <returns></returns>
        public string Serialize()
        {
            // Writes seven '$'-separated slots: Level, the attribute list, the material list,
            // Fighting, RequireLevel, ReleaseAbilityID, ReleaseAbilityOrder. Each list item ends
            // in '*'. With level 2, no attributes or materials, Fighting 100, RequireLevel 10,
            // ability 7 and order 1 the result is "2$$$100$10$7$1". GameValueList has no slot in
            // this form.
            StringBuilder sb = new StringBuilder();
            sb.Append(Level).Append("$");
            foreach (var v in AttributeList)
            {
                sb.Append(v.Serialize()).Append("*");
            }
            sb.Append("$");
            foreach (var m in MaterialList)
            {
                sb.Append(m.Serialize()).Append("*");
            }
            sb.Append("$");
            sb.Append(Fighting).Append("$");
            sb.Append(RequireLevel).Append("$");
            sb.Append(ReleaseAbilityID).Append("$");
            sb.Append(ReleaseAbilityOrder);
            return sb.ToString();
        }



        /// <summary>
        /// 反序列化
        /// </summary>
        /// <param name="data"></param>
        public void Deserialize(string data)
        {
            // A plain Split keeps empty pieces, so an empty list still occupies its slot and the
            // later fields stay at indexes 3 to 6. "2$$$100$10$7$1" splits into "2", "", "",
            // "100", "10", "7", "1".
            string[] values = data.Split('$');
            Level = values.GetInt(0, 0);
            // Slot 1 is cut on '*', and SerializationHelper builds an AttributeValue from each
            // piece. The resulting list replaces the old AttributeList.
            AttributeList = SerializationHelper
                .DeserializeEntityList<AttributeValue>(
                StringHelper.SplitTrim(CollectionHelper.Get(values, 1), "*").ToList());
            // Slot 2 is handled the same way for materials and replaces the old MaterialList.
            MaterialList = SerializationHelper
                .DeserializeEntityList<MaterialItem>(
                StringHelper.SplitTrim(CollectionHelper.Get(values, 2), "*").ToList());
            // GameValueList is left as it was, because the text form has no slot for it.
            Fighting = values.GetInt(3, 0);
            RequireLevel = values.GetInt(4, 0);
            ReleaseAbilityID = values.GetInt(5, 0);
            ReleaseAbilityOrder = values.GetInt(6, 0);
        }
    }
}
