/*
 * Source definition of one technology level: its identity, type, bonuses, root ID, level, rank,
 * upgrade costs, effect duration, icon and research time. SourceID maps to TechnologyID,
 * Initialize does nothing, and Description reads and writes key "D" through TranslateHelper rather
 * than a field. The three list properties hold entries marked as ISourceEntity lists, matching
 * their element types.
 */
using System;
using System.Collections.Generic;
using Destiny.Framework;
using ProtoBuf;

namespace Destiny.Game
{
	[ProtoContract]
	public class TechnologySource : ILanguage, ISource
	{	
		public TechnologySource()
        {
            // All three lists start empty so they are non-null before loading.
            TextList = new List<TagText>();
            BuffList = new List<TechnologyBuffConfig>();
            UpgradeCostList = new List<GameValue>();
		}

    	///<summary>
		/// 资源版本
		///</summary>
		[SourceField(Title = "版本号")]
		[ProtoMember(1)]
		public int SourceVersion { get; set; }

		///<summary>
		/// 科技编号
		///</summary>
		[SourceField(Title = "科技编号")]
		[ProtoMember(2)]
		public int TechnologyID { get; set; }

		///<summary>
		/// 科技名称
		///</summary>
		[SourceField(Title = "科技名称")]
		[ProtoMember(3)]
		public string Name { get; set; }

		///<summary>
		/// 简介
		///</summary>
		[SourceField(Title = "文字列表", Type = typeof(TagText), SerializeType = SerializeType.ISourceEntityList)]
		[ProtoMember(4)]
		public List<TagText> TextList { get; set; }

		///<summary>
		/// 科技类型
		///</summary>
		[SourceField(Title = "科技类型")]
		[ProtoMember(5)]
		public TechnologyType Type { get; set; }

		///<summary>
		/// 增益列表  
		///</summary>
		[SourceField(Title = "增益列表", Type = typeof(TechnologyBuffConfig), SerializeType = SerializeType.ISourceEntityList)]
		[ProtoMember(6)]
		public List<TechnologyBuffConfig> BuffList { get; set; }

		///<summary>
		/// 根编号(科技等级最低的为root)
		///</summary>
		[SourceField(Title = "根科技编号")]
		[ProtoMember(7)]
		public int RootID { get; set; }

		///<summary>
		/// 科技等级
		///</summary>
		[SourceField(Title = "科技等级")]
		[ProtoMember(8)]
		public int Level { get; set; }

		///<summary>
		/// 阶段
		///</summary>
		[SourceField(Title = "阶段")]
		[ProtoMember(9)]
		public int Rank { get; set; }

		///<summary>
		/// 升级花费
		///</summary>
		[SourceField(Title = "升级花费", Type = typeof(GameValue), SerializeType = SerializeType.ISourceEntityList)]
		[ProtoMember(10)]
		public List<GameValue> UpgradeCostList { get; set; }

		///<summary>
		/// 效果持续时间
		///</summary>
		[SourceField(Title = "效果持续时间", Note = "单位: 分")]
		[ProtoMember(11)]
		public int Duration { get; set; }

		///<summary>
		/// 图标
		///</summary>
		[SourceField(Title = "图标")]
		[ProtoMember(12)]
		public string Icon { get; set; }

		///<summary>
		/// 研究耗时
		///</summary>
		[SourceField(Title = "研究耗时")]
		[ProtoMember(13)]
		public int LearnDuration { get; set; }


		#region ISource 成员

		public int SourceID
		{
			get { return this.TechnologyID; }
			// Setting SourceID through ISource changes TechnologyID itself.
			set { this.TechnologyID = value; }
		}

		public string SourceName
		{
			get { return this.Name; }
		}

		/// <summary>
		/// No translated text is loaded here, unlike StoneSource and StorySource, whose Initialize
		/// fills text from TranslateHelper.
		/// </summary>
		public void Initialize() 
		{
		}

		#endregion

		public string Description
		{
			// The text lives in TranslateHelper's store keyed on this object, so setting
			// Description changes no field of this class.
			get { return TranslateHelper.LoadText(this,"D"); }
			set { TranslateHelper.SaveText(this,"D",value); }
		}
	}
}
