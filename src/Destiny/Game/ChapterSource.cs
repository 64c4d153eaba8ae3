/*
 * Holds a chapter record listing CopyData entries, each a copy ID with map coordinates, plus
 * display rewards and a zone reference. ZoneData and ZoneName look up ZoneID in the ZoneSource
 * cache on each read, and CopyData looks up its CopyID in the CopySource cache the same way.
 * CopyData converts itself to and from a '^'-separated string.
 */
using Destiny.Framework;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Destiny.Game
{
	/// <summary>
	/// 篇章源数据
	/// </summary>
	[ProtoBuf.ProtoContract]
	public class ChapterSource : ISource
	{
		/// <summary>
		/// 初始化篇章源数据
		/// </summary>
		public ChapterSource()
		{
			this.CopyList = new List<CopyData>();
			this.DisplayRewardItem = new List<ItemReward>();
		}

		[SourceField(Title = "版本号")]
		[ProtoBuf.ProtoMember(1)]
		public int SourceVersion { get; set; }

		[SourceField(Title = "篇章编号")]
		[ProtoBuf.ProtoMember(2)]      
		public int ChapterID { get; set; }

		[SourceField(Title = "篇章名称")]
		[ProtoBuf.ProtoMember(3)]
		public string Name { get; set; }

		[SourceField(Title = "图标")]
		[ProtoBuf.ProtoMember(4)]        
		public string Icon { get; set; }

		[SourceField(Title = "副本列表", SerializeType = SerializeType.ISourceEntityList, Type = typeof(CopyData))]
		[ProtoBuf.ProtoMember(5)]
		public List<CopyData> CopyList { get; set; }

		[ProtoBuf.ProtoMember(6)]
		[SourceField(Title = "顺序")]
		public int Order { get; set; }

		[ProtoBuf.ProtoMember(7)]
		[SourceField(Title = "所属区域ID")]
		public int ZoneID { get; set; }

		[SourceField(Title = "章节类型")]
		[ProtoBuf.ProtoMember(8)]
		public CopyType Type { get; set; }

		[ProtoBuf.ProtoMember(9)]
		[SourceField(Title = "章节展示奖励", SerializeType = SerializeType.ISourceEntityList, Type = typeof(ItemReward))]
		public List<ItemReward> DisplayRewardItem { get; set; }

		[ProtoBuf.ProtoMember(10)]
		[SourceField(Title = "音乐")]
		public int MusicID { get; set; }

		public int SourceID { get { return ChapterID; } set { ChapterID = value; } }
		public string SourceName { get { return Name; } }

        public void Initialize()
		{
		}

		public ZoneSource ZoneData { 
			get {
				return SourceCache<ZoneSource>.GetSource(ZoneID);
			}
		}

		public string ZoneName
		{
			get
			{
			    // When ZoneID has no cached zone, the name of zone 1 is returned instead; ZoneData
			    // runs its lookup up to twice in this one expression.
			    return this.ZoneData == null ? SourceCache<ZoneSource>.GetSource(1).Name : this.ZoneData.Name;
			}
		}
	}

	/// <summary>
	/// 副本源数据
	/// </summary>
	[ProtoBuf.ProtoContract]
	public class CopyData : ISourceEntity
	{
		public CopyData()
		{
		}

		[ProtoBuf.ProtoMember(1)]
		public int CopyID { get; set; }

		[ProtoBuf.ProtoMember(2)]
		public int MapX { get; set; }

		[ProtoBuf.ProtoMember(3)]
		public int MapY { get; set; }


		/// <summary>
		/// Fields are joined by '^' with no trailing separator: CopyID 3, MapX 120, MapY 45 gives
		/// "3^120^45".
		/// </summary>
		public string Serialize()
		{
			StringBuilder sb = new StringBuilder();
			sb.Append(this.CopyID).Append("^");
			sb.Append(this.MapX).Append("^");
			sb.Append(this.MapY);

			return sb.ToString();
		}

		public void Deserialize(string data)
		{
			// Uses StringHelper.SplitTrim rather than plain Split, then reads indexes 0 to 2 back
			// in the order Serialize wrote them.
			string[] values = StringHelper.SplitTrim(data, "^");
			this.CopyID = values.GetInt(0, 0);
			this.MapX = values.GetInt(1, 0);
			this.MapY = values.GetInt(2, 0);
		}


		public CopySource Data
		{
			get
			{
				return SourceCache<CopySource>.GetSource(this.CopyID);
			}
		}

		public string CampaignName
		{
			get
			{
				// Gives an empty string when no CopySource exists for CopyID, otherwise the name
				// from that copy record.
				return this.Data == null ? string.Empty : this.Data.Name;
			}
		}
	}
}
