/*
 * Defines a protobuf configuration record keyed by RuneID. It carries an attribute type with a
 * base value and a growth value, an item ID, an icon string and a base fighting number. As in the
 * other source records, SourceID reads and writes RuneID, SourceName exposes Name, and Description
 * is loaded and saved through TranslateHelper instead of a stored field. The record does no
 * computation of its own; nothing here combines AttributeValue with GrowthValue.
 */
using System;
using System.Collections.Generic;

using Destiny.Core;
using Destiny.Framework;

using ProtoBuf;

namespace Destiny.Game
{
    [ProtoContract]
    public class RuneSource : ILanguage, ISource
    {
        #region 构造函数
        /// <summary>
        /// TextList starts empty so a new record can take text entries without a null check.
        /// </summary>
        public RuneSource()
        {
            TextList = new List<TagText>();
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

        #region [Property]RuneID
        /// <summary>
        /// 物品编号
        /// </summary>
        [SourceField(Title = "宠物编号")]
        [ProtoMember(2)]
        public int RuneID { get; set; }
        #endregion 

        #region [Property]Name
        /// <summary>
        /// 物品名称
        /// </summary>
        [SourceField(Title = "宠物名称")]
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

        #region [Property]AttributeType
        /// <summary>
        /// 属性类型
        /// </summary>
        [ProtoMember(5)]
        [SourceField(Title = "属性类型")]
        public AttributeType AttributeType { get; set; }
        #endregion

        #region [Property]AttributeValue
        /// <summary>
        /// 属性值
        /// </summary>
        [ProtoMember(6)]
        [SourceField(Title = "属性值")]
        public double AttributeValue { get; set; }
        #endregion

        #region [Property]GrowthValue
        /// <summary>
        /// 成长值
        /// </summary>
        [SourceField(Title = "属性成长")]
        [ProtoMember(7)]
        public double GrowthValue { get; set; }


        #endregion

        #region [Property]ItemID
        /// <summary>
        /// 道具编号
        /// </summary>
        [SourceField(Title = "升级所需道具")]
        [ProtoMember(8)]
        public int ItemID { get; set; }
        #endregion

        #region [Property]Icon
        /// <summary>
        /// 图标
        /// </summary>
        [SourceField(Title = "图标")]
        [ProtoMember(9)]
        public string Icon { get; set; }
        #endregion

        #region [Property]BaseFighting
        /// <summary>
        /// 战斗力基数
        /// </summary>
        [SourceField(Title = "战斗力基数")]
        [ProtoMember(10)]
        public int BaseFighting { get; set; }
        #endregion

        #region ISourceLink 成员
        /// <summary>
        /// Writing SourceID changes RuneID itself, which is protobuf field 2, so the two can never
        /// disagree.
        /// </summary>
        public int SourceID
        {
            get
            {
                return RuneID;
            }
            set
            {
                RuneID = value;
            }
        }


        /// <summary>
        /// This is a read-only mirror of Name; renaming goes through Name.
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
                // The description text is fetched through TranslateHelper under the tag "D" for
                // this record, and the setter stores it back under the same tag.
                return TranslateHelper.LoadText(this, "D");
            }
            set
            {
                TranslateHelper.SaveText(this, "D", value);
            }
        }
        #endregion

    }
}
