/*
 * Describes one encyclopedia entry as a config record with a number, name, icon and text list,
 * serialized by protobuf member number. Its description is not a field but a localized text read
 * and written through TranslateHelper under the "D" key.
 */
using Destiny.Framework;
using ProtoBuf;
using System;
using System.Collections.Generic;

namespace Destiny.Game
{
    [ProtoContract]
    public class WikiSource : ILanguage, ISource
    {
        public WikiSource()
        {
            TextList = new List<TagText>();
        }

        [ProtoMember(1)]
        [SourceField(Title = "版本号")]
        public int SourceVersion { get; set; }

        [ProtoMember(2)]
        [SourceField(Title = "图鉴编号")]
        public int WikiID { get; set; }

        [ProtoMember(3)]
        [SourceField(Title = "图鉴名称")]
        public string Name { get; set; }

        [ProtoMember(4)]
        [SourceField(Title = "图标")]
        public string Icon { get; set; }

        /// <summary>
        /// Protobuf matches stored data by these member numbers, so 7 here must keep its value even
        /// though 5 and 6 are absent.
        /// </summary>
        [ProtoMember(7)]
        [SourceField(Title = "文字列表", SerializeType = SerializeType.ISourceEntityList, Type = typeof(TagText))]
        public List<TagText> TextList { get; set; }

        #region 获取数据源方法

        /// <summary>
        /// SourceID is an alias for WikiID, so both names read and write one stored value.
        /// </summary>
        public int SourceID
        {
            get { return WikiID; }
            set { WikiID = value; }
        }

        public string SourceName
        {
            get { return Name; }
        }

        #endregion

        public void Initialize()
        {

        }

        public string Description
        {
            get { return TranslateHelper.LoadText(this, "D"); }
            set { TranslateHelper.SaveText(this, "D", value); }
        }
    }
}
