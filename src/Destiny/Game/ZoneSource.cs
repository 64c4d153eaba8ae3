/*
 * Configuration record for one zone, read through protobuf with field numbers fixed by the
 * ProtoMember tags. SourceID maps onto ZoneID, and SourceName onto Name. Translatable text is not
 * held in protobuf fields. Description, RequireLevelText and FirstEnterZoneText, and the texts
 * inside the map tag and dialogue lists, are read and written through TranslateHelper under keys
 * built from a short prefix plus the list index. Initialize copies those texts into the list
 * entries, so it needs the lists already filled.
 */
using Destiny.Framework;
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;

namespace Destiny.Game
{
	[global::ProtoBuf.ProtoContract]
	public class ZoneSource : ILanguage, ISource
	{
		[SourceField(Title = "版本号")]
		[global::ProtoBuf.ProtoMember(1)]
		public int SourceVersion { get; set; }

		[global::ProtoBuf.ProtoMember(2)]
		[SourceField(Title = "地图编号")]
		public int ZoneID { get; set; }

		[global::ProtoBuf.ProtoMember(3)]
		[SourceField(Title = "地图名")]
		public string Name { get; set; }

		[SourceField(Title = "文字列表", SerializeType = SerializeType.ISourceEntityList, Type = typeof(TagText))]
		[global::ProtoBuf.ProtoMember(4)]
		public List<TagText> TextList { get; set; }

		[SourceField(Title = "顺序")]
		[global::ProtoBuf.ProtoMember(5)]
		public int Order { get; set; }

		/// <summary>
		/// Lists start empty, so the load and save loops see a Count of 0 rather than null when no
		/// data was set.
		/// </summary>
		public ZoneSource()
		{
			this.TextList = new List<TagText>();
			this.MapTagNameList = new List<MapTagName>();
			this.DramaDialogueList = new List<DramaDialogue>();
			this.BossAppearDramaList = new List<AreaNPCDrama>();
			this.BossDeadDramaList = new List<AreaNPCDrama>();
			this.StoryList = new List<int>();
			this.ZoneEggList = new List<ZoneEgg>();
		}

		[SourceField(Title = "区域列表", SerializeType = SerializeType.ISourceEntityList, Type = typeof(MapTagName))]
		[global::ProtoBuf.ProtoMember(6)]
		public List<MapTagName> MapTagNameList { get; set; }

		[global::ProtoBuf.ProtoMember(7)]
		[SourceField(Title = "BOSS物种编号")]
		public int BossMobID { get; set; }

		[global::ProtoBuf.ProtoMember(8)]
		[SourceField(Title = "Boss体积倍数")]
		public float BossScale { get; set; }

		[SourceField(Title = "Boss战役")]
		[global::ProtoBuf.ProtoMember(9)]
		public int BossCampaignID { get; set; }

		[global::ProtoBuf.ProtoMember(10)]
		[SourceField(Title = "Boss位置")]
		public string BossPos { get; set; }

		[global::ProtoBuf.ProtoMember(11)]
		[SourceField(Title = "区域boss显示规则")]
		public ZoneBossShowType BossShowType { get; set; }

		[SourceField(Title = "区域boss显示规则参数")]
		[global::ProtoBuf.ProtoMember(12)]
		public int BossShowTypeParam { get; set; }

		/// <summary>
		/// Field number 13 is skipped. A new member must use a number not listed here so that
		/// existing data still reads correctly.
		/// </summary>
		[SourceField(Title = "下一个区域传送点")]
		[global::ProtoBuf.ProtoMember(14)]
		public string NextZonePos { get; set; }

		[SourceField(Title = "过场对话NPCID")]
		[global::ProtoBuf.ProtoMember(15)]
		public int DramaNPCID { get; set; }

		[global::ProtoBuf.ProtoMember(16)]
		[SourceField(Title = "过场对话内容", SerializeType = SerializeType.ISourceEntityList, Type = typeof(DramaDialogue))]
		public List<DramaDialogue> DramaDialogueList { get; set; }

		/// <summary>
		/// Shares its title with the other two dialogue lists; only the property names tell them
		/// apart.
		/// </summary>
		[global::ProtoBuf.ProtoMember(17)]
		[SourceField(Title = "过场对话内容", SerializeType = SerializeType.ISourceEntityList, Type = typeof(AreaNPCDrama))]
		public List<AreaNPCDrama> BossAppearDramaList { get; set; }

		[SourceField(Title = "过场对话内容", SerializeType = SerializeType.ISourceEntityList, Type = typeof(AreaNPCDrama))]
		[global::ProtoBuf.ProtoMember(18)]
		public List<AreaNPCDrama> BossDeadDramaList { get; set; }

		[global::ProtoBuf.ProtoMember(19)]
		[SourceField(Title = "背景音乐")]
		public int BackGoundSoundID { get; set; }

		[global::ProtoBuf.ProtoMember(20)]
		[SourceField(Title = "剧情列表")]
		public List<int> StoryList { get; set; }

		[global::ProtoBuf.ProtoMember(21)]
		[SourceField(Title = "要求任务", Note = "接受或已完成")]
		public int RequireQuestID { get; set; }

		[SourceField(Title = "需求等级")]
		[global::ProtoBuf.ProtoMember(22)]
		public int RequireLevel { get; set; }

		[SourceField(Title = "彩蛋", SerializeType = SerializeType.ISourceEntityList, Type = typeof(ZoneEgg))]
		[global::ProtoBuf.ProtoMember(23)]
		public List<ZoneEgg> ZoneEggList { get; set; }

		/// <summary>
		/// An alias for ZoneID, so setting it changes ZoneID.
		/// </summary>
		public int SourceID
		{
			get
			{
				return this.ZoneID;
			}
			set
			{
				this.ZoneID = value;
			}
		}

		public string SourceName
		{
			get
			{
				return this.Name;
			}
		}

		/// <summary>
		/// Each loop walks the current Count, so entries added after this call get no text.
		/// </summary>
		public void Initialize()
		{
			this.LoadMapTagName();
			this.LoadDramaDialogueText();
		}

		public string Description
		{
			get
			{
				// Stored under key "D" for this zone through TranslateHelper.
				return TranslateHelper.LoadText(this, "D");
			}
			set
			{
				TranslateHelper.SaveText(this, "D", value);
			}
		}

		public string RequireLevelText
		{
			get
			{
				return TranslateHelper.LoadText(this, "RL");
			}
			set
			{
				TranslateHelper.SaveText(this, "RL", value);
			}
		}

		/// <summary>
		/// Keys are "MT" plus the list index, such as MT0 and MT1, so reordering the list changes
		/// which text each tag receives.
		/// </summary>
		public void LoadMapTagName()
		{
			for (int i = 0; i < this.MapTagNameList.Count; i++)
			{
				this.MapTagNameList[i].Name = TranslateHelper.LoadText(this, "MT" + i);
			}
		}

		public void SaveMapTagName()
		{
			for (int i = 0; i < this.MapTagNameList.Count; i++)
			{
				TranslateHelper.SaveText(this, "MT" + i, this.MapTagNameList[i].Name);
			}
		}

		/// <summary>
		/// Uses three key prefixes, each followed by the index: DDT for dialogue, BAD for boss
		/// appearance and BDD for boss death. For example, BAD2 goes to the third entry of
		/// BossAppearDramaList.
		/// </summary>
		public void LoadDramaDialogueText()
		{
			for (int i = 0; i < this.DramaDialogueList.Count; i++)
			{
				this.DramaDialogueList[i].Text = TranslateHelper.LoadText(this, "DDT" + i);
			}
			for (int j = 0; j < this.BossAppearDramaList.Count; j++)
			{
				this.BossAppearDramaList[j].Text = TranslateHelper.LoadText(this, "BAD" + j);
			}
			for (int k = 0; k < this.BossDeadDramaList.Count; k++)
			{
				this.BossDeadDramaList[k].Text = TranslateHelper.LoadText(this, "BDD" + k);
			}
		}

		/// <summary>
		/// Writes the DDT keys from DramaDialogueList back through TranslateHelper, mirroring the
		/// first loop of LoadDramaDialogueText.
		/// </summary>
		public void SaveDramaDialogueText()
		{
			for (int i = 0; i < this.DramaDialogueList.Count; i++)
			{
				TranslateHelper.SaveText(this, "DDT" + i, this.DramaDialogueList[i].Text);
			}
		}

		public string FirstEnterZoneText
		{
			get
			{
				return TranslateHelper.LoadText(this, "FEZ");
			}
			set
			{
				TranslateHelper.SaveText(this, "FEZ", value);
			}
		}

		/// <summary>
		/// The subtitle shown on entering the zone, its guide flag, the zone after it and its number.
		/// </summary>
		public string EnterSubTitle { get; set; }
		/// <summary>
		/// MapGuideFlag, NextZone and ZoneNumber carry no ProtoMember tag, so protobuf leaves them
		/// unset when reading a ZoneSource.
		/// </summary>
		public string MapGuideFlag { get; set; }
		public string NextZone { get; set; }
		public string ZoneNumber { get; set; }
		/// <summary>
		/// The first quest of the zone, which carries its number.
		/// </summary>
		public int MinQuestHidden { get; set; }
	}
}
