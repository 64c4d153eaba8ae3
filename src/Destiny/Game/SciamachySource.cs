/*
 * Describes a simulated-battle entry as a protobuf contract: it links a BattleID with a
 * SciamachyMode, exposes SciamachyID as its ISource ID, and keeps its description as translated
 * text.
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
    public class SciamachySource : ILanguage, ISource
    {
        public SciamachySource()
        {
            // Only TextList is created here; every other member is a scalar or enum left at its
            // default value.
            TextList = new List<TagText>();
        }

        [ProtoMember(1), SourceField(Title = "版本号")]
        public Int32 SourceVersion { get; set; }

        [ProtoMember(2), SourceField(Title = "模拟战编号")]
        public Int32 SciamachyID { get; set; }

        [ProtoMember(3), SourceField(Title = "名称")]
        public String Name { get; set; }

        [ProtoMember(4), SourceField(Title = "文字列表", SerializeType = SerializeType.ISourceEntityList, Type = typeof(TagText))]
        public List<TagText> TextList { get; set; }

        [ProtoMember(5), SourceField(Title = "战斗编号")]
        public Int32 BattleID { get; set; }

        [ProtoMember(6), SourceField(Title = "模拟战模式")]
        public SciamachyMode Mode { get; set; }

        #region ISource Members
        /// <summary>
        /// Getting or setting SourceID reads or writes SciamachyID directly.
        /// </summary>
        public int SourceID { get { return SciamachyID; } set { SciamachyID = value; } }
        public string SourceName { get { return Name; } }
        #endregion

        #region ILanguage Methods
        public void Initialize()
        {
        }
        public string Description
        {
            // Description has no backing field; it is loaded and saved through TranslateHelper
            // under the key "D".
            get { return TranslateHelper.LoadText(this, "D"); }
            set { TranslateHelper.SaveText(this, "D", value); }
        }
        #endregion
    }
    // end ProtoBuf
}
