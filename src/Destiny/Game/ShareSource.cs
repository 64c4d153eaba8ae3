/*
 * Describes a share entry as a protobuf contract: a ShareType with hero, fashion and campaign IDs,
 * a share URL, and a share text kept through TranslateHelper, with ShareID exposed as the ISource
 * ID.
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
    public class ShareSource : ILanguage, ISource
    {
        /// <summary>
        /// Nothing is initialized here, so TextList stays null until deserialization or a caller
        /// assigns a list.
        /// </summary>
        public ShareSource()
        {
        }

        [ProtoMember(1), SourceField(Title = "版本号")]
        public Int32 SourceVersion { get; set; }

        [ProtoMember(2), SourceField(Title = "抽奖编号")]
        public Int32 ShareID { get; set; }

        [ProtoMember(3), SourceField(Title = "抽奖名")]
        public String Name { get; set; }

        [ProtoMember(4), SourceField(Title = "文字列表", SerializeType = SerializeType.ISourceEntityList, Type = typeof(TagText))]
        public List<TagText> TextList { get; set; }

        [ProtoMember(5), SourceField(Title = "分享类型")]
        public ShareType ShareType { get; set; }

        [ProtoMember(6), SourceField(Title = "英雄编号")]
        public Int32 HeroID { get; set; }

        [ProtoMember(7), SourceField(Title = "时装编号")]
        public int FashionID { get; set; }

        [ProtoMember(8), SourceField(Title = "战役编号")]
        public Int32 CampaignID { get; set; }

        #region ISource Members
        /// <summary>
        /// SourceID reads and writes ShareID; SourceName is read-only and returns Name.
        /// </summary>
        public int SourceID { get { return ShareID; } set { ShareID = value; } }
        public string SourceName { get { return Name; } }
        #endregion

        #region ILanguage Methods
        public void Initialize()
        {
        }
        public string ShareText
        {
            // ShareText has no backing field; it goes through TranslateHelper under the key "ST",
            // separate from the "D" key used for Description by the other sources in this
            // document.
            get { return TranslateHelper.LoadText(this, "ST"); }
            set { TranslateHelper.SaveText(this, "ST", value); }
        }
        #endregion

        /// <summary>
        /// 分享链接
        /// </summary>
        [ProtoMember(9), SourceField(Title = "分享链接", Note = "FB渠道会需要图片链接")]
        public string ShareUrl { get; set; }
    }
    // end ProtoBuf
}
