/*
 * Holds a comment record with a type, an initial up-vote count and a TagText list; Content reads
 * and writes its text through TranslateHelper under the "C" tag.
 */
using Destiny.Framework;
using System.Collections.Generic;

namespace Destiny.Game
{
	/// <summary>
	/// 评价源数据
	/// </summary>
	[ProtoBuf.ProtoContract]
	public class CommentSource : ILanguage, ISource
	{
		/// <summary>
		/// 初始化评价源数据
		/// </summary>
		public CommentSource()
		{
			// TextList starts empty so a new record never has a null list.
			this.TextList = new List<TagText>();
		}

		[SourceField(Title = "版本号")]
		[ProtoBuf.ProtoMember(1)]
		public int SourceVersion { get; set; }

		[ProtoBuf.ProtoMember(2)]
		[SourceField(Title = "评价编号")]
		public int CommentID { get; set; }

		[SourceField(Title = "评价名称")]
		[ProtoBuf.ProtoMember(3)]
		public string Name { get; set; }

		[SourceField(Title = "文字列表", SerializeType = SerializeType.ISourceEntityList, Type = typeof(TagText))]
		[ProtoBuf.ProtoMember(4)]
		public List<TagText> TextList { get; set; }

		[SourceField(Title = "评价类型")]
		[ProtoBuf.ProtoMember(5)]
		public CommentType Type { get; set; }

		[ProtoBuf.ProtoMember(6)]
		[SourceField(Title = "初始赞数")]
		public int InitialUp { get; set; }

		/// <summary>
		/// CommentSourceID is a separate field; SourceID maps to CommentID, not to this one.
		/// </summary>
		[SourceField(Title = "数据编号")]
		[ProtoBuf.ProtoMember(7)]
		public int CommentSourceID { get; set; }

		public int SourceID { get { return CommentID; } set { CommentID = value; } }
		public string SourceName { get { return Name; } }

		public void Initialize()
		{
		}

		public string Content
		{
			get
			{
				return TranslateHelper.LoadText(this, "C");
			}
			// The setter uses the same "C" tag as the getter.
			set { TranslateHelper.SaveText(this, "C", value); }
		}
	}
}
