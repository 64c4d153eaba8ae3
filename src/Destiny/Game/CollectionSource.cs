/*
 * Holds a collection item record with rarity, icon and a TagText language list. Description,
 * LockText and TextTitle have only getters and read localized text through TranslateHelper under
 * the tags "D", "LT" and "TT".
 */
using Destiny.Framework;
using System;
using System.Collections.Generic;

namespace Destiny.Game
{
	/// <summary>
	/// 收藏品源数据
	/// </summary>
	[ProtoBuf.ProtoContract]
	public class CollectionSource : ILanguage, ISource
	{
		/// <summary>
		/// 初始化收藏品源数据
		/// </summary>
		public CollectionSource()
		{
			// TextList starts empty so a new record never has a null list.
			this.TextList = new List<TagText>();
		}

		[ProtoBuf.ProtoMember(1)]
		[SourceField(Title = "版本号")]
		public int SourceVersion { get; set; }

		[ProtoBuf.ProtoMember(2)]
		[SourceField(Title = "收藏品编号")]
		public int CollectionID { get; set; }

		[ProtoBuf.ProtoMember(3)]
		[SourceField(Title = "收藏品名称")]
		public string Name { get; set; }

		[SourceField(Title = "图标")]
		[ProtoBuf.ProtoMember(4)]
		public string Icon { get; set; }

		[ProtoBuf.ProtoMember(5)]
		[SourceField(Title = "语言列表", SerializeType = SerializeType.ISourceEntityList, Type = typeof(TagText))]
		public List<TagText> TextList { get; set; }

		[SourceField(Title = "稀有度")]
		[ProtoBuf.ProtoMember(6)]
		public Rarity Rarity { get; set; }

		public int SourceID { get { return CollectionID; } set { CollectionID = value; } }
		public string SourceName { get { return Name; } }

		public void Initialize()
		{
		}

		public string Description
		{
			get
			{
				// Each of the three text getters calls TranslateHelper on every read; this class
				// caches nothing.
				return TranslateHelper.LoadText(this, "D");
			}
		}

		public string LockText
		{
			get
			{
				return TranslateHelper.LoadText(this, "LT");
			}
		}

		public string TextTitle
		{
			get
			{
				return TranslateHelper.LoadText(this, "TT");
			}
		}

	}
}
