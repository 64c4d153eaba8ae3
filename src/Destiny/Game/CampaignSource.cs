/*
 * Defines a campaign configuration record and two list entry types it carries, MapDialog and
 * SpecialBattleList. CampaignSource holds protobuf-tagged fields, exposes its ID as both SourceID
 * and ModifierID, and reads or writes localized text through TranslateHelper under short tags. The
 * entry types turn themselves into '^'-separated strings and back through Serialize and
 * Deserialize, and their helper properties resolve IDs against SourceCache when read.
 * SpecialBattleList parses its comma-separated battle string on first read and keeps the result.
 */
using Destiny.Framework;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Destiny.Game
{
	/// <summary>
	/// 战斗源数据
	/// </summary>
	[ProtoBuf.ProtoContract]
	public class CampaignSource : ILanguage, ISource
	{
		/// <summary>
		/// 初始化战斗源数据
		/// </summary>
		public CampaignSource()
		{
			// Every list starts empty so a new record never exposes a null list; BattleEffectList
			// is not set here and stays null until assigned.
			this.BattleList = new List<int>();
			this.RewardItemList = new List<ItemReward>();
			this.RewardValueList = new List<GameValue>();
			this.TextList = new List<TagText>();
			this.RequireHeroList = new List<int>();
			this.EnemyList = new List<CopyEnemy>();
			this.DialogList = new List<MapDialog>();
			this.SpecialBattleList = new List<SpecialBattleList>();
			this.IncludeBasicRoleList = new List<BasicRoleRequirementConfig>();
			this.RequireBasicRoleList=new List<int>();
		}

		[ProtoBuf.ProtoMember(1)]
		[SourceField(Title = "版本号")]
		public int SourceVersion { get; set; }

		[SourceField(Title = "故事编号")]
		[ProtoBuf.ProtoMember(2)]
		public int CampaignID { get; set; }

		[SourceField(Title = "对应前端故事编号")]
		[ProtoBuf.ProtoMember(3)]
		public int StoryID { get; set; }

		[SourceField(Title = "名称")]
		[ProtoBuf.ProtoMember(4)]
		public string Name { get; set; }

		[SourceField(Title = "战斗列表")]
		[ProtoBuf.ProtoMember(5)]
		public List<int> BattleList { get; set; }

		[ProtoBuf.ProtoMember(6)]
		[SourceField(Title = "所属区域ID")]
		public int ZoneID { get; set; }

		[ProtoBuf.ProtoMember(7)]
		[SourceField(Title = "消耗体力")]
		public int EnergyCost { get; set; } 

        [ProtoBuf.ProtoMember(8)]
		[SourceField(Title = "需求等级")]
		public int RequireLevel { get; set; } 

		[SourceField(Title = "前置故事")]
		[ProtoBuf.ProtoMember(9)]
        public int RequireCampaignID { get; set; }

		[SourceField(Title = "语言列表", SerializeType = SerializeType.ISourceEntityList, Type = typeof(TagText))]
		[ProtoBuf.ProtoMember(10)]
		public List<TagText> TextList { get; set; }

		[SourceField(Title = "奖励物品列表", SerializeType = SerializeType.ISourceEntityList, Type = typeof(ItemReward))]
		[ProtoBuf.ProtoMember(11)]
		public List<ItemReward> RewardItemList { get; set; }

		[SourceField(Title = "奖励数值列表", SerializeType = SerializeType.ISourceEntityList, Type = typeof(GameValue))]
		[ProtoBuf.ProtoMember(12)]
		public List<GameValue> RewardValueList { get; set; }

		[ProtoBuf.ProtoMember(13)]
		[SourceField(Title = "最大出战数量")]
		public int MaxHeroNumber { get; set; }			//最大出战人数

		[ProtoBuf.ProtoMember(14)]
		[SourceField(Title = "出战规则类型")]
		public CampaignRuleType RuleType { get; set; }

		[ProtoBuf.ProtoMember(15)]
		[SourceField(Title = "出战英雄列表")]
		public List<int> RequireHeroList { get; set; }

		[ProtoBuf.ProtoMember(16)]
		[SourceField(Title = "展示敌方怪物列表", SerializeType = SerializeType.ISourceEntityList, Type = typeof(CopyEnemy))]
		public List<CopyEnemy> EnemyList { get; set; }

		[SourceField(Title = "剧情对话列表",SerializeType = SerializeType.ISourceEntityList, Type = typeof(MapDialog))]
		[ProtoBuf.ProtoMember(17)]
		public List<MapDialog> DialogList { get; set; }					

		[ProtoBuf.ProtoMember(18)]
		[SourceField(Title = "限定宠物")]
		public int RequirePetID { get; set; }

		[ProtoBuf.ProtoMember(19)]
		[SourceField(Title = "是否常驻显示")]
		public bool IsAlways { get; set; }

		[SourceField(Title = "特殊战斗列表", SerializeType = SerializeType.ISourceEntityList, Type = typeof(SpecialBattleList))]
		[ProtoBuf.ProtoMember(20)]
		public List<SpecialBattleList> SpecialBattleList { get; set; }

		[ProtoBuf.ProtoMember(21)]
		[SourceField(Title = "获得声望编号")]
		public int RewardReputationID { get; set; }

		[SourceField(Title = "获得声望值")]
		[ProtoBuf.ProtoMember(22)]
		public int RewardReputationValue { get; set; }

		[ProtoBuf.ProtoMember(23)]
		[SourceField(Title = "区域地图位置")]
		public string MapPosTag { get; set; }

		[ProtoBuf.ProtoMember(24)]
		[SourceField(Title = "区域地图图标")]
		public string MapIcon { get; set; }

		[ProtoBuf.ProtoMember(25)]
		[SourceField(Title = "战役类型")]
		public CampaignType Type { get; set; }

		[ProtoBuf.ProtoMember(26)]
		[SourceField(Title = "需求任务在身")]
		public int RequireHasQuestID { get; set; }

		/// <summary>
		/// Tags jump from 26 to 30 and from 33 to 35; existing numbers identify fields in stored
		/// data and must stay as they are.
		/// </summary>
		[ProtoBuf.ProtoMember(30)]
		[SourceField(Title = "对应主线任务")]
		public int RequireMissonID { get; set; }

		[ProtoBuf.ProtoMember(31)]
		[SourceField(Title = "最少英雄")]
		public int MinHeroNumber { get; set; }

		[ProtoBuf.ProtoMember(32)]
		[SourceField(Title = "最少战斗力")]
		public int MinFighting { get; set; }

		[ProtoBuf.ProtoMember(33)]
		[SourceField(Title = "对应NPC编号")]
		public int NPCID { get; set; }

		[ProtoBuf.ProtoMember(35)]
		[SourceField(Title = "推荐战斗力")]
		public int AdvanceFighting { get; set; }

		[SourceField(Title = "基础职业包含", SerializeType = SerializeType.ISourceEntityList, Type = typeof(BasicRoleRequirementConfig))]
		[ProtoBuf.ProtoMember(36)]
		public List<BasicRoleRequirementConfig> IncludeBasicRoleList { get; set; }

		[ProtoBuf.ProtoMember(37)]
		[SourceField(Title = "强行限制基础职业")]
		public List<int> RequireBasicRoleList { get; set; }
		/// <summary>
		/// Has neither ProtoMember nor SourceField, so protobuf-net does not serialize it.
		/// </summary>
		public Dictionary<BattleTriggerType, BattleEffect> BattleEffectList { get; set; }
	
		/// <summary>
		/// 属性表达式前缀，用于技能和被动技能中判定作用范围
		/// </summary>
		public char ModifierPrefix
		{
			get
			{
				return 'B';
			}
		}
		/// <summary>
		/// 属性表达式ID，用于技能和被动技能中判定作用ID
		/// </summary>
		public int ModifierID
		{
			get
			{
				return this.CampaignID;
			}
		}

		/// <summary>
		/// SourceID reads and writes CampaignID directly, so ModifierID changes with it; SourceName
		/// is read-only and follows Name.
		/// </summary>
		public int SourceID { get { return CampaignID; } set { CampaignID = value; } }
		public string SourceName { get { return Name; } }

        public void Initialize()
		{
		}

		public string Description
		{
			get
			{
				// The text is not held in a field of this class; it goes through TranslateHelper
				// under the "D" tag, and the setter writes back under the same tag.
				return TranslateHelper.LoadText(this, "D");
			}
			set
			{
				TranslateHelper.SaveText(this, "D", value);
			}
		}

		public string BattleEnterBrief
		{
			get
			{
				// Uses the "BEB" tag, and the getter and setter must use the same tag for saved
				// text to be found again.
				return TranslateHelper.LoadText(this, "BEB");
			}
			set
			{
				TranslateHelper.SaveText(this, "BEB", value);
			}
		}

		public string BattleEnterNPCDialog
		{
			get
			{
				return TranslateHelper.LoadText(this, "BEND");
			}
			set
			{
				TranslateHelper.SaveText(this, "BEND", value);
			}
		}

		public string ZoneName
		{
			get
			{
				// Looked up on every read; a missing zone gives an empty string instead of null.
				ZoneSource data = SourceCache<ZoneSource>.GetSource(this.ZoneID);
				return data == null ? string.Empty : data.Name;
			}
		}
	}

	/// <summary>
	/// 地图剧场对话
	/// </summary>
	[ProtoBuf.ProtoContract]
	public class MapDialog : ISourceEntity
	{
		public MapDialog()
		{
		}

		[ProtoBuf.ProtoMember(1)]
		public int DialogID { get; set; }

		[ProtoBuf.ProtoMember(2)]
		public MapDialogType Type { get; set; }

		[ProtoBuf.ProtoMember(3)]
		public string Talk { get; set; }

		[ProtoBuf.ProtoMember(4)]
		public string Answer { get; set; }

		[ProtoBuf.ProtoMember(5)]
		public int Position { get; set; }

		/// <summary>
		/// Writes five fields in order, each followed by '^'. Example: DialogID 5, Type with value
		/// 2, Talk "hi", Answer "ok", Position 1 gives "5^2^hi^ok^1^".
		/// </summary>
		public string Serialize()
		{
			StringBuilder sb = new StringBuilder();
			sb.Append(this.DialogID).Append("^");
			sb.Append((int)this.Type).Append("^");
			sb.Append(this.Talk).Append("^");
			sb.Append(this.Answer).Append("^");
			sb.Append(this.Position).Append("^");

			return sb.ToString();
		}

		public void Deserialize(string data)
		{
			// Splitting "5^2^hi^ok^1^" yields six parts, the last one empty, and only indexes 0 to
			// 4 are read. Talk and Answer must not contain '^', because every '^' starts a new
			// field.
			string[] values = data.Split('^');
			this.DialogID = values.GetInt(0, 0);
			this.Type = values.GetEnum<MapDialogType>(1);
			this.Talk = values.GetString(2, string.Empty);
			this.Answer = values.GetString(3, string.Empty);
			this.Position = values.GetInt(4, 0);
		}
	}

	/// <summary>
	/// 特殊战斗
	/// </summary>
	[ProtoBuf.ProtoContract]
	public class SpecialBattleList : ISourceEntity
	{

		[ProtoBuf.ProtoMember(1)]
		public int RequireCampaignID { get; set; }

		[ProtoBuf.ProtoMember(2)]
		public string BattleListStr { get; set; }

		public string RequireCampaignName
		{
			get
			{
				var campaignData = SourceCache<CampaignSource>.GetSource(RequireCampaignID);
				return campaignData.Name;
			}
		}

		public string BattleListName {
			// Maps each parsed battle ID to its BattleSource name and joins the names with commas,
			// so IDs 101 and 102 give their two names joined by a comma.
			get { return string.Join(",", this.BattleList.Select(bid => {
						var data = SourceCache<BattleSource>.GetSource(bid);
						return data.Name;
						}).ToArray()); }
		}


		/// <summary>
		/// Cache for BattleList, filled by the first read of a non-empty BattleListStr, whether the
		/// parse succeeds or fails.
		/// </summary>
		private List<int> _battleList;
		public List<int> BattleList
		{
			get
			{
				// A null or empty string gives a new empty list on each read and is never cached.
				if (string.IsNullOrEmpty(this.BattleListStr))
					return new List<int>();

				try
				{
					if (_battleList == null)
					{
						// Parsed once: "101,102" becomes [101, 102]. Later assignments to
						// BattleListStr do not refresh this cache.
						_battleList = this.BattleListStr.SplitTrim(",").Select(i => Convert.ToInt32(i)).ToList();
					}
					return _battleList;
				}
				catch
				{
					// Any parse failure, such as "101,x", caches an empty list, so the string is
					// not parsed again.
					_battleList = new List<int>();
					return _battleList;
				}
			}
		}

		/// <summary>
		/// Produces "RequireCampaignID^BattleListStr", e.g. 7 and "101,102" give "7^101,102"; the
		/// commas inside the battle string do not clash with the '^' separator.
		/// </summary>
		public string Serialize()
		{
			StringBuilder sb = new StringBuilder();
			sb.Append(this.RequireCampaignID).Append("^");
			sb.Append(this.BattleListStr);

			return sb.ToString();
		}

		public void Deserialize(string data)
		{
			string[] values = data.Split('^');
			this.RequireCampaignID = values.GetInt(0, 0);
			// Only BattleListStr is set here; a _battleList cached by an earlier read is left as
			// it was.
			this.BattleListStr = values.GetString(1, string.Empty);
		}
	}
}
